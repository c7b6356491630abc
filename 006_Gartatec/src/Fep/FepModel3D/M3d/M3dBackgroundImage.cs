/*
 * Holds a content image and a data image as untyped objects and returns each unchanged through a
 * read-only property.
 */
namespace Gartatec.Fep.FepModel3D.M3d
{
    public sealed class M3dBackgroundImage
    {
        private readonly object _content;
        private readonly object _data;

        /// <summary>
        /// Both arguments are stored as given, with no null check.
        /// </summary>
        public M3dBackgroundImage (object content, object data)
        {
            _content = content;
            _data = data;
        }

        /// <summary>
        /// The source content image
        /// </summary>
        public object Content
        {
            get
            {
                return _content;
            }
        }

        /// <summary>
        /// The source data image
        /// </summary>
        public object Data
        {
            get
            {
                return _data;
            }
        }
    }
}
