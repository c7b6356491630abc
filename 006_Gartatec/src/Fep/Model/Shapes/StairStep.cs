/*
 * Adds an extra-top-rise flag to a stair polygon and reports ShapeType.StairStep. The flag is held
 * in a shape value, like the tread and rise lines. It round-trips through the isExtraTopRise XML
 * attribute after the base polygon data.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.Fep.Model.Shapes {
   public abstract class StairStep : StairPoly, IStairStep {
		/// <summary>
		/// Starts false; the property setter goes through SetIsExtraTopRise, which logs owner
		/// warnings.
		/// </summary>
		protected ShapeValueSt<bool> _isExtraTopRise = new ShapeValueSt<bool>(false);
      protected void SetIsExtraTopRise(bool value) { SetIsExtraTopRise(value, true); }
      protected void SetIsExtraTopRise(bool value, bool logOwnerWarning) {
         _isExtraTopRise.SetValue(this, SetIsExtraTopRise_ValueInner, value, logOwnerWarning);
      }
      /// <summary>
      /// Same as SetIsExtraTopRise but stores through SetLazyValue.
      /// </summary>
      protected void SetIsExtraTopRiseLazy(bool value, bool logOwnerWarning) {
         _isExtraTopRise.SetLazyValue(this, SetIsExtraTopRise_ValueInner, value, logOwnerWarning);
      }
      void SetIsExtraTopRise_ValueInner(bool value) {
         _isExtraTopRise.SetValueInner(value);
      }

      #region Ctor s

      protected StairStep() { }
      public StairStep(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine) : base(poly, treadLine, riseLine) { }
      #endregion

      #region IShape的类型和布局

      public override ShapeType ShapeType { get { return ShapeType.StairStep; } }

      public bool IsExtraTopRise { get { return _isExtraTopRise.Value; } set { SetIsExtraTopRise(value); } }

      #endregion

      #region IXmlable Members

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt) {
			base.FromXml(xmlEle, cnt);
         // base.FromXml runs first, so the polygon, tread, rise and side lines load before the
         // flag; a missing attribute reads as false.
         SetIsExtraTopRise(xmlEle.GetBoolAttribute("isExtraTopRise", default(bool)));
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt) {
			base.ToXml(xmlEle, cnt);
         xmlEle.SetAttribute("isExtraTopRise", _isExtraTopRise.Value, default(bool));
      }

		#endregion

	}
}
