/*
 * Abstract base for print output targets. Subclasses supply paper size, DPI, text and image
 * measurement and all drawing on an opaque device context, plus applying and saving preferences
 * from an IPrintSetting. It also carries a change event that NotifyPrintViewChanged raises for
 * registered handlers.
 */
using System;

namespace Gartatec.Print
{
	public abstract class PrintView : IPrintView
    {
        #region Properties

        public abstract double PaperWidth { get; }
        public abstract double PaperHeight { get; }
        /// <summary>
        /// Minimum margins default to 0 unless a subclass overrides them.
        /// </summary>
        public virtual double MinWidthMargin { get { return 0.0; } }
        public virtual double MinHeightMargin { get { return 0.0; } }
        public abstract double PrinterDCPixelPerInch { get; }

        #endregion

		#region Methods
        
        public abstract SizePrt GetTextSize(string text, PrintFont font, double maxWidth);
        /// <summary>
        /// Passes double.MaxValue as the maximum width, so no wrapping limit applies.
        /// </summary>
        public virtual SizePrt GetTextSize(string text, PrintFont font)
        {
            return GetTextSize(text, font, double.MaxValue);
        }
        public abstract void DrawLine(object dc, PrintPen pen, PointPrt ptFrom, PointPrt ptTo);
        public abstract void DrawRect(object dc, PrintPen pen, uint? color, RectPrt rc);
        public abstract void DrawText(object dc, PrintFont font, string text, RectPrt rc, Rotation tr);
        public abstract SizePrt GetImageSize(string url);
        public abstract void DrawImage(object dc, string url, RectPrt rc, ImageHoriAlign horAlign, ImageVertAlign vertAlign, Rotation rotation);
        public abstract void DrawWaterMark(object dc, RectPrt rc);
        public abstract void DrawExtended(object dc, PrintObj obj);
        public abstract void ApplyPrefer(IPrintSetting ps);
        public abstract void SavePrefer(IPrintSetting ps);

        #endregion

        #region Event

        /// <summary>
        /// Handlers are kept by an EventHandlerMgr rather than a delegate field; the add and remove
        /// accessors forward to it.
        /// </summary>
        private IEventHandlerMgr _PrintViewChangedMgr = EventHandlerMgr.Create();
        public event EventHandler PrintViewChanged { add { _PrintViewChangedMgr.AddHandler(value); } remove { _PrintViewChangedMgr.RemoveHandler(value); } }
        public virtual void NotifyPrintViewChanged() { _PrintViewChangedMgr.DeliverEvent(this, EventArgs.Empty); }

        #endregion
    }
}
