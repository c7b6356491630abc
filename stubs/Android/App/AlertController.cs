// Stand-in for the Android host: what an alert dialog shows (title, message, a list of items, a custom
// view, up to three buttons) and what its buttons and items do, shared by the platform's and AppCompat's
// AlertDialog. The views carry the platform's ids: alertTitle, message, list, button1 (positive),
// button2 (negative), button3 (neutral).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    internal sealed class AlertController
    {
        private readonly Dialog dialog;
        private TextView titleView, messageView;
        private readonly Button[] buttons = new Button[3];

        public AlertController(Dialog dialog) { this.dialog = dialog; }

        public string Title;
        public string Message;
        public View CustomTitle;
        public View View;
        public int ViewLayout;
        public string[] Items;
        public IListAdapter Adapter;
        public int CheckedItem = -1;
        public bool[] CheckedItems;
        public bool SingleChoice, MultiChoice;
        public Action<int> OnItem;
        public Action<int, bool> OnMultiItem;
        public readonly string[] ButtonText = new string[3];
        public readonly Action<int>[] OnButton = new Action<int>[3];
        public ListView ListView { get; private set; }

        private static int Index(int which) => which == (int)DialogButtonType.Positive ? 0 : which == (int)DialogButtonType.Negative ? 1 : which == (int)DialogButtonType.Neutral ? 2 : -1;

        public void SetButton(int which, string text, Action<int> onClick)
        {
            int i = Index(which);
            if (i < 0) return;
            ButtonText[i] = text;
            OnButton[i] = onClick;
            // Once Install has built the buttons, a later call still changes the shown button's
            // text, visibility and click action. In Android, setting a dialog button after show
            // has no effect.
            if (buttons[i] != null) { buttons[i].Text = text; buttons[i].Visibility = text == null ? ViewStates.Gone : ViewStates.Visible; }
        }

        public Button GetButton(int which)
        {
            int i = Index(which);
            return i < 0 ? null : buttons[i];
        }

        public void SetTitle(string title)
        {
            Title = title;
            if (titleView != null) { titleView.Text = title; titleView.Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible; }
        }

        /// <summary>Builds the dialog's views.</summary>
        public void Install()
        {
            var context = dialog.Context;
            var root = new LinearLayout(context) { Orientation = Orientation.Vertical };
            if (CustomTitle != null) root.AddView(CustomTitle);
            titleView = new TextView(context) { Id = Android.Resource.Id.AlertTitle, Text = Title };
            titleView.Visibility = CustomTitle != null || string.IsNullOrEmpty(Title) ? ViewStates.Gone : ViewStates.Visible;
            root.AddView(titleView);
            messageView = new TextView(context) { Id = Android.Resource.Id.Message, Text = Message };
            messageView.Visibility = string.IsNullOrEmpty(Message) ? ViewStates.Gone : ViewStates.Visible;
            root.AddView(messageView);
            if (Items != null || Adapter != null)
            {
                ListView = new ListView(context) { Id = Android.Resource.Id.List };
                ListView.ChoiceMode = SingleChoice ? ChoiceMode.Single : MultiChoice ? ChoiceMode.Multiple : ChoiceMode.None;
                int layout = SingleChoice ? Android.Resource.Layout.SimpleListItemSingleChoice : MultiChoice ? Android.Resource.Layout.SimpleListItemMultipleChoice : Android.Resource.Layout.SimpleListItem1;
                ListView.Adapter = Adapter ?? new ArrayAdapter<string>(context, layout, Android.Resource.Id.Text1, Items);
                if (SingleChoice && CheckedItem >= 0) ListView.SetItemChecked(CheckedItem, true);
                if (MultiChoice && CheckedItems != null)
                    for (int i = 0; i < CheckedItems.Length; i++) if (CheckedItems[i]) ListView.SetItemChecked(i, true);
                ListView.ItemClick += (s, e) =>
                {
                    if (MultiChoice)
                    {
                        bool on = ListView.IsItemChecked(e.Position);
                        if (CheckedItems != null && e.Position < CheckedItems.Length) CheckedItems[e.Position] = on;
                        OnMultiItem?.Invoke(e.Position, on);
                        return;
                    }
                    OnItem?.Invoke(e.Position);
                    if (!SingleChoice) dialog.Dismiss();
                };
                root.AddView(ListView);
            }
            if (View == null && ViewLayout != 0) View = LayoutInflater.From(context).Inflate(ViewLayout, root, false);
            if (View != null)
            {
                if (View.Parent is ViewGroup p) p.RemoveView(View);
                root.AddView(View);
            }
            var bar = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            int[] ids = { Android.Resource.Id.Button1, Android.Resource.Id.Button2, Android.Resource.Id.Button3 };
            int[] which = { (int)DialogButtonType.Positive, (int)DialogButtonType.Negative, (int)DialogButtonType.Neutral };
            foreach (int i in new[] { 2, 1, 0 })
            {
                int k = i;
                var b = new Button(context) { Id = ids[i], Text = ButtonText[i] };
                b.Visibility = ButtonText[i] == null ? ViewStates.Gone : ViewStates.Visible;
                b.SetOnClickListener(new ButtonClick(() =>
                {
                    OnButton[k]?.Invoke(which[k]);
                    dialog.Dismiss();
                }));
                buttons[i] = b;
                bar.AddView(b);
            }
            root.AddView(bar);
            dialog.Window.SetContentView(root);
        }

        private sealed class ButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            private readonly Action action;
            public ButtonClick(Action action) { this.action = action; }
            public void OnClick(View v) => action();
        }
    }
}
