// Stand-in for the Android host: Keyboard (keys read from an xml resource: codes and labels) and
// KeyboardView, which shows one button a key; a tap on a key (the host's `tap LABEL`) reports it to the
// action listener as the phone's keyboard does: press, key, release.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.InputMethodServices
{
    public class Keyboard : Java.Lang.Object
    {
        public Keyboard(Context context, int xmlLayoutResId)
        {
            string file = ResourceTable.File(xmlLayoutResId) ?? throw new Resources.NotFoundException("Resource ID #0x" + xmlLayoutResId.ToString("x"));
            foreach (var row in XDocument.Load(file).Root.Elements().Where(e => e.Name.LocalName == "Row"))
            {
                var keys = new List<Key>();
                foreach (var k in row.Elements().Where(e => e.Name.LocalName == "Key"))
                {
                    string A(string name) => k.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
                    // Only codes and keyLabel are read. A key without codes stays empty here,
                    // where Android takes its label's first character as the code, so such a key
                    // does nothing when tapped.
                    var codes = (A("codes") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(c => int.Parse(c.Trim(), CultureInfo.InvariantCulture)).ToArray();
                    var key = new Key { Codes = codes, Label = context.Resources.Resolve(A("keyLabel")) };
                    keys.Add(key);
                    Keys.Add(key);
                }
                Rows.Add(keys);
            }
        }

        public IList<Key> Keys { get; } = new List<Key>();

        internal List<List<Key>> Rows { get; } = new List<List<Key>>();

        public class Key : Java.Lang.Object
        {
            public int[] Codes { get; set; }

            public string Label { get; set; }
        }
    }

    public class KeyboardView : LinearLayout
    {
        private Keyboard keyboard;

        public KeyboardView(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Android.Widget.Orientation.Vertical; }

        public KeyboardView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        protected KeyboardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IOnKeyboardActionListener OnKeyboardActionListener { get; set; }

        public bool PreviewEnabled { get; set; } = true;

        public Keyboard Keyboard
        {
            get => keyboard;
            set
            {
                keyboard = value;
                RemoveAllViews();
                if (value == null) return;
                foreach (var row in value.Rows)
                {
                    var line = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Horizontal };
                    foreach (var key in row)
                    {
                        var button = new Button(Context) { Text = key.Label };
                        button.Click += (s, e) => Press(key);
                        line.AddView(button);
                    }
                    AddView(line);
                }
            }
        }

        /// <summary>
        /// A tap fires all three callbacks at once. Android calls OnPress on touch down, and gives
        /// OnKey the nearby keys' codes padded with -1, not only this key's codes.
        /// </summary>
        private void Press(Keyboard.Key key)
        {
            if (!Enabled || key.Codes.Length == 0) return;
            var code = (Keycode)key.Codes[0];
            var l = OnKeyboardActionListener;
            if (l == null) return;
            l.OnPress(code);
            l.OnKey(code, key.Codes.Select(c => (Keycode)c).ToArray());
            l.OnRelease(code);
        }

        public interface IOnKeyboardActionListener
        {
            void OnKey(Keycode primaryCode, Keycode[] keyCodes);
            void OnPress(Keycode primaryCode);
            void OnRelease(Keycode primaryCode);
            void OnText(Java.Lang.ICharSequence text);
            void SwipeDown();
            void SwipeLeft();
            void SwipeRight();
            void SwipeUp();
        }
    }
}
