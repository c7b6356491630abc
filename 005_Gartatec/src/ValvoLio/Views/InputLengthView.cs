/*
 * Replaces the soft keyboard with an on-screen keypad for typing lengths into an EditText. Every
 * key's label is inserted at the cursor, replacing any selection. The imperial/metric toggle
 * controls which unit keys are shown, and imperial is the starting mode. The host reads the result
 * through DoneButtonClicked and closes the view through HideButtonClicked.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;

namespace Gartatec.ValvoLio.Views
{
    public class InputLengthView : FrameLayout
    {
        /// <summary>
        /// The host sets these callbacks; the null-conditional calls make an unset callback a
        /// no-op. Done passes the current text unparsed.
        /// </summary>
        public Action<string> DoneButtonClicked { get; set; }
        public Action HideButtonClicked { get; set; }
        public EditText InputEditText { get; private set; }

        private View _imperialView;
        private View _metricView;
        private View _btnFoot;
        private View _btnInch;
        private View _btnDivide;
        private View _btnM;
        private View _btnCm;
        private View _btnMm;
        private View _btnSlash;

        public InputLengthView(Context context, string title, string text, string hint = null) : base(context)
        {
            Initialize(title, text, hint);
        }

        private void Initialize(string title, string text, string hint)
        {
            var mainView = LayoutInflater.From(Context).Inflate(Resource.Layout.dialog_input_length, this, true);

            mainView.FindViewById<TextView>(Resource.Id.title_text_view).Text = title;
            InputEditText = mainView.FindViewById<EditText>(Resource.Id.input_edit_text);
            InputEditText.Text = text;
            InputEditText.Hint = hint;
            // The system keyboard is suppressed so that the keypad below is the only input path,
            // while the field keeps focus and its cursor.
            InputEditText.ShowSoftInputOnFocus = false;
            InputEditText.RequestFocus();
            // Selecting all of the starting text means the first key press replaces it instead of
            // appending to it.
            InputEditText.SelectAll();

            _imperialView = mainView.FindViewById(Resource.Id.imperial_text_view);
            _imperialView.Click += (s, e) => { SwitchInputType(_imperialView); };

            _metricView = mainView.FindViewById(Resource.Id.metric_text_view);
            _metricView.Click += (s, e) => { SwitchInputType(_metricView); };

            _btnFoot = mainView.FindViewById(Resource.Id.btn_foot);
            // Each key's sender is cast to TextView, and its label text is exactly what is
            // inserted. For example, the foot key inserts whatever its label shows.
            _btnFoot.Click += (s, e) => { AppendText(s as TextView); };

            _btnInch = mainView.FindViewById(Resource.Id.btn_inch);
            _btnInch.Click += (s, e) => { AppendText(s as TextView); };

            _btnDivide = mainView.FindViewById(Resource.Id.btn_divide);
            _btnDivide.Click += (s, e) => { AppendText(s as TextView); };

            _btnSlash = mainView.FindViewById(Resource.Id.btn_slash);
            _btnSlash.Click += (s, e) => { AppendText(s as TextView); };

            _btnM = mainView.FindViewById(Resource.Id.btn_m);
            _btnM.Click += (s, e) => { AppendText(s as TextView); };

            _btnCm = mainView.FindViewById(Resource.Id.btn_cm);
            _btnCm.Click += (s, e) => { AppendText(s as TextView); };

            _btnMm = mainView.FindViewById(Resource.Id.btn_mm);
            _btnMm.Click += (s, e) => { AppendText(s as TextView); };

            mainView.FindViewById(Resource.Id.btn_dot).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.hide_image_view).Click += (s, e) => { HideButtonClicked?.Invoke(); };

            mainView.FindViewById(Resource.Id.btn_zero).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_one).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_two).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_three).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_four).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_five).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_six).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_seven).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_eight).Click += (s, e) => { AppendText(s as TextView); };
            mainView.FindViewById(Resource.Id.btn_nine).Click += (s, e) => { AppendText(s as TextView); };

            mainView.FindViewById(Resource.Id.btn_delete).Click += (s, e) => { DeleteText(); };
            mainView.FindViewById(Resource.Id.btn_clear).Click += (s, e) => { ClearText(); };
            mainView.FindViewById(Resource.Id.btn_done).Click += (s, e) => { DoneButtonClicked?.Invoke(InputEditText.Text); };

            // This sets the key visibility before the view is first shown.
            SwitchInputType(_imperialView);
        }

        /// <summary>
        /// Sets the text directly, without the selection-replace logic used by the keys.
        /// </summary>
        public void InputLength(string length)
        {
            InputEditText.Text = length;
        }

        /// <summary>
        /// Works like backspace. With "12'" and the cursor at 3, the apostrophe is removed, leaving
        /// "12". With 1..3 selected, the result is "1". With an empty field or the cursor at 0,
        /// nothing changes.
        /// </summary>
        private void DeleteText()
        {
            var editableText = InputEditText.EditableText;
            if (TextUtils.IsEmpty(editableText))
            {
                return;
            }

            int start = InputEditText.SelectionStart;
            int end = InputEditText.SelectionEnd;
            if (end > start)
            {
                editableText.Delete(start, end);
            }
            else if (start > 0)
            {
                editableText.Delete(start - 1, start);
            }
        }

        private void ClearText()
        {
            InputEditText.Text = string.Empty;
        }

        /// <summary>
        /// The selection is deleted first, and the label is then inserted at its start. With "5ft"
        /// fully selected, pressing "1" leaves "1".
        /// </summary>
        private void AppendText(TextView textView)
        {
            var text = textView.Text;
            var editableText = InputEditText.EditableText;

            var start = InputEditText.SelectionStart;
            var end = InputEditText.SelectionEnd;
            if (end > start)
            {
                editableText.Delete(start, end);
            }

            editableText.Insert(start, text);
        }

        /// <summary>
        /// The view passed in decides the mode. Anything other than _imperialView selects metric.
        /// </summary>
        private void SwitchInputType(View view)
        {
            if (_imperialView == view)
            {
                _imperialView.Selected = true;
                _metricView.Selected = false;

                _btnFoot.Visibility = ViewStates.Visible;
                _btnInch.Visibility = ViewStates.Visible;
                _btnDivide.Visibility = ViewStates.Visible;
                _btnSlash.Visibility = ViewStates.Visible;
                // Invisible units still take up space, so the grid keeps its layout when modes
                // switch.
                _btnM.Visibility = ViewStates.Invisible;
                _btnCm.Visibility = ViewStates.Invisible;
                _btnMm.Visibility = ViewStates.Invisible;
            }
            else
            {
                _imperialView.Selected = false;
                _metricView.Selected = true;

                _btnFoot.Visibility = ViewStates.Invisible;
                _btnInch.Visibility = ViewStates.Invisible;
                _btnDivide.Visibility = ViewStates.Invisible;
                // Unlike the other imperial keys, the slash is Gone in metric mode, so its space
                // collapses.
                _btnSlash.Visibility = ViewStates.Gone;
                _btnM.Visibility = ViewStates.Visible;
                _btnCm.Visibility = ViewStates.Visible;
                _btnMm.Visibility = ViewStates.Visible;
            }
        }
    }
}
