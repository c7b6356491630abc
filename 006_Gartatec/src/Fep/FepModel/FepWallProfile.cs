/*
 * Saves a wall's layer tree and height and copies them onto another wall. The base class stores
 * the layer tree, not the wall, as the profile shape. Height is kept here and written as an extra
 * "height" attribute.
 */
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel {
    /// <summary>
    /// Wall's datail, including layers, height
    /// </summary>
    [Xmlable( "FepWallProfile", IsUnique = true )]
    public class FepWallProfile : FepShapeProfile {
        private FepWallProfile() { }
        public FepWallProfile( IWall wall )
            : base( wall.LayerTreeRoot ) {
            this._height = wall.Height;
        }

        public IWallLayerTreeNode TreeRoot {
            get { 
                return this.ProfileShape as IWallLayerTreeNode; 
            }
        }
        public double Height { 
            get{ return this._height; }
            set {
                if (this._height == value)
                    return;
                this._height = value;
                this.OnPropertyChanged( "Height" );
            }
        }
        public bool ApplyProfile( IModel model, IWall target, bool withHeight ) {
            IXmlFormatter xf = XmlableFactory.CreateXmlFormatter();

            // clone the whole tree.
            IWallLayerTreeNode layerRoot = xf.Clone( this.TreeRoot ) as IWallLayerTreeNode;
            if (null == layerRoot)
                return false;

            target.LayerTreeRoot = layerRoot;
            if (withHeight)
                target.Height = this.Height;
            IFepModel fepModel = model as IFepModel;
            if (null != fepModel) {
                // replace with project products
                List<IWallLayerLine> wallLayerLines = new List<IWallLayerLine>();
                List<IWallLayer> wallLayers = new List<IWallLayer>();
                // Lines and layers are gathered from the tree now attached to the target, so the
                // product replacement acts on the target's nodes.
                WallLayerTree.GetLayersLines( target.LayerTreeRoot, wallLayerLines, wallLayers );
                foreach (var line in wallLayerLines)
                    fepModel.ReplaceWithProjectProducts( line );
                foreach (var lyr in wallLayers)
                    fepModel.ReplaceWithProjectProducts( lyr );
            }
            // Set before Update(true) so the flag is already on when the update runs.
            target.NeedUpdateHole = true;
            target.Update(true);
            return true;
        }

        public override void FromXml( XmlElement xmlEle, IXmlContext cnt ) {
            base.FromXml(xmlEle, cnt);
            // A missing height attribute falls back to 3000.
            this._height = XmlToolkit.GetDoubleAttribute( xmlEle, "height", 3000d );
        }
        public override void ToXml( XmlElement xmlEle, IXmlContext cnt ) {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute( xmlEle, "height", this._height );
        }

        private double _height;
    }
}
