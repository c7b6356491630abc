/*
 * A polygon region stored as an XML-storable 2D region and paired with the ICut it belongs to, an
 * offset vector, a failed flag and an optional IRollCut with its indexes. FromXml and ToXml
 * round-trip these values next to the base region's data. The static comparers sort ILayoutCut
 * instances by the cached GeoInfo.
 */
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using System.Xml;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("LayoutCut", IsUnique = true)]
	public sealed class LayoutCut : XmlRegion2d, ILayoutCut
	{
		public LayoutCut(Polygon2dObj frame, ICut cut, Vector2d rcOffseted)
			: base(frame, false)
		{
			_cut = cut;
			_rcOffseted = rcOffseted;
		}

		public LayoutCut(Region2dObj rhs, ICut cut, Vector2d rcOffseted)
			: base(rhs, false)
		{
			_cut = cut;
			_rcOffseted = rcOffseted;
		}

		/// <summary>
		/// The copy keeps the geometry, the same Cut object, the offset and Failed; RollCut stays
		/// null and both indexes stay -1 until they are set again.
		/// </summary>
		public ILayoutCut Clone()
		{
			var lc = new LayoutCut(GeoRegion, Cut, _rcOffseted);
			lc.Failed = Failed;

			return lc;
		}

		public ICut Cut
		{
			get { return _cut; }
		}

		public bool Failed
		{
			get { return _failed; }
			set { _failed = value; }
		}

		public Vector2d RectOffseted
		{
			get { return _rcOffseted; }
		}

		public IRoll Roll
		{
			// Null while no IRollCut has been assigned.
			get { return _rollCut?.Roll; }
		}

		public IRollCut RollCut
		{
			get { return _rollCut; }
			set { _rollCut = value; }
		}

		public Polygon2dObj GeoRegion
		{
			get { return this; }
		}

		public Poly2dInfo GeoInfo
		{
			get
			{
				// PolyInfo is read on first access, and the same object is returned on every later
				// call.
				if (_info == null)
					_info = PolyInfo;

				return _info;
			}
		}

		/// <summary>
		/// -1 means not set, and FromXml falls back to the same value when the attribute is
		/// missing.
		/// </summary>
		public int DuplicationIndex
		{
			get { return _duplicationIndex; }
			set { _duplicationIndex = value; }
		}

		public int IndexInRollCut
		{
			get { return _indexInRollCut; }
			set { _indexInRollCut = value; }
		}

		/// <summary>
		/// Starts from an empty Polygon2d with no cut; every other field keeps its declared
		/// default.
		/// </summary>
		private LayoutCut()
			: base(new Polygon2d())
		{
		}

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			_cut = XmlToolkit.FromChildElement(xmlEle, cnt, "cut") as ICut;
			_failed = XmlToolkit.GetBoolAttribute(xmlEle, "failed", false);
			// If the attribute is absent, the current _rcOffseted is kept rather than reset.
			_rcOffseted = XmlGeoToolkit.GetVector2dAttribute(xmlEle, "rcOffseted", _rcOffseted);
			_rollCut = XmlToolkit.FromChildElement(xmlEle, cnt, "rollCut") as IRollCut;
			_duplicationIndex = XmlToolkit.GetInt32Attribute(xmlEle, "duplicationIndex", -1);
			_indexInRollCut = XmlToolkit.GetInt32Attribute(xmlEle, "indexInRollCut", -1);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// The defaults passed here (false and -1) match those FromXml falls back to, so a
			// default value reads back unchanged.
			base.ToXml(xmlEle, cnt);

			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "cut", (IXmlable)_cut);
			XmlToolkit.SetAttribute(xmlEle, "failed", _failed, false);
			XmlGeoToolkit.SetAttribute(xmlEle, "rcOffseted", _rcOffseted);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "rollCut", (IXmlable)_rollCut);
			XmlToolkit.SetAttribute(xmlEle, "duplicationIndex", _duplicationIndex, -1);
			XmlToolkit.SetAttribute(xmlEle, "indexInRollCut", _indexInRollCut, -1);
		}

		/// <summary>
		/// Uses signed area, so orientation counts. With areas 5 and 3 the result is -1, and the
		/// larger cut sorts first.
		/// </summary>
		public static int CompareCutsByAreaDesc(ILayoutCut lhs, ILayoutCut rhs)
		{
			var lhsArea = lhs.GeoInfo.SignedArea;
			var rhsArea = rhs.GeoInfo.SignedArea;

			if (lhsArea > rhsArea)
				return -1;
			else if (lhsArea < rhsArea)
				return 1;
			else
				return 0;
		}

		public static int CompareCutsByWidthDesc(ILayoutCut lhs, ILayoutCut rhs)
		{
			var lhsWidth = lhs.GeoInfo.BoundingRect.Width;
			var rhsWidth = rhs.GeoInfo.BoundingRect.Width;

			if (lhsWidth > rhsWidth)
				return -1;
			else if (lhsWidth < rhsWidth)
				return 1;
			else
				return 0;
		}

		public static int CompareCutsByHeightDesc(ILayoutCut lhs, ILayoutCut rhs)
		{
			var lhsHeight = lhs.GeoInfo.BoundingRect.Height;
			var rhsHeight = rhs.GeoInfo.BoundingRect.Height;

			if (lhsHeight > rhsHeight)
				return -1;
			else if (lhsHeight < rhsHeight)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Ascending, unlike the other comparers: Right 2 sorts before Right 7.
		/// </summary>
		public static int CompareCutsByRightAsc(ILayoutCut lhs, ILayoutCut rhs)
		{
			var lhsRight = lhs.GeoInfo.BoundingRect.Right;
			var rhsRight = rhs.GeoInfo.BoundingRect.Right;

			if (lhsRight > rhsRight)
				return 1;
			else if (lhsRight < rhsRight)
				return -1;
			else
				return 0;
		}

		private ICut _cut = null;
		private bool _failed = false;
		private IRollCut _rollCut = null;
		private Poly2dInfo _info = null;
		private Vector2d _rcOffseted;
		private int _duplicationIndex = -1;
		private int _indexInRollCut = -1;
	}
}
