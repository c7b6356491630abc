/*
 * Editing form for a tile pattern. It has a PatternView preview in the header, one TileUnitItem
 * row per distinct tile unit, a grout section with product and width pickers, and a quick-assign
 * button in the footer. The rows edit DataContext directly; changes redraw the preview and report
 * the pattern upward through OnTilePatternUpdateAction, so the host can re-check it. The rows
 * share _assignedIndexList, which decides which tile-unit rows are enabled.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App.Pattern;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Views;
using Gartatec.ValvoLio;
using Gartatec.Production;

namespace Gartatec.Fep.App {
	public class ChoosePatternProductLayout : DetailItemsLayout<ITilePattern> {

		public ChoosePatternProductLayout(Context context) : base(context) {
		}
		public ChoosePatternProductLayout(Context context, IAttributeSet attrs) : base(context, attrs) {
		}
		public ChoosePatternProductLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
		}

		public ChoosePatternProductLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) {
		}

		PatternView _patternView;

		public IProductDatabase ProductDatabase { get; set; }

		public Action<ITilePattern> OnTilePatternUpdateAction { get; set; }

		public Action<ITilePattern> OnQuickAssignAction { get; set; }

		/// <summary>
		/// Every TileUnitItem holds this same list by reference, and its Count decides how many
		/// rows are enabled.
		/// </summary>
		List<int> _assignedIndexList = new List<int>();

		protected override void InitHeaderView(LinearLayout headerLayout) {
			base.InitHeaderView(headerLayout);

			_patternView = new PatternView(Context) {
				TilePattern = DataContext
			};
			// The preview is 200 dp tall, converted to pixels; the -1 width below means
			// MATCH_PARENT.
			int height = Gartatec.Droid.Utils.DeviceUtil.Dip2Px(Context, 200);
			headerLayout.AddView(_patternView, new LinearLayout.LayoutParams(-1, height));
		}

		protected override void InitFooterView(LinearLayout footerLayout) {
			base.InitFooterView(footerLayout);

			var button = new Button(Context) {
				Text = GetString(Resource.String.quick_assign_button)
			};
			button.Click += (s, e) => {
				OnQuickAssignAction?.Invoke(DataContext);
			};
			// Full width (-1, MATCH_PARENT) with wrap-content height (-2).
			footerLayout.AddView(button, new LinearLayout.LayoutParams(-1, -2));
		}

		protected override List<DetailSection> InitDetailSections() {
			List<DetailSection> sections = new List<DetailSection>();

			DetailSection mainSection = new DetailSection(this);
			sections.Add(mainSection);

			// There is one row per distinct unit. Each row's Index is the position of that unit's
			// first occurrence in DataContext.TileUnits, as found by IndexOf.
			List<ITileUnit> uniqueTileUnits = TilePatternHelper.GetDistinctTileUnits(DataContext);
			for (int i = 0; i < uniqueTileUnits.Count; i++) {
				ITileUnit tileUnit = uniqueTileUnits[i];
				int assignedIndex = DataContext.TileUnits.IndexOf(tileUnit);
				// Copies i so that each lambda captures its own row position, not the single loop
				// variable shared by all iterations.
				int index = i;
				TileUnitItem tileUnitItem = new TileUnitItem(this) {
					ProductDatabase = ProductDatabase,
					Index = assignedIndex,
					AssignedIndexList = _assignedIndexList,
					IsEnableFunc = () => {
						// Row i is enabled while i <= Count. With two assigned entries, rows 0, 1
						// and 2 are enabled, so rows unlock one at a time.
						return index <= _assignedIndexList.Count;
					},
					DidChangeAction = (item, d) => {
						//更新表，只刷新部分即可
						mainSection.RefreshSection();
						//上层，重绘pattern视图，改变done按钮可能性
						OnTilePatternUpdate();
					}
				};
				mainSection.AddItem(tileUnitItem);
			}

			DetailSection groutSection = new DetailSection(this) {
				Title = GetString(Resource.String.grout_title)
			};
			sections.Add(groutSection);

			GroutProductItem groutProductItem = new GroutProductItem(this) {
				Title = GetString(Resource.String.grout_product),
				ProductDatabase = ProductDatabase,
				Getter = p => p.GroutProduct,
				Setter = (p, g) => p.GroutProduct = g,
			};
			groutSection.AddItem(groutProductItem);

			var widths = TilePatternHelper.CreateDefaultGroutWidths();
			ComboItem<ITilePattern, double> groutWidthItem = new ComboItem<ITilePattern, double>(this) {
				Title = GetString(Resource.String.grout_width),
				Converter = GroutLengthConverter.Instance,
				Data = widths,
				Getter = p => p.GroutWidth,
				Setter = (p, w) => {
					// A new width changes the drawn pattern, so the setter also redraws the
					// preview and triggers the upward check.
					p.GroutWidth = w;
					OnTilePatternUpdate();
				},
				Formatter = TilePatternHelper.GroutWidthFormatter,
				ListFormatter = TilePatternHelper.GroutWidthFormatter
			};
			groutSection.AddItem(groutWidthItem);

			return sections;
		}

		void OnTilePatternUpdate() {
			// Schedules a redraw of the preview from the DataContext that has already been edited.
			_patternView.Invalidate();
			OnTilePatternUpdateAction?.Invoke(DataContext);
		}
	}
}
