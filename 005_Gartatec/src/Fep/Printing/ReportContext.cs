/*
 * Holds page setup for report printing: margins, page bounds in points and page direction. A
 * project-report subclass adds content options and copies them to and from the static Setting
 * properties. Setting the direction rebuilds Bounds with width and height swapped. ContentBounds
 * is recomputed from Bounds minus Margin on every read, so it reflects whatever those hold at that
 * moment. ScaleAttribute attaches a scale to cut sheet size enum values, which GetCutSheetScale
 * reads back.
 */
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Setting;
using System;
using Gartatec.Utilities;

namespace Gartatec.Fep.Printing
{
    public struct Margin
    {
		public static readonly Margin Empty = new Margin(0, 0, 0, 0);

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }

        public Margin(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

	/// <summary>
	/// Looked up on the CutSheetSize enum value by GetCutSheetScale through EnumHelper.
	/// </summary>
	public class ScaleAttribute : Attribute
	{
        public float Scale { get; set; }

        public ScaleAttribute(float scale)
		{
            Scale = scale;
		}
	}

    public class ProjectReportContext : ReportContext
    {
		public ReportTypes[] ReportType { get; set; }

        public CutSheetSizeOption CutSheetSize { get; set; }

        public bool PutDiagramInOnePage { get; set; }

        public bool IsShowLegend { get; set; }

        public bool IsShowCustomer { get; set; }

        public bool IsShowJobSite { get; set; }

        public bool IsSeparateCutSheetProduct { get; set; }

        public bool IsShowCutList { get; set; }

        /// <summary>
        /// Project reports use side margins only, 16 points left and right with none top and
        /// bottom, on a portrait letter page.
        /// </summary>
        public ProjectReportContext()
        {
            Margin = new Margin(16f, 0f, 16f, 0f);

            Bounds = new Rect2d(0, 0, 612d, 792d);           // 8.5in x 11in

            ReportType = null;

            CutSheetSize = CutSheetSizeOption.Medium;

            PutDiagramInOnePage = IsSeparateCutSheetProduct = false;

            IsShowLegend = IsShowCustomer = IsShowJobSite = true;
        }

        /// <summary>
        /// The object initializer runs after the constructor, so assigning Diretion from a
        /// landscape setting swaps the constructor's portrait Bounds. ReportType and Margin are not
        /// read from settings and keep their constructor values.
        /// </summary>
        public static ProjectReportContext FromSetting()
        {
            return new ProjectReportContext
            {
                Diretion = Setting.ReportDirection,
                CutSheetSize = Setting.CutSheetSize,
                PutDiagramInOnePage = Setting.IsPutDiagramInOnePage,
                IsShowLegend = Setting.IsShowLegend,
                IsShowCustomer = Setting.IsShowCustomer,
                IsShowJobSite = Setting.IsShowJobSite,
                IsSeparateCutSheetProduct = Setting.IsSeparateCutSheetProducts,
                IsShowCutList = Setting.IsShowCutList
            };
        }

        /// <summary>
        /// Writes back exactly the eight values FromSetting reads, so a save followed by a load
        /// round-trips them.
        /// </summary>
        public void SaveToSetting()
        {
            Setting.ReportDirection = Diretion;
            Setting.CutSheetSize = CutSheetSize;
            Setting.IsPutDiagramInOnePage = PutDiagramInOnePage;
            Setting.IsShowLegend = IsShowLegend;
            Setting.IsShowCustomer = IsShowCustomer;
            Setting.IsShowJobSite = IsShowJobSite;
            Setting.IsSeparateCutSheetProducts = IsSeparateCutSheetProduct;
            Setting.IsShowCutList = IsShowCutList;
        }

        /// <summary>
        /// Returns the scale declared by the ScaleAttribute on the current CutSheetSize member.
        /// </summary>
        public float GetCutSheetScale()
		{
            var scaleAttr = EnumHelper.GetAttribute(CutSheetSize, typeof(ScaleAttribute)) as ScaleAttribute;
            return scaleAttr.Scale;
		}
    }

    public class ReportContext
    {
		/// <summary>
		/// Backing field that the setter compares against, so assigning the current direction again
		/// does not swap Bounds a second time.
		/// </summary>
		ReportDirection direction;
        public Margin Margin { get; set; }

        // default to letter, size is 8.5x11in,
        public Rect2d Bounds { get; set; }

        public ReportDirection Diretion
        {
            get => direction;
            set
            {
                // Only an actual change swaps the page. The constructor sets the field directly to
                // Portrait, so the default letter bounds are left unswapped.
                if (value != direction)
                {
                    direction = value;

                    // A change of direction rebuilds Bounds with width and height swapped.
                    Bounds = new Rect2d(Bounds.Left, Bounds.Bottom + Bounds.Width, Bounds.Left + Bounds.Height, Bounds.Bottom);
                }
            }
        }

        // Content area bounds
        public Rect2d ContentBounds
        {
            // Offset by the left and top margins and shrunk by both margins on each axis. For the
            // default 612 by 792 page with 16-point margins, this passes a width of 580 and a
            // height of 760.
            get => new Rect2d(Margin.Left,
                              Margin.Top,
                              Bounds.Width - Margin.Left - Margin.Right,
                              Bounds.Height - Margin.Top - Margin.Bottom);
        }

        public ReportContext()
        {
            // Base reports get 16-point margins on all four sides.
            Margin = new Margin(16f, 16f, 16f, 16f);

            Bounds = new Rect2d(0, 0, 612d, 792d);           // 8.5in x 11in

            direction = ReportDirection.Portrait;
        }
    }
}
