/*
 * Models and helpers for exchanging cloud license and account data as XML through the
 * Gartatec.Xmlable toolkit. Each IXmlable class maps its properties to attributes of one element
 * in FromXml and writes the same attribute names back in ToXml, so the two methods of a class must
 * change together. CloudFactory is a single shared instance that builds the concrete license and
 * metadata objects behind their interfaces. It also saves or loads licenses under a fixed child
 * element of an existing document's root. M2ApiResult wraps an API reply: ToXml and ToString build
 * a whole document from it, and FromString or FromXml reset the object and refill it from one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
    [Xmlable("AppleSubscriptionInfo")]
    public class AppleSubscriptionInfo : IXmlable
    {

        public string PaymentId { get; set; }

        public string OriginalTransactionId { get; set; }

        public bool IsValid { get; set; }

        public string UserId { get; set; }
        public string UserAccount { get; set; }
        public string AppProductId { get; set; }
        public int Quantity { get; set; }


        /// <summary>
        /// Reads each property from the attribute of the same lower camel case name; isValid is
        /// read with false as its default and quantity with 1, so an element without a quantity
        /// attribute counts as one unit.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            PaymentId = XmlToolkit.GetAttribute(xmlEle, "paymentId");
            OriginalTransactionId = XmlToolkit.GetAttribute(xmlEle, "originalTransactionId");
            IsValid = XmlToolkit.GetBoolAttribute(xmlEle, "isValid", false);
            UserId = XmlToolkit.GetAttribute(xmlEle, "userId");
            UserAccount = XmlToolkit.GetAttribute(xmlEle, "userAccount");
            AppProductId = XmlToolkit.GetAttribute(xmlEle, "appProductId");
            Quantity = XmlToolkit.GetInt32Attribute(xmlEle, "quantity", 1);
        }

        /// <summary>
        /// Writes exactly the attribute names FromXml reads; isValid is written with the same false
        /// default that FromXml reads it with.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "paymentId", PaymentId);
            XmlToolkit.SetAttribute(xmlEle, "originalTransactionId", OriginalTransactionId);
            XmlToolkit.SetAttribute(xmlEle, "isValid", IsValid, false);
            XmlToolkit.SetAttribute(xmlEle, "userId", UserId);
            XmlToolkit.SetAttribute(xmlEle, "userAccount", UserAccount);
            XmlToolkit.SetAttribute(xmlEle, "appProductId", AppProductId);
            XmlToolkit.SetAttribute(xmlEle, "quantity", Quantity);
        }

    }

    /// <summary>
    /// Builds the concrete data objects behind the license and metadata interfaces and moves
    /// licenses to and from XML; every Create method returns a new object on each call.
    /// </summary>
    public class CloudFactory
    {

        //单例模式
        private CloudFactory() { }
        /// <summary>
        /// The private constructor and the static field initializer make this the one instance of
        /// the type, created before any static member is used, so Instance never returns null.
        /// </summary>
        public static CloudFactory Instance
        {
            get { return _instance; }
        }
        private static CloudFactory _instance = new CloudFactory();
        //以上是单例模式

        public virtual IUserLicenseData CreateUserLicenseData()
        {
            return new UserLicenseData();
        }

        public virtual ITrialLicenseData CreateTrialLicenseData()
        {
            return new TrialLicenseData();
        }

        public virtual IM2License CreateLicenseData()
        {
            return new M2LicenseData();
        }

        public virtual ICloudSyncMeta CreateCloudSyncMeta()
        {
            return new CloudSyncMeta();
        }

        public virtual IProjectMetas CreateProjectMetas()
        {
            return new ProjectMetas();
        }

        /// <summary>
        /// The overloads taking IXmlZipSubContents pass it straight to the matching constructor;
        /// the parameterless ones build the objects without it.
        /// </summary>
        public virtual IProjectMetas CreateProjectMetas(IXmlZipSubContents cnts)
        {
            return new ProjectMetas(cnts);
        }

        public virtual IProductDBMetas CreateProductDBMetas()
        {
            return new ProductDBMetas();
        }

        public virtual IProductDBMetas CreateProductDBMetas(IXmlZipSubContents cnts)
        {
            return new ProductDBMetas(cnts);
        }

        public virtual IHtmlFormMetas CreateHtmlFormMetas()
        {
            return new HtmlFormMetas();
        }

        public virtual IHtmlFormMetas CreateHtmlFormMetas(IXmlZipSubContents cnts)
        {
            return new HtmlFormMetas(cnts);
        }

        /// <summary>
        /// Wraps the license in a LicenseData child element of the existing root, the layout
        /// LoadLicenseFromXml reads back; returns false without touching doc when the license, the
        /// document or its root is null, and true otherwise.
        /// </summary>
        public virtual bool SaveLicenseToXml(IM2License lic, XmlDocument doc)
        {
            if (lic == null || doc == null || doc.DocumentElement == null)
                return false;

            // A new formatter and context are created on every call and bound to the target
            // document.
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, doc);
            XmlToolkit.ToChildElement(doc.DocumentElement, cnt, "LicenseData", lic);
            return true;
        }

        /// <summary>
        /// Fills the caller's license object in place from the first child of the root's
        /// LicenseData element; returns false when an argument is null, the root is missing, no
        /// LicenseData element exists, or that element's first child node is not an element.
        /// </summary>
        public virtual bool LoadLicenseFromXml(IM2License lic, XmlDocument doc)
        {
            if (lic == null || doc == null || doc.DocumentElement == null)
                return false;

            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, doc);

            XmlElement ele = doc.DocumentElement["LicenseData"];
            if (ele == null)
                return false;
            // FirstChild returns any node, so a leading text or comment node makes this cast yield
            // null and the load return false.
            ele = ele.FirstChild as XmlElement;
            if (ele == null)
                return false;


            lic.FromXml(ele, cnt);
            return true;
        }

        /// <summary>
        /// Stores the list under a UserAvaibleLicData child of the root, the same name
        /// LoadUserAvaibleLicDatasFromXml reads; returns false only for null arguments or a missing
        /// root.
        /// </summary>
        public virtual bool SaveUserAvaibleLicDatasToXml(IList<IUserLicenseData> datas, XmlDocument doc)
        {
            if (datas == null || doc == null || doc.DocumentElement == null)
                return false;

            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, doc);
            XmlToolkit.ToChildElement<IUserLicenseData>(doc.DocumentElement, cnt, "UserAvaibleLicData", datas);
            return true;
        }

        /// <summary>
        /// The caller's list is handed to the toolkit to be filled, so the caller creates and owns
        /// it; returns false only for null arguments or a missing root.
        /// </summary>
        public virtual bool LoadUserAvaibleLicDatasFromXml(IList<IUserLicenseData> datas, XmlDocument doc)
        {
            if (datas == null || doc == null || doc.DocumentElement == null)
                return false;

            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, doc);
            XmlToolkit.FromChildElement<IUserLicenseData>(doc.DocumentElement, cnt, "UserAvaibleLicData", datas);
            return true;
        }
    }

    /// <summary>
    /// Reply envelope with a success flag, message, debug text, optional server time and three
    /// kinds of payload: one object, a list and a string dictionary.
    /// </summary>
    public class M2ApiResult
    {
        /// <summary>
        /// These names serve as the root element name, the attribute names and the payload child
        /// element names in both ToXml and FromXml.
        /// </summary>
        public static readonly string xml_m2ApiResult = "m2ApiResult";
        public static readonly string xml_result = "result";
        public static readonly string xml_message = "message";
        public static readonly string xml_debug = "debug";
        public static readonly string xml_serverTime = "serverTime";
        public static readonly string xml_data = "data";
        public static readonly string xml_datas = "datas";
        public static readonly string xml_dict = "dict";


        private bool _result;
        private string _msg;
        private string _debug;
        private DateTime? _serverTime;
        private IList<IXmlable> _datas;
        private IDictionary<string, string> _dict;
        private IXmlable _data;

        /// <summary>
        /// Init runs here, so a new instance starts with empty, non-null Datas and Dict and a null
        /// Data.
        /// </summary>
        public M2ApiResult()
        {
            Init();
        }

        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public string Message
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public string DebugMsg
        {
            get { return _debug; }
            set { _debug = value; }
        }

        public DateTime? ServerTime
        {
            get { return _serverTime; }
            set { _serverTime = value; }
        }

        public IXmlable Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        public IList<IXmlable> Datas
        {
            get
            {
                return _datas;
            }
            set
            {
                _datas = value;
            }
        }

        public IDictionary<string, string> Dict
        {
            get
            {
                return _dict;
            }
            set
            {
                _dict = value;
            }
        }

        /// <summary>
        /// Result, message and debug become attributes of the m2ApiResult root; the server time is
        /// written only when it has a value, and each non-null payload goes into its own child
        /// element.
        /// </summary>
        public XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(xml_m2ApiResult);

            XmlToolkit.SetAttribute(root, xml_result, _result, false);
            XmlToolkit.SetAttribute(root, xml_message, _msg);
            XmlToolkit.SetAttribute(root, xml_debug, _debug);
            if (_serverTime.HasValue)
                XmlToolkit.SetAttribute(root, xml_serverTime, _serverTime.Value);

            // The root must be appended first because the payloads are attached through
            // doc.DocumentElement, which is null until then.
            doc.AppendChild(root);
            // Because the constructor and Init create empty Datas and Dict, this block runs for
            // every instance unless both collections were set to null and Data is null as well.
            if (_data != null || _datas != null || _dict != null)
            {
                IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, doc);
                if (_data != null)
                    XmlToolkit.ToChildElement(doc.DocumentElement, cnt, xml_data, _data);
                if (_datas != null)
                    XmlToolkit.ToChildElement<IXmlable>(doc.DocumentElement, cnt, xml_datas, _datas);
                if (_dict != null)
                    XmlToolkit.ToChildElementDictString(doc.DocumentElement, cnt, xml_dict, _dict);
            }

            return doc;
        }

        public override string ToString()
        {
            return ToXml().OuterXml;
        }

        /// <summary>
        /// Init empties the existing list and dictionary instead of replacing them, and the toolkit
        /// then fills those same instances, so a collection a caller got from Datas or Dict before
        /// the call sees the new contents.
        /// </summary>
        public void FromXml(XmlDocument doc)
        {
            Init();

            XmlElement ele = doc.DocumentElement;
            _result = XmlToolkit.GetBoolAttribute(ele, xml_result, false);
            _msg = XmlToolkit.GetAttribute(ele, xml_message);
            _debug = XmlToolkit.GetAttribute(ele, xml_debug);
            _serverTime = XmlToolkit.GetAttributeAsDateTime(ele, xml_serverTime);
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, doc);

            // Data is replaced by what the toolkit returns, while Datas and Dict are filled in
            // place.
            _data = XmlToolkit.FromChildElement(doc.DocumentElement, cnt, xml_data);
            XmlToolkit.FromChildElement<IXmlable>(doc.DocumentElement, cnt, xml_datas, _datas);
            XmlToolkit.FromChildElementDictString(doc.DocumentElement, cnt, xml_dict, _dict);

        }

        /// <summary>
        /// Resets the result flag, both texts, Data and both collections; ServerTime is left as it
        /// is.
        /// </summary>
        private void Init()
        {
            _result = false;
            _msg = null;
            _debug = null;
            _data = null;

            // Clearing in place keeps any list or dictionary assigned through the setters, so a
            // collection a caller assigned is emptied here rather than dropped.
            if (_datas != null)
                _datas.Clear();
            else
                _datas = new List<IXmlable>();

            if (_dict != null)
                _dict.Clear();
            else
                _dict = new Dictionary<string, string>();
        }

        /// <summary>
        /// Counterpart of ToString: null or empty input, or text that is not well-formed XML,
        /// leaves the reset state from Init, with Result false, instead of throwing.
        /// </summary>
        public void FromString(string str)
        {
            Init();

            if (string.IsNullOrEmpty(str))
                return;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(str);
            }
            catch (Exception)
            {
                return;
            }
            FromXml(doc);
        }
    }


    /// <summary>
    /// Holds only the account, stored in an attribute named UserAccount whose capitalisation
    /// matches the property.
    /// </summary>
    [Xmlable("UserModel", IsUnique = true)]
    public class UserModel : IXmlable
    {
        public string UserAccount
        {
            set;
            get;
        }
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            UserAccount = XmlToolkit.GetAttribute(xmlEle, "UserAccount");
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "UserAccount", UserAccount);
        }
    }

    /// <summary>
    /// Holds name, desc, source and para strings, a CanGetAll flag and a default page size that
    /// starts at 12.
    /// </summary>
    [Xmlable("M2CloudProudctDB", IsUnique = false)]
    public sealed class M2CloudProductDB : IXmlable
    {
        private string _name;
        private string _desc;
        private string _source;
        private string _para;
        private bool _canGetAll = false;
        private int _defPageSize = 12;

        /// <summary>
        /// With no public parameterless constructor, code outside the class must supply at least
        /// the four strings.
        /// </summary>
        private M2CloudProductDB()
        {
        }

        /// <summary>
        /// Chains to the four-string constructor first, then overrides the page size of 12 set by
        /// the field initializer.
        /// </summary>
        public M2CloudProductDB(string name, string desc, string source, string para, int defPageSize)
            : this(name, desc, source, para)
        {
            _defPageSize = defPageSize;
        }

        public M2CloudProductDB(string name, string desc, string source, string para)
        {
            _name = name;
            _desc = desc;
            _source = source;
            _para = para;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public string Para
        {
            get { return _para; }
            set { _para = value; }
        }

        public bool CanGetAll
        {
            get { return _canGetAll; }
            set { _canGetAll = value; }
        }

        public int DefPageSize
        {
            get { return _defPageSize; }
            set { _defPageSize = value; }
        }

        /// <summary>
        /// canGetAll and defPageSize are read with false and 12 as defaults, the same values the
        /// field initializers use, so an entry loaded from sparse XML matches one built with the
        /// four-string constructor.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _name = XmlToolkit.GetAttribute(xmlEle, "name");
            _desc = XmlToolkit.GetAttribute(xmlEle, "desc");
            _source = XmlToolkit.GetAttribute(xmlEle, "source");
            _para = XmlToolkit.GetAttribute(xmlEle, "para");
            _canGetAll = XmlToolkit.GetBoolAttribute(xmlEle, "canGetAll", false);
            _defPageSize = XmlToolkit.GetInt32Attribute(xmlEle, "defPageSize", 12);
        }

        /// <summary>
        /// canGetAll and defPageSize are written with the same defaults that FromXml reads them
        /// with.
        /// </summary>
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "name", _name);
            XmlToolkit.SetAttribute(xmlEle, "desc", _desc);
            XmlToolkit.SetAttribute(xmlEle, "source", _source);
            XmlToolkit.SetAttribute(xmlEle, "para", _para);
            XmlToolkit.SetAttribute(xmlEle, "canGetAll", _canGetAll, false);
            XmlToolkit.SetAttribute(xmlEle, "defPageSize", _defPageSize, 12);
        }
    }
}
