/*
 * Builds the editable detail form for a stairway, as a list of sections whose items each read and
 * write one StairwayInfo value through Getter and Setter lambdas. InitDetailSections picks a short
 * creation form or a fuller edit form from IsCreateShape, so that flag only has effect if it is
 * set before the sections are built. Length items are bounded by the private length fields.
 * Stringer length items raise StringerLengthChanged and then reload their default length from
 * DataContext. Hidden product action items raise the left or right product click events.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Converters;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio.Setting;
using Gartatec.ValvoLio.Validators;
using Gartatec.M2CloudClient;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using Gartatec.Droid.Utils;
using Gartatec.ValvoLio;
using Gartatec.Dimensions;

namespace Gartatec.Fep.ShapeDetails
{
	public class StairDetailsLayout : DetailItemsLayout<StairwayInfo>
	{
		/// <summary>
		/// Upper bound for every LengthItem here, so no width, tread, nosing, rise or thickness can
		/// exceed 11 feet.
		/// </summary>
		private readonly Length MaxStandardLength = Length.FromFeet(11);
		/// <summary>
		/// Zero lower bound, used for nosing, rise height and step thickness, which may all be
		/// zero.
		/// </summary>
		private readonly Length MinStandardLength = Length.FromInches(0);
		private readonly Length MinTread = Length.FromInches(1);
		private readonly Length MinWidth = Length.FromFeet(1);
		private readonly Length MaxStringerLenght = Length.FromFeet(100);
		/// <summary>
		/// Raised by the hidden left and right stringer product action items in the edit form.
		/// </summary>
		public event EventHandler StringerLeftProductClicked;
		public event EventHandler StringerRightProductClicked;
		/// <summary>
		/// The sender is the stringer item that changed and the argument is the stairway being
		/// edited.
		/// </summary>
		public event EventHandler<StairwayInfo> StringerLengthChanged;

		/// <summary>
		/// True builds the creation form and false builds the two edit sections; it is read only
		/// when the sections are built.
		/// </summary>
		public bool IsCreateShape { get; set; }

		public StairDetailsLayout(Context context) : base(context)
		{
		}

		public StairDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public StairDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) :
			base(context, attrs, defStyleAttr)
		{
		}

		public StairDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) :
			base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		public StairDetailsLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
			javaReference, transfer)
		{
		}

		/// <summary>
		/// Returns two sections in either mode: the creation fields plus a settings switch, or the
		/// geometry section plus the naming and options section.
		/// </summary>
		protected override List<DetailSection> InitDetailSections()
		{
			var result = new List<DetailSection>();
			if (IsCreateShape)
			{
				AppendCreateStairWaySection(result);
			}
			else
			{
				AppendFirstSection(result);
				AppendSecondSection(result);
			}

			return result;
		}

		/// <summary>
		/// Creation form: name, covering style, width, steps per break and both stringers, followed
		/// by a separate section with a switch for an app-wide setting.
		/// </summary>
		private void AppendCreateStairWaySection(List<DetailSection> list)
		{
			DetailSection s = new DetailSection(this);
			list.Add(s);
			s.AddItem(new EditTextItem<StairwayInfo>(this)
			{
				Title = GetString(Resource.String.name),
				Getter = (s) => s.Name,
				Setter = (s, str) => { s.Name = str; },
			});

			s.AddItem(new ListItem<StairwayInfo, StairCoveringStyle>(this)
			{
				Title = GetString(Resource.String.covering_style),
				Getter = (s) => s.CoveringStyle,
				Setter = (s, scs) => { s.CoveringStyle = scs; },
				Data = CommonUtil.EnumToList<StairCoveringStyle>(),
				Formatter = this.StairCoveringStyleToString
			});
			// Width is limited to the range from 1 foot to 11 feet.
			s.AddItem(new LengthItem<StairwayInfo>(this, MaxStandardLength, MinWidth)
			{
				Title = GetString(Resource.String.stair_width),
				Getter = (s) => s.StairWidth,
				Setter = (s, d) => { s.StairWidth = d; },
			});

			// The number class without the signed flag gives a keyboard with no minus key; the
			// integer converter turns the text into the int value.
			s.AddItem(new EditTextItem<StairwayInfo, int>(this)
			{
				Title = GetString(Resource.String.step_per_break),
				Getter = (s) => s.StepPerBreak,
				Setter = (s, i) => { s.StepPerBreak = i; },
				Converter = IntergerConverter.Instance,
				InputType = InputTypes.ClassNumber
			});

			s.AddItem(CreateLeftStringerLengthItem());
			s.AddItem(CreateRightStringerLengthItem());

			DetailSection ds = new DetailSection(this);
			list.Add(ds);
			// The getter ignores the stairway and reads the global Setting, so toggling it changes
			// behaviour for every stairway, not just this one.
			ds.AddItem(new SwitchItem<StairwayInfo>(this)
			{
				Title = GetString(Resource.String.pop_up_stairway_details_entry),
				Getter = (s) => Setting.IsShowStairwayDetailsEntry,
				Setter = (s, b) => Setting.IsShowStairwayDetailsEntry = b,
			});
		}

		/// <summary>
		/// Geometry section: step count and the dimensional values that define each step.
		/// </summary>
		private void AppendFirstSection(List<DetailSection> list)
		{
			DetailSection s = new DetailSection(this);
			list.Add(s);
			s.AddItem(new EditTextItem<StairwayInfo, int>(this)
			{
				Title = GetString(Resource.String.steps),
				Getter = (s) => s.Steps,
				Setter = (s, i) => { s.Steps = i; },
				Converter = IntergerConverter.Instance,
				InputType = InputTypes.ClassNumber,
			});
			s.AddItem(new LengthItem<StairwayInfo>(this, MaxStandardLength, MinWidth)
			{
				Title = GetString(Resource.String.stair_width),
				Getter = (s) => s.StairWidth,
				Setter = (s, d) => { s.StairWidth = d; },
			});

			// A tread must be at least 1 inch, unlike nosing and rise, which may be zero.
			s.AddItem(new LengthItem<StairwayInfo>(this, MaxStandardLength, MinTread)
			{
				Title = GetString(Resource.String.tread_width),
				Getter = (s) => s.TreadWidth,
				Setter = (s, d) => { s.TreadWidth = d; },
			});

			s.AddItem(new LengthItem<StairwayInfo>(this, MaxStandardLength, MinStandardLength)
			{
				Title = GetString(Resource.String.nosing),
				Getter = (s) => s.Nosing,
				Setter = (s, n) => { s.Nosing = n; },
			});

			s.AddItem(new LengthItem<StairwayInfo>(this, MaxStandardLength, MinStandardLength)
			{
				Title = GetString(Resource.String.rise_height),
				Getter = (s) => s.RiseHeight,
				Setter = (s, d) => { s.RiseHeight = d; },
			});
			s.AddItem(new LengthItem<StairwayInfo>(this, MaxStandardLength, MinStandardLength)
			{
				Title = GetString(Resource.String.step_thickness),
				Getter = (s) => s.StepThickness,
				Setter = (s, st) => { s.StepThickness = st; },
			});
		}

		private void AppendSecondSection(List<DetailSection> list)
		{
			DetailSection s = new DetailSection(this);
			list.Add(s);
			s.AddItem(new EditTextItem<StairwayInfo>(this)
			{
				Title = GetString(Resource.String.name),
				Getter = (s) => s.Name,
				Setter = (s, str) => { s.Name = str; },
			});

			// Signed input allows negative entries to be typed, and DuplicationValidator checks
			// what is entered. The item is enabled only while the current license allows room
			// duplication.
			var m_Duplication = new EditTextItem<StairwayInfo, int>(this)
			{
				Title = GetString(Resource.String.duplication),
				IsEnableFunc = () => LicenseExtension.IsRoomDuplicationEnabled(M2Client.Instance.License),
				InputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned,
				Converter = IntergerConverter.Instance,
				Getter = (l) => (l.Duplication),
				Setter = (l, duplication) => l.Duplication = duplication,
			};
			m_Duplication.AddValidator(new DuplicationValidator(Context));
			s.AddItem(m_Duplication);

			s.AddItem(new EditTextItem<StairwayInfo, int>(this)
			{
				Title = GetString(Resource.String.step_per_break),
				Getter = (s) => s.StepPerBreak,
				Setter = (s, i) => { s.StepPerBreak = i; },
				Converter = IntergerConverter.Instance,
				InputType = InputTypes.ClassNumber
			});

			s.AddItem(new ListItem<StairwayInfo, StairCoveringStyle>(this)
			{
				Title = GetString(Resource.String.covering_style),
				Getter = (s) => s.CoveringStyle,
				Setter = (s, scs) => { s.CoveringStyle = scs; },
				Data = CommonUtil.EnumToList<StairCoveringStyle>(),
				Formatter = this.StairCoveringStyleToString
			});

			// Layout direction is stored as a bool, with true for horizontal and false for
			// vertical; BoolToString supplies the labels.
			s.AddItem(new ListItem<StairwayInfo, bool>(this)
			{
				Title = GetString(Resource.String.layout_direction),
				Getter = (s) => s.IsHorizontal,
				Setter = (s, b) => s.IsHorizontal = b,
				Data = new List<bool>{true, false},
				Formatter = this.BoolToString,
			});

			// Bound by property name instead of by lambdas, so renaming HasExtraTopRise on
			// StairwayInfo would break this binding without a compile error. It is enabled only
			// while DataContext allows an extra top rise.
			s.AddItem(new SwitchItem<StairwayInfo>(this)
			{
				Title = GetString(Resource.String.extra_top_rise),
				Property = "HasExtraTopRise",
				IsEnableFunc = () => DataContext.EnableExtraTopRise
			});

			s.AddItem(CreateLeftStringerLengthItem());
			s.AddItem(CreateRightStringerLengthItem());
			// Both product actions start hidden; something must set Visible before the user can
			// reach the click events.
			s.AddItem(new ActionItem<StairwayInfo, string>(this)
			{
				Title = GetString(Resource.String.left_stringer_product),
				Action = (s) => StringerLeftProductClicked.Invoke(this, EventArgs.Empty),
				Visible = false,
			});
			s.AddItem(new ActionItem<StairwayInfo, string>(this)
			{
				Title = GetString(Resource.String.right_stringer_product),
				Action = (s) => StringerRightProductClicked.Invoke(this, EventArgs.Empty),
				Visible = false,
			});
		}

		/// <summary>
		/// The default length is copied from DataContext when the item is created. After each
		/// change, the event handlers run first and the default is re-read afterwards, so any
		/// update the handlers make to LeftStringerDefaultLength is picked up by the item.
		/// </summary>
		private StringerLengthItem<StairwayInfo> CreateLeftStringerLengthItem()
		{
			var item = new StringerLengthItem<StairwayInfo>(this)
			{
				Title = GetString(Resource.String.left_stringer),
				Getter = (s) => s.LeftStringerLength,
				Setter = (s, d) => s.LeftStringerLength = d,
			};
			item.DefaultStringerLength = DataContext.LeftStringerDefaultLength;
			item.DidChangeAction = (i, s) =>
			{
				StringerLengthItem<StairwayInfo> stringItem = i as StringerLengthItem<StairwayInfo>;
				StringerLengthChanged?.Invoke(stringItem, s);
				stringItem.DefaultStringerLength = DataContext.LeftStringerDefaultLength;
			};
			return item;
		}

		/// <summary>
		/// Mirror of the left stringer item, bound to RightStringerLength and
		/// RightStringerDefaultLength with the same event-then-refresh order.
		/// </summary>
		private StringerLengthItem<StairwayInfo> CreateRightStringerLengthItem()
		{
			var item = new StringerLengthItem<StairwayInfo>(this)
			{
				Title = GetString(Resource.String.right_stringer),
				Getter = (s) => s.RightStringerLength,
				Setter = (s, d) => s.RightStringerLength = d,
			};
			item.DefaultStringerLength = DataContext.RightStringerDefaultLength;
			item.DidChangeAction = (i, s) =>
			{
				StringerLengthItem<StairwayInfo> stringItem = i as StringerLengthItem<StairwayInfo>;
				StringerLengthChanged?.Invoke(stringItem, s);
				stringItem.DefaultStringerLength = DataContext.RightStringerDefaultLength;
			};
			return item;
		}

		/// <summary>
		/// Maps each known covering style to its localized label. Any other value falls back to the
		/// enum member name, and a number that matches no member gives null from Enum.GetName.
		/// </summary>
		private string StairCoveringStyleToString(StairCoveringStyle scs)
		{
			switch (scs)
			{
				case StairCoveringStyle.Waterfall:
					return GetString(Resource.String.waterfall);
				case StairCoveringStyle.TreadAndRise:
					return GetString(Resource.String.tread_and_rise);
				case StairCoveringStyle.TreadOnly:
					return GetString(Resource.String.tread_only);
				case StairCoveringStyle.RiseOnly:
					return GetString(Resource.String.rise_only);
				case StairCoveringStyle.Fullwrap:
					return GetString(Resource.String.full_wrap);
				default:
					return Enum.GetName(typeof(StairCoveringStyle), scs);
			}
		}

		/// <summary>
		/// Formatter for the layout direction list: true gives the horizontal label and false gives
		/// the vertical label.
		/// </summary>
		private string BoolToString(bool isHorizontal)
		{
			if (isHorizontal)
			{
				return GetString(Resource.String.horizontal);
			}
			else
			{
				return GetString(Resource.String.vertical);
			}
		}
	}
}
