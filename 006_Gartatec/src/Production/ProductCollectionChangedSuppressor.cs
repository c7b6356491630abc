/*
 * Counts nested suppression requests for one product collection. When the last request is
 * released, it raises the collection's change notification once, but only if a change was flagged
 * while suppressed.
 */
using System;

namespace Gartatec.Production
{
	public sealed class ProductCollectionChangedSuppressor : IDisposable
	{
		IProductCollection _pc;
		bool _changed = false;
		int _level = 0;

		public ProductCollectionChangedSuppressor( IProductCollection pc )
		{
			_pc = pc;
		}

		public int SuppressLevel
		{
			get { return _level; }
		}

		public void Suppress()
		{
			++_level;
		}

		public bool IsSuppressed
		{
			get { return _level > 0; }
		}

		public bool CollectionChanged
		{
			get { return _changed; }
			set { _changed = value; }
		}

		/// <summary>
		/// Undoes one Suppress call. Clamping at zero keeps surplus calls from driving the level
		/// negative, and the flag is cleared after notifying so the next round starts clean.
		/// </summary>
		public void Dispose()
		{
			--_level;
			if( _level <= 0 )
			{
				_level = 0;
				if( CollectionChanged )
				{
					_pc.OnProductCollectionChanged();
					CollectionChanged = false;
				}
			}
		}
	}
}
