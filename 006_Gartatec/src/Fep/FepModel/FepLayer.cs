/*
 * A layer that keeps plan-count shapes in its own child list. Adding, removing, moving, counting,
 * listing and traversing send those shapes there and every other shape to the base layer. Plan
 * counts come after the base shapes in listings and traversal. The layer also caches its product
 * lists, one combined and one per phase. These are rebuilt only by UpdateProducts, so
 * LayerProducts and GetProducts return whatever the last call produced. Plan counts are saved
 * under a "planCounts" child element.
 */
using System.Collections.Generic;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel {
    [Xmlable("FepLayer", IsUnique = true)]
    public class FepLayer : Layer, IFepLayer, ITopShapesContainer {

        /// <summary>
        /// Only Extended shapes that implement ITopPlanCount are kept here. An Extended shape of
        /// any other kind goes to the base list.
        /// </summary>
        readonly ShapeChildrenList<ITopPlanCount> _planCounts;
        /// <summary>
        /// All products of the layer, with no duplicates, rebuilt by UpdateProducts.
        /// </summary>
        readonly List<IProduct> _prods = new List<IProduct>();
        /// <summary>
        /// Products keyed by phase name. Filled only when the parent model is phased.
        /// </summary>
        readonly Dictionary<string, List<IProduct>> _phaseProds = new Dictionary<string, List<IProduct>>();

        protected FepLayer() {
            _planCounts = new ShapeChildrenList<ITopPlanCount>(this);
        }

        public FepLayer(string name, Size2d size)
            : base(name, size) {
            _planCounts = new ShapeChildrenList<ITopPlanCount>(this);
        }

        public IList<ITopPlanCount> PlanCounts {
            get { return _planCounts; }
        }

        public override int TopLevelShapesCount {
            get { return base.TopLevelShapesCount + _planCounts.Count; }
        }

        public override void AddTopLevel(ITopLevelShape ts) {
            // Null is ignored silently, while RemoveTopLevel returns false for it.
            if (ts == null) return;
            if (ts.ShapeType == ShapeType.Extended) {
                if (ts is ITopPlanCount) {
                    _planCounts.Add(ts as ITopPlanCount);
                    return;
                }
            }
            base.AddTopLevel(ts);
        }

        public override bool RemoveTopLevel(ITopLevelShape ts) {
            if (ts == null) return false;

            if (ts.ShapeType == ShapeType.Extended) {
                if (ts is ITopPlanCount) {
                    return _planCounts.Remove(ts as ITopPlanCount);
                }
            }
            return base.RemoveTopLevel(ts);
        }

        public override bool MoveTopLevel(ITopLevelShape lhs, ITopLevelShape rhs, bool before) {
            // Both shapes must have the same shape type, so a move across types returns false.
            if (lhs == null || rhs == null || lhs.ShapeType != rhs.ShapeType) return false;

            if (lhs.ShapeType == ShapeType.Extended) {
                ITopPlanCount ctLhs = lhs as ITopPlanCount;
                ITopPlanCount ctRhs = rhs as ITopPlanCount;
                // If only one of the two is a plan count, the move falls through to the base
                // layer.
                if (ctLhs != null && ctRhs != null) {
                    return _planCounts.Move(ctLhs, ctRhs, before);
                }
            }
            return base.MoveTopLevel(lhs, rhs, before);
        }

        protected override void GetTopLevelShapesInner(List<ITopLevelShape> tops) {
            base.GetTopLevelShapesInner(tops);

            for (int i = 0; i < _planCounts.Count; i++) {
                tops.Add(_planCounts[i]);
            }
        }


        public override int TopLevel3DShapesCount {
            get { return base.TopLevel3DShapesCount + _planCounts.Count; }
        }

        protected override void GetTopLevel3DShapeInner(List<ITopLevelShape> tops) {
            base.GetTopLevel3DShapeInner(tops);

            for (int i = 0; i < _planCounts.Count; i++) {
                tops.Add(_planCounts[i]);
            }
        }

        public override bool Traverse(IShapeEnumerator se) {
            // A skipped layer gets neither OnEnter nor OnLeave.
            if (se.Skip(this)) return false;

            se.OnEnter(this, typeof(IFepLayer));
            // The finally block pairs OnLeave with OnEnter, even when a child stops the traversal
            // early by returning true.
            try {
                if (base.Traverse(se)) return true;

                if (Shape.TraverseShapes(_planCounts, se)) return true;
            } finally {
                se.OnLeave(this, typeof(IFepLayer));
            }
            return false;
        }


        public IList<IProduct> LayerProducts {
            get { return _prods.AsReadOnly(); }
        }

        public IList<IProduct> GetProducts(string phase) {
            // A null phase means all products, whether or not the model is phased.
            if (phase == null) return _prods.AsReadOnly();

            List<IProduct> tmp;
            _phaseProds.TryGetValue(phase, out tmp);
            if (tmp != null) return tmp.AsReadOnly();

            // An empty phase that is not a key falls back to all products. An unknown non-empty
            // name returns null. For example, with phases "A" and "B", GetProducts("C") gives
            // null.
            if (string.IsNullOrEmpty(phase)) return _prods.AsReadOnly();

            return null;
        }

        public void UpdateProducts() {
            _prods.Clear();
            _phaseProds.Clear();
            // Without an IFepModel parent, products are collected without phases and left
            // unsorted.
            IFepModel model = Parent as IFepModel;
            if (model != null && model.IsPhased) {
                foreach (IPhase phase in model.Phases) {
                    List<IProduct> pp = new List<IProduct>();
                    List<IAssignment> asms = new List<IAssignment>();
                    foreach (IFepTopLevelShape top in FepTopLevelShapes) {
                        // Each top-level shape adds its assignments only to the phase that
                        // ArePhaseEqual matches.
                        if (!Shape.ArePhaseEqual(top.Phase, phase.Name)) continue;
                        FepShape.GetShapeAssignment(top, asms, false, null, null);
                    }
                    FepShape.GetAssignedProducts(asms, pp, AssignedProductsType.CombinedList);
                    pp.Sort(model);
                    _phaseProds[phase.Name] = pp;

                    foreach (IProduct prod in pp) {
                        // A product used in several phases is added to the combined list once.
                        if (!_prods.Contains(prod)) _prods.Add(prod);
                    }
                }
                // The merged list is sorted again, because it was built phase by phase.
                _prods.Sort(model);
            } else {
                FepShape.GetShapeProducts(this, _prods, AssignedProductsType.CombinedList, false);
                if (model != null) _prods.Sort(model);
            }
        }

        public string TopShapesName {
            get { return Name; }
        }

        public IEnumerable<IFepTopLevelShape> FepTopLevelShapes {
            get {
                foreach (ITopLevelShape top in TopLevelShapes) {
                    IFepTopLevelShape fep = top as IFepTopLevelShape;
                    if (fep == null) continue;
                    yield return fep;
                }
            }
        }

        public bool IsTopShapesEmpty {
            // Plan counts are counted too, so a layer that holds only plan counts is not empty.
            get { return TopLevelShapesCount == 0; }
        }

        #region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            // Plan counts are read before the base data, though ToXml writes them after it.
            XmlToolkit.FromChildElement(xmlEle, cnt, "planCounts", _planCounts);

            base.FromXml(xmlEle, cnt);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            base.ToXml(xmlEle, cnt);

            XmlToolkit.ToChildElement(xmlEle, cnt, "planCounts", _planCounts);
        }

        #endregion
    }


} // Gartatec.Fep.FepModel
