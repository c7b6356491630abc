// The cloud server stand-in's endpoints: the ones the app's cloud client (006 M2CloudApi) calls, read as the
// multipart posts M2CloudHttp builds and answered as the m2ApiResult XML that M2ApiResult parses (a file download
// answers with the bytes). Sign-in accepts and keeps the account (which holds no licence); an account registered
// here needs its password and is asked for the survey until it is answered; the licence and purchase services always refuse
// and make no key; project and profile sync store what they are sent and hand it back, with the common profiles.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Cloud
{
    sealed class CloudApi
    {
        const string SessionCookie = "M2CloudSession";
        const string MetaEntry = "CloudExtensions/CloudSyncMeta.xml";

        readonly CloudStore _store = new CloudStore();

        /// <summary>An answer: the m2ApiResult fields, or a file's bytes.</summary>
        sealed class Reply
        {
            public bool Result;
            public string Message;
            public DateTime? ServerTime;
            public XElement Data;
            public IEnumerable<XElement> Datas;
            public Dictionary<string, string> Dict;
            public byte[] File;
        }

        static Reply Ok(XElement data = null, IEnumerable<XElement> datas = null, DateTime? serverTime = null, string message = null)
        {
            return new Reply { Result = true, Data = data, Datas = datas, ServerTime = serverTime, Message = message };
        }

        static Reply No(string message)
        {
            return new Reply { Result = false, Message = message };
        }

        public void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                byte[] file;
                Dictionary<string, string> form = ReadForm(context.Request, out file);
                string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                Reply reply;
                lock (_store)
                {
                    CloudAccount account = _store.Session(context.Request.Cookies[SessionCookie]?.Value);
                    reply = Route(path, form, file, ref account);
                    if (account != null && reply.Result && path.StartsWith("user/") && path.EndsWith("login"))
                        response.AppendHeader("Set-Cookie", SessionCookie + "=" + _store.SignIn(account) + "; Path=/");
                }
                Write(response, reply);
            }
            catch (Exception e)
            {
                Write(response, No(e.Message));
            }
            finally
            {
                response.Close();
            }
        }

        Reply Route(string path, Dictionary<string, string> form, byte[] file, ref CloudAccount account)
        {
            switch (path)
            {
                case "urlentry":
                    // The client keeps the endpoints it built from its root; an empty set changes none of them.
                    return Ok(new XElement("m2CloudUrls"));
                case "user/register":
                    _store.Account(Field(form, "m2Id")).Details = form;
                    return Ok();
                case "user/login":
                    account = _store.Account(Field(form, "m2Id"));
                    string password;
                    if (account.Details != null && account.Details.TryGetValue("password", out password) && password != Field(form, "password"))
                        return No("The e-mail or password is wrong.");
                    return new Reply { Result = true, Dict = new Dictionary<string, string> { { "IsNeedSurvey", (account.Details != null && account.Survey == null).ToString() } } };
                case "user/thirdpartylogin":
                    account = _store.Account(Field(form, "ThirdPartyEmail") ?? Field(form, "ThirdPartyUserId"));
                    return Ok(new XElement("M2User", new XAttribute("UserAccount", account.Id)));
                case "user/isthirdpartyadmin":
                    return No("This account is not a third-party administrator.");
            }
            // A signed-in account holds no licence: its list is empty, and the rest of the service refuses.
            if (path == "license/list" && account != null)
                return Ok(datas: new XElement[0]);
            if (path.StartsWith("license/"))
                return No("No licence is available for this account.");
            if (path.StartsWith("iospurchase/"))
                return No("Purchases are not available.");
            if (account == null)
                return No("Please sign in.");

            switch (path)
            {
                case "user/islogined":
                    return Ok();
                case "user/usersurvey":
                    account.Survey = Field(form, "surveyString");
                    return Ok();
                case "user/token":
                    return Ok(message: Guid.NewGuid().ToString("N"));
                case "project/list":
                    return List(account, account.Projects, null, form);
                case "project/information":
                    return Information(account, account.Projects, Field(form, "projectId"));
                case "project/download":
                    return Download(account.Projects, Field(form, "projectId"));
                case "project/upload":
                    return Upload(account, account.Projects, Field(form, "projectId"), null, file);
                case "project/delete":
                    return Mark(account.Projects, Field(form, "projectId"), item => item.IsDeleted = true);
                case "project/archive":
                    return Mark(account.Projects, Field(form, "projectId"), item => item.IsArchived = true);
                case "project/tags":
                    return TagTree(account, file);
                case "project/tagassociations":
                    return TagMaps(account, form, file);
                case "product/dblist":
                    // No online product catalogues are offered here.
                    return Ok(datas: Enumerable.Empty<XElement>());
                case "profile/list":
                    return List(account, account.Profiles, Field(form, "type"), form);
                case "profile/commonlist":
                    // The profiles every account shares: a print template (CommonProfiles).
                    return List(account, CommonProfiles.Items, Field(form, "type"), form);
                case "profile/information":
                    return Information(account, Profiles(account, Field(form, "profileId")), Field(form, "profileId"));
                case "profile/download":
                    return Download(Profiles(account, Field(form, "profileId")), Field(form, "profileId"));
                case "profile/upload":
                    return Upload(account, account.Profiles, Field(form, "profileId"), Field(form, "profileType"), file);
                case "profile/delete":
                    return Mark(account.Profiles, Field(form, "profileId"), item => item.IsDeleted = true);
            }
            return No("The cloud stand-in does not serve " + path + ".");
        }

        /// <summary>The account's own profiles, or the common ones where the id is one of theirs.</summary>
        static Dictionary<string, CloudItem> Profiles(CloudAccount account, string id)
        {
            return id != null && CommonProfiles.Items.ContainsKey(id) ? CommonProfiles.Items : account.Profiles;
        }

        static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) && value.Length > 0 ? value : null;
        }

        /// <summary>The items changed after fromTime (all without it), of one profile type where one is given.</summary>
        static Reply List(CloudAccount account, Dictionary<string, CloudItem> items, string type, Dictionary<string, string> form)
        {
            DateTime serverTime = DateTime.UtcNow;
            string from = Field(form, "fromTime");
            DateTime? fromTime = from == null ? null : XmlConvert.ToDateTime(from, XmlDateTimeSerializationMode.Utc);
            var metas = items.Values
                .Where(i => (type == null || string.Equals(i.Type, type, StringComparison.OrdinalIgnoreCase))
                    && (fromTime == null || i.ModifiedTime > fromTime))
                .Select(i => Meta(i, account))
                .ToList();
            return Ok(datas: metas, serverTime: serverTime);
        }

        static Reply Information(CloudAccount account, Dictionary<string, CloudItem> items, string id)
        {
            CloudItem item;
            return id != null && items.TryGetValue(id, out item) ? Ok(Meta(item, account)) : No("Not found.");
        }

        static Reply Download(Dictionary<string, CloudItem> items, string id)
        {
            CloudItem item;
            return id != null && items.TryGetValue(id, out item) ? new Reply { Result = true, File = item.Data } : No("Not found.");
        }

        /// <summary>
        /// Keeps the file as the next revision of the item. Name, tags and first creator come from the sync meta the
        /// client keeps inside the file (a zip entry), when it has one.
        /// </summary>
        static Reply Upload(CloudAccount account, Dictionary<string, CloudItem> items, string id, string type, byte[] file)
        {
            if (id == null || file == null)
                return No("No file was sent.");
            DateTime now = DateTime.UtcNow;
            CloudItem item;
            if (!items.TryGetValue(id, out item))
                items[id] = item = new CloudItem { Id = id, CreatedTime = now };
            XElement meta = MetaInFile(file);
            item.Type = type ?? item.Type;
            item.Name = (string)meta?.Attribute("name") ?? item.Name;
            item.Tags = (string)meta?.Attribute("tags") ?? item.Tags;
            item.Creator = item.Creator ?? (string)meta?.Attribute("creator") ?? account.Id;
            item.Modifier = account.Id;
            item.ModifiedTime = now;
            item.Revision++;
            item.IsDeleted = false;
            item.IsArchived = false;
            item.Data = file;
            return Ok(Meta(item, account), serverTime: now);
        }

        static Reply Mark(Dictionary<string, CloudItem> items, string id, Action<CloudItem> mark)
        {
            CloudItem item;
            if (id == null || !items.TryGetValue(id, out item))
                return No("Not found.");
            mark(item);
            item.ModifiedTime = DateTime.UtcNow;
            return Ok();
        }

        /// <summary>Keeps the project tag and folder tree the client sends and hands back the one kept.</summary>
        static Reply TagTree(CloudAccount account, byte[] file)
        {
            if (file != null)
                account.TagTree = Xml(file);
            return Ok(account.TagTree, serverTime: DateTime.UtcNow);
        }

        /// <summary>Merges the sent tag maps by project id and hands back those changed after fromTime.</summary>
        static Reply TagMaps(CloudAccount account, Dictionary<string, string> form, byte[] file)
        {
            DateTime serverTime = DateTime.UtcNow;
            if (file != null)
                foreach (XElement map in Xml(file).Descendants("ProjectMiscMap"))
                    account.TagMaps[(string)map.Attribute("pid") ?? string.Empty] = map;
            string from = Field(form, "fromTime");
            DateTime? fromTime = from == null ? null : XmlConvert.ToDateTime(from, XmlDateTimeSerializationMode.Utc);
            var maps = account.TagMaps.Values.Where(m => fromTime == null || (DateTime?)m.Attribute("modifiedTime") > fromTime);
            return Ok(new XElement("ProjectMiscMaps", new XElement("maps", maps)), serverTime: serverTime);
        }

        static XElement Xml(byte[] file)
        {
            using (var stream = new MemoryStream(file))
                return XDocument.Load(stream).Root;
        }

        static XElement MetaInFile(byte[] file)
        {
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(file), ZipArchiveMode.Read))
                {
                    ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e =>
                        string.Equals(e.FullName.Replace('\\', '/'), MetaEntry, StringComparison.OrdinalIgnoreCase));
                    if (entry == null)
                        return null;
                    using (Stream stream = entry.Open())
                        return XDocument.Load(stream).Descendants("cloudSyncMeta").FirstOrDefault();
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        /// <summary>The cloudSyncMeta element the client reads (CloudSyncMeta.FromXml); the owner is the account.</summary>
        static XElement Meta(CloudItem item, CloudAccount owner)
        {
            return new XElement("cloudSyncMeta",
                new XAttribute("id", item.Id),
                item.Name == null ? null : new XAttribute("name", item.Name),
                item.Tags == null ? null : new XAttribute("tags", item.Tags),
                new XAttribute("revision", item.Revision),
                new XAttribute("owner", owner.Id),
                new XAttribute("creator", item.Creator),
                new XAttribute("createdTime", item.CreatedTime),
                new XAttribute("modifier", item.Modifier),
                new XAttribute("modifiedTime", item.ModifiedTime),
                new XAttribute("fileLength", item.Data.LongLength),
                new XAttribute("isDeleted", item.IsDeleted),
                new XAttribute("isArchived", item.IsArchived));
        }

        static void Write(HttpListenerResponse response, Reply reply)
        {
            byte[] bytes = reply.File;
            if (bytes != null)
            {
                response.ContentType = "application/octet-stream";
            }
            else
            {
                var root = new XElement("m2ApiResult",
                    new XAttribute("result", reply.Result),
                    reply.Message == null ? null : new XAttribute("message", reply.Message),
                    reply.ServerTime == null ? null : new XAttribute("serverTime", reply.ServerTime.Value),
                    reply.Data == null ? null : new XElement("data", reply.Data),
                    reply.Datas == null ? null : new XElement("datas", reply.Datas),
                    reply.Dict == null ? null : new XElement("dict", reply.Dict.Select(kv => new XElement("item", new XAttribute("key", kv.Key), new XAttribute("value", kv.Value)))));
                bytes = Encoding.UTF8.GetBytes(root.ToString(SaveOptions.DisableFormatting));
                response.ContentType = "text/xml; charset=utf-8";
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reads the multipart form M2CloudHttp posts: an optional file part first, then one part a field, each
        /// after a CR LF and the boundary (the first file part has no CR LF before it, and the body ends on a
        /// last boundary without the closing dashes).
        /// </summary>
        static Dictionary<string, string> ReadForm(HttpListenerRequest request, out byte[] file)
        {
            file = null;
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string type = request.ContentType ?? string.Empty;
            int at = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return form;
            byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + type.Substring(at + 9).Trim('"'));
            byte[] headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");

            var body = new MemoryStream();
            body.Write(new byte[] { 13, 10 }, 0, 2);
            request.InputStream.CopyTo(body);
            byte[] data = body.ToArray();

            int part = IndexOf(data, delimiter, 0);
            while (part >= 0)
            {
                int start = part + delimiter.Length;
                int next = IndexOf(data, delimiter, start);
                if (next < 0)
                    break;
                int content = IndexOf(data, headEnd, start);
                if (content >= 0 && content < next)
                {
                    string head = Encoding.UTF8.GetString(data, start, content - start);
                    content += headEnd.Length;
                    if (head.Contains("filename=\""))
                        file = data.AsSpan(content, next - content).ToArray();
                    else
                        form[Quoted(head, "; name=\"")] = Encoding.UTF8.GetString(data, content, next - content);
                }
                part = next;
            }
            return form;
        }

        static string Quoted(string head, string prefix)
        {
            int start = head.IndexOf(prefix, StringComparison.Ordinal);
            if (start < 0)
                return string.Empty;
            start += prefix.Length;
            return head.Substring(start, head.IndexOf('"', start) - start);
        }

        static int IndexOf(byte[] data, byte[] value, int from)
        {
            int at = data.AsSpan(from).IndexOf(value);
            return at < 0 ? -1 : from + at;
        }
    }
}
