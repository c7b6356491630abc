/*
 * Converts shape arrays to and from serialized streams by wrapping them in an XmlableCtner; the
 * path overloads open the file and delegate to the stream versions.
 */
using System;
using System.Linq;
using System.IO;
using Gartatec.Fep.Model;
using Gartatec.Xmlable;
using Gartatec.Serialization;

namespace Gartatec.Fep.Templates
{
    public class TemplateProvider
    {
        public TemplateProvider()
        {
        }

        // can throw
        public IShape[] Load(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException();
            }
            // If the stream holds a different root type, the as cast yields null and the next line
            // throws; Cast throws if any object is not an IShape.
            var ctner = SerializerUtil.Deserialize(stream) as XmlableCtner;

            return ctner.Objects.Cast<IShape>().ToArray();
        }

        public virtual IShape[] Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return Load(stream);
            }
        }

        public void Save(IShape[] shapes, Stream stream)
        {
            if (shapes == null)
            {
                throw new ArgumentNullException();
            }

            var ctner = new XmlableCtner();
            foreach (var shape in shapes)
            {
                ctner.Objects.Add(shape);
            }
            SerializerUtil.Serialize(ctner, stream);
        }

        public void Save(IShape[] shapes, string path)
        {
            // FileMode.Create creates the file or truncates an existing one, so the previous
            // contents are replaced.
            using (var stream = File.Open(path, FileMode.Create))
            {
                Save(shapes, stream);
            }
        }
    }
}
