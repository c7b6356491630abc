/*
 * Defines a room label with a default size of 12 by 18 feet, plus a popup list offering three
 * photo sort choices. The window gives its adapter a title function that maps each choice to a
 * localized string. A row click is reported as the chosen sort type through ItemClicked.
 * Initialize checks the row that matches the type passed to the constructor.
 */
using Android.Content;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Dialogs;
using System;
using System.Collections.Generic;


namespace Gartatec.Fep.App
{
    public class BySizeRoomInfo
    {
        public string RoomLabel { get; set; }
        /// <summary>
        /// The defaults hold the numeric Value of the lengths converted from feet.
        /// </summary>
        public double Width { get; set; } = Gartatec.Dimensions.Length.FromFeet(12).Value;
        public double Length { get; set; } = Gartatec.Dimensions.Length.FromFeet(18).Value;
    }
    public class DashboardPhotoSortOptionWindow : RecyclerViewWindow<DigramPhotoSortType>
    {
        private DigramPhotoSortType _select;
        public event EventHandler<DigramPhotoSortType> ItemClicked;

        public DashboardPhotoSortOptionWindow(Context context, DigramPhotoSortType selectType) : base(context)
        {
            _select = selectType;
            _adapter.TitleFunc = GetTitle;

            _adapter.ItemClicked += (s, e) =>
             {
                 var item = _adapter.GetItem(e.Position);
                 this.ItemClicked?.Invoke(this, item);
             };
            _adapter.Data = new List<DigramPhotoSortType> { DigramPhotoSortType.None, DigramPhotoSortType.Tab, DigramPhotoSortType.Room };

            _recyclerView.SetAdapter(_adapter);
            _adapter.NotifyDataSetChanged();
        }

        private string GetTitle(DigramPhotoSortType type)
        {
            var context = this.ContentView.Context;
            switch (type)
            {
                case DigramPhotoSortType.None:
                    return context.GetString(Resource.String.label_none);
                case DigramPhotoSortType.Tab:
                    return context.GetString(Resource.String.label_task);
                case DigramPhotoSortType.Room:
                    return context.GetString(Resource.String.label_room);
            }
            // Any value other than the three listed gets an empty title.
            return string.Empty;
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Finds the row holding the constructor's type by value, so the current choice shows
            // as checked.
            var index = _adapter.Data.FindIndex(t => t == _select);
            this._adapter.CheckItemAt(index, true);
        }
    }
}
