/*
 * Builds the text labels printed on rolls and cuts. Roll positions become letters through
 * IndexToAlphabets, piece positions become 1-based numbers, and the parts are joined with
 * SeperateChar. Room labels add dye lot and group in parentheses, while layout labels add shape
 * name, size and group step by step according to the CutLabelStyle. A null input or a negative
 * index yields an empty string instead of a label.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Cut Labeling and need to translat 
    /// </summary>
    public static class CutLabeling
    {
        // the character between sequence number and shape name
        public static readonly char SeperateChar = '.';

        /// <summary>
        /// Converts a zero-based index to letters by repeated division by 26, putting each
        /// remainder in front as A to Z. Examples: 0 gives "A", 25 gives "Z", and 26 gives
        /// remainder 0 then quotient 1, so "BA". The do-while makes 0 still produce one letter.
        /// </summary>
        public static string IndexToAlphabets(int ind)
        {
            StringBuilder sb = new StringBuilder(3);
            do
            {
                int index = ind % 26;
                ind = ind / 26;

                sb.Insert(0, (char)((int)'A' + index));
            }
            while (ind > 0);

            return sb.ToString();
        }

        public static string GetRollCutLabel(IRollCut rollCut)
        {
            if (rollCut == null)
                return String.Empty;

            if (rollCut.IndexInAllRolls < 0)
                return String.Empty;

            return IndexToAlphabets(rollCut.IndexInAllRolls);
        }

        #region Room Cut Section
        public static string GetRoomCutLabel(ICut cut)
        {
            if (cut == null)
                return String.Empty;

            if (cut.PieceCutIndexInRollCut < 0 || cut.RollCutIndexInAllRolls < 0)
                return String.Empty;

            return GetRoomCutSeqeunceString(cut);
        }

        /// <summary>
        /// Example: roll index 1, piece index 2, dye lot X and group G give "B.3(X)(G)"; an empty
        /// dye lot or group simply leaves its parentheses out.
        /// </summary>
        private static string GetRoomCutSeqeunceString(ICut cut)
        {
            StringBuilder sbResult = new StringBuilder();
            sbResult.Append(IndexToAlphabets(cut.RollCutIndexInAllRolls));
            sbResult.Append(SeperateChar);
            sbResult.Append((cut.PieceCutIndexInRollCut + 1).ToString());

            // dye-lot should be closed with '(' and ')'
            if (!String.IsNullOrEmpty(cut.DyeLot))
            {
                sbResult.Append('(');
                sbResult.Append(cut.DyeLot);
                sbResult.Append(')');
            }

            // group should be closed with '(' and ')'
            if (!String.IsNullOrEmpty(cut.Group))
            {
                sbResult.Append('(');
                sbResult.Append(cut.Group);
                sbResult.Append(')');
            }

            return sbResult.ToString();
        }
        #endregion

        #region Layout CutLabel  
        /// <summary>
        /// Each style level adds to what the lower levels produce, so the comparisons depend on the
        /// CutLabelStyle values being ordered from fewest to most parts. Example with piece index 0
        /// in roll index 2 and shape label R: ExceptShape gives "C.1", ExceptSize gives "C.1.R",
        /// and Completed adds a new line with the size.
        /// </summary>
        public static string GetLayoutCutLabel(ILayoutCut cut, CutLabelStyle style)
        {
            if (cut == null || cut.RollCut  == null)
                return String.Empty;

            if (cut.IndexInRollCut < 0 || cut.RollCut.IndexInAllRolls < 0)
                return String.Empty;

            StringBuilder result = new StringBuilder(20);

            // add index in allrolls+ index in roll
            result.Append(cut.IndexInRollCut + 1);
            if (style >= CutLabelStyle.ExceptShape)
            {
                result.Insert(0, SeperateChar);
                result.Insert(0, IndexToAlphabets(cut.RollCut.IndexInAllRolls));
            }

            if (style >= CutLabelStyle.ExceptSize)
            {
                result.Append(GetShapeLabel(cut));
            }

            if (style >= CutLabelStyle.Completed)
            {
                result.AppendLine();
                result.Append(GetCutSize(cut));
            }

            if (style >= CutLabelStyle.CompletedWithGroup)
            {
                if (cut.Cut != null && !String.IsNullOrEmpty(cut.Cut.Group))
                {
                    result.AppendLine();
                    result.Append('(');
                    result.Append(cut.Cut.Group);
                    result.Append(')');
                }
            }

            // The first-cut star is inserted last so it lands in front of the roll letter, on the
            // first line of a multi-line label.
            if (cut.Cut != null && cut.Cut.IsFirstCut)
                result.Insert(0, "*");

            return result.ToString();
        }

        /// <summary>
        /// Height comes first, then width, both taken from the bounding rectangle of the cut region
        /// and formatted by Measure; the cut must not be null.
        /// </summary>
        public static string GetCutSize(ILayoutCut cut)
        {
            StringBuilder result = new StringBuilder();

            // get size of cut
            GeometryLib.Rect2d rectSize = cut.GeoRegion.BoundingRect;

            result.Append(Measure.LengthToString(rectSize.Height));
            result.Append(" x ");
            result.Append(Measure.LengthToString(rectSize.Width));

            return result.ToString();
        }

        public static string GetShapeLabel(ILayoutCut cut)
        {
            StringBuilder result = new StringBuilder();

            // Without a top-level shape this part is empty, so the layout label then ends at the
            // piece number.
            ITopLevelShape ts = Shape.GetTopLevelShape(cut.Cut);
            if (ts != null)
            {
                result.Append(SeperateChar);
                result.Append(ts.Label);

                // for stairway
                if (ts.ShapeType == ShapeType.Stairway)
                {
                    string stepIndex = GetStairStepString(ts, cut);
                    if (stepIndex != null)
                    {
                        result.AppendLine();
                        result.Append(stepIndex);
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Collects the distinct step indexes of the source shapes behind the cut's stair plan
        /// region, in the order the sources are listed. Returns null when the shape is not an
        /// IFepStairway, the cut has no stair plan region, or no source sits under a step.
        /// </summary>
        private static string GetStairStepString(ITopLevelShape ts, ILayoutCut cut)
        {
            IFepStairway fs = ts as IFepStairway;
            IStairPlanRegion spr = Shape.GetParentShape<IStairPlanRegion>(cut.Cut);

            if (fs == null || spr == null)
                return null;

            IList<IShape> sources = fs.GetStairRegionSource(spr);
            List<int> stepIndexes = new List<int>();

            // find all step index of cut lines
            for (int i = 0; i < sources.Count; i++)
            {
                IStairStep ss = Shape.GetParentShape<IStairStep>(sources[i]);
                if (ss == null)
                    continue;

                int index = fs.GetStepIndex(ss);
                if (!stepIndexes.Contains(index))
                    stepIndexes.Add(index);
            }

            // if have no step found then return null
            if (stepIndexes.Count == 0)
                return null;

            // 4th~6th step:
            StringBuilder sbStepString = new StringBuilder();
            sbStepString.Append('(');
            // Uses the first and last index found, not the smallest and largest; indexes 3, 4, 5
            // give "(4~6)" and a single index 3 gives "(4)".
            sbStepString.Append(stepIndexes[0] + 1);

            if (stepIndexes.Count > 1)
            {
                sbStepString.Append('~');
                sbStepString.Append(stepIndexes[stepIndexes.Count - 1] + 1);
            }

            sbStepString.Append(')');
            return sbStepString.ToString();
        }
        #endregion
    }
}
