/*
 * Builds a non-cancelable dialog with a stepper for choosing a whole number within a range.
 * Callers set the bounds, default value, title, label formatter and callbacks as properties, and
 * nothing is applied until Show. Show builds the stepper, relabels it on every value change, and
 * adds done and cancel buttons. Done passes the current value to its callback and cancel passes
 * nothing. Two static helpers configure and show the dialog for specific counts.
 */
using System;

using Android.Content;
using AndroidX.AppCompat.App;
using String = Gartatec.ValvoLio.Resource.String;
using StepperView = Gartatec.Fep.Views.StepperView;

namespace Gartatec.Fep.Dialogs
{
    public class InputCountDialogBuilder : AlertDialog.Builder
    {
        private StepperView _stepperView;
        
        public int MaximumValue { get; set; } = int.MaxValue;
        public int MinimumValue { get; set; } = 1;
        public int DefaultValue { get; set; } = 1;


        public Action<int> DoneAction { get; set; }
        public Action CancelAction { get; set; }
        public Func<string> TitleFunc { get; set; }
        public Func<int, string> FormatLabelFunc { get; set; }

        /// <summary>
        /// The stepper runs from 2 to 10 and starts at 3, but the label shows one less: a value of
        /// 3 is formatted as a seam count of 2.
        /// </summary>
        public static void ShowEventTSeamDialog(Context context, Action<int> doneAction, Action cancelAction)
        {
            var builder = new InputCountDialogBuilder(context)
            {
                MinimumValue = 2,
                MaximumValue = 10,
                DefaultValue = 3,
                TitleFunc = () => context.GetString(String.seam_count_dialog_title),
                FormatLabelFunc = i => context.GetString(String.seam_count, i - 1),
                DoneAction = doneAction,
                CancelAction = cancelAction
            };

            builder.Show();
        }

        public static void ShowEAProductDialog(Context context, int defaultCount, Action<int> doneAction, Action cancelAction)
        {
            var builder = new InputCountDialogBuilder(context)
            {
                TitleFunc = () => context.GetString(String.ea_product_count_dialog_title),
                FormatLabelFunc = i => context.GetString(String.input_count_tip, i),
                DefaultValue = defaultCount,
                DoneAction = doneAction,
                CancelAction = cancelAction
            };

            builder.Show();
        }

        public InputCountDialogBuilder(Context context) : base(context)
        {
        }

        /// <summary>
        /// Setup waits until here, so the stepper and buttons use properties set after
        /// construction, as in the object initializers above.
        /// </summary>
        public override AlertDialog Show()
        {
            Initialize();
            return base.Show();
        }

        void Initialize()
        {
            _stepperView = new StepperView(Context)
            {
                MinimumValue = MinimumValue,
                MaximumValue = MaximumValue,
                Value = DefaultValue
            };
                        
            _stepperView.ValueChanged += (a, b) => UpdateLabelText();

            // Value was set before the handler was attached, so the first label is written here.
            UpdateLabelText();

            var title = TitleFunc?.Invoke();
            SetTitle(title);
            SetView(_stepperView);
            SetCancelable(false);
            

            // The stepper value is read when the button is pressed, not when the dialog is built.
            SetPositiveButton(String.done, (a, b) => DoneAction?.Invoke(_stepperView.Value));
            SetNegativeButton(String.cancel, (a, b) => CancelAction?.Invoke());
        }

        void UpdateLabelText()
        {
            var title = FormatLabelFunc?.Invoke(_stepperView.Value);
            _stepperView.TextView.Text = title;
        }
    }
}
