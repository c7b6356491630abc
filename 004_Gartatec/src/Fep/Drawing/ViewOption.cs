/*
 * Packs drawing visibility and layout flags into one 64-bit value held in a BitVector64. Each flag
 * has a single-bit mask and a bool property that reads or writes that bit through the vector's
 * indexer. Data exposes the raw long so it can be stored and rebuilt with the constructor.
 * Default, Thumbnail and Template are preset combinations.
 */
using Gartatec.Collections;

namespace Gartatec.Fep.Drawing
{
    public struct ViewOption
    {
        private const long _one = 1L;

        /// <summary>
        /// Masks use 1L so shifts of 32 and above stay in range; with an int, 1 &lt;&lt; 32 would
        /// wrap to 1 because the shift count is taken modulo 32. Bits 0 to 40 are used. They are
        /// static readonly, not const, so they cannot appear in switch case labels or attribute
        /// arguments.
        /// </summary>
        public static readonly long DiagramVisibleMask = 1L << 0;
        public static readonly long DimensionVisibleMask = 1L << 1;
        public static readonly long AssignmentVisibleMask = 1L << 2;
        public static readonly long SeamVisibleMask = 1L << 3;
        public static readonly long CutLabelVisibleMask = 1L << 4;
        public static readonly long WallVisibleMask = 1L << 5;
        public static readonly long TextureVisibleMask = 1L << 6;
        public static readonly long WallSectionVisibleMask = 1L << 7;
        public static readonly long LabelVisibleMask = 1L << 8;
        public static readonly long StartPointVisibleMask = 1L << 9;
        public static readonly long LayoutDirectionVisibleMask = 1L << 10;
        public static readonly long LinearAssignmentVisibleMask = 1L << 11;
        public static readonly long CountAssignmentVisibleMask = 1L << 12;
        public static readonly long AreaPatternVisibleMask = 1L << 13;
        public static readonly long ProductSummaryVisibleMask = 1L << 14;
        public static readonly long NoteVisibleMask = 1L << 15;
        public static readonly long RulerVisibleMask = 1L << 16;
        public static readonly long PlanImageVisibleMask = 1L << 17;
        public static readonly long CutDimensionVisibleMask = 1L << 18;
        public static readonly long TotalAreaVisibleMask = 1L << 19;
        public static readonly long ElevationVisibleMask = 1L << 20;
        public static readonly long DimensionLineVisibleMask = 1L << 21;
        public static readonly long HandwritingVisibleMask = 1L << 22;
        public static readonly long AssignmentUnderlayVisibleMask = 1L << 23;
        public static readonly long DoorDimensionVisibleMask = 1L << 24;
        public static readonly long CutSizeVisibleMask = 1L << 25;
        public static readonly long TileCutVisibleMask = 1L << 26;
        public static readonly long SelfCovingVisibleMask = 1L << 27;
        public static readonly long WallStackSizeVisibleMask = 1L << 28;
        public static readonly long ProductHatchVisibleMask = 1L << 29;
        public static readonly long HatchAsBlankVisibleMask = 1L << 30;
        public static readonly long TilePieceHatchVisibleMask = 1L << 31;
        public static readonly long StaticFontSizingMask = 1L << 32;
        public static readonly long SizeAlongTheWallMask = 1L << 33;
        public static readonly long SegmentVisibleMask = 1L << 34;
        public static readonly long MarkupVisibleMask = 1L << 35;
        public static readonly long HighlighterVisibleMask = 1L << 36;
        public static readonly long TableVisibleMask = 1L << 37;
        public static readonly long TopPlanCountVisibleMask = 1L << 38;
        public static readonly long RollProductGridMask = 1L << 39;
        public static readonly long PatternProductGridMask = 1L << 40;



