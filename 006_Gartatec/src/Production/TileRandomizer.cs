/*
 * Pairs a tile product with a percentage and notifies listeners when either changes; the tile is
 * saved as a child element and the percent as an attribute. Static helpers order randomizers by
 * tile, total the percentages of a list, and group the randomizers of a pattern by tile.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;    // for INotifyPropertyChanged

using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Production
{
	[Xmlable ("TileRandomizer", IsUnique = false)]
	public class TileRandomizer : Xmlable.IXmlable, INotifyPropertyChanged
	{
		ITileProduct _tile;
		PrecisionDouble _percent;

		public TileRandomizer ()
		{
		}
		public TileRandomizer ( ITileProduct tile, PrecisionDouble percent )
		{
			_tile = tile;
			_percent = percent;
		}
		public TileRandomizer ( TileRandomizer rhs )
		{
			// The copy shares the same tile object; only the reference is copied.
			_tile = rhs._tile;
			_percent = rhs.Percent;
		}

		public ITileProduct Tile
		{
			get
			{
				return _tile;
			}
			set
			{
				if ( _tile == value )
					return;

				_tile = value;
				OnPropertyChanged ( "Tile" );
			}
		}
		public PrecisionDouble Percent
		{
			get
			{
				return _percent;
			}
			set
			{
				if ( _percent == value )
					return;

				_percent = value;
				OnPropertyChanged ( "Percent" );
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		public void OnPropertyChanged ( string name )
		{
			if ( PropertyChanged != null )
				PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
		}

		public static int CompareRandomizerFepID ( TileRandomizer lhs, TileRandomizer rhs )
		{
			// Ordering is delegated entirely to ProductBase.ProductFepIDCmper applied to the two
			// tiles.
			return ProductBase.ProductFepIDCmper.Compare ( lhs.Tile, rhs.Tile );
		}
		public static PrecisionDouble GetTotalPercent ( IList<TileRandomizer> lst )
		{
			if ( lst == null || lst.Count == 0 )
				return new PrecisionDouble ();

			// The running sum keeps the larger precision: 30 at precision 0 plus 12.5 at precision
			// 1 gives 42.5 at precision 1.
			PrecisionDouble result = lst [ 0 ].Percent;
			for ( int i = 1; i < lst.Count; i++ )
			{
				PrecisionDouble p = lst [ i ].Percent;
				result = new PrecisionDouble ( result.Value + p.Value, Math.Max ( result.Precision, p.Precision ) );
			}
			return result;
		}
		public static Dictionary<ITileProduct, List<TileRandomizer>> GetRandomizers ( ITilePattern tp )
		{
			// Returns null, not an empty dictionary, when there is no pattern or it has no
			// randomizer.
			if ( tp == null || !tp.HasRandomizer )
				return null;

			var result = new Dictionary<ITileProduct, List<TileRandomizer>> ();
			foreach ( ITileProduct tile in tp.TileProducts )
			{
				// Skips any tile for which IsRandomizer does not return false; each remaining tile
				// maps to a fresh list copied from its randomizers.
				if ( tp.IsRandomizer ( tile ) != false )
					continue;
				result [ tile ] = new List<TileRandomizer> ( tp.GetRandomizers ( tile ) );
			}
			return result;
		}

		public void FromXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			// The "as" cast leaves the tile null when the child does not load as an ITileProduct;
			// a missing percent keeps the current value.
			_tile = XmlToolkit.FromChildElement ( xmlEle, cnt, "tile" ) as ITileProduct;
			_percent = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "percent", _percent );
		}
		public void ToXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			XmlToolkit.ToChildElementLazy ( xmlEle, cnt, "tile", _tile );
			XmlProdToolkit.SetAttribute ( xmlEle, "percent", _percent );
		}
	}
}
