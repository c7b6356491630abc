/*
 * Print-layer contracts. IPrintView is the surface a print document measures text and images on
 * and draws lines, rectangles, text, images and watermarks onto. IPrintSetting carries culture,
 * page-merge and title options plus nullable printer and page preferences. The dc argument is
 * typed object, so each implementation supplies its own kind of drawing context.
 */
using System;
using System.Xml.Serialization;

namespace Gartatec.Print
{
    public interface IPrintView
    {
        double PaperWidth { get; }

        double PaperHeight { get; }

        double MinWidthMargin { get; }

        double MinHeightMargin { get; }

        double PrinterDCPixelPerInch { get; }

        SizePrt GetTextSize(string text, PrintFont font);

        SizePrt GetTextSize(string text, PrintFont font, double maxWidth);

        void DrawLine(object dc, PrintPen pen, PointPrt ptFrom, PointPrt ptTo);

        void DrawRect(object dc, PrintPen pen, uint? color, RectPrt rc);

        void DrawText(object dc, PrintFont font, string text, RectPrt rc, Rotation tr);

        SizePrt GetImageSize(string url);

        void DrawImage(object dc, string url, RectPrt rc, ImageHoriAlign horAlign, ImageVertAlign vertAlign, Rotation rotation);

        void DrawWaterMark(object dc, RectPrt rc);

        void DrawExtended(object dc, PrintObj obj);

        event EventHandler PrintViewChanged;

        void NotifyPrintViewChanged();

        /// <summary>
        /// ApplyPrefer and SavePrefer connect the view with the Prefer properties of IPrintSetting.
        /// </summary>
        void ApplyPrefer(IPrintSetting ps);

        void SavePrefer(IPrintSetting ps);
    }


    public enum ColWidthType
    {
        Star,
        Question,
        Pixel,
        Percent,
        Text
    }

    public enum HoriAlignment
    {
        Center,
        Left,
        Right
    }

    public enum ImageLayout
    {
        None = 0,
        FitWidth,
        FitHeight,
    }

    /// <summary>
    /// Stretch comes after the three positions in both image alignment enums, at value 3.
    /// </summary>
    public enum ImageHoriAlign
    {
        Center = 0,
        Left,
        Right,
        Stretch,
    }

    public enum ImageVertAlign
    {
        Center = 0,
        Top,
        Bottom,
        Stretch,
    }

    public interface IPrintSetting : Gartatec.Xmlable.IXmlable
    {
        string CultrueName { get; set; }

        bool MergePagesIfPossible { get; set; }

        bool ShowPageTitle { get; set; }

        PrintOptions Options { get; }

        event EventHandler PrintSettingChanged;

        void NotifyPrintSettingChanged();

        void OnDocumentLayouted(PrintDocument pd);

        string PreferPrinter { get; set; }

        /// <summary>
        /// Each preference is nullable, which gives a no-value state distinct from false or zero.
        /// </summary>
        bool? PreferLandscape { get; set; }

        PrintPapeSize? PreferPageSize { get; set; }

        double? PreferPageWidth { get; set; }

        double? PreferPageHeight { get; set; }
    }
}
