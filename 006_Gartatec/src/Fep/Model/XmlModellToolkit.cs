/*
 * Write a photo shape's photos as child XML elements and read them back. Before saving, a
 * slash-joined path of labels is built by walking up from the shape through its parents and stored
 * on each photo.
 */
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
    public class XmlModellToolkit
    {
        public static void SavePhotos(IPhotoShape ps, XmlElement xmlEle, IXmlContext cnt, string name) {
            if(ps == null || ps.Photos.Count == 0) return;
            string shapePath = string.Empty;
            IShape pa = ps;
            // The walk climbs Parent links and stops at the first ILayer, or at the top if none is
            // found. Only label shapes with a non-empty label add to the path, each one prepended.
            // For example, a shape labelled "B" under a shape labelled "A" under a layer gives
            // "A/B".
            while (pa != null) {
                ILabelShape lbs = pa as ILabelShape;
                ILayer ly = pa as ILayer;
                string pathName = null;
                if (lbs != null) pathName = lbs.Label;
                else if (ly != null) pathName = ly.Name;
                if (lbs != null && !string.IsNullOrEmpty(pathName)) {
                    if(string.IsNullOrEmpty(shapePath)) shapePath = pathName;
                    else shapePath = pathName + "/" + shapePath;
                }
                if (ly != null) {
                    break;
                }
                pa = pa.Parent;
            }
            foreach (IPhotoData pd in ps.Photos) pd.ShapePath = shapePath;
            xmlEle.ToChildElement<IPhotoData>(cnt, name, ps.Photos);
        }
        /// <summary>
        /// Fills ps.Photos from the child elements named by name; the shape path is not rebuilt
        /// here.
        /// </summary>
        public static void LoadPhotos(IPhotoShape ps, XmlElement xmlEle, IXmlContext cnt, string name) {
            if (ps == null) return;
            xmlEle.FromChildElement<IPhotoData>(cnt, name, ps.Photos);
        }
    }
}
