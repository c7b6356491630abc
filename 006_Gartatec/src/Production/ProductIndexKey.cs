/*
 * Immutable value key pairing an integer index with a product, so the pair can serve as a
 * dictionary or set key.
 */
using System;

using Gartatec.Measurement;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Production
{
	public struct ProductIndexKey : IEquatable<ProductIndexKey>
	{
		readonly int _index;
		readonly IProduct _product;

		public ProductIndexKey ( int ind, IProduct tile )
		{
			_index = ind;
			_product = tile;
		}

		public int Index
		{
			get
			{
				return _index;
			}
		}
		public IProduct Product
		{
			get
			{
				return _product;
			}
		}

		public override int GetHashCode ()
		{
			int hash = 17;
			hash = hash * 31 + _index;
			// A null product adds nothing to the hash, so index 2 with no product hashes to 17 *
			// 31 + 2 = 529.
			if ( _product != null )
				hash = hash * 31 + _product.GetHashCode ();

			return hash;
		}
		public override bool Equals ( object other )
		{
			return other is ProductIndexKey ? Equals ( (ProductIndexKey)other ) : false;
		}
		public bool Equals ( ProductIndexKey other )
		{
			// Products compare by reference through the interface, so equal keys need the same
			// product instance, not merely an equal one.
			return _index == other._index && _product == other._product;
		}
		public static bool operator == ( ProductIndexKey lhs, ProductIndexKey rhs )
		{
			return lhs.Equals ( rhs );
		}
		public static bool operator != ( ProductIndexKey lhs, ProductIndexKey rhs )
		{
			return !(lhs == rhs);
		}
	}
}
