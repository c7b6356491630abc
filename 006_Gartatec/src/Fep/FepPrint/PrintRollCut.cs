/*
 * A page element bound to an IRollCut, holding a zoom (0.5 by default) together with a logical
 * draw offset and width. GetWidth and GetHeight convert logical lengths to device lengths at that
 * zoom. The copy constructor carries over all three values.
 */
using Gartatec.GeometryLib;
using Gartatec.Print;
using Gartatec.Xmlable;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.FepPrint
{
    public class PrintRollCut : PrintElement
    {
        private double _zoom = 0.5;
        private double _logicalDrawOffset = 0;
        private double _logicalDrawWidth = 0;

        public PrintRollCut()
        {}

        protected PrintRollCut(PrintRollCut rhs)
            : base(rhs)
        {
            _zoom = rhs._zoom;
            _logicalDrawOffset = rhs._logicalDrawOffset;
            _logicalDrawWidth = rhs._logicalDrawWidth;
        }

        public override PrintObj Clone(bool withChildren)
        {
            PrintRollCut pp = new PrintRollCut(this);
            return pp;
        }
        #region IPrintObj Interface
        public override bool IsExtended { get { return true; } }
        #endregion IPrintObj Interface

        #region Private
        public double Zoom
        {
            get { return _zoom; }
            set { _zoom = value; }
        }

        public double LogicalDrawOffset
        {
            get { return _logicalDrawOffset; }
            set { _logicalDrawOffset = value; }
        }

        public double LogicalDrawWidth
        {
            get { return _logicalDrawWidth; }
            set { _logicalDrawWidth = value; }
        }

        public IRollCut RollCut
        {
            get { return this.DataContext as IRollCut; }
            set { this.DataContext = value; }
        }

        //Only for PrintRollCuts
        public double GetWidth(IFepPrintView pv)
        {
            // Returns 0 when there is no view or roll cut. Otherwise it gives the device length of
            // the logical draw width at Zoom.
            if (pv == null || RollCut == null)
                return 0;
            return pv.LogicalToDeviceLength(Zoom, _logicalDrawWidth);
        }
        /// <summary>
        /// Unlike GetWidth, the height comes from the roll cut's own rectangle rather than from a
        /// stored draw length.
        /// </summary>
        public double GetHeight(IFepPrintView pv)
        {
            if (pv == null || RollCut == null)
                return 0;
            return pv.LogicalToDeviceLength(Zoom, RollCut.RollCutRect.Height);
        }
        #endregion Private
    }
}
