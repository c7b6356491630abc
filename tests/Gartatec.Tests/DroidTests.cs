using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Gartatec.Dimensions;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Validators;
using Gartatec.Fep.Converters;
using Gartatec.Fep.Validators;
using Gartatec.Measurement;
using Xunit;

namespace Gartatec.Tests
{
    // The Droid library (008): detail rows, their validators and editors.
    [Collection("Android host")]
    public class DroidTests
    {
        public class Wall
        {
            public double Length { get; set; } = 5;
        }

        class Host : IDetailItemHost<Wall>
        {
            public Wall DataContext { get; } = new Wall();
            public Action<Wall> ValueChanged { get; set; }
            public Context Context => Application.Context;
            public ILifecycleOwner LifecycleOwner => null;
            public FragmentManager FragmentManager => null;
            public void StartActivityForResult(Intent intent, int requestCode) { }
            public void RequestPermissions(string[] permissions, int requestCode) { }
        }

        static T Find<T>(View view) where T : View
        {
            if (view is T found || !(view is ViewGroup group))
                return view as T;
            return Enumerable.Range(0, group.ChildCount).Select(i => Find<T>(group.GetChildAt(i))).FirstOrDefault(v => v != null);
        }

        // A length row (a text row with the length converter, a required and a length validator, as
        // 005's length item joins them) edited through its own dialog: empty and out-of-range text
        // keep the dialog open and the value unchanged, a good length is stored.
        [Fact]
        public void LengthRowRefusesEmptyAndOutOfRangeTextAndStoresAGoodLength()
        {
            var host = new Host();
            var item = new EditTextItem<Wall, double>(host) { Title = "Length", Property = nameof(Wall.Length), Converter = LengthConverter.Instance };
            item.AddValidator(new RequiredValidator(host.Context));
            item.AddValidator(new LengthValidator(host.Context, new Length(0), Length.FromFeet(10)));
            int changes = 0;
            host.ValueChanged = w => changes++;

            item.OnItemClicked(item.View);
            var dialog = ActivityThread.Windows.OfType<AndroidX.AppCompat.App.AlertDialog>().Last();
            var edit = Find<EditText>(dialog.Window.DecorView);
            foreach (var text in new[] { " ", Measure.LengthToString(Length.FromFeet(12).Value) })
            {
                edit.Text = text;
                dialog.GetButton(-1).PerformClick();
                Assert.True(dialog.IsShowing);
                Assert.Equal(5, host.DataContext.Length);
            }

            var good = Measure.LengthToString(Length.FromFeet(8).Value);
            edit.Text = good;
            dialog.GetButton(-1).PerformClick();
            Assert.False(dialog.IsShowing);
            Assert.Equal(good, Measure.LengthToString(host.DataContext.Length));
            Assert.Equal(1, changes);
        }
    }
}
