/*
 * Base panel that keeps its own copy of the shapes it acts on, whether one shape or a list, so
 * later changes to the caller's list do not alter it.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public abstract class ShapeActionsLayout : FrameLayout {
        protected readonly IList<IShape> _list;

        /// <summary>
        /// The first element; the single-shape subclasses read their shape here.
        /// </summary>
        public IShape Shape => _list.First();

        public ShapeActionsLayout(Context context, IShape shape) : base(context) {
            _list = new List<IShape> {shape};
        }

        public ShapeActionsLayout(Context context, IList<IShape> list) : base(context) {
            _list = new List<IShape>();
            foreach (var s in list) {
                _list.Add(s);
            }
        }

        /// <summary>
        /// Order matters and shapes are compared by reference, so the same shapes in a different
        /// order do not match.
        /// </summary>
        public bool MatchShapes(IList<IShape> list) {
            if (_list.Count != list.Count) {
                return false;
            }

            for (int i = 0; i < _list.Count; i++) {
                var a = _list[i];
                var b = list[i];
                if (a != b) {
                    return false;
                }
            }

            return true;
        }
    }
}