        /// <summary>
        /// Default sets 32 of the 41 bits. It leaves off WallVisible, TextureVisible,
        /// CutDimensionVisible, TotalAreaVisible, CutSizeVisible, SelfCovingVisible,
        /// ProductHatchVisible, HatchAsBlankVisible and TilePieceHatchVisible. Being a struct,
        /// copying it into a variable gives an independent value, so callers can toggle flags
        /// without changing Default.
        /// </summary>
        public static readonly ViewOption Default = new ViewOption(
            DiagramVisibleMask | DimensionVisibleMask |
            AssignmentVisibleMask | LinearAssignmentVisibleMask | CountAssignmentVisibleMask | AreaPatternVisibleMask |
            SeamVisibleMask | CutLabelVisibleMask |
            WallSectionVisibleMask | LabelVisibleMask | LayoutDirectionVisibleMask |
            ProductSummaryVisibleMask | NoteVisibleMask | RulerVisibleMask | PlanImageVisibleMask |
            ElevationVisibleMask | DimensionLineVisibleMask | HandwritingVisibleMask | AssignmentUnderlayVisibleMask | DoorDimensionVisibleMask | TileCutVisibleMask | StartPointVisibleMask | WallStackSizeVisibleMask | StaticFontSizingMask | SizeAlongTheWallMask | SegmentVisibleMask | MarkupVisibleMask | HighlighterVisibleMask | TableVisibleMask | TopPlanCountVisibleMask | RollProductGridMask | PatternProductGridMask);

        /// <summary>
        /// Only bits 0, 2 and 20 are set; the linear, count and area-pattern assignment bits stay
        /// off even though AssignmentVisible is on.
        /// </summary>
        public static readonly ViewOption Thumbnail = new ViewOption(
            DiagramVisibleMask |
            AssignmentVisibleMask |
            ElevationVisibleMask);

        /// <summary>
        /// Only bit 0 is set, so every other flag reads false.
        /// </summary>
        public static readonly ViewOption Template = new ViewOption(
            DiagramVisibleMask);

        /// <summary>
        /// Holds all flags; since ViewOption is a struct, a setter changes only the copy it is
        /// called on, so a modified value must be written back to wherever it came from.
        /// </summary>
        private BitVector64 options;

        /// <summary>
        /// data is taken as the whole bit pattern, e.g. 5 (bits 0 and 2) gives DiagramVisible and
        /// AssignmentVisible true and all others false.
        /// </summary>
        public ViewOption(long data)
        {
            options = new BitVector64(data);
        }

        /// <summary>
        /// Round-trips with the constructor: new ViewOption(x.Data) has the same flags as x.
        /// </summary>
        public long Data
        {
            get { return options.Data; }
        }

        public bool DoorDimensionVisible
        {
            // Bit 24; on in Default, off in Thumbnail and Template.
            get { return options[DoorDimensionVisibleMask]; }
            set { options[DoorDimensionVisibleMask] = value; }
        }

        public bool HandwritingVisible
        {
            // Bit 22; on in Default only.
            get { return options[HandwritingVisibleMask]; }
            set { options[HandwritingVisibleMask] = value; }
        }

        public bool DimensionLineVisible
        {
            // Bit 21; on in Default only.
            get { return options[DimensionLineVisibleMask]; }
            set { options[DimensionLineVisibleMask] = value; }
        }

        public bool ElevationVisible
        {
            // Bit 20; the one flag Thumbnail sets besides diagram and assignment, and also on in
            // Default.
            get { return options[ElevationVisibleMask]; }
            set { options[ElevationVisibleMask] = value; }
        }

        public bool TotalAreaVisible
        {
            // Bit 19; off in every preset.
            get { return options[TotalAreaVisibleMask]; }
            set { options[TotalAreaVisibleMask] = value; }
        }

        public bool CutDimensionVisible
        {
            // Bit 18; off in every preset.
            get { return options[CutDimensionVisibleMask]; }
            set { options[CutDimensionVisibleMask] = value; }
        }

        /// <summary>
        /// 面积填充的可视性
        /// </summary>
        public bool AreaPatternVisible
        {
            // Bit 13; on in Default, off in Thumbnail and Template.
            get { return options[AreaPatternVisibleMask]; }
            set { options[AreaPatternVisibleMask] = value; }
        }

        /// <summary>
        /// 线性配材的可视性
        /// </summary>
        public bool LinearAssignmentVisible
        {
            // Bit 11; on in Default only, separate from the general assignment bit.
            get { return options[LinearAssignmentVisibleMask]; }
            set { options[LinearAssignmentVisibleMask] = value; }
        }

