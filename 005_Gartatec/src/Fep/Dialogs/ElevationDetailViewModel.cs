/*
 * Writes an edited elevation back to the model inside one command transaction. The label and wall
 * height go onto the shape, and every wall's height is brought to the entered value. The shape
 * then updates its walls before the commit.
 */
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

using Java.Lang;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.Measurement;
using Gartatec.Production;

namespace Gartatec.Fep.Dialogs
{
    public class ElevationDetailViewModel : ShapeDetailViewModel<IElevation, ElevationDetailsInfo>
    {
        public static ElevationDetailViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(ElevationDetailViewModel))) as ElevationDetailViewModel;
        }


        public override bool SaveShape(ElevationDetailsInfo info)
        {
            using(Model.CommandMgr.Start())
            {
                // oldHeight holds info.ElevationHeight, the value just entered, so each wall ends
                // at the new height.
                var oldHeight = info.ElevationHeight;
                var shape = Shape;
                shape.Label = info.Label;
                shape.WallHeight = info.ElevationHeight;

                // 手动设定多边形高度时同时将墙高也刷新一下
                foreach(var wall in shape.Walls)
                {
                    if(wall.Height != oldHeight)
                    {
                        wall.Height = oldHeight;
                    }
                }
                shape.UpdateWall(true, true);
                Model.CommandMgr.Commit();
            }
            // Always reports success.
            return true;
        }
    }
}
