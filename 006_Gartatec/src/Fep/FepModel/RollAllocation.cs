/*
 * Models the rolls available for a layout: each RollAllocationData is one dye lot with a roll
 * length and a count of identical rolls, and RollAllocationInfo holds an ordered list of them plus
 * a dye-lot mixing option. Both persist to XML and raise PropertyChanged. The dye-lot methods
 * subtract a per-roll margin from each length to get usable length, total it per lot or find the
 * next usable entry, and RemoveDyeLot consumes one roll by the index GetRollDyeLotLenInd returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec;
using Gartatec.Fep;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Production;
using System.ComponentModel;
using System.Xml;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("RollAllocationData", IsUnique = false, OnlyRefByOwner = true)]
    public class RollAllocationData : IXmlable
        , INotifyPropertyChanged
    {
        private PrecisionDouble _rollLength;
        private string _dyeLotNum = string.Empty;
        private int _rollCount = 1;

        /// <summary>
        /// The initial roll length depends on the measurement system active when the object is
        /// built, with precision -1.
        /// </summary>
        public RollAllocationData() 
        {
            double len = Measure.CurrentSystem == MeasureSystem.Imperial ? 45720 : 50000;
            _rollLength = new PrecisionDouble(len, -1);
        }
        /// <summary>
        /// Copies all three fields; RollAllocationInfo.CopyFrom uses this so each list holds its
        /// own entries.
        /// </summary>
        public RollAllocationData(RollAllocationData rhs)
        {
            _dyeLotNum = rhs._dyeLotNum;
            _rollLength = rhs._rollLength;
            _rollCount = rhs._rollCount;
        }
        /// <summary>
        /// Trims the dye lot but keeps null as null, unlike the DyeLotNum setter, which turns null
        /// into an empty string; length and count are stored as given, without the MinRollLength
        /// clamp.
        /// </summary>
        public RollAllocationData(string dyeLot, PrecisionDouble len, int cnt)
        {
            _dyeLotNum = dyeLot == null ? null : dyeLot.Trim();
            _rollLength = len;
            _rollCount = cnt;
        }
        public string DyeLotNum
        {
            get { return _dyeLotNum; }
            set 
            {
                // Null becomes an empty string and other names are trimmed; the event fires on
                // every assignment, even of an unchanged value.
                value = value == null ? string.Empty : value.Trim();
                _dyeLotNum = value;
                OnPropertyChanged("DyeLotNum");
            }
        }
        public PrecisionDouble RollLength
        {
            get { return _rollLength; }
            set 
            {
                // Lengths below the minimum for the current measurement system are raised to that
                // minimum, so under the non-imperial branch a value of 500 becomes 1000.
                value = value.Value < MinRollLength.Value ? MinRollLength : value;
                _rollLength = value;
                OnPropertyChanged("RollLength");
            }
        }
        /// <summary>
        /// Recomputed on every call, so the clamp follows the measurement system in force when
        /// RollLength is set.
        /// </summary>
        private static PrecisionDouble MinRollLength
        {
            get
            {
                if (Measure.CurrentSystem == MeasureSystem.Imperial)
                {
                    return new PrecisionDouble(914.4000000000001, LengthPrecision.Centimeter);
                }
                else
                {
                    return new PrecisionDouble(1000, LengthPrecision.Centimeter);
                }
            }
        }
        public int RollCount
        {
            get { return _rollCount; }
            // Not checked; RemoveDyeLot removes an entry only when its count reaches exactly zero.
            set
            {
                _rollCount = value;
                OnPropertyChanged("RollCount");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // A null dye lot stays null after trimming, and a missing rollCount becomes 1.
            _dyeLotNum = XmlToolkit.GetAttribute(xmlEle, "dyeLotNum");
            _dyeLotNum = _dyeLotNum == null ? null : _dyeLotNum.Trim();
            _rollLength = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "rollLength", _rollLength);
            _rollCount = XmlToolkit.GetInt32Attribute(xmlEle, "rollCount", 1);
        }

        public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "dyeLotNum", _dyeLotNum);
            XmlProdToolkit.SetAttribute(xmlEle, "rollLength", _rollLength);
            XmlToolkit.SetAttribute(xmlEle, "rollCount", _rollCount, 1);
        }
        /// <summary>
        /// Lengths must match exactly, so values differing only by rounding noise count as
        /// different.
        /// </summary>
        public bool IsSameWith(RollAllocationData rhs)
        {
            if (this == rhs) { return true; }
            if (rhs == null) { return false; }
            return _dyeLotNum == rhs._dyeLotNum &&
                _rollLength.IsExactlyEqual(rhs._rollLength) &&
                _rollCount == rhs.RollCount;
        }
        /// <summary>
        /// Order-sensitive: the same entries in another order are not the same. Two null lists, or
        /// the same instance twice, count as the same.
        /// </summary>
        public static bool AreSame(IList<RollAllocationData> lhs, IList<RollAllocationData> rhs)
        {
            if (lhs == rhs) { return true; }
            if (lhs == null || rhs == null) { return false; }
            if (lhs.Count != rhs.Count) { return false; }
            for (int i = 0; i < lhs.Count; i++)
            {
                if (!lhs[i].IsSameWith(rhs[i])) { return false; }
            }
            return true;
        }
    }

    [Xmlable("RollAllocationInfo", IsUnique = false, OnlyRefByOwner = true)]
    public sealed class RollAllocationInfo : IXmlable
        , INotifyPropertyChanged
    {
        private List<RollAllocationData> _datas = 
            new List<RollAllocationData>();
        private DyeLotMixOption _dyeLotMixOption = DyeLotMixOption.None;

        /// <summary>
        /// Returns the live list, so edits through it change the stored allocation without raising
        /// any event.
        /// </summary>
        public IList<RollAllocationData> Datas
        {
            get { return _datas; }
        }
        public DyeLotMixOption DyeLotMixOption
        {
            get { return _dyeLotMixOption; }
            set
            {
                if (_dyeLotMixOption == value) { return; }
                _dyeLotMixOption = value;
                OnPropertyChanged("DyeLotMixOption");
            }
        }
        /// <summary>
        /// Two empty lists are equal even when their mix options differ, because the count check
        /// returns before the option is compared; otherwise entries are compared pairwise in order.
        /// </summary>
        public bool IsSameWith(RollAllocationInfo rhs)
        {
            if (rhs == null) { return false; }
            if (this == rhs) { return true; }
            if (_datas.Count != rhs._datas.Count) { return false; }
            if (_datas.Count == 0) { return true; }
            if (_dyeLotMixOption != rhs._dyeLotMixOption) { return false; }
            for (int i = 0; i < _datas.Count; i++)
            {
                if (!_datas[i].IsSameWith(rhs._datas[i])) { return false; }
            }
            return true;
        }
        public void CopyFrom(RollAllocationInfo rhs)
        {
            if (rhs == null || this == rhs) { return; }
            CopyFrom(rhs._datas);
            _dyeLotMixOption = rhs._dyeLotMixOption;
            OnPropertyChanged(null);
        }
        /// <summary>
        /// Replaces the contents with fresh copies of each entry, so later edits to the source
        /// entries do not reach this list; this overload raises no event itself.
        /// </summary>
        public void CopyFrom(IList<RollAllocationData> datas)
        {
            if (datas == null || _datas == datas) { return; }
            _datas.Clear();
            foreach (RollAllocationData data in datas)
            {
                _datas.Add(new RollAllocationData(data));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region IXmlable Members

        public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.FromChildElement<RollAllocationData>
                (xmlEle, cnt, "datas", _datas);
            _dyeLotMixOption = XmlToolkit.GetEnumAttribute<DyeLotMixOption>(xmlEle, "dyeLotMixOption", DyeLotMixOption.None);
        }

        public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElement<RollAllocationData>(xmlEle, cnt,
                "datas", _datas, null);
            XmlToolkit.SetEnumAttribute<DyeLotMixOption>(xmlEle, "dyeLotMixOption", _dyeLotMixOption, DyeLotMixOption.None);
        }
        #endregion

        #region dye lot
        /// <summary>
        /// Each roll shorter than twice the margin is skipped, and each kept entry adds (length -
        /// margin) × count to its lot. With margin 100 and entries A 5000×2, A 3000×1 and B 150×4,
        /// A totals 4900×2 + 2900 = 12700 and B is dropped. Named lots come out in order of first
        /// appearance, the empty-named lot last.
        /// </summary>
        public List<KeyValuePair<string, double>> GetDyeLots(double margin)
        {
            List<string> dyelots = new List<string>();
            Dictionary<string, double> dyelotLens = 
                new Dictionary<string, double>();
            foreach (RollAllocationData data in _datas)
            {
                if (data.RollLength.Value < margin * 2) { continue; }

                double origLen;
                // origLen is 0 for a lot not yet seen, so its first entry starts the sum; only
                // non-empty names are queued here.
                if (!dyelotLens.TryGetValue(data.DyeLotNum, out origLen) &&
                    !string.IsNullOrEmpty(data.DyeLotNum))
                {
                    dyelots.Add(data.DyeLotNum);
                }
                dyelotLens[data.DyeLotNum] =
                    origLen + (data.RollLength.Value - margin) * data.RollCount;
            }

            // Appending the empty name puts the unnamed lot last; it yields a result only if some
            // kept entry had an empty lot.
            dyelots.Add(string.Empty);

            //std result
            List<KeyValuePair<string, double>> results =
                new List<KeyValuePair<string, double>>();
            foreach (string dyelot in dyelots)
            {
                double len;
                if (dyelotLens.TryGetValue(dyelot, out len))
                {
                    results.Add(new KeyValuePair<string, double>(dyelot, len));
                }
            }
            return results;
        }

        /// <summary>
        /// Picks the lot whose total usable length exceeds len by the smallest amount; a total
        /// equal to len is rejected, and on ties the earlier lot wins. Totals A 12700 and B 8000
        /// with len 7000 give B. Returns null when no lot is long enough, or an empty string for
        /// the unnamed lot.
        /// </summary>
        public string GetTargetDyeLot(double len, double margin)
        {
            double minLenDif = double.MaxValue;
            string targetDyelot = null;
            List<KeyValuePair<string, double>> dyelots = GetDyeLots(margin);
            foreach (KeyValuePair<string, double> dyelot in dyelots)
            {
                if (dyelot.Value > len && dyelot.Value - len < minLenDif)
                {
                    minLenDif = dyelot.Value - len;
                    targetDyelot = dyelot.Key;
                }
            }
            return targetDyelot;
        }
        /// <summary>
        /// With a null dyelot, the first entry is chosen only when DyeLotMixOption is not None, and
        /// its length is not checked against the margin. With a named lot, the first entry at least
        /// twice the margin long is chosen, from that lot when the option is None or from any lot
        /// otherwise. No match yields a null lot, def and index -1.
        /// </summary>
        public RollDyeLotLenInd GetRollDyeLotLenInd(string dyelot, double margin, double def)
        {
            if (dyelot == null)
            {
                if (DyeLotMixOption == DyeLotMixOption.None || _datas.Count == 0)
                {
                    return new RollDyeLotLenInd(null, def, -1);
                }
                RollAllocationData data = _datas[0];
                return new RollDyeLotLenInd(data.DyeLotNum, data.RollLength.Value - margin, 0);
            }
            for (int i = 0; i < _datas.Count; i++)
            {
                RollAllocationData data = _datas[i];
                if (data.DyeLotNum != dyelot &&
                    DyeLotMixOption == DyeLotMixOption.None)
                {
                    continue;
                }
                if (data.RollLength.Value < margin * 2) { continue; }

                return new RollDyeLotLenInd(data.DyeLotNum, 
                    data.RollLength.Value - margin, i);
            }
            return new RollDyeLotLenInd(null, def, -1);
        }
        /// <summary>
        /// Index -1, the def fallback, removes nothing. Removing an entry shifts later entries
        /// down, so an index obtained before a removal can point at a different entry afterwards.
        /// </summary>
        public void RemoveDyeLot(RollDyeLotLenInd dyeInd)
        {
            if (dyeInd == null || dyeInd.Index < 0) { return; }
            int ind = dyeInd.Index;
            RollAllocationData data = _datas[ind];
            data.RollCount--;
            if (data.RollCount == 0)
            {
                _datas.RemoveAt(ind);
            }
        }
        #endregion
    }
}
