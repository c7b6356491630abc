/*
 * A node in the product tree: a folder when Product is null, a product leaf otherwise. Each node
 * links up to Parent and down to Children. GetFolderPath and Root walk the Parent links. AddChild
 * and RemoveFromParent update both directions together when a node is attached or detached.
 */
using Gartatec.Production;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App.Products.Tree
{
    public class ProductTreeNode
    {
        public string Title { get; set; }
        /// <summary>
        /// AddChild sets this to the parent's level plus one.
        /// </summary>
        public int IndentLevel;
        public IProduct Product { get; set; }

        public IProductDatabase ProductDatabase { get; private set; }
        public bool IsLeaf { get { return null != Product; } }
        public bool IsFolder { get { return null == Product; } }
        public bool IsProduct { get { return IsLeaf; } }
        public bool Expanded { get; set; }

        public ProductTreeNode Parent { get; set; }
        public List<ProductTreeNode> Children { get; set; }

        public ProductTreeNode Root
        {
            get
            {
                ProductTreeNode node = this;
                while (node.Parent != null)
                {
                    node = node.Parent;
                }
                return node;
            }
        }

        public ProductTreeNode(ProductTreeNode parent, IProductDatabase productDatabase)
        {
            Parent = parent;
            ProductDatabase = productDatabase;
            Children = new List<ProductTreeNode>();
        }


        public bool ContainsFolder(string name)
        {
            return Children.Where(i => i.IsFolder).Any(i => String.Equals(i.Title, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Joins the titles from the top ancestor down with backslashes, skipping ancestors with
        /// empty titles, such as a root built for the whole database. Example: a root with a null
        /// title, folder A, then folder B gives "A\B" for B.
        /// </summary>
        public string GetFolderPath()
        {
            string folderPath = Title;
            for (var node = Parent; node != null; node = node.Parent)
            {
                if (!string.IsNullOrEmpty(node.Title))
                    folderPath = string.Format("{0}{1}{2}", node.Title, '\\', folderPath);
            }
            return folderPath;
        }

        /// <summary>
        /// Throws if the child already has a parent, so a node must be detached with
        /// RemoveFromParent before it is moved.
        /// </summary>
        public void AddChild(ProductTreeNode child)
        {
            if (child.Parent != null)
                throw new Exception("The node has attached to another parent before");
            child.Parent = this;
            child.IndentLevel = this.IndentLevel + 1;
            Children.Add(child);
        }

        /// <summary>
        /// Does nothing for a node with no parent. Otherwise it removes the node from the parent's
        /// children and clears Parent, leaving the node's own subtree attached.
        /// </summary>
        public void RemoveFromParent()
        {
            if (Parent == null)
            {
                return;
            }
            Parent.Children.Remove(this);
            Parent = null;
        }
    }
}