        /// <summary>
        /// 数字配材的可视性
        /// </summary>
        public bool CountAssignmentVisible
        {
            // Bit 12; on in Default only, separate from the general assignment bit.
            get { return options[CountAssignmentVisibleMask]; }
            set { options[CountAssignmentVisibleMask] = value; }
        }

        /// <summary>
        /// 图示的可视性
        /// </summary>
        public bool DiagramVisible
        {
            // Bit 0; set in all three presets and the only bit Template sets.
            get { return options[DiagramVisibleMask]; }
            set { options[DiagramVisibleMask] = value; }
        }

        /// <summary>
        /// 尺寸的可视性
        /// </summary>
        public bool DimensionVisible
        {
            // Bit 1; on in Default only.
            get { return options[DimensionVisibleMask]; }
            set { options[DimensionVisibleMask] = value; }
        }

        /// <summary>
        /// 配材的可视性
        /// </summary>
        public bool AssignmentVisible
        {
            // Bit 2; on in Default and Thumbnail, and read independently of the linear and count
            // assignment bits.
            get { return options[AssignmentVisibleMask]; }
            set { options[AssignmentVisibleMask] = value; }
        }

        /// <summary>
        /// 分缝线的可视性
        /// </summary>
        public bool SeamVisible
        {
            // Bit 3; on in Default only.
            get { return options[SeamVisibleMask]; }
            set { options[SeamVisibleMask] = value; }
        }

        /// <summary>
        /// 材料标签的可视性
        /// </summary>
        public bool CutLabelVisible
        {
            // Bit 4; on in Default only.
            get { return options[CutLabelVisibleMask]; }
            set { options[CutLabelVisibleMask] = value; }
        }

        /// <summary>
        /// 墙立面的可视性
        /// </summary>
        public bool WallVisible
        {
            // Bit 5; off in every preset.
            get { return options[WallVisibleMask]; }
            set { options[WallVisibleMask] = value; }
        }

        /// <summary>
        /// 颜色纹理渲染的可视性
        /// </summary>
        public bool TextureVisible
        {
            // Bit 6; off in every preset.
            get { return options[TextureVisibleMask]; }
            set { options[TextureVisibleMask] = value; }
        }

        /// <summary>
        /// 墙立面方向符号的可视性
        /// </summary>
        public bool WallSectionVisible
        {
            // Bit 7; on in Default only.
            get { return options[WallSectionVisibleMask]; }
            set { options[WallSectionVisibleMask] = value; }
        }

        public bool LabelVisible
        {
            // Bit 8; on in Default only.
            get { return options[LabelVisibleMask]; }
            set { options[LabelVisibleMask] = value; }
        }

        /// <summary>
        /// 起点标识的可视性
        /// </summary>
        public bool StartPointVisible
        {
            // Bit 9; on in Default only.
            get { return options[StartPointVisibleMask]; }
            set { options[StartPointVisibleMask] = value; }
        }

        /// <summary>
        /// 开料方向标识的可视性
        /// </summary>
        public bool LayoutDirectionVisible
        {
            // Bit 10; on in Default only.
            get { return options[LayoutDirectionVisibleMask]; }
            set { options[LayoutDirectionVisibleMask] = value; }
        }

        /// <summary>
        /// 清单的可视性
        /// </summary>
        public bool ProductSummaryVisible
        {
            // Bit 14; on in Default only.
            get { return options[ProductSummaryVisibleMask]; }
            set { options[ProductSummaryVisibleMask] = value; }
        }

        public bool NoteVisible
        {
            // Bit 15; on in Default only.
            get { return options[NoteVisibleMask]; }
            set { options[NoteVisibleMask] = value; }
        }

        public bool RulerVisible
        {
            // Bit 16; on in Default only.
            get { return options[RulerVisibleMask]; }
            set { options[RulerVisibleMask] = value; }
        }

        public bool PlanImageVisible
        {
            // Bit 17; on in Default only.
            get { return options[PlanImageVisibleMask]; }
            set { options[PlanImageVisibleMask] = value; }
        }

