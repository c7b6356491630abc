/*
 * Holds a discount as a fixed amount, a percentage and a flag that picks which one applies, and
 * raises a property-change notification when any of the three changes. It also reads and writes
 * these values as attributes of an XML element. The setters skip notification when the new value
 * equals the old one. FromXml and ToXml work on the fields directly, so loading from XML raises no
 * change events.
 */
#region Using directives

using System.ComponentModel;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Measurement;
#endregion

namespace Gartatec.Fep.FepModel.WorkSheet
{
   [Xmlable ("DiscountData", IsUnique = false)]
   public class DiscountData: IDiscountData, IXmlable, INotifyPropertyChanged
   {
      #region public PrecisionDouble ConstantValue
      private PrecisionDouble? _constantValue;
      public PrecisionDouble? ConstantValue
      {
         get
         {
            return _constantValue;
         }
         set
         {
            // Comparing nullables, so null to null returns early, while null to a value or a value
            // to null notifies.
            if (_constantValue == value) return;
            _constantValue = value;
            OnPropertyChanged("ConstantValue");
         }
      }
      #endregion

      #region public PrecisionDouble Percentage
      private PrecisionDouble? _percentage;
      public PrecisionDouble? Percentage
      {
         get
         {
            return _percentage;
         }
         set
         {
            if (_percentage == value) return;
            _percentage = value;
            OnPropertyChanged("Percentage");
         }
      }
      #endregion

      #region public bool IsPercentage

      /// <summary>
      /// A new instance therefore starts as a fixed-amount discount with neither value set.
      /// </summary>
      private bool _isPercentage = false;
      public bool IsPercentage
      {
         get
         {
            return _isPercentage;
         }
         set
         {
            if (_isPercentage == value)
               return;
            _isPercentage = value;
            OnPropertyChanged("IsPercentage");
         }
      }
      #endregion

      #region public event PropertyChangedEventHandler PropertyChanged
      public event PropertyChangedEventHandler PropertyChanged;
      private void OnPropertyChanged(string proper)
      {
         // With no subscribers the change is silently dropped.
         if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(proper));
      }
      #endregion

      #region IXmlable Members

      public void FromXml(XmlElement xmlEle, IXmlContext cnt)
      {
         _constantValue = xmlEle.GetAttributeAsPrecisionDouble("constantValue");
         _percentage = xmlEle.GetAttributeAsPrecisionDouble("percentage");
         _isPercentage = xmlEle.GetBoolAttribute("isPercentage", false);
      }

      public void ToXml(XmlElement xmlEle, IXmlContext cnt)
      {
         // An unset amount is written as no attribute at all, so either value may be absent from
         // the element.
         if (_constantValue.HasValue)
            xmlEle.SetAttribute("constantValue", _constantValue.Value);
         if (_percentage.HasValue)
            xmlEle.SetAttribute("percentage", _percentage.Value);
         xmlEle.SetAttribute("isPercentage", _isPercentage, false);
      }
      #endregion
   }
}
