using System;
using Gartatec.GeometryLib;
using g3d = Gartatec.GeometryLib.G3d;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Walks a shape tree and adds a 3D model of each area shape it meets to Target; derived
    /// walkers add the shapes of their own model kinds.
    /// </summary>
    public class Shape3dEnumObj : IShapeEnumerator
    {
        public Shape3dEnumObj(IShapeGetMaterial matObj)
        {
            GetMat = matObj;
        }

        public IShapeGetMaterial GetMat { get; private set; }

        /// <summary>
        /// The group the models are added to while a walk runs.
        /// </summary>
        public g3d.GroupModel3d Target { get; set; }

        public bool SkipLines { get { return false; } }

        public virtual bool Skip(IShape shape)
        {
            return false;
        }

        public virtual void OnEnter(IShape shape, Type type)
        {
        }

        public virtual void OnLeave(IShape shape, Type type)
        {
        }

        public virtual bool EnumrateShape(IShape shape)
        {
            IAreaShape area = shape as IAreaShape;
            if (area != null)
                AddAreaModel(area, 0d);
            return false;
        }

        protected void Append(g3d.Model3d md)
        {
            if (md != null && Target != null)
                Target.Children.Add(md);
        }

        protected void Append(System.Collections.Generic.IList<g3d.Model3d> mds)
        {
            if (mds == null)
                return;
            foreach (g3d.Model3d md in mds)
                Append(md);
        }

        protected void AddModel(IShape shape, Polygon2dObj rgn, double offset)
        {
            Append(ShapeModel3d.GetRegion(rgn, shape, GetMat, offset));
        }

        protected void AddAreaModel(IAreaShape shape, double offset)
        {
            Append(ShapeModel3d.GetAreaShape(shape, GetMat, offset));
        }
    }
}
