/*
 * Builds the action panel for a single note: the title shows the Note string, and the details and
 * delete buttons forward the note to whichever callback the owner assigned.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class NoteActionsLayout : ShapeActionsLayout {
        public Action<INote> DetailsClicked { get; set; }
        public Action<INote> DeleteClicked { get; set; }

        public NoteActionsLayout(Context context, IShape shape) : base(context, shape) {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.NoteActionsLayout, this, true);
            // Null when the shape is not an INote, in which case the callbacks receive null.
            var note = Shape as INote;

            var txtTitle = view.FindViewById<TextView>(Resource.Id.textView_Title);
            var txtDescription = view.FindViewById<TextView>(Resource.Id.textView_Description);

            txtTitle.SetText(Resource.String.Note);

            view.FindViewById(Resource.Id.button_Details).Click += (s, e) => DetailsClicked?.Invoke(note);
            view.FindViewById(Resource.Id.button_Delete).Click += (s, e) => DeleteClicked?.Invoke(note);
        }
    }
}
