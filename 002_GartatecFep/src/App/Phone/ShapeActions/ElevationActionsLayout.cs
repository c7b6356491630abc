/*
 * Action bar for an elevation shape. Its title is the elevation's label, and its subtitle is the
 * area and perimeter of the floor's region. Five buttons (properties, drag-resize, rotate, save as
 * template, delete) each pass the same elevation to their own callback.
 */
using System;
using Android.Content;
using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.App.Phone.ShapeActions
{
    public class ElevationActionsLayout : ShapeActionsLayout
    {
        public ElevationActionsLayout(Context context, IShape shape) : base(context, shape)
        {
            var view = Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.shape_actions_elevation, this, true);

            var elevation = Shape as IElevation;

            var titleTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
            var detailTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.subtitleTextView);

            // The shape must be an IElevation. Otherwise the as cast yields null and this
            // dereference throws.
            titleTextView.Text = elevation.Label;
            // The signed area and the perimeter are formatted with the measurement extensions and
            // joined with a comma, for example "<area>, <perimeter>".
            detailTextView.Text = $"{elevation.Floor.GeoRegion.SignedArea.AreaToString()}, {elevation.Floor.GeoRegion.Perimeter.LengthToString()}";

            view.FindViewById(Resource.Id.propertiesButton).Click += (s, e)
                => DetailsClicked?.Invoke(elevation);

            view.FindViewById(Resource.Id.dragResizeButton).Click += (s, e)
                => ResizeByDragClicked?.Invoke(elevation);

            view.FindViewById(Resource.Id.rotateButton).Click += (s, e)
                => RotateClicked?.Invoke(elevation);

            view.FindViewById(Resource.Id.saveAsTemplateButton).Click += (s, e)
                => SaveAsTemplateClicked?.Invoke(elevation);

             view.FindViewById(Resource.Id.deleteButton).Click += (s, e)
                => DeleteClicked?.Invoke(elevation);
        }

        /// <summary>
        /// Unassigned callbacks make their button a no-op, because each handler is invoked with ?.
        /// </summary>
        public Action<IElevation> DetailsClicked { get; set; }
        public Action<IElevation> ResizeByDragClicked { get; set; }
        public Action<IElevation> RotateClicked { get; set; }
        public Action<IElevation> SaveAsTemplateClicked { get; set; }
        public Action<IElevation> DeleteClicked { get; set; }
    }
}
