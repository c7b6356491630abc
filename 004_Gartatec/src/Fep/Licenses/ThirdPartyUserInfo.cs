/*
 * Record that bundles a third-party account's email, names, id and token with its M2LoginType.
 */
using Gartatec.M2CloudData;

namespace Gartatec.Fep.Licenses;

public record ThirdPartyUserInfo(string ThirdPartyEmail, string ThirdPartyUserName, string ThirdPartyName, string ThirdPartyUserId, string ThirdPartyToken,
    M2LoginType LoginType);
