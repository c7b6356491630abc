/*
 * Builds and walks the folder tree shown for a product database. GetProductTree creates a root
 * node and adds a folder chain for every predefined path through AddPath. It then hangs each
 * product under the folder matching its ProductPath and sorts every level with
 * ProductNodeComparer. AddPath and FindNode share one walk: FindNode follows path segments down by
 * case-insensitive title and reports how deep it got, and AddPath creates only the missing tail
 * from that point. For a sub-folder tree, paths lose the folder prefix, so the root stands for
 * that folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Production;

namespace Gartatec.Fep.App.Products.Tree
{
    /// <summary>
    /// Result of FindNode. TargetNode is the node for the full path, or null. ParentNode is the
    /// deepest node matched. Depth is the index of its last matched segment, or -1 when none
    /// matched.
    /// </summary>
    public class NodeFindResult
    {
        public ProductTreeNode TargetNode { get; set; }
        public ProductTreeNode ParentNode { get; set; }
        public int Depth { get; set; }
    }

    public static class ProductTreeHelper
    {
        /// <summary>
        /// Flattens the subtree in pre-order: the node first, then each child's subtree in list
        /// order. Product nodes are not descended into.
        /// </summary>
        public static List<ProductTreeNode> ToList(this ProductTreeNode node)
        {
            List<ProductTreeNode> list = new List<ProductTreeNode>();
            list.Add(node);
            if (node.IsFolder)
            {
                foreach (ProductTreeNode subnode in node.Children)
                {
                    var templist = ToList(subnode);
                    list.AddRange(templist);
                }
            }
            return list;
        }

        public static ProductTreeNode GetProductTree(this IProductDatabase pdb, string folderPath = null)
        {
            // The root has no Product, so it counts as a folder. Its Title is the folder path, or
            // null when the tree covers the whole database.
            ProductTreeNode rootNode = new ProductTreeNode(null, pdb) { Title = folderPath, Expanded = true };


            bool isRootPath = string.IsNullOrEmpty(folderPath);
            IList<string> pathList = pdb.PredefinedPaths;
            if (!isRootPath)
            {
                // Keeps paths under folderPath except folderPath itself and strips the prefix; the
                // prefix must match whole path segments, so "AB" does not match folderPath "A".
                pathList = pdb.PredefinedPaths.Where(p => p.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase) && IsUnderFolder(p, folderPath) && !p.Equals(folderPath, StringComparison.OrdinalIgnoreCase)).Select(p => p.Substring(folderPath.Length, p.Length - folderPath.Length)).ToList();
            }

            foreach (string path in pathList)
            {
                AddPath(rootNode, path, pdb);
            }

            IList<IProduct> products = pdb.Products;

            if (!isRootPath)
            {
                // Add-ons are dropped except Count products, and only for a sub-folder
                // tree; the root tree keeps every product.
                products = products
                    .Where(p => !p.IsAddon || p.ProdTypeExt.ProdType == ProductType.Count)
                    .Where(p => p.ProductPath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase) && IsUnderFolder(p.ProductPath, folderPath)).ToList();
            }


            foreach (IProduct p in products)
            {
                string path = p.ProductPath;
                if (!isRootPath)
                    path = path.Substring(folderPath.Length, path.Length - folderPath.Length);

                // FindNode returns a TargetNode only when every segment already exists; otherwise
                // AddPath creates the missing folders. A product whose remaining path is blank
                // goes directly under the root.
                var rootFind = FindNode(rootNode, path);
                var realParent = rootFind.TargetNode;
                if (realParent == null)
                {
                    var pathSub = string.IsNullOrWhiteSpace(path) ?
                        rootNode :
                        AddPath(rootNode, path, pdb);
                    realParent = pathSub;
                }
                realParent.Children.Add(new ProductTreeNode(realParent, pdb) { Product = p, Title = p.FepID });

            }
            SortTree(rootNode, new ProductNodeComparer());
            return rootNode;
        }

        /// <summary>
        /// Returns the node for path, creating only what is missing. Example: the tree holds folder
        /// X and the path has segments X, Y, Z. FindNode stops with Depth 0 and ParentNode X, so
        /// the loop creates Y under X and Z under Y and returns Z. An empty path returns root.
        /// </summary>
        public static ProductTreeNode AddPath(ProductTreeNode root, string path, IProductDatabase productDatabase)
        {
            var find = FindNode(root, path);
            if (find.TargetNode != null)
                return find.TargetNode;

            // Segments are trimmed and empty ones are dropped, so a leading, trailing or doubled
            // separator adds no level. FindNode splits the same way, which keeps Depth aligned
            // with this array.
            var structure = path.Split(Production.ProductBase.PathSplitter).Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray();

            var parent = find.ParentNode;
            for (int i = find.Depth + 1; i < structure.Length; i++)
            {
                var node = new ProductTreeNode(parent, productDatabase) { Title = structure[i] };
                parent.Children.Add(node);
                parent = node;
            }

            return parent;
        }


        public static NodeFindResult FindNode(ProductTreeNode root, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return new NodeFindResult
                {
                    ParentNode = root,
                    TargetNode = null,
                    Depth = -1
                };
            }

            var structure = path.Split(Production.ProductBase.PathSplitter).Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray();

            var result = new NodeFindResult
            {
                ParentNode = root,
                TargetNode = null,
                Depth = -1
            };

            // Stops at the first segment with no matching child. ParentNode and Depth then still
            // describe the deepest match.
            for (int i = 0; i < structure.Length; i++)
            {
                result.TargetNode = FindChildNode(result.ParentNode, structure[i]);
                if (result.TargetNode == null)
                    break;

                result.ParentNode = result.TargetNode;
                result.Depth = i;
            }
            return result;
        }

        /// <summary>
        /// Sorts in place and recurses into folder children only, since product nodes are leaves.
        /// </summary>
        public static void SortTree(ProductTreeNode node, ProductNodeComparer comparer)
        {
            node.Children.Sort(comparer);
            foreach (var subnode in node.Children.Where(n => n.IsFolder))
                SortTree(subnode, comparer);
        }


        /// <summary>
        /// Example: folder segments A, B and path segments a, b, c give true, because the
        /// comparison ignores case. Path segments A alone give false, because that path is shorter
        /// than the folder.
        /// </summary>
        private static bool IsUnderFolder(string path, string folderPath)
        {
            var folder = folderPath.Split(Production.ProductBase.PathSplitter).Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            var segments = path.Split(Production.ProductBase.PathSplitter).Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            if (segments.Length < folder.Length)
                return false;
            for (int i = 0; i < folder.Length; i++)
            {
                if (!string.Equals(segments[i], folder[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first child whose title matches case-insensitively, whether it is a folder
        /// node or a product node.
        /// </summary>
        static ProductTreeNode FindChildNode(ProductTreeNode node, string folder)
        {
            return node.Children.FirstOrDefault(n => String.Equals(n.Title, folder, StringComparison.OrdinalIgnoreCase));
        }
    }
}
