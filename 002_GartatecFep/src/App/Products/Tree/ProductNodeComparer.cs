/*
 * Orders sibling nodes of a product tree, with folders before products. Folders are ordered by the
 * value the product collection stores for their full path, and products by their OrderInFolder.
 * Names break ties in both cases. ProductTreeHelper.SortTree applies this comparer to the children
 * of each folder.
 */
using Gartatec.Production;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App.Products.Tree
{
    public class ProductNodeComparer : IComparer<ProductTreeNode>
    {
        public int Compare(ProductTreeNode lhs, ProductTreeNode rhs)
        {
            // Example: a folder compared with a product gives 1 - 2 = -1, so the folder sorts
            // first. Only nodes of the same kind go on to the detailed comparisons.
            int typeOrder = GetTypeOrder(lhs) - GetTypeOrder(rhs);
            if (typeOrder != 0)
                return typeOrder;

            // Both folder paths are looked up in the lhs node's database.
            IProductCollection pc = lhs.ProductDatabase;
            if (lhs.IsFolder)
            {
                return CompareFolder(pc, lhs, rhs);
            }
            else if (lhs.IsProduct)
            {
                return CompareProduct(lhs, rhs);
            }

            return 0;
        }

        int GetTypeOrder(ProductTreeNode node)
        {
            if (node.IsFolder)
                return 1;
            else if (node.IsProduct)
                return 2;
            else
                return 3;
        }

        int CompareFolder(IProductCollection pc, ProductTreeNode lhs, ProductTreeNode rhs)
        {
            // compare order
            string folderPathLHS = lhs.GetFolderPath();
            string folderPathRHS = rhs.GetFolderPath();

            int order1 = pc.GetOrder(folderPathLHS);
            int order2 = pc.GetOrder(folderPathRHS);

            if (order1 < order2)
                return -1;
            else if (order1 > order2)
                return 1;

            // or compare name
            return String.Compare(folderPathLHS, folderPathRHS);
        }

        int CompareProduct(ProductTreeNode lhs, ProductTreeNode rhs)
        {
            // compare order
            int order1 = lhs.Product.OrderInFolder;
            int order2 = rhs.Product.OrderInFolder;

            if (order1 < order2)
                return -1;
            else if (order1 > order2)
                return 1;

            // or compare name
            return String.Compare(lhs.Product.FepID, rhs.Product.FepID);
        }
    }
}
