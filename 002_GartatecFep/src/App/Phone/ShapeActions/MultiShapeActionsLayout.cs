/*
 * Builds the action panel shown when several shapes are selected at once. The constructor copies
 * the selection through the base class. Initialize then totals area and perimeter for the header
 * and wires each button to a public callback that the owner assigns. Merge, pattern-position and
 * clear-photos buttons are shown or hidden depending on the kinds of shapes selected. A click
 * whose callback is unset does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class MultiShapeActionsLayout : ShapeActionsLayout {
        private TextView _txtTitle;
        private TextView _txtDescription;

        public Action<IList<IRoom>> MergeRoomClicked { get; set; }
        public Action<IList<IRoom>> SetPatternPositionClicked { get; set; }
        public Action<IList<IShape>, bool> ActivateClicked { get; set; }
        public Action<IList<IShape>> CopyClicked { get; set; }
        public Action<IList<IShape>> CutClicked { get; set; }
        public Action<IList<IShape>> ClearPhotosClicked { get; set; }
        public Action<IList<IShape>> DeleteClicked { get; set; }

        public MultiShapeActionsLayout(Context context, IList<IShape> list) : base(context, list) {
            Initialize(context);
        }

        private void Initialize(Context context) {
            // Both totals are computed once at construction, so the header does not follow later
            // edits to the shapes while the panel is open.
            double totalArea = GetTotalArea(_list);
            double totalPerimeter = GetTotalPemimeter(_list);

            var view = LayoutInflater.From(context).Inflate(Resource.Layout.MultiShapeActionsLayout, this, true);
            _txtTitle = view.FindViewById<TextView>(Resource.Id.textView_Title);
            _txtDescription = view.FindViewById<TextView>(Resource.Id.textView_Description);
            var btnMergeRooms = view.FindViewById<TextView>(Resource.Id.button_MergeRooms);
            var btnSetPatternPosition = view.FindViewById<TextView>(Resource.Id.button_SetPatternPosition);
            var btnActivate = view.FindViewById<TextView>(Resource.Id.button_Activate);
            var btnDeactivate = view.FindViewById<TextView>(Resource.Id.button_Deactivate);
            var btnCopy = view.FindViewById<TextView>(Resource.Id.button_Copy);
            var btnCut = view.FindViewById<TextView>(Resource.Id.button_Cut);
            var btnClearPhotos = view.FindViewById<TextView>(Resource.Id.button_ClearPhotos);
            var btnDelete = view.FindViewById<TextView>(Resource.Id.button_Delete);

            // The MultiSelections format string receives the selection count, e.g. 3 when three
            // shapes are selected.
            _txtTitle.Text = context.GetString(Resource.String.MultiSelections, _list.Count);
            _txtDescription.Text = $"{MeasureHelper.AreaToString(totalArea)}, {MeasureHelper.LengthToString(totalPerimeter)}";

            // Rooms are filtered once here and captured by the click handlers. The merge and
            // pattern callbacks therefore receive only the rooms as they were when the panel was
            // built, never walls or other shapes.
            var rooms = _list.Where(s => s is IRoom).Cast<IRoom>().ToList();
            // Merging needs at least two rooms; setting the pattern position needs only one.
            btnMergeRooms.Visibility = rooms.Count > 1 ? ViewStates.Visible : ViewStates.Gone;
            btnMergeRooms.Click += (s, e) => MergeRoomClicked?.Invoke(rooms);
            btnSetPatternPosition.Visibility = rooms.Any() ? ViewStates.Visible : ViewStates.Gone;
            btnSetPatternPosition.Click += (s,e)=> SetPatternPositionClicked?.Invoke(rooms);
            // Activate and deactivate share one callback, and the flag tells the handler which
            // button was pressed.
            btnActivate.Click += (s, e) => ActivateClicked?.Invoke(_list, true);
            btnDeactivate.Click += (s, e) => ActivateClicked?.Invoke(_list, false);
            btnCopy.Click += (s, e) => CopyClicked?.Invoke(_list);
            btnCut.Click += (s, e) => CutClicked?.Invoke(_list);

            var stairs = _list.Where(s => s is IStairway).Cast<IStairway>().ToList();
            // Clear photos is offered when the selection holds a room or a stairway, but the
            // callback still receives the whole selection.
            bool canShowPhotos = rooms.Any() || stairs.Any();
            btnClearPhotos.Click += (s, e) => ClearPhotosClicked?.Invoke(_list);
            btnClearPhotos.Visibility = canShowPhotos ? ViewStates.Visible : ViewStates.Gone;

            btnDelete.Click += (s, e) => DeleteClicked?.Invoke(_list);
        }

        /// <summary>
        /// Sums the signed floor area of every IPrism in the list. Other shapes add 0, so an empty
        /// list or one without prisms gives 0.
        /// </summary>
        private double GetTotalArea(IList<IShape> shapes) {
            return shapes.Sum(s => {
                var prism = s as IPrism;
                if (prism != null) {
                    return prism.Floor.GeoRegion.SignedArea;
                }

                return 0;
            });
        }

        /// <summary>
        /// Adds each prism's floor perimeter and the summed segment lengths of each polyline; other
        /// shapes add 0. For example, a prism with perimeter 12 and a polyline with segments 2 and
        /// 3 give 17.
        /// </summary>
        private double GetTotalPemimeter(IList<IShape> shapes) {
            return shapes.Sum(p => {
                var prism = p as IPrism;
                if (prism != null) {
                    return prism.Floor.GeoRegion.Perimeter;
                }

                var polyLine = p as IPolyLine;
                if (polyLine != null) {
                    return polyLine.Segments.Sum(l => l.GeoLine.Length);
                }

                return 0;
            });
        }
    }
}
