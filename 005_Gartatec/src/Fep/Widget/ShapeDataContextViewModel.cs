/*
 * Holds the tool manager, shape manager and shape that a shape action dialog works on, kept in an
 * AndroidX view model store so they outlive the fragment. Create(owner, ...) gets the owner's
 * instance, or builds one, and then fills it through SetShapeAndManager.
 */
using System;

using Android.Content;
using AndroidX.Lifecycle;
using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Fep.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

using Gartatec.Fep.Models;

using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.Xmlable;
using Android.Text.Style;

namespace Gartatec.Fep.Widget
{
    public class ShapeDataContextViewModel<T> : AndroidX.Lifecycle.ViewModel where T : IShape
    {
        public ToolManager ToolManager { get; set; }
        public ShapeManager ShapeManager { get; set; }

        public T Shape { get; set; }

        public void SetShapeAndManager(ToolManager toolManager, ShapeManager shapeManager, T shape)
        {
            ToolManager = toolManager;
            ShapeManager = shapeManager;

            Shape = shape;
        }

        /// <summary>
        /// Ignores the requested class and always builds the base generic type, never a subclass.
        /// </summary>
        class DataContextViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new ShapeDataContextViewModel<T>();
            }
        }

        public static ShapeDataContextViewModel<T> Create(IViewModelStoreOwner owner, ToolManager toolManager, ShapeManager shapeManager, T shape)
        {
            var model = Create(owner);
            model.SetShapeAndManager(toolManager, shapeManager, shape);

            return model;
        }

        public static ShapeDataContextViewModel<T> Create(IViewModelStoreOwner owner)
        {
            // ViewModelProvider keeps one instance per class in the owner's store. Repeated calls
            // with the same owner therefore return the instance filled earlier.
            return new ViewModelProvider(owner, new DataContextViewModelFactory()).Get(Java.Lang.Class.FromType(typeof(ShapeDataContextViewModel<T>))) as ShapeDataContextViewModel<T>;
        }
    }
}
