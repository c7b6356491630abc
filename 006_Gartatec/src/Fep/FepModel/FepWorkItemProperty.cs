using System;
using System.Collections.Generic;
using System.Reflection;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
	public struct WorkItemPropertyData
	{
		public int Order { get; set; }
		public bool Groupable { get; set; }
		public bool Sortable { get; set; }
	}

	/// <summary>
	/// Attribute specifying the work item properties of a work item.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	public sealed class WorkItemPropertyAttribute : Attribute {
		WorkItemPropertyData _data;
		/// <summary>
		/// By default a property is not groupable but is sortable.
		/// </summary>
		public WorkItemPropertyAttribute(int order) {
			_data.Order = order; _data.Groupable = false; _data.Sortable = true;
		}
		public WorkItemPropertyData Data { get {return _data; } }
		public int Order { get { return _data.Order; } }
		public bool Groupable { get { return _data.Groupable; } set { _data.Groupable = value; } }
		public bool Sortable { get { return _data.Sortable; } set { _data.Sortable = value; } }
	}

	public class WorkPropertyInfo : IWorkPropertyInfo
	{
		public string Name { get; set; }
		
		/// <summary>
		/// The sorting order of this property. These properties are sorted such that the smaller the property order the earlier it appears before
		/// a larger valued property order.
		/// </summary>
		public int Order { get; set; }
		public int PropertyOrder { get; set; }
		public bool Groupable { get; set; }
		public bool Sortable { get; set; }
		public PropertyInfo Info { get; set; }

		/// <summary>
		/// Indicates if the property is grouped.
		/// </summary>
		public bool Grouped { get; set; }
		bool _visible = true;
		/// <summary>
		/// Indicates if the propery is visible.
		/// Propert is force to visible when it is grouped.
		/// </summary>
		public bool Visible { 
			get { return Grouped || _visible; }
			set { _visible = value; }
		}
		
		public static readonly IComparer<WorkPropertyInfo> OrderCmper = new OrderComparer<WorkPropertyInfo>();
		public static readonly IComparer<IWorkPropertyInfo> IOrderCmper = new OrderComparer<IWorkPropertyInfo>();
		public static readonly IComparer<WorkPropertyInfo> NameCmper = new NameComparer<WorkPropertyInfo>();
		public static readonly IComparer<IWorkPropertyInfo> INameCmper = new NameComparer<IWorkPropertyInfo>();
	    class OrderComparer<T> : IComparer<T> where T : class, IWorkPropertyInfo {
			public int Compare(T lhs, T rhs) {
				if( lhs == rhs ) return 0;
				// Order: grouped properties first, then visible ones, then IsLabor ahead of other
				// grouped properties, then ascending Order. Equal keys compare as 0, so a sort may
				// place them in any order.
				int r = CompareBool( lhs.Grouped, rhs.Grouped );
				if( r != 0 ) return r;
				r = CompareBool( lhs.Visible, rhs.Visible );
				if( r != 0 ) return r;
				// Special case for IsLabor.
				if( lhs.Grouped && rhs.Grouped && lhs.Name != rhs.Name ) {
					if( lhs.Name == "IsLabor" ) return -1;
					if( rhs.Name == "IsLabor" ) return 1;
				}
				if( lhs.Order < rhs.Order ) return -1;
				if( lhs.Order > rhs.Order ) return 1;
				return 0;
			}
			static int CompareBool( bool lhs, bool rhs ) {
				// True sorts before false.
				return ( lhs == rhs ) ? 0 : lhs ? -1 : 1;
			}
		}
	    class NameComparer<T> : IComparer<T> where T : IWorkPropertyInfo {
			public int Compare(T lhs, T rhs) { return string.Compare( lhs.Name, rhs.Name ); }
		}
		
		
		/// <summary>
		/// The list must be sorted by Name using the same string.Compare ordering as NameCmper, or
		/// the search can miss entries.
		/// </summary>
		public static T Find<T>(string name, IList<T> lst) where T : IWorkPropertyInfo {
			int i = BinarySearch( name, lst );
			return ( i < 0 ) ? default(T) : lst[i];
		}

		public static int BinarySearch<T>(string name, IList<T> list) where T : IWorkPropertyInfo {
			int lo = 0, hi = list.Count-1;
			while( lo<=hi ) {
				// This form avoids the overflow that lo + hi could cause.
				int i = lo + ((hi - lo) >> 1);
				int c = string.Compare( name, list[i].Name );
				if( c < 0 ) { hi = i - 1; continue; }
				if( c > 0 ) { lo = i + 1; continue; }
				return i;
			}
			// A missing name returns the complement of its insertion index, which is always
			// negative. For example, insertion at 2 gives -3, and ~(-3) gives 2 again.
			return ~lo;
		}
	}
}
