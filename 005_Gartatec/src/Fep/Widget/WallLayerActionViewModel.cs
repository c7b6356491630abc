/*
 * Copies a wall's layer profile to the clipboard as XML and pastes it onto one wall or onto every
 * wall of its parent prism. CopyProfile serializes LayerTreeRoot under a fixed clipboard format.
 * PasteWall deserializes a fresh tree from that text for each target, swaps in project products
 * and updates the wall. ApplyProfile and ApplyAll each wrap their pastes in one committed
 * transaction.
 */
using System.Collections.Generic;

using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Widget
{
    public class WallLayerActionViewModel : ShapeDataContextViewModel<IWall>
    {
        /// <summary>
        /// The clipboard format key shared by the copy, the paste and the check for a stored
        /// profile.
        /// </summary>
        private static readonly string FEP_WALL_PROFILE_FORMAT = "fepWallProfileFormat";

        public void CopyProfile()
        {
            if (Shape == null)
            {
                return;
            }
            FirebaseAnalyticsHelper.LogWallLayerActionsEvent("copy_pofile");

            var xmlFormatter = XmlableFactory.CreateXmlFormatter();
            var doc = new System.Xml.XmlDocument();
            xmlFormatter.Serialize(doc, Shape.LayerTreeRoot);
            Clipboard.SetData(FEP_WALL_PROFILE_FORMAT, doc.InnerXml);
        }

        public void ApplyAll()
        {
            if (Shape == null)
            {
                return;
            }

            var prism = Shape.Parent as Prism;
            using (var trans = Shape.Model.CommandMgr.Start())
            {
                // Every wall, the current one included, is pasted inside this one transaction,
                // which is committed once.
                foreach (var wall in prism.Walls)
                {
                    PasteWall(wall);
                }

                Shape.Model.CommandMgr.Commit(false);
            }
        }

        public void ApplyProfile()
        {
            using (var trans = Shape.Model.CommandMgr.Start())
            {
                PasteWall(Shape);

                Shape.Model.CommandMgr.Commit(false);
            }
        }

        public bool ShowApplySettings()
        {
            return Clipboard.GetData(FEP_WALL_PROFILE_FORMAT) != null;
        }

        /// <summary>
        /// Returns without change for a null wall, a wall with no model, no profile on the
        /// clipboard, or XML that does not deserialize to an IWallLayerTreeNode.
        /// </summary>
        public void PasteWall(IWall wall)
        {
            if (wall == null)
            {
                return;
            }

            if (wall.Model == null)
            {
                return;
            }

            var xmlFormatter = XmlableFactory.CreateXmlFormatter();

            var dataText = Clipboard.GetData(FEP_WALL_PROFILE_FORMAT) as string;
            if (dataText == null)
            {
                return;
            }

            var docText = new System.Xml.XmlDocument();
            // With no resolver, loading the text does not fetch external resources that it
            // references.
            docText.XmlResolver = null;
            docText.LoadXml(dataText);

            // Deserializing on each call gives each pasted wall its own tree instance.
            var clone = xmlFormatter.Deserialize(docText) as IWallLayerTreeNode;
            if (clone == null)
            {
                return;
            }

            // The copied lines and layers are mapped to project products only for an IFepModel;
            // for any other model the clone is used as it is.
            if (wall.Model is IFepModel fepModel)
            {
                var lines = new List<IWallLayerLine>();
                var layers = new List<IWallLayer>();
                WallLayerTree.GetLayersLines(clone, lines, layers);

                foreach (var line in lines)
                {
                    fepModel.ReplaceWithProjectProducts(line);
                }

                foreach (var layer in layers)
                {
                    fepModel.ReplaceWithProjectProducts(layer);
                }
            }

            wall.LayerTreeRoot = clone;

            wall.NeedUpdateHole = true;
            wall.Update(false);
        }
    }
}
