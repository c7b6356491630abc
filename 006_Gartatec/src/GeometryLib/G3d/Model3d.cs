/*
 * Defines a model tree of mesh leaves and flat groups and writes it to a 3ds file through
 * lib3ds.Net. Save3ds creates an exporter that builds the lib3ds file once and walks the tree with
 * Traverse. Each mesh leaf becomes a lib3ds mesh with vertices, optional texture coordinates,
 * faces and one instance node. Caller-supplied delegates choose material indices, an absolute
 * texture transform and mesh names. A group visits itself before its children and stops the walk
 * as soon as the callback returns true; Bounds and Transform are combined over the children.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Gartatec.GeometryLib.G3d
{
    /// <summary>
    /// The return value is true if the enumeration is required to stop immediately.
    /// </summary>
    public delegate bool EnumrateModel3dDelegate(Model3d m3d);

    /// <summary>
    /// Represents a 3d model consisting of many 3D objects.
    /// </summary>
    public abstract class Model3d : IObjData
    {
        public object Data{get;set;}

        /// <summary>
        /// The material callback returns this value to leave a mesh out of the export.
        /// </summary>
        public static readonly int MatInd_NoExport = Int32.MinValue;
        /// <summary>
        /// Returns false when no mesh was added to the file; otherwise returns what
        /// lib3ds_file_save reports.
        /// </summary>
        public bool Save3ds(Get3dsMaterialDelegate getMat, GetAbsTextureMt getAbsTextureMt, GetModelId getId, string target)
        {
            Model3dTo3dsFile mtf = new Model3dTo3dsFile(this, getMat, getAbsTextureMt, getId, target);
            return mtf.Save();
        }

        /// <summary>
        /// Calls func on models in the subtree and returns true once func has asked to stop.
        /// </summary>
        public abstract bool Traverse(EnumrateModel3dDelegate func);

        public abstract Rect3d? Bounds { get; }

        public abstract void Transform(Matrix3d matrix);

        //-----------------------------------------------------------------------------------------
        private class Model3dTo3dsFile
        {
            private Model3d _m3d;

            private Get3dsMaterialDelegate _getMat;
            private GetAbsTextureMt _getAbsTextureMt;
            private GetModelId _getId;
            private string _target;

            private string _textDir;
            private string _textRelative;

            private lib3ds.Net.Lib3dsFile _file;
            public Model3dTo3dsFile(Model3d m3d, Get3dsMaterialDelegate getMat, GetAbsTextureMt getAbsTextureMt, GetModelId getId, string target)
            {
                _m3d = m3d;
                _getMat = getMat;
                _getAbsTextureMt = getAbsTextureMt;
                _getId = getId;
                _target = target;

                // Texture output goes to a folder named after the target file and placed next to
                // it: target out/a.3ds gives _textRelative a and _textDir out/a.
                _textRelative = Path.GetFileNameWithoutExtension(target);
                _textDir = Path.Combine(Path.GetDirectoryName(target), _textRelative);
            }

            public bool Save()
            {
                // The lib3ds file is built only on the first call; later calls save the same data
                // again.
                if (_file == null)
                {
                    _file = lib3ds.Net.LIB3DS.lib3ds_file_new();

                    GenerateFileData();
                }

                if (_file.meshes.Count == 0)
                    return false;

                return lib3ds.Net.LIB3DS.lib3ds_file_save(_file, _target);
            }

            private void GenerateFileData()
            {
                _m3d.Traverse(EnumrateModel3d);
            }

            /// <summary>
            /// Always returns false, so the traversal visits every model. Non-mesh models and
            /// meshes without positions are skipped without notice.
            /// </summary>
            private bool EnumrateModel3d(Model3d m3d)
            {
                MeshModel3d mMd = m3d as MeshModel3d;
                if (mMd == null || mMd.Mesh == null || mMd.Mesh.Positions == null)
                    return false;

                // By measure, maximal value of a lib3dsword (ugly code!) is 65535, so resize can take no larger value.
                if (mMd.Mesh.Positions.Count > 65535)
                    return false;
                // The same limit applies to the number of indexed faces, since counts above it
                // would wrap when cast to ushort below.
                if (mMd.Mesh.Indices != null && mMd.Mesh.Indices.Count / 3 > 65535)
                    return false;

                String name;
                // The name comes from the callback, or else from the number of meshes already in
                // the file: mesh0, mesh1 and so on.
                if (_getId != null)
                    name = _getId(mMd,_file);
                else
                    name = "mesh" + _file.meshes.Count;

                lib3ds.Net.Lib3dsMesh mesh = lib3ds.Net.LIB3DS.lib3ds_mesh_new(name);

                // -1 means no material is written to the faces.
                int materialInd = -1;
                if (_getMat != null)
                {
                    materialInd = _getMat(mMd,_file,_textDir,_textRelative);
                    if (materialInd == MatInd_NoExport) // Do not export
                        return false;

                    // An index equal to the last material slot is taken as a material the callback
                    // just created. It gets a default name such as mat3 when it has none.
                    if ((materialInd >= 0) && (materialInd == _file.materials.Count - 1)) // Newly generated material
                    {
                        lib3ds.Net.Lib3dsMaterial mat = _file.materials[materialInd];

                        if(String.IsNullOrEmpty(mat.name))
                            mat.name = "mat" + materialInd;
                    }
                }

                lib3ds.Net.LIB3DS.lib3ds_file_add_mesh(_file, mesh);

                // Texture coordinates are written only when the type is not None and there is
                // exactly one coordinate per position.
                bool bTextExported = mMd.Mesh.TextureCoordinateType != TextureCoordinateType.None &&
                    mMd.Mesh.TextureCoordinates != null && mMd.Mesh.TextureCoordinates.Count == mMd.Mesh.Positions.Count;

                lib3ds.Net.LIB3DS.lib3ds_mesh_resize_vertices(mesh, (ushort)(mMd.Mesh.Positions.Count), bTextExported, false);

                // Texture transform relying on texture scale.
                Matrix2d sclMt = null;
                // Only absolute coordinates get the callback's matrix; when there is no matrix
                // they are written unchanged.
                if (mMd.Mesh.TextureCoordinateType == TextureCoordinateType.Absolute && _getAbsTextureMt != null)
                {
                    sclMt = _getAbsTextureMt(mMd);
                }

                for (int i = 0; i < mMd.Mesh.Positions.Count; i++)
                {
                    Point3d pos = mMd.Mesh.Positions[i];

                    lib3ds.Net.Lib3dsVertex ver = mesh.vertices[i];
                    ver.x = (float)pos.X;
                    ver.y = (float)pos.Y;
                    ver.z = (float)pos.Z;

                    if (bTextExported)
                    {
                        Point2d ptTex = mMd.Mesh.TextureCoordinates[i];
                        
                        if(sclMt != null)
                            sclMt.Transform(ref ptTex);

                        // V is flipped as 1 - Y, so 0.25 is written as 0.75.
                        mesh.texcos[i] = new lib3ds.Net.Lib3dsTexturecoordinate(ptTex.X, 1.0 - ptTex.Y); // 3D Studio max use different coordinate system from our default one.
                    }
                }

                // With at least three indices, each full triple becomes one face and trailing
                // extra indices are dropped; every index value is cast to ushort.
                if (mMd.Mesh.Indices != null && mMd.Mesh.Indices.Count > 2)
                {
                    int faceCount = mMd.Mesh.Indices.Count / 3;
                    lib3ds.Net.LIB3DS.lib3ds_mesh_resize_faces(mesh, (ushort)faceCount);
                    for (int i = 0; i < faceCount; i++)
                    {
                        lib3ds.Net.Lib3dsFace face = mesh.faces[i];
                        if (materialInd >= 0)
                            face.material = materialInd; // 使用材质
                        face.index[0] = (ushort)mMd.Mesh.Indices[3 * i];
                        face.index[1] = (ushort)mMd.Mesh.Indices[3 * i + 1];
                        face.index[2] = (ushort)mMd.Mesh.Indices[3 * i + 2];
                    }
                }
                else // There's no indices data, simply sequential order.
                {
                    // Without usable indices, every three consecutive positions make a face, the
                    // same layout Mesh3d uses; one or two leftover positions get no face.
                    int faceCount = mMd.Mesh.Positions.Count / 3;
                    lib3ds.Net.LIB3DS.lib3ds_mesh_resize_faces(mesh, (ushort)faceCount);
                    for (int i = 0; i < faceCount; i++)
                    {
                        lib3ds.Net.Lib3dsFace face = mesh.faces[i];
                        if (materialInd >= 0)
                            face.material = materialInd; // 使用材质
                        face.index[0] = (ushort)(3 * i);
                        face.index[1] = (ushort)(3 * i + 1);
                        face.index[2] = (ushort)(3 * i + 2);
                    }
                }

                // Each mesh gets one instance node, named inst followed by the current node count.
                lib3ds.Net.Lib3dsMeshInstanceNode node = lib3ds.Net.LIB3DS.lib3ds_node_new_mesh_instance(mesh, "inst" + _file.nodes.Count, null, null, null);

                lib3ds.Net.LIB3DS.lib3ds_file_append_node(_file, node, null);
                return false;
            }
        }
    }

    /// <summary>
    /// _ Texture scaled within standard coordinate values, that is [0-1].
    /// _ If texture coordinates are omitted or the length is not matched with the positions, extra texture mapping algorithm should be used.
    /// ? Normals are redundancy information, however, it can speed up drawing.
    /// _ Only triangle face is supported, so triangulation is necessary.
    /// _ Geometry and illumination information can be different, for illumination doesn't care about the position of a point, but it cares about angle formed by a surface and a point.
    /// </summary>
    public class MeshModel3d : Model3d
    {
        public MeshModel3d()
        {
        }

        public MeshModel3d(Mesh3d mesh, object material = null, object backMaterial = null)
        {
            Mesh = mesh;
            Material = material;
            BackMaterial = backMaterial;
        }

        /// <summary>
        /// A leaf calls func once on itself and passes the result on.
        /// </summary>
        public override bool Traverse(EnumrateModel3dDelegate func)
        {
            return func(this);
        }

        public Mesh3d Mesh{get;set;}

        public object Material{get;set;}
        public object BackMaterial{get;set;}

        public override Rect3d? Bounds
        {
            get
            {
                if (Mesh != null)
                    return Mesh.Bounds;
                else
                    return null;
            }
        }

        public override void Transform(Matrix3d matrix)
        {
            if (Mesh != null)
                Mesh.Transform(matrix);
        }
    }

    // 模型组，平级分组，子模型不带变换矩阵。
    public class GroupModel3d : Model3d
    {
        public GroupModel3d()
        {
        }

        private List<Model3d> _children = new List<Model3d>();
        public IList<Model3d> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Pre-order walk: first the group itself, then each child subtree in order, stopping as
        /// soon as any call returns true.
        /// </summary>
        public override bool Traverse(EnumrateModel3dDelegate func)
        {
            if (func(this))
                return true;

            foreach (Model3d m3d in _children)
            {
                if (m3d.Traverse(func))
                    return true;
            }

            return false;
        }

        public void AddRange(IEnumerable<Model3d> rhs)
        {
            if (rhs == null)
                return;

            foreach (var m3d in rhs)
                _children.Add(m3d);
        }

        public override Rect3d? Bounds
        {
            get
            {
                // Children without bounds are skipped. The first child that has bounds seeds the
                // box, and null is returned when no child has any.
                if (_children.Count == 0)
                    return null;

                Rect3d rt = new Rect3d();
                bool bFirst = false;
                foreach (Model3d m3d in _children)
                {
                    Rect3d? r3d = m3d.Bounds;
                    if (!r3d.HasValue)
                        continue;

                    if (!bFirst)
                    {
                        rt = r3d.Value;
                        bFirst = true;
                    }
                    else
                    {
                        rt.ExpandToInclude(r3d.Value);
                    }
                }

                if (bFirst)
                    return rt;

                return null;
            }
        }

        public override void Transform(Matrix3d matrix)
        {
            // Each child transforms its own data, because the group keeps no matrix of its own.
            if (matrix == null)
                return;
            foreach (Model3d m3d in _children)
            {
                m3d.Transform(matrix);
            }
        }
    }
}
