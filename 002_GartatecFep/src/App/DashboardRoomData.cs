/*
 * Holds one room row: its shape, that shape's assignments, and the products drawn from them. The
 * constructor loads the data at once, and ReloadProductsAndAssignments refreshes it. Count tells
 * the adapter how many rows the entry takes: one while folded, or one plus its products while
 * unfolded.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
	public class DashboardRoomData
    {
        public IShape Shape { get; set; }

        public List<DashboardProductData> Children { get; set; }

        public List<IAssignment> Assignments { get; set; }

        /// <summary>
        /// Rows start folded, so a new entry takes a single row.
        /// </summary>
        public bool IsFold { get; set; } = true;

        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        public DashboardRoomData(IShape shape)
        {
            Shape = shape;

            // Children and Assignments are filled at construction, so Count can use them right
            // away.
            ReloadProductsAndAssignments();
        }

        public void ReloadProductsAndAssignments()
		{
            // An existing list is cleared and filled again rather than replaced by a new one.
            if(Assignments == null)
			{
                Assignments = new List<IAssignment>();
			}
			else
			{
                Assignments.Clear();
			}

            FepShape.GetShapeAssignment(Shape, Assignments, true);

            var products = new List<IProduct>();

            FepShape.GetAssignedProducts(Assignments, products, AssignedProductsType.EstimationList);

            // A new Children list is built on every reload, and each child points back to this
            // entry for its shape and assignments.
            Children = products.Select(p => new DashboardProductData()
            {
                Parent = this,
                Product = p
            }).ToList();
        }

        private int GetCount()
        {
            var count = 1;

            if(IsFold)
            {
                return count;
            }

            // An unfolded room with 3 products gives a Count of 4.
            count += (Children == null) ? 0 : Children.Count;

            return count;
        }
    }
}
