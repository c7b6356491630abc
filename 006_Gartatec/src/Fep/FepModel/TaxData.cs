using System.ComponentModel;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel {
    //! The data of tax.
    public class TaxData : INotifyPropertyChanged {
        public TaxData() {
        }

        //! Copy-ctor.
        public TaxData(TaxData rhs) {
            _taxName = rhs.TaxName;
            _taxRate = rhs.TaxRate;
            _isUseTax = rhs.IsUseTax;
        }

        //! Return the representation string to xml.
        public override string ToString() {
            string ss = _taxRate == null ? string.Empty : _taxRate.ToString();
            // Pipes are stripped from the name so FromString can split on the first one. Layout is
            // "<rate>|<name>", plus "|UseTax" when flagged, e.g. "<rate>|State|UseTax".
            return ss + '|' + (_taxName ?? string.Empty).Replace("|", string.Empty) + (_isUseTax ? "|UseTax" : string.Empty);
        }

        //! Convert the string into the object.
        public static TaxData FromString(string str) {
            TaxData ret = new TaxData();
            // Null or empty input gives a default TaxData: empty name, rate 0.1 at precision 3,
            // not a use tax.
            if (string.IsNullOrEmpty(str))
                return ret;

            int tok = str.IndexOf('|');
            string name;
            PrecisionDouble? rate;
            bool useTax;
            // Without a pipe the whole string is read as the rate and the name is null.
            if (tok < 0) {
                name = null;
                rate = PrecisionDouble.FromString(str);
                useTax = false;
            }
            else {
                name = str.Substring(tok + 1).Replace("|UseTax", string.Empty);
                rate = PrecisionDouble.FromString(str.Substring(0, tok));
                useTax = str.Contains("|UseTax");
            }

            // Assigning through the properties applies the TaxRate rules, so a parsed rate outside
            // 0 to 1 is dropped and the 0.1 default stays.
            ret.TaxName = name;
            ret.TaxRate = rate;
            ret.IsUseTax = useTax;
            return ret;
        }

        //! Called if any property has been changed.
        public event PropertyChangedEventHandler PropertyChanged;

        //! Called if any property has been changed.
        protected void OnPropertyChanged(string prop) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #region Properties
        //! The name of the tax.
        public string TaxName {
            get {
                return _taxName;
            }
            set {
                if (_taxName == value)
                    return;

                _taxName = value;
                OnPropertyChanged("TaxName");
            }
        }
        //! The rate of the tax.
        public PrecisionDouble? TaxRate {
            get {
                return _taxRate;
            }
            set {
                if (value != null) {
                    // The value is rounded to precision 3 before the range check and the equality
                    // test. A value below 0 or above 1 is ignored without raising PropertyChanged.
                    // Null is accepted.
                    value = value.Value.EnsurePrecise(3);
                    if (GeoMath.AreGeoLess(value.Value.Value, 0.0) || GeoMath.AreGeoGreater(value.Value.Value, 1.0))
                        return;
                }

                if (value == _taxRate)
                    return;

                _taxRate = value;
                OnPropertyChanged("TaxRate");
            }
        }
        //! To identify if the tax is use-tax, a tax that is applied on local purchase has tax but not use-tax.
        public bool IsUseTax {
            get {
                return _isUseTax;
            }
            set {
                if (_isUseTax == value)
                    return;

                _isUseTax = value;
                OnPropertyChanged("IsUseTax");
            }

        }

        #endregion //Properties
        #region Private Data

        private string _taxName = string.Empty;
        private PrecisionDouble? _taxRate = new PrecisionDouble(0.1, 3);
        private bool _isUseTax = false;

        #endregion //Private Data
    }//end of TaxData
}//end of Gartatec.Fep.FepModel
