/*
 * Fixed catalogue of profile kinds, each with a display name, a file extension and three flags.
 * Static lookups translate between names and extensions and list the kinds that pass a flag
 * filter. The four kinds are private static instances gathered into AllTypes, which every lookup
 * scans in order, and the private constructors mean no other kinds can be created. The M2 Setting
 * name is exposed separately and is not in AllTypes, so the lookups never find it.
 */
using System.Collections.Generic;

namespace Gartatec.M2CloudData
{
	public class M2ProfileType
	{
		private static M2ProfileType ProductDatabaseType = new M2ProfileType("Product Database", ".m2pdb", false, true, false);
		private static M2ProfileType HTMLFormType = new M2ProfileType("HTML Form", ".m2htf", false, false, true);
		private static M2ProfileType PrintTemplateType = new M2ProfileType("Print Template", ".m2ptl", false, false, true);
		private static M2ProfileType BidType = new M2ProfileType("Bid", ".m2bid", false, false, false, true);
		/// <summary>
		/// Static initializers run in textual order, so AllTypes must stay below the four instances
		/// it lists, or it would hold nulls.
		/// </summary>
		private static M2ProfileType[] AllTypes = new M2ProfileType[] { ProductDatabaseType, HTMLFormType, PrintTemplateType, BidType };

		private string _name;
		public string Name
		{
			get { return _name; }
		}

		private string _extension;
		public string Extension
		{
			get { return _extension; }
		}

		private bool _isApplicationData;
		public bool IsApplicationData
		{
			get { return _isApplicationData; }
		}

		private bool _commonDefaultValue;
		public bool CommonDefaultValue
		{
			get { return _commonDefaultValue; }
		}

		private bool _isCommonSwitchable;
		public bool IsCommonSwitchable
		{
			get { return _isCommonSwitchable; }
		}

		private bool _isExclusive;
		public bool IsExclusive
		{
			get { return _isExclusive; }
		}

		/// <summary>
		/// The shorter constructors chain down and set the omitted flags to false.
		/// </summary>
		private M2ProfileType(string name, string extension, bool isApplicationData)
			: this(name, extension, isApplicationData, false, false)
		{
		}

		private M2ProfileType(string name, string extension, bool isApplicationData, bool commonDefaultValue, bool isCommonSwitchable)
			: this(name, extension, isApplicationData, commonDefaultValue, isCommonSwitchable, false)
		{
		}

		private M2ProfileType(string name, string extension, bool isApplicationData, bool commonDefaultValue, bool isCommonSwitchable, bool isExclusive)
		{
			_name = name;
			_extension = extension;
			_isApplicationData = isApplicationData;
			_commonDefaultValue = commonDefaultValue;
			_isCommonSwitchable = isCommonSwitchable;
			_isExclusive = isExclusive;
		}

		public static string ProductDatabase { get { return ProductDatabaseType.Name; } }
		public static string ProductDatabaseExtension { get { return ProductDatabaseType.Extension; } }
		public static string Bid { get { return BidType.Name; } }
		public static string BidExtension { get { return BidType.Extension; } }
		public static string HTMLForm { get { return HTMLFormType.Name; } }
		public static string HTMLFormExtension { get { return HTMLFormType.Extension; } }
		public static string PrintTemplate { get { return PrintTemplateType.Name; } }
		public static string PrintTemplateExtension { get { return PrintTemplateType.Extension; } }
		public static string M2Setting { get { return S_M2Setting; } }
		private static readonly string S_M2Setting = "M2 Setting";

		/// <summary>
		/// Lower-cases the argument and compares it exactly to each stored extension, so ".M2PDB"
		/// finds "Product Database". An unknown extension yields an empty string, and a null
		/// argument throws on ToLower.
		/// </summary>
		public static string GetTypeName(string extension)
		{
			extension = extension.ToLower();
			foreach (M2ProfileType type in M2ProfileType.AllTypes)
			{
				if (type.Extension == extension)
					return type.Name;
			}
			return string.Empty;
		}

		/// <summary>
		/// Case-insensitive on both sides: "html form" returns ".m2htf". An unknown name gives an
		/// empty string, and a null name throws on ToLower.
		/// </summary>
		public static string GetExtension(string typeName)
		{
			typeName = typeName.ToLower();
			foreach (M2ProfileType type in M2ProfileType.AllTypes)
			{
				if (type.Name.ToLower() == typeName)
					return type.Extension;
			}
			return string.Empty;
		}

		/// <summary>
		/// Keeps the kinds whose IsApplicationData is false. All four are built with false, so the
		/// result is all four extensions in AllTypes order.
		/// </summary>
		public static string[] GetAllVisibleExtensions()
		{
			List<string> extList = new List<string>();
			foreach (M2ProfileType type in M2ProfileType.AllTypes)
			{
				if (!type.IsApplicationData)
					extList.Add(type.Extension);
			}
			return extList.ToArray();
		}

		public static string[] GetAllVisibleTypeNames()
		{
			List<string> names = new List<string>();
			foreach (M2ProfileType type in M2ProfileType.AllTypes)
			{
				if (!type.IsApplicationData)
					names.Add(type.Name);
			}
			return names.ToArray();
		}

		/// <summary>
		/// Uses the same case-insensitive name match as GetExtension but returns the instance
		/// itself, or null when nothing matches.
		/// </summary>
		public static M2ProfileType ConvertFrom(string typeName)
		{
			typeName = typeName.ToLower();
			foreach (M2ProfileType type in M2ProfileType.AllTypes)
			{
				if (type.Name.ToLower() == typeName)
					return type;
			}
			return null;
		}

		/// <summary>
		/// Only HTML Form and Print Template are built switchable, so this returns those two names.
		/// </summary>
		public static string[] GetAllSwitchableTypes()
		{
			List<string> list = new List<string>();
			foreach (M2ProfileType type in M2ProfileType.AllTypes)
			{
				if (type.IsCommonSwitchable)
					list.Add(type.Name);
			}
			return list.ToArray();
		}
	}
}
