/*
 * Helpers for project diagrams: loading a project through the cloud client's project manager,
 * exporting it to a file or DXF and building a share Intent, importing images into layers,
 * choosing the thumbnail grid column count, and copying a project's measurement settings into the
 * global Measure defaults. Loading and DXF export run on Task.Run threads, while the import
 * methods change the model directly.
 */
using Android.Content;
using Android.Graphics;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Dimensions;
using Gartatec.Fep.Export;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Models;
using Gartatec.ValvoLio.Setting;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Gartatec.Fep.Utils
{
    public static class DiagramHelper
    {
        /// <summary>
        /// Runs the shape initialization before each load, then returns the model loaded by the
        /// shared project manager.
        /// </summary>
        public static IModel LoadProject(string id)
        {
            FepModel.FepShape.Initialize(null);
            return M2CloudClient.M2Client.Instance.ProjectMgr.LoadProject(id);
        }

        public static Task<IModel> LoadProjectAsync(string id)
        {
            return Task.Run(() => {
                // Any exception from loading is swallowed and turned into a null result, so
                // callers check for null instead of catching.
                try
                {
                    var diagram = LoadProject(id);
                    return diagram;
                }
                catch (Exception e)
                {
                    return null;
                }
            });
        }

        public static Intent ShareDiagramFileIntent(this ProjectInfo project, Context context)
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.ExportDxf);
            // Creates the target file first, then has the project manager write the export into
            // that path.
            var path = ProjectInfoExtension.GetDiagramFilePath(project, context);
            FileUtil.CreateFile(path);
            M2CloudClient.M2Client.Instance.ProjectMgr.ExportFile(project.Id, path, true);
            string htmlBody;
            // From API 24 (N), the options overload of FromHtml is used in legacy mode, and older
            // devices use the single-argument overload. ToString reduces the parsed HTML to plain
            // text, so the br tags become line breaks and the link keeps only its text.
            if (((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.N))
            {
                htmlBody = global::Android.Text.Html.FromHtml(GetShareProjectBody(project.Name), global::Android.Text.FromHtmlOptions.ModeLegacy).ToString();
            }
            else
            {
                htmlBody = global::Android.Text.Html.FromHtml(GetShareProjectBody(project.Name)).ToString();
            }
            return FileUtil.ShareFileIntent(context, path, context.GetString(Resource.String.app_name_m2), "Shared project diagram: <" + project.Name + ">", htmlBody);
        }

        private static string GetShareProjectBody(string projectName)
        {
            // Builds an HTML body with the project name, two br breaks, and a link whose visible
            // text is the app credit.
            var sb = new System.Text.StringBuilder();
            sb.AppendFormat("Project Name:{0}", projectName);
            sb.AppendLine("<br>");
            sb.AppendLine("<br>");
            sb.AppendFormat("<a href=\"{0}\">{1}</a>", "http://diagram-app.example/mobile_app.shtml?share_project", "Created by ValvoLio App");
            return sb.ToString();
        }

        public static async Task<Intent> GetExportDxfIntentAsync(Context context, ProjectInfo projectInfo, ModelContext modelContext)
        {
            var dxfPath = ProjectInfoExtension.GetDxfFilePath(projectInfo, context);
            // Returns null when the DXF export reports failure. The analytics event is logged only
            // on success.
            if (await ExportDxfAsync(context, dxfPath, modelContext))
            {
                FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.ExportDxf);
               return FileUtil.ShareFileIntent(context, dxfPath, context.GetString(Resource.String.app_name_m2));
            }
            return null;
        }

        public static Task<bool> ExportDxfAsync(Context context, string path, ModelContext modelContext)
        {
            Units units;
            var measureSetting = modelContext.FepModel.PrjMeasureSetting;
            // Imperial projects always export in inches, whatever length unit is set. Metric
            // projects map Meter and Centimeter directly and send every other length unit to
            // Millimeter.
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Imperial)
            {
                units = Units.Inch;
            }
            else
            {
                switch (measureSetting.LengthUnitSetting)
                {
                    case LengthUnit.Meter:
                        units = Units.Meter;
                        break;
                    case LengthUnit.Centimeter:
                        units = Units.Centimeter;
                        break;
                    default:
                        units = Units.Millimeter;
                        break;
                }
            }
            // Units are resolved on the calling thread, while the copy of the layer array and the
            // export both run on the thread pool.
            return System.Threading.Tasks.Task.Run(() =>
            {
                return DxfExport.Export(path, modelContext.Model.Layers.ToArray(), units);
            });
        }

        public static async void ChangeProjectInfoAsync(int position, IProjectInfo projectInfo)
        {
            // Finds the project id by list position, loads that model in the background and writes
            // the new info into its sub-contents. A failed load (null) changes nothing, and
            // because the method is async void, callers cannot await it.
            var model = await DiagramHelper.LoadProjectAsync(AppContext.Default.ProjectManager.Projects[position].Id);
            if (model != null)
            {
                ModelStore.SetProjectInfo(model.SubContents, projectInfo);
            }
        }

        public static void ImportPdf(ModelContext modelContext, Context context, List<string> paths)
        {
            // The first path goes into the currently selected layer, and each later path gets a
            // new layer named from the default PDF layer name. With three paths, the first lands
            // in the selected layer and the other two in two new layers.
            for (int i = 0; i < paths.Count; i++)
            {
                if (i == 0)
                {
                    ImportImage(modelContext, paths[0], modelContext.SelectedLayer.Layer);
                }
                else
                {
                    var defaultLayer = context.GetString(Resource.String.default_pdf_layer_name);
                    var layerName = modelContext.FepModel.GetDefaultLayerName(defaultLayer);
                    var layer = Model.Shape.Factory.CreateLayer(layerName, Model.Shape.Settings.DefaultLayerSize);
                    modelContext.AddLayer(layer);
                    ImportImage(modelContext, paths[i], layer);
                }
            }
        }

        public static void ImportImage(ModelContext modelContext, string path, ILayer layer)
        {
            var drawImage = Model.Shape.Factory.CreateDrawImage(path, 96d, 96d);
            // Places the image at the screen centre, converted from device coordinates to the
            // selected layer's logical coordinates, even when the target layer is a different one.
            var point = modelContext.SelectedLayer.Coordinate.DeviceToLogical(new Point2d(ScreenUtils.ScreenWidth / 2, ScreenUtils.ScreenHeight / 2));
            drawImage.Offset(new Vector2d(point.X, point.Y));
            // The add is wrapped in a command operation and committed before the using block
            // disposes it.
            using (var op = modelContext.Model.CommandMgr.Start("", false))
            {
                layer.DrawImages.Add(drawImage);
                modelContext.Model.CommandMgr.Commit(false);
            }
        }

        public static int GetThumbnailGridCount(Context context)
        {
            var isPad = DeviceUtil.IsPad(context);
            // Any orientation other than portrait counts as landscape. Tablets get 4 columns there
            // and 3 in portrait; phones get 3 and 2.
            if (context.Resources.Configuration.Orientation != Android.Content.Res.Orientation.Portrait)
            {
                return isPad ? 4 : 3;
            }
            else
            {
                return isPad ? 3 : 2;
            }
        }

        /// <summary>
        /// 儲存專案單位
        /// </summary>
        /// <param name="model"></param>
        public static void SaveProjectMeasure(FepModel.IFepModel model)
        {
            if (model == null)
            {
                return;
            }
            // A null model returns above and leaves the globals untouched. Otherwise all seven
            // measure defaults (the system, plus the length, area and volume units and precisions)
            // are overwritten from the project setting.
            Gartatec.Measurement.Measure.CurrentSystem = model.PrjMeasureSetting.MeasureSystemSetting;
            Gartatec.Measurement.Measure.DefaultLengthUnit = model.PrjMeasureSetting.LengthUnitSetting;
            Gartatec.Measurement.Measure.DefaultLengthPrecision = model.PrjMeasureSetting.LengthPrecisionSetting;
            Gartatec.Measurement.Measure.DefaultAreaUnit = model.PrjMeasureSetting.AreaUnitSetting;
            Gartatec.Measurement.Measure.DefaultAreaPrecision = model.PrjMeasureSetting.AreaPrecisionSetting;
            Gartatec.Measurement.Measure.DefaultVolumeUnit = model.PrjMeasureSetting.VolumeUnitSetting;
            Gartatec.Measurement.Measure.DefaultVolumePrecision = model.PrjMeasureSetting.VolumePrecisionSetting;
        }
    }
}
