/*
 * Collects photos from a shape tree into a flat list of pairs, each pairing a photo with the shape
 * that owns it. The shape's own photos come first. If the shape is also an IModel, each layer's
 * photos follow, in the order of model.Layers.
 */
using Gartatec.Fep.Model;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.ValvoLio.Shapes
{
    public static class ShapeExtension
    {
        /// <summary>
        /// A plain shape yields only its own photos. A model with two layers yields its own photos,
        /// then layer one's, then layer two's.
        /// </summary>
        public static List<KeyValuePair<IPhotoData, IPhotoShape>> GetShapePhotos(this IPhotoShape shape)
        {
            List<KeyValuePair<IPhotoData, IPhotoShape>> list = new List<KeyValuePair<IPhotoData, IPhotoShape>>();

            foreach (var data in shape.Photos)
            {
                list.Add(new KeyValuePair<IPhotoData, IPhotoShape>(data, shape));
            }

            // Only models have layers, so this pattern match is what makes the walk reach rooms
            // and stairs.
            if (shape is IModel model)
            {
                foreach (var layer in model.Layers)
                {
                    var photoData = layer.GetLayerPhotos();
                    list.AddRange(photoData);
                }
            }

            return list;
        }

        /// <summary>
        /// All room photos come before all stair photos. Each pair's value is the room or stairway,
        /// not the layer, so callers know which shape holds the photo.
        /// </summary>
        public static List<KeyValuePair<IPhotoData, IPhotoShape>> GetLayerPhotos(this ILayer layer)
        {
            var list = new List<KeyValuePair<IPhotoData, IPhotoShape>>();

            // Rooms are enumerated from last to first. With rooms A, B, C, C's photos are listed
            // first; each room's photos keep their own order.
            foreach (var room in layer.Rooms.Reverse())
            {
                foreach (var data in room.Photos)
                {
                    list.Add(new KeyValuePair<IPhotoData, IPhotoShape>(data, room));
                }
            }

            foreach (var stairway in layer.Stairs.Reverse())
            {
                foreach (var data in stairway.Photos)
                {
                    list.Add(new KeyValuePair<IPhotoData, IPhotoShape>(data, stairway));
                }
            }

            return list;
        }
    }
}
