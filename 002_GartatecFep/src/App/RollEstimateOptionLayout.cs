/*
 * Builds the Android settings form for a roll estimate: a list of detail sections whose items read
 * and write a RollEstimateOption (the DataContext) and its LayoutOptions through Getter/Setter
 * lambdas. InitDetailSections reads the Show* flags and RollProduct when it runs, so they must be
 * set before the sections are built. The pattern-match section differs by case: factor choices
 * when there is no product, length choices based on the repeat when the product has a pattern, and
 * no section when the product has no pattern. Changing the direction first resets seams in the
 * model through ResetSeamByProduct. The advanced-settings action copies values back from a dialog
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using System.Collections;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class RollEstimateOptionLayout : DetailItemsLayout<RollEstimateOption>
    {
        #region 公共属性
        /// <summary>
        /// Only read inside InitDetailSections; when false, the direction item is left out.
        /// </summary>
        public bool ShowDirection { private get; set; }
        /// <summary>
        /// Passed to the advanced-settings dialog when it is opened.
        /// </summary>
        public bool ShowStretchSate { private get; set; }
        /// <summary>
        /// Only the setter is public and nothing in this class reads it.
        /// </summary>
        public bool ShowRoundUp { private get; set; }
        /// <summary>
        /// Decides the pattern-match section: null gives factor choices, a patterned product gives
        /// repeat-based lengths, and any other product omits the section.
        /// </summary>
        public IRollProduct RollProduct { get; set; }
        /// <summary>
        /// Model and Products are only used by the direction setter, which passes them to
        /// ResetSeamByProduct; both must be non-null once the direction is changed.
        /// </summary>
        public IFepModel Model { get; set; }
        public IList<IProduct> Products { get; set; }
        #endregion
        #region 私有字段
        /// <summary>
        /// Kept so the advanced-settings item stays reachable after the sections are built; it is
        /// only assigned in InitDetailSections.
        /// </summary>
        private ActionItem<RollEstimateOption, string> _advancedSettingsItem;
        #endregion
        #region 构造函数
        /// <summary>
        /// Standard Android view constructors that only forward to the base layout; the IntPtr
        /// overload is the one the runtime uses when wrapping an existing Java object.
        /// </summary>
        public RollEstimateOptionLayout(Context context) : base(context)
        { }

        public RollEstimateOptionLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        { }

        public RollEstimateOptionLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        { }

        public RollEstimateOptionLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        { }

        public RollEstimateOptionLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }
        #endregion

        protected override void InitData(RollEstimateOption dataContext)
        {
            base.InitData(dataContext);
        }

        /// <summary>
        /// Returns the sections in display order: general options, margins and T-seam count, the
        /// pattern-match section when one applies, and advanced settings last.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();
            DetailSection section = new DetailSection(this);
            sections.Add(section);
            // The setter resets seams in the model before storing the new direction, so every plan
            // region using one of Products is re-cut.
            if (ShowDirection)
                section.AddItem(new ListItem<RollEstimateOption, RollEstDirection>(this)
                {
                    Title = GetString(Resource.String.Common_Direction),
                    Data = CommonUtil.EnumToList<RollEstDirection>(),
                    Getter = reo => reo.EstDirection,
                    Setter = delegate (RollEstimateOption reo, RollEstDirection r) { ResetSeamByProduct(Model, Products); reo.EstDirection = r; },
                    Formatter = RollEstDirectionToString
                });
            // Each enum item lists every value from EnumToList and shows it through the matching
            // formatter below.
            section.AddItem(new ListItem<RollEstimateOption, RollEstMargin>(this)
            {
                Title = GetString(Resource.String.Common_Margin),
                Data = CommonUtil.EnumToList<RollEstMargin>(),
                Getter = reo => reo.LayoutOptions.MarginOption,
                Setter = (reo, r) => reo.LayoutOptions.MarginOption = r,
                Formatter = RollEstMarginToString
            });
            section.AddItem(new ListItem<RollEstimateOption, RollEstRollCutOption>(this)
            {
                Title = GetString(Resource.String.RollCut_Option),
                Data = CommonUtil.EnumToList<RollEstRollCutOption>(),
                Getter = reo => reo.LayoutOptions.RollCutOption,
                Setter = (reo, r) => reo.LayoutOptions.RollCutOption = r,
                Formatter = RollEstRollCutOptionToString
            });
            section.AddItem(new ListItem<RollEstimateOption, RollEstSpeedOption>(this)
            {
                Title = GetString(Resource.String.Common_Speed),
                Data = CommonUtil.EnumToList<RollEstSpeedOption>(),
                Getter = reo => reo.LayoutOptions.SpeedOption,
                Setter = (reo, r) => reo.LayoutOptions.SpeedOption = r,
                Formatter = RollEstSpeedOptionToString
            });

            section = new DetailSection(this);
            sections.Add(section);
            // The item edits a plain double, so the getter unwraps PrecisionDouble.Value and the
            // setter wraps the entered value again.
            section.AddItem(new LengthItem<RollEstimateOption>(this)
            {
                Title = GetString(Resource.String.Common_PreCutMargin),
                Getter = reo => reo.LayoutOptions.PreCutMargin.Value,
                Setter = (reo, d) => reo.LayoutOptions.PreCutMargin = new PrecisionDouble(d),
            });
            // ClassNumber limits the keyboard to digits, and the integer converter turns the typed
            // text into the int stored in MaxTSeamCount.
            section.AddItem(new EditTextItem<RollEstimateOption, int>(this)
            {
                Title = GetString(Resource.String.TSeam_MaxTSeamCount),
                InputType = InputTypes.ClassNumber,
                Getter = reo => reo.LayoutOptions.MaxTSeamCount,
                Setter = (reo, i) => reo.LayoutOptions.MaxTSeamCount = i,
                Converter = Converters.IntergerConverter.Instance,
            });
            // With no roll product, pattern match is edited as a factor rather than a length, so
            // the choices are plain numbers.
            if (RollProduct == null)
            {
                // One list is shared by both combos. The values are the factors 0.5, 1 and 1.5,
                // and the formatter prints the bare number.
                var factorList = CreatePrecisionDoubleList(0.5, 1, 1.5);
                // Built before the round-up item so that item's setter can capture it in a
                // closure. Initial visibility follows the current round-up mode.
                var patternMatchWidthFactorItem = new ComboItem<RollEstimateOption, PrecisionDouble>(this)
                {
                    Title = GetString(Resource.String.LayoutOptions_PatternMatchWidthFactor),
                    Visible = GetPatternMatchWidthFactorItemVisiable(),
                    Data = factorList,
                    InputType = InputTypes.ClassPhone,
                    Converter = Converters.PrecisionDoubleConverter.Instance,
                    Getter = __ => __.LayoutOptions.PatternMatchWidth,
                    Setter = (__, d) => __.LayoutOptions.PatternMatchWidth = d,
                    Formatter = _ => _.Value.ToString()
                };
                var patternMatchLengthFactorItem = new ComboItem<RollEstimateOption, PrecisionDouble>(this)
                {
                    Title = GetString(Resource.String.LayoutOptions_PatternMatchLengthFactor),
                    Visible = GetPatternMatchLengthFactorItemVisiable(),
                    Data = factorList,
                    InputType = InputTypes.ClassPhone,
                    Converter = Converters.PrecisionDoubleConverter.Instance,
                    Getter = __ => __.LayoutOptions.PatternMatchLength,
                    Setter = (__, d) => __.LayoutOptions.PatternMatchLength = d,
                    Formatter = _ => _.Value.ToString()
                };
                // The round-up item comes first in the section, followed by the two factor combos
                // it controls.
                DetailSection s = new DetailSection(this);
                sections.Add(s);
                // Reads and writes DataContext directly instead of the lambda argument. After
                // storing the mode it recomputes both factor visibilities: None shows both,
                // LengthOnly shows only width, Both hides both.
                s.AddItem(new ListItem<RollEstimateOption, RollPatternRoundUp>(this)
                {
                    Title = GetString(Resource.String.LayoutOptions_PatternMatchRoundUp),
                    Data = CommonUtil.EnumToList<RollPatternRoundUp>(),
                    Getter = _ => DataContext.LayoutOptions.PatternMatchRoundup,
                    Setter = (__, r) =>
                    {
                        DataContext.LayoutOptions.PatternMatchRoundup = r;
                        patternMatchWidthFactorItem.Visible = GetPatternMatchWidthFactorItemVisiable();
                        patternMatchLengthFactorItem.Visible = GetPatternMatchLengthFactorItemVisiable();
                    },
                    Formatter = RollPatternRoundUpToString
                });

                s.AddItem(patternMatchWidthFactorItem);
                s.AddItem(patternMatchLengthFactorItem);
            }
            else if (RollProduct.HasPattern)
            {
                // A patterned product offers lengths instead of factors: zero, half a repeat and a
                // full repeat. For example, a horizontal repeat of 64 gives the width choices 0,
                // 32 and 64.
                DetailSection s = new DetailSection(this);
                sections.Add(s);
                // Values are lengths, so the formatter and converter use length units.
                // ListFormatter shows each choice together with its multiple of the repeat.
                var patternMatchWidthFactorItem = new ComboItem<RollEstimateOption, PrecisionDouble>(this)
                {
                    Title = GetString(Resource.String.LayoutOptions_PatternMatchWidthFactor),
                    Visible = GetPatternMatchWidthFactorItemVisiable(),
                    Formatter = _ => Gartatec.Measurement.Measure.LengthToString(_.Value),
                    Converter = Converters.PrecisionDoubleLengthConverter.Instance,
                    Data = CreatePrecisionDoubleList(0, 0.5 * RollProduct.HoriRepeat, RollProduct.HoriRepeat),
                    Getter = _ => _.LayoutOptions.PatternMatchWidth,
                    Setter = (__, d) => __.LayoutOptions.PatternMatchWidth = new PrecisionDouble(d),
                    ListFormatter = GetPatternMatchWidthDescription
                };
                var patternMatchLengthFactorItem = new ComboItem<RollEstimateOption, PrecisionDouble>(this)
                {
                    Title = GetString(Resource.String.LayoutOptions_PatternMatchLengthFactor),
                    Visible = GetPatternMatchLengthFactorItemVisiable(),
                    Formatter = _ => Gartatec.Measurement.Measure.LengthToString(_.Value),
                    Converter = Converters.PrecisionDoubleLengthConverter.Instance,
                    Data = CreatePrecisionDoubleList(0, 0.5 * RollProduct.VertRepeat, RollProduct.VertRepeat),
                    Getter = _ => _.LayoutOptions.PatternMatchLength,
                    Setter = (__, d) => __.LayoutOptions.PatternMatchLength = new PrecisionDouble(d),
                    ListFormatter = GetPatternMatchHeightDescription
                };
                // Same round-up behaviour as the no-product case. It is added first so the mode
                // appears above the two lengths it shows or hides.
                var patternMatchRoundUpItem = new ListItem<RollEstimateOption, RollPatternRoundUp>(this)
                {
                    Title = GetString(Resource.String.LayoutOptions_PatternMatchRoundUp),
                    Data = CommonUtil.EnumToList<RollPatternRoundUp>(),
                    Getter = _ => DataContext.LayoutOptions.PatternMatchRoundup,
                    Setter = (__, r) =>
                    {
                        DataContext.LayoutOptions.PatternMatchRoundup = r;
                        patternMatchWidthFactorItem.Visible = GetPatternMatchWidthFactorItemVisiable();
                        patternMatchLengthFactorItem.Visible = GetPatternMatchLengthFactorItemVisiable();
                    },
                    Formatter = RollPatternRoundUpToString
                };
                s.AddItem(patternMatchRoundUpItem);
                s.AddItem(patternMatchWidthFactorItem);
                s.AddItem(patternMatchLengthFactorItem);
            }
            // The advanced-settings item sits alone in the last section.
            section = new DetailSection(this);
            sections.Add(section);
            _advancedSettingsItem = new ActionItem<RollEstimateOption, string>(this)
            {
                Title = GetString(Resource.String.Common_AdvancedSettings),
                Action = (ai) =>
                {
                    // The dialog is shown on the hosting activity's fragment manager, so this
                    // layout must be inflated inside a FragmentActivity.
                    var fragmentActivity = Context as FragmentActivity;
                    OptimizeAdvancedSettingsDialogFragment.Create(
                        fragmentActivity, 
                        DataContext,
                        ShowStretchSate,
                        ad =>
                        {
                            // The callback copies four pre-settings from the dialog's
                            // OptimizeSettingsInfo into LayoutOptions, wrapping each in
                            // PrecisionDouble, and then dismisses the dialog.
                            OptimizeSettingsInfo info = ad.DataContext;
                            DataContext.LayoutOptions.PreLinearLenRoundUp = new PrecisionDouble(info.PreLinearLenRoundUp);
                            DataContext.LayoutOptions.PreRollCutRoundUp = new PrecisionDouble(info.PreRollCutRoundUp);
                            DataContext.LayoutOptions.PreMaxRollCutLength = new PrecisionDouble(info.PreMaxRollCutLength);
                            DataContext.LayoutOptions.PreMinReuseLength = new PrecisionDouble(info.PreMinReuseLength);
                            ad.Dismiss();
                        }
                    ).Show(fragmentActivity.SupportFragmentManager, "");
                },
            };
            section.AddItem(_advancedSettingsItem);
            return sections;
        }

        /// <summary>
        /// Wraps each double in a PrecisionDouble and keeps the input order. A null array gives
        /// null, and a call with no arguments gives an empty list.
        /// </summary>
        private List<PrecisionDouble> CreatePrecisionDoubleList(params double[] doubles)
        {
            if (doubles == null)
                return null;
            var list = new List<PrecisionDouble>();
            foreach (var d in doubles)
                list.Add(new PrecisionDouble(d));
            return list;
        }

        private void ResetSeamByProduct(IFepModel fepModel, IList<IProduct> products)
        {
            // Collects the plan regions of every room on every layer of the model; the query runs
            // when the loop enumerates it.
            var planRegions = fepModel.Layers.SelectMany(l => l.Rooms).SelectMany(r => r.GetPlanRegions());
            // All resets happen inside one command-manager scope and are committed once, so the
            // whole re-cut is recorded as a single command.
            using (fepModel.CommandMgr.Start())
            {
                foreach (var pr in planRegions)
                {
                    // A region is reset when any of its assigned products is in the given list.
                    // The break after the first match means each region is reset and flagged for
                    // automatic seam optimisation at most once.
                    var productsOfshape = pr.GetShapeAssignProduct();
                    foreach (var product in products)
                        if (productsOfshape.Contains(product))
                        {
                            pr.ResetCutAndUpdate(null, false);
                            pr.AutoOptimizeSeam = true;
                            break;
                        }
                }
                // Commit is called with false before the using scope ends.
                fepModel.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// The width factor is hidden only in the Both mode.
        /// </summary>
        private bool GetPatternMatchWidthFactorItemVisiable()
        {
            // LengthOnly keeps the width visible because only the length is rounded.
            return DataContext.LayoutOptions.PatternMatchRoundup != RollPatternRoundUp.Both;
        }

        /// <summary>
        /// The length factor is shown only when the mode is None, so both round-up modes hide it.
        /// </summary>
        private bool GetPatternMatchLengthFactorItemVisiable()
        {
            return DataContext.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.None;
        }

        #region 私有方法
        #region 格式化Item
        /// <summary>
        /// Each formatter maps an enum value to a string resource and returns an empty string for
        /// any value without a case.
        /// </summary>
        private string RollEstDirectionToString(RollEstDirection r)
        {
            switch (r)
            {
                case RollEstDirection.None:
                    return GetString(Resource.String.Common_UpDown);
                case RollEstDirection.Horizontal:
                  return  GetString(Resource.String.Common_LeftRight);
                case RollEstDirection.Vertical:
                    return GetString(Resource.String.Common_TopBottom);
                case RollEstDirection.Auto:
                    return GetString(Resource.String.Common_RightLeft);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Used as the display text for the margin list item.
        /// </summary>
        private string RollEstMarginToString(RollEstMargin r)
        {
            switch (r)
            {
                case RollEstMargin.None:
                    return GetString(Resource.String.Common_None);
                case RollEstMargin.LengthMargin:
                    return GetString(Resource.String.Common_Bottom);
                case RollEstMargin.WidthMargin:
                    return GetString(Resource.String.Common_Top);
                case RollEstMargin.BothMargin:
                    return GetString(Resource.String.Common_TopAndBottom);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Display text for the roll-cut option list.
        /// </summary>
        private string RollEstRollCutOptionToString(RollEstRollCutOption r)
        {
            switch (r)
            {
                case RollEstRollCutOption.None:
                    return GetString(Resource.String.Common_None);
                case RollEstRollCutOption.RollCutByLayer:
                    return GetString(Resource.String.RollCut_CutMutualEdge);
                case RollEstRollCutOption.RollCutByRoom:
                    return GetString(Resource.String.RollCut_NeverCutMutualEdge);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Speed options are shown as fast, normal or slow resource strings.
        /// </summary>
        private string RollEstSpeedOptionToString(RollEstSpeedOption r)
        {
            switch (r)
            {
                case RollEstSpeedOption.Fastest:
                    return GetString(Resource.String.Common_Fast);
                case RollEstSpeedOption.Balanced:
                    return GetString(Resource.String.Common_Normal);
                case RollEstSpeedOption.BestResult:
                    return GetString(Resource.String.Common_Slow);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Used by both round-up items, in the no-product and patterned-product sections.
        /// </summary>
        private string RollPatternRoundUpToString(RollPatternRoundUp r)
        {
            switch (r)
            {
                case RollPatternRoundUp.None:
                    return GetString(Resource.String.Common_None);
                case RollPatternRoundUp.LengthOnly:
                    return GetString(Resource.String.Common_Bottom);
                case RollPatternRoundUp.Both:
                    return GetString(Resource.String.Common_TopAndBottom);
                default:
                    return string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// Shows the length followed by the repeat and the multiple, rounded to two decimals. For
        /// example, a width of 32 with a horizontal repeat of 64 gives the two formatted lengths
        /// and a multiple of 0.5. It reads RollProduct, so it is only attached in the
        /// patterned-product branch.
        /// </summary>
        private string GetPatternMatchWidthDescription(PrecisionDouble width)
        {
            var w = RollProduct.HoriRepeat;
            return $"{Gartatec.Measurement.MeasureHelper.LengthToString(width.Value)}({Gartatec.Measurement.MeasureHelper.LengthToString(w)} * {Math.Round(width.Value / w, 2)})";
        }

        /// <summary>
        /// Same format as the width description, but it divides by the vertical repeat: a length of
        /// 64 with a vertical repeat of 64 gives a multiple of 1.
        /// </summary>
        private string GetPatternMatchHeightDescription(PrecisionDouble length)
        {
            var w = RollProduct.VertRepeat;
            return $"{Gartatec.Measurement.MeasureHelper.LengthToString(length.Value)}({Gartatec.Measurement.MeasureHelper.LengthToString(w)} * {Math.Round(length.Value / w, 2)})";
        }
        #endregion
    }
}
