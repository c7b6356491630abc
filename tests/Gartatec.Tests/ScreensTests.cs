/*
 * Drives the legend picker as a real screen under the Android test host. A caller activity starts
 * it for a result with two tile products. Host commands then pick a list item and press the done
 * action. The test checks that control returns to the caller and that the returned intent carries
 * the picked tile's title as its label.
 */
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Gartatec.Fep.App;
using Gartatec.Production;
using Xunit;

namespace Gartatec.Tests
{
    // The screens and services written from their callers (002 App, Reports).
    [Collection("Android host")]
    public class ScreensTests
    {
        class Caller : Activity
        {
            public Intent Data;
            /// <summary>
            /// Keeps the returned intent so the label can be read after the picker has finished.
            /// </summary>
            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) => Data = data;
        }

        [Fact]
        public void TheLegendPickedGoesBackToTheEditorAsItsLabel()
        {
            var tile = ProductFactory.Instance.CreateProduct(ProductType.Tile);
            tile.FepID = "Oak 20";
            var caller = (Caller)ActivityThread.Launch(new Intent(null, typeof(Caller)));
            caller.StartActivityForResult(LegendSelectActivity.CreateIntent(caller, new List<IProduct> { ProductFactory.Instance.CreateProduct(ProductType.Tile), tile }), 1);
            ActivityThread.RunPending();

            // Index 1 selects the second list entry, which is the tile with FepID "Oak 20", so its
            // title is the expected label.
            Host.Commands.Run("item RecyclerView 1", TextWriter.Null);
            Host.Commands.Run("menu action_done", TextWriter.Null);
            ActivityThread.RunPending();

            Assert.Same(caller, ActivityThread.Current);
            Assert.Equal(tile.GetProductTitle(), LegendSelectActivity.GetResultLabel(caller.Data));
            caller.Finish();
            ActivityThread.RunPending();
        }
    }
}
