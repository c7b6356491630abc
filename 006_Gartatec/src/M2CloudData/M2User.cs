/*
 * Holds a user's account name and maps it to and from the UserAccount attribute of an XML element
 * registered under the name M2User.
 */
using Gartatec.Xmlable;
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudData
{
	[Xmlable("M2User")]
	public class M2User : IM2User, IXmlable
	{
		public string UserAccount { get; set; }

		#region IXmlable Members

		public void FromXml(System.Xml.XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
		{
			UserAccount = XmlToolkit.GetAttribute(xmlEle, "UserAccount");
		}

		public void ToXml(System.Xml.XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "UserAccount", UserAccount);
		}

		#endregion

	}
}
