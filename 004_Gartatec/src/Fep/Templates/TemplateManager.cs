/*
 * Keeps one editable list of shape templates and moves it between memory and a file through a
 * TemplateProvider. Load reads the user file at Path; if that fails, it falls back to the stream
 * that GetDefaultStreamFunc returns for DefaultPath. Read errors are swallowed and become null.
 * Shapes stays null until FillShapes or ForceLoad runs, and Save writes that list back to Path,
 * ignoring any failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;

using Gartatec.Fep.Model;
using static Gartatec.Fep.Model.Shape;
namespace Gartatec.Fep.Templates
{
    // template manager of each object type in the project
    public class TemplateManager
    {
        private TemplateProvider _templateProvider;
        private ObservableCollection<IShape> _shapes;
        // path of user configuration file, save can change to this.
        private string _path;

        // raised when path property is changed
        public event EventHandler<EventArgs> PathChanged;

        // the user configuration path
        public string Path
        {
            get { return _path; }
            set
            {
                // Rejecting null means Path stays a usable string once it is set; assigning the
                // same value again raises no PathChanged.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                if (value != _path)
                {
                    _path = value;
                    PathChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        // default configuration path
        public string DefaultPath { get; set; }

        // to avoid direct IO dependency
        public static Func<string, Stream> GetDefaultStreamFunc { get; set; }

        public ObservableCollection<IShape> Shapes
        {
            get { return _shapes; }
        }

        public TemplateManager(TemplateProvider templateProvider)
        {
            _templateProvider = templateProvider;
        }

        public void FillShapes(IShape[] shapes)
        {
            // A null or empty input still gives an empty collection, so Shapes is non-null after
            // any call.
            if (shapes == null || shapes.Length == 0)
            {
                _shapes = new ObservableCollection<IShape>();
            }
            else
            {
                _shapes = new ObservableCollection<IShape>(shapes);
            }
        }

        public IShape[] Load()
        {
            var shapes = DoLoad(Path);
            // Falls back when the user file is missing, unreadable or empty; if the defaults also
            // fail, the result is null.
            if (shapes == null || shapes.Length == 0)
            {
                shapes = LoadDefaultShapes();
            }

            return shapes;
        }

        public void ForceLoad()
        {
            // Loads at most once; later calls keep the existing collection and any edits made to
            // it.
            if (_shapes == null)
            {
                var shapes = Load();
                FillShapes(shapes);
            }
        }

        private IShape[] DoLoad(string path)
        {
            try
            {
                // If Path was never set it is null, the file open throws, and the default fallback
                // applies.
                return _templateProvider.Load(path);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private IShape[] LoadDefaultShapes()
        {
            try
            {
                // A missing GetDefaultStreamFunc or a null stream throws inside the try and also
                // yields null.
                using (var stream = GetDefaultStreamFunc(DefaultPath))
                {
                    return _templateProvider.Load(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Save()
        {
            try
            {
                // With Shapes still null this throws inside the try, so nothing is written.
                var shapes = _shapes.ToArray();
                _templateProvider.Save(shapes, Path);

            }
            catch (Exception)
            {
                // do nothing.
            }
        }
    }
}