        public bool AssignmentUnderlayVisible
        {
            // Bit 23; on in Default only.
            get { return options[AssignmentUnderlayVisibleMask]; }
            set { options[AssignmentUnderlayVisibleMask] = value; }
        }

        public bool CutSizeVisible
        {
            // Bit 25; off in every preset.
            get { return options[CutSizeVisibleMask]; }
            set { options[CutSizeVisibleMask] = value; }
        }

        public bool TileCutVisible
        {
            // Bit 26; on in Default only.
            get { return options[TileCutVisibleMask]; }
            set { options[TileCutVisibleMask] = value; }
        }

        public bool SelfCovingVisible
        {
            // Bit 27; off in every preset.
            get { return options[SelfCovingVisibleMask]; }
            set { options[SelfCovingVisibleMask] = value; }
        }
        public bool WallStackSizeVisible
        {
            // Bit 28; on in Default only.
            get { return options[WallStackSizeVisibleMask]; }
            set { options[WallStackSizeVisibleMask] = value; }
        }

        public bool ProductHatchVisible
        {
            // Bit 29; off in every preset.
            get { return options[ProductHatchVisibleMask]; }
            set { options[ProductHatchVisibleMask] = value; }
        }

        public bool HatchAsBlankVisible
        {
            // Bit 30; off in every preset.
            get { return options[HatchAsBlankVisibleMask]; }
            set { options[HatchAsBlankVisibleMask] = value; }
        }

        public bool TilePieceHatchVisible
        {
            // Bit 31; off in every preset.
            get { return options[TilePieceHatchVisibleMask]; }
            set { options[TilePieceHatchVisibleMask] = value; }
        }

        /// <summary>
        /// 是否使用静态字体渲染图样
        /// </summary>
        public bool StaticFontSizing
        {
            // Bit 32, the first one that needs the 1L shift; on in Default only.
            get { return options[StaticFontSizingMask]; }
            set { options[StaticFontSizingMask] = value; }
        }

        /// <summary>
        /// 约束长度文字标注方向为铺装方向
        /// </summary>
        public bool SizeAlongTheWall
        {
            // Bit 33; on in Default only.
            get { return options[SizeAlongTheWallMask]; }
            set { options[SizeAlongTheWallMask] = value; }
        }

        /// <summary>
        /// 分段图的可视性
        /// </summary>
        public bool SegmentVisible
        {
            // Bit 34; on in Default only.
            get { return options[SegmentVisibleMask]; }
            set { options[SegmentVisibleMask] = value; }
        }

        /// <summary>
        /// 记号笔可视性
        /// </summary>
        public bool MarkupVisible
        {
            // Bit 35; on in Default only.
            get { return options[MarkupVisibleMask]; }
            set { options[MarkupVisibleMask] = value; }
        }

        /// <summary>
        /// 荧光笔可视性
        /// </summary>
        public bool HighlighterVisible
        {
            // Bit 36; on in Default only.
            get { return options[HighlighterVisibleMask]; }
            set { options[HighlighterVisibleMask] = value; }
        }

        /// <summary>
        /// 计算表格可视性
        /// </summary>
        public bool TableVisible
        {
            // Bit 37; on in Default only.
            get { return options[TableVisibleMask]; }
            set { options[TableVisibleMask] = value; }
        }

        public bool TopPlanCountVisible
        {
            // Bit 38; on in Default only.
            get { return options[TopPlanCountVisibleMask]; }
            set { options[TopPlanCountVisibleMask] = value; }
        }

        /// <summary>
        /// 板材排版方格线可视性
        /// </summary>
        public bool RollProductGridVisible
        {
            // Bit 39; the property name adds Visible but the mask name does not; on in Default
            // only.
            get { return options[RollProductGridMask]; }
            set { options[RollProductGridMask] = value; }
        }

        /// <summary>
        /// 花盘排版方格线可视性
        /// </summary>
        public bool PatternProductGridVisible
        {
            // Bit 40, the highest bit used; on in Default only.
            get { return options[PatternProductGridMask]; }
            set { options[PatternProductGridMask] = value; }
        }
        
    }
}
