/*
 * A compound control that inflates a text view between a minus button and an add button. Each
 * click moves the value by one within the minimum and maximum, then invokes ValueChanged with the
 * clicked button as sender, even when the value is already at a limit and did not change. Nothing
 * here writes the value into the text view.
 */
using System;

using Android.Content;

using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Content.Res;

using Gartatec.ValvoLio;

namespace Gartatec.Fep.Views
{    
    public class StepperView : RelativeLayout
    {
		TextView _textView;
		Button _minusButton;
		Button _addButton;

		/// <summary>
		/// The value starts at 0, below the default minimum of 1, so minus does nothing and add
		/// moves it to 1. The Value setter does no clamping.
		/// </summary>
		int _minimumValue = 1;
		int _maximumValue = 10;
		int _value = 0;

		EventHandler _valueChanged;

		public TextView TextView { get { return _textView; } }
		public Button MinusButton { get { return _minusButton; } }
		public Button AddButton { get { return _addButton; } }

		public int MinimumValue { set { _minimumValue = value; } }
		public int MaximumValue { set { _maximumValue = value; } }
		public int Value { get { return _value; } set { _value = value; } }
		/// <summary>
		/// A plain delegate rather than an event, so assigning it replaces any earlier handler.
		/// </summary>
		public System.EventHandler ValueChanged { get { return _valueChanged; } set { _valueChanged = value; } }

        public StepperView(global::Android.Content.Context context) : base(context)
        {
            Initialize();
        }

        public StepperView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        void Initialize()
        {
			LayoutInflater.From(Context).Inflate(Resource.Layout.layout_stepper_item, this, true);
			_textView = FindViewById<TextView>(Resource.Id.text_view);
			_minusButton = FindViewById<Button>(Resource.Id.minus_button);
			_addButton = FindViewById<Button>(Resource.Id.add_button);

			_minusButton.Click += (a, b) =>
            {
                if (_value > _minimumValue)
                {
					_value--;
                }
				_valueChanged?.Invoke(_minusButton, EventArgs.Empty);
            };

			_addButton.Click += (a, b) =>
			{
				if (_value < _maximumValue)
				{
					_value++;
				}
				_valueChanged?.Invoke(_addButton, EventArgs.Empty);
			};
        }
    }
}
