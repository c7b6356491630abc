/*
 * Opens the assign-product screen for one plan shape and picks a fragment for the shape's type.
 * CreateIntent puts the model and the shape in ParameterPool under a fresh key, and only that key
 * travels in the intent. OnCreate reads both back with the same key. A region is swapped for its
 * parent prism before the switch on shape type, which adds one fragment to the container view.
 */
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio;
using System;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The activity handles orientation and screen-size changes itself, so rotating does not
    /// recreate it or run OnCreate again.
    /// </summary>
    [Android.App.Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class AssignShapeActivity : BaseActivity
    {
        /// <summary>
        /// Every branch below adds its fragment to this view.
        /// </summary>
        public int ContainerId => Resource.Id.container_view;

        /// <summary>
        /// Name of the intent extra that holds the pool key, not the model.
        /// </summary>
        const string FEP_MODEL_KEY = "model_key";
        const string SHAPE_KEY = "shape_key";

        /// <summary>
        /// The model is passed to the activity through the intent extra as a fresh GUID key. The
        /// shape is stored under that key joined with SHAPE_KEY, so each call keeps its own shape.
        /// </summary>
        public static Android.Content.Intent CreateIntent(Android.Content.Context context, IFepModel model, IShape shape)
        {
            var paraKey = Guid.NewGuid().ToString();
            ParameterPool.Instance
                .PutParameter(paraKey, model)
                .PutParameter(paraKey + SHAPE_KEY, shape);
            var intent = new Android.Content.Intent(context, typeof(AssignShapeActivity));
            intent.PutExtra(FEP_MODEL_KEY, paraKey);
            return intent;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_assign_shape);

            // The shape key is rebuilt the same way CreateIntent built it: the extra's value
            // followed by SHAPE_KEY.
            var paraKey = Intent.GetStringExtra(FEP_MODEL_KEY);
            var fepModel = ParameterPool.Instance.GetParameter<IFepModel>(paraKey);
            var shape = ParameterPool.Instance.GetParameter<IShape>(paraKey + SHAPE_KEY);
            // A region is swapped for its parent prism, so the shape type can be switched on.
            // Rooms and elevations still get the original region as the child.
            var region = shape as IPlanRegion;
            if(region != null)
            {
                shape = Shape.GetParentShape<IPrism>(region);
            }
            // A shape type with no case here adds no fragment, so the screen shows only the empty
            // layout.
            switch (shape.ShapeType)
            {
                case ShapeType.Room:
                case ShapeType.Elevation:
                    {
                        // If a region came in, it is passed on. Otherwise the shape itself is
                        // used.
                        var child = region as IShape ?? shape;
                        AssignPrismFragment fragment = AssignPrismFragment.NewInstance(fepModel, child);
                        FragmentHelper.AddFragment(this, fragment, ContainerId);
                    }
                    break;
                case ShapeType.Door:
                case ShapeType.Window:
                    {
                        // Doors and windows share one fragment type, held through the base
                        // AssignShapeFragment type.
                        AssignShapeFragment fragment = AssignDoorFragment.NewInstance(fepModel, shape);
                        FragmentHelper.AddFragment(this, fragment, ContainerId);
                    }
                       break;
                case ShapeType.Stairway:
                    {
                        AssignStairwayFragment fragment = AssignStairwayFragment.NewInstance(fepModel, shape);
                        FragmentHelper.AddFragment(this, fragment, ContainerId);
                    }
                    break;
                case ShapeType.StairStringer:
                    {
                        AssignStairStringerFragment fragment = AssignStairStringerFragment.NewInstance(fepModel, shape);
                        FragmentHelper.AddFragment(this, fragment, ContainerId);
                    }
                    break;
            }
        }
    }
}
