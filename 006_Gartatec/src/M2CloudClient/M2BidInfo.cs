/*
 * Model for a bid definition read from a zipped XML package. M2BidInfo holds an ordered list of
 * M2BidData field descriptions, named calculation expressions, a path to an Excel file unpacked
 * from the package, and an ExportVBA string. Load creates an instance and sets the folder for
 * unpacked files. It then gives a formatter the short tag names "Bid" and "Data" and hands
 * everything to XmlZip.Load, which fills the instance through FromXml. FromXml reads the "Datas"
 * child into _datas, rebuilds Calcs from "Calcs/Item" elements and resolves the "Excel" attribute
 * to an unpacked path. ToXml writes the same parts back, and each M2BidData maps its fields
 * one-to-one onto attributes.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Gartatec.Xmlable;


namespace Gartatec.M2CloudClient
{
	public enum M2BidDataType { Double, Percent, Text, Button }


	[Xmlable("M2BidData", IsUnique = false, OnlyRefByOwner = true)]
	public class M2BidData : IXmlable
	{
		M2BidDataType _dataType;
		string _id = string.Empty;
		string _label = string.Empty;
		string _desc = string.Empty;
		string _default = string.Empty;
		bool _isOutput = false;
		string _group = string.Empty;
		string _excute = string.Empty;
		string _canExcute = string.Empty;

		/// <summary>
		/// There is no public constructor. Every string field keeps its empty-string initialiser
		/// until FromXml assigns it.
		/// </summary>
		protected M2BidData() : base() { }

		public string Id { get { return _id; } }
		public string Label { get { return _label; } }
		public string Desc { get { return _desc; } }
		public string Default { get { return _default; } }
		public bool IsOutput { get { return _isOutput; } }
		public M2BidDataType DataType { get { return _dataType; } }

		public string Group { get { return _group; } }
		public string Excute { get { return _excute; } }
		public string CanExcute { get { return _canExcute; } }

		#region IXmlable Members

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_id = XmlToolkit.GetAttribute(xmlEle, "Id");
			_label = XmlToolkit.GetAttribute(xmlEle, "Label");
			_desc = XmlToolkit.GetAttribute(xmlEle, "Desc");
			_default = XmlToolkit.GetAttribute(xmlEle, "Default");
			// A missing or unparsable IsOutput attribute yields false here.
			_isOutput = XmlToolkit.GetBoolAttribute(xmlEle, "IsOutput", false);
			// The DataType text goes through DataTypeFromString, so a missing or unknown value
			// becomes Double instead of failing.
			_dataType = DataTypeFromString(XmlToolkit.GetAttribute(xmlEle, "DataType"));
			_group = XmlToolkit.GetAttribute(xmlEle, "Group");
			_excute = XmlToolkit.GetAttribute(xmlEle, "Excute");
			_canExcute = XmlToolkit.GetAttribute(xmlEle, "CanExcute");
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "Id", _id);
			XmlToolkit.SetAttribute(xmlEle, "Label", _label);
			XmlToolkit.SetAttribute(xmlEle, "Desc", _desc);
			XmlToolkit.SetAttribute(xmlEle, "Default", _default);
			XmlToolkit.SetAttribute(xmlEle, "IsOutput", _isOutput, false);
			XmlToolkit.SetAttribute(xmlEle, "DataType", DataTypeToString(_dataType));
			XmlToolkit.SetAttribute(xmlEle, "Group", _group);
			XmlToolkit.SetAttribute(xmlEle, "Excute", _excute);
			XmlToolkit.SetAttribute(xmlEle, "CanExcute", _canExcute);
		}

		#endregion

		/// <summary>
		/// The strings match the enum names, so text written here reads back to the same value
		/// through DataTypeFromString. Any value outside the four cases gives "", which reads back
		/// as Double.
		/// </summary>
		public static string DataTypeToString(M2BidDataType dt)
		{
			switch (dt)
			{
				case M2BidDataType.Double: return "Double";
				case M2BidDataType.Percent: return "Percent";
				case M2BidDataType.Text: return "Text";
				case M2BidDataType.Button: return "Button";
				default: return "";
			}
		}


		/// <summary>
		/// Matching trims the text and lowercases it, so " Percent " becomes "percent" and maps to
		/// Percent. Null, empty or unrecognised text, for example "int", all map to Double.
		/// </summary>
		public static M2BidDataType DataTypeFromString(string str)
		{
			if (string.IsNullOrEmpty(str))
				return M2BidDataType.Double;

			switch (str.Trim().ToLower())
			{
				case "double": return M2BidDataType.Double;
				case "percent": return M2BidDataType.Percent;
				case "text": return M2BidDataType.Text;
				case "button": return M2BidDataType.Button;
				default: return M2BidDataType.Double;
			}
		}
	}


	[Xmlable("M2BidInfo", IsUnique = true, OnlyRefByOwner = false)]
	public class M2BidInfo : IXmlZipable
	{
		List<M2BidData> _datas;
		/// <summary>
		/// This wraps _datas, which is passed in at construction. BidDatas exposes this wrapper,
		/// not _datas itself.
		/// </summary>
		IList<M2BidData> _readOnlyDatas;
		string _excelFile;
		string _exportVBA;

		string _xmlZipBaseFolder;

		/// <summary>
		/// Name and expression pairs, kept in the order their Item elements appear. Calcs returns
		/// this list itself, so callers can change it directly.
		/// </summary>
		List<KeyValuePair<string, string>> _calcs;

		/// <summary>
		/// Private, so outside code obtains instances through Load.
		/// </summary>
		M2BidInfo()
			: base()
		{
			_datas = new List<M2BidData>();
			_readOnlyDatas = new Gartatec.GeometryLib.ListConverter<M2BidData, M2BidData>(_datas, true);
			_calcs = new List<KeyValuePair<string, string>>();
		}

		#region IXmlZipable 成员
		#region string XmlZipBaseFolder { get; set }
		public string XmlZipBaseFolder
		{
			get
			{
				return _xmlZipBaseFolder;
			}
			set
			{
				_xmlZipBaseFolder = value;
			}
		}
		#endregion // XZipBaseFolder



		#region IXmlZipSubContents SubContents { get; set }
		/// <summary>
		/// Each instance starts with its own sub-contents object. The setter below rejects null and
		/// raises SubContentsChanged after every replacement.
		/// </summary>
		IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();

		IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
		public IXmlZipSubContents SubContents
		{
			get
			{
				return _subContents;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_subContents = value;
				OnSubContentsChanged();
			}
		}

		public event EventHandler SubContentsChanged
		{
			add { _SubContentsChangedMgr.AddHandler(value); }
			remove { _SubContentsChangedMgr.RemoveHandler(value); }
		}

		protected void OnSubContentsChanged()
		{
			_SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}
		#endregion // SubContents


		#endregion IXmlZipable 成员
		public IList<M2BidData> BidDatas { get { return _readOnlyDatas; } }
		public IList<KeyValuePair<string, string>> Calcs { get { return _calcs; } }
		public string ExcelFile { get { return _excelFile; } }
		public string ExportVBA { get { return _exportVBA; } }

		#region IXmlable Members

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// Bid data entries come from the "Datas" child element and are added to _datas.
			// _readOnlyDatas wraps that same list.
			XmlToolkit.FromChildElement(xmlEle, cnt, "Datas", _datas);

			LoadCalcs(xmlEle, cnt);

			_excelFile = XmlToolkit.GetUnzippedPathFromAttribute(xmlEle, cnt, "Excel", null);
			_exportVBA = XmlToolkit.GetAttribute(xmlEle, "ExportVBA");
			
			
		}

		/// <summary>
		/// The list is cleared first, so loading twice does not pile up entries. Only Item children
		/// of the first "Calcs" child are read. An item without a Name or without an Expression is
		/// skipped. For example, &lt;Item Name="A" Expression="x*2"/&gt; followed by &lt;Item
		/// Name="" Expression="y"/&gt; gives the single pair ("A", "x*2").
		/// </summary>
		void LoadCalcs(XmlElement xmlEle, IXmlContext cnt)
		{
			_calcs.Clear();
			if (xmlEle == null)
				return;

			XmlElement calcsEle = xmlEle["Calcs"];
			if (calcsEle == null)
				return;

			XmlNodeList nodes = calcsEle.SelectNodes("Item");
			foreach (XmlElement ele in nodes)
			{
				if (ele == null)
					continue;

				string name = XmlToolkit.GetAttribute(ele, "Name");
				if (string.IsNullOrEmpty(name))
					continue;

				string expr = XmlToolkit.GetAttribute(ele, "Expression");
				if (string.IsNullOrEmpty(expr))
					continue;

				_calcs.Add(new KeyValuePair<string, string>(name, expr));
			}
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// Writes the same three parts FromXml reads: Datas, then Calcs, then the Excel and
			// ExportVBA attributes.
			XmlToolkit.ToChildElement(xmlEle, cnt, "Datas", _datas);
			
			SaveCalcs(xmlEle, cnt);
			
			XmlToolkit.SetReferencedFileAttribute(xmlEle, cnt, "Excel", _excelFile, null, null, RefFileType.EXCEL);
			XmlToolkit.SetAttribute(xmlEle, "ExportVBA", _exportVBA);
		}

		/// <summary>
		/// An empty list writes no Calcs element at all. LoadCalcs treats a missing Calcs element
		/// as an empty list, so this round-trips.
		/// </summary>
		void SaveCalcs(XmlElement xmlEle, IXmlContext cnt)
		{
			if (_calcs.Count == 0)
				return;

			// Elements are created through the context, and the finished Calcs element is appended
			// to xmlEle only after all of its items are added.
			XmlElement calcsEle = cnt.CreateElement("Calcs");

			foreach (var pair in _calcs)
			{
				XmlElement ele = cnt.CreateElement("Item");

				XmlToolkit.SetAttribute(ele, "Name", pair.Key);
				XmlToolkit.SetAttribute(ele, "Expression", pair.Value);

				calcsEle.AppendChild(ele);
			}

			xmlEle.AppendChild(calcsEle);
		}
		#endregion

		/// <summary>
		/// Throws ArgumentException when zipBaseFolder is null or empty. The folder is assigned
		/// before XmlZip.Load runs, so it is already set on the instance while the package is read.
		/// </summary>
		public static M2BidInfo Load(string file, string zipBaseFolder)
		{
			if (string.IsNullOrEmpty(zipBaseFolder)) 
				throw new ArgumentException("Zip folder could not be empty, and this folder should be clean up by caller.");

			M2BidInfo core = new M2BidInfo();
			core.XmlZipBaseFolder = zipBaseFolder;

			IXmlFormatter formater = XmlableFactory.CreateXmlFormatter();
			InitXmlFormaterAlias(formater);

			XmlZip.Load(core, file, null, formater);
			return core;
		}

		/// <summary>
		/// Registers "Bid" and "Data" as names for the M2BidInfo and M2BidData tags. It also sets
		/// IgnoreInvalidTag, which tells the formatter to ignore tags it cannot map.
		/// </summary>
		private static void InitXmlFormaterAlias(IXmlFormatter fmt)
		{
			fmt.AddAlias("M2BidInfo", "Bid");
			fmt.AddAlias("M2BidData", "Data");
			fmt.IgnoreInvalidTag = true;
		}

	}

}
