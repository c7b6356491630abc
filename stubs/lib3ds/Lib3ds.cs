// Replacement for lib3ds.Net, the members the 3D export calls: a file of meshes, materials and mesh
// instance nodes, written as a 3D Studio (.3ds) chunk file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace lib3ds.Net
{
    public class Lib3dsVertex
    {
        public float x, y, z;
    }

    public struct Lib3dsTexturecoordinate
    {
        public float s, t;

        public Lib3dsTexturecoordinate(double s, double t)
        {
            this.s = (float)s;
            this.t = (float)t;
        }
    }

    public class Lib3dsFace
    {
        public ushort[] index = new ushort[3];
        public ushort flags;
        /// <summary>Index into the file's materials; -1 for none.</summary>
        public int material = -1;
    }

    public class Lib3dsMaterial
    {
        public string name = string.Empty;
    }

    public class Lib3dsMesh
    {
        public string name;
        public List<Lib3dsVertex> vertices = new List<Lib3dsVertex>();
        public Lib3dsTexturecoordinate[] texcos;
        public List<Lib3dsFace> faces = new List<Lib3dsFace>();
    }

    public class Lib3dsNode
    {
        public string name;
        public Lib3dsNode parent;
        public List<Lib3dsNode> childs = new List<Lib3dsNode>();
    }

    public class Lib3dsMeshInstanceNode : Lib3dsNode
    {
        public Lib3dsMesh mesh;
        public float[] pos = { 0, 0, 0 };
        public float[] scl = { 1, 1, 1 };
        public float[] rot = { 0, 0, 0, 0 };
    }

    public class Lib3dsFile
    {
        public List<Lib3dsMesh> meshes = new List<Lib3dsMesh>();
        public List<Lib3dsMaterial> materials = new List<Lib3dsMaterial>();
        public List<Lib3dsNode> nodes = new List<Lib3dsNode>();
    }

    public static class LIB3DS
    {
        public static Lib3dsFile lib3ds_file_new()
        {
            return new Lib3dsFile();
        }

        public static Lib3dsMesh lib3ds_mesh_new(string name)
        {
            return new Lib3dsMesh { name = name };
        }

        public static void lib3ds_file_add_mesh(Lib3dsFile file, Lib3dsMesh mesh)
        {
            file.meshes.Add(mesh);
        }

        /// <summary>Sets the vertex count, keeping the vertexes already there; texture coordinates are made when asked for.</summary>
        public static void lib3ds_mesh_resize_vertices(Lib3dsMesh mesh, ushort nvertices, bool use_texcos, bool use_flags)
        {
            // use_flags is ignored and no vertex flags are kept in this stub, unlike lib3ds, which
            // resizes an array of per-vertex flags when use_flags is set.
            Resize(mesh.vertices, nvertices, () => new Lib3dsVertex());
            if (use_texcos)
            {
                var texcos = new Lib3dsTexturecoordinate[nvertices];
                if (mesh.texcos != null)
                    Array.Copy(mesh.texcos, texcos, Math.Min(texcos.Length, mesh.texcos.Length));
                mesh.texcos = texcos;
            }
            else
                mesh.texcos = null;
        }

        public static void lib3ds_mesh_resize_faces(Lib3dsMesh mesh, ushort nfaces)
        {
            Resize(mesh.faces, nfaces, () => new Lib3dsFace());
        }

        static void Resize<T>(List<T> list, int count, Func<T> make)
        {
            if (list.Count > count)
                list.RemoveRange(count, list.Count - count);
            while (list.Count < count)
                list.Add(make());
        }

        public static Lib3dsMeshInstanceNode lib3ds_node_new_mesh_instance(Lib3dsMesh mesh, string instance_name, float[] pos0, float[] scl0, float[] rot0)
        {
            var node = new Lib3dsMeshInstanceNode { mesh = mesh, name = instance_name ?? mesh?.name };
            if (pos0 != null) node.pos = pos0;
            if (scl0 != null) node.scl = scl0;
            if (rot0 != null) node.rot = rot0;
            return node;
        }

        /// <summary>Adds the node under parent, or at the top when parent is null.</summary>
        public static void lib3ds_file_append_node(Lib3dsFile file, Lib3dsNode node, Lib3dsNode parent)
        {
            node.parent = parent;
            if (parent == null)
                file.nodes.Add(node);
            else
                parent.childs.Add(node);
        }

        /// <summary>Writes the file; false when it cannot be written.</summary>
        public static bool lib3ds_file_save(Lib3dsFile file, string filename)
        {
            try
            {
                using (var stream = File.Create(filename))
                using (var w = new BinaryWriter(stream))
                {
                    long main = Begin(w, 0x4D4D);
                    Chunk(w, 0x0002, () => w.Write(3u));        // file version
                    long mdata = Begin(w, 0x3D3D);
                    Chunk(w, 0x3D3E, () => w.Write(3u));        // mesh version
                    // Only each material's name is written in this stub, unlike lib3ds, which also
                    // saves a material's colours, shading and texture maps.
                    foreach (var mat in file.materials)
                        Chunk(w, 0xAFFF, () => Chunk(w, 0xA000, () => WriteString(w, mat.name)));
                    foreach (var mesh in file.meshes)
                        WriteMesh(w, file, mesh);
                    End(w, mdata);
                    long kf = Begin(w, 0xB000);
                    short id = 0;
                    foreach (var node in AllNodes(file.nodes))
                    {
                        short parent = (short)(node.parent == null ? -1 : IndexOf(file.nodes, node.parent));
                        short nodeId = id++;
                        // A node's pos, scl and rot are never written in this stub, unlike lib3ds,
                        // which saves them as position, rotation and scale track chunks in each
                        // node's chunk.
                        Chunk(w, 0xB002, () =>
                        {
                            Chunk(w, 0xB030, () => w.Write(nodeId));
                            Chunk(w, 0xB010, () =>
                            {
                                var inst = node as Lib3dsMeshInstanceNode;
                                WriteString(w, inst?.mesh != null ? inst.mesh.name : node.name);
                                w.Write((ushort)0);
                                w.Write((ushort)0);
                                w.Write(parent);
                            });
                            Chunk(w, 0xB011, () => WriteString(w, node.name));   // instance name
                        });
                    }
                    End(w, kf);
                    End(w, main);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        static void WriteMesh(BinaryWriter w, Lib3dsFile file, Lib3dsMesh mesh)
        {
            Chunk(w, 0x4000, () =>
            {
                WriteString(w, mesh.name);
                Chunk(w, 0x4100, () =>
                {
                    Chunk(w, 0x4110, () =>
                    {
                        w.Write((ushort)mesh.vertices.Count);
                        foreach (var v in mesh.vertices)
                        {
                            w.Write(v.x); w.Write(v.y); w.Write(v.z);
                        }
                    });
                    if (mesh.texcos != null)
                        Chunk(w, 0x4140, () =>
                        {
                            w.Write((ushort)mesh.texcos.Length);
                            foreach (var t in mesh.texcos)
                            {
                                w.Write(t.s); w.Write(t.t);
                            }
                        });
                    Chunk(w, 0x4120, () =>
                    {
                        w.Write((ushort)mesh.faces.Count);
                        foreach (var f in mesh.faces)
                        {
                            w.Write(f.index[0]); w.Write(f.index[1]); w.Write(f.index[2]); w.Write(f.flags);
                        }
                        // one group of faces per material used
                        for (int m = 0; m < file.materials.Count; m++)
                        {
                            var list = new List<ushort>();
                            for (int i = 0; i < mesh.faces.Count; i++)
                                if (mesh.faces[i].material == m)
                                    list.Add((ushort)i);
                            if (list.Count == 0)
                                continue;
                            Chunk(w, 0x4130, () =>
                            {
                                WriteString(w, file.materials[m].name);
                                w.Write((ushort)list.Count);
                                foreach (var i in list)
                                    w.Write(i);
                            });
                        }
                    });
                });
            });
        }

        static IEnumerable<Lib3dsNode> AllNodes(List<Lib3dsNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.childs))
                    yield return child;
            }
        }

        static int IndexOf(List<Lib3dsNode> nodes, Lib3dsNode node)
        {
            int i = 0;
            foreach (var n in AllNodes(nodes))
            {
                if (n == node)
                    return i;
                i++;
            }
            return -1;
        }

        static void WriteString(BinaryWriter w, string s)
        {
            w.Write(Encoding.ASCII.GetBytes(s ?? string.Empty));
            w.Write((byte)0);
        }

        static void Chunk(BinaryWriter w, ushort id, Action body)
        {
            long start = Begin(w, id);
            body();
            End(w, start);
        }

        /// <summary>A chunk is its id, its length with this six-byte head, and its data.</summary>
        static long Begin(BinaryWriter w, ushort id)
        {
            long start = w.BaseStream.Position;
            w.Write(id);
            w.Write(0u);
            return start;
        }

        static void End(BinaryWriter w, long start)
        {
            long end = w.BaseStream.Position;
            w.BaseStream.Position = start + 2;
            w.Write((uint)(end - start));
            w.BaseStream.Position = end;
        }
    }
}
