/*
 * Represents a trade as either a named TradeType value or, for TradeType.Extended, a free-text
 * name. It converts a trade to and from a single string, and compares trades so that null and
 * empty free text count as the same.
 */
using Gartatec.Production;
using System;

namespace Gartatec.Fep.FepModel
{
	public class FepTrade
	{
		public FepTrade() {}
        public FepTrade( TradeType type, string ext ) { Trade = type; Extended = ext; }

		public TradeType Trade { get; set; }
		public string Extended { get; set; }
		public string TradeString { get { return (Trade == TradeType.Extended ) ? Extended : ProductDatabase.GetEnumValueLocalization( Trade ); } }
		
		public string Serialize() {
			// Extended trades are written as the enum name, a '|' and the free text, e.g.
			// "Extended|Tile"; every other trade is written as the enum name alone.
			return ( Trade != TradeType.Extended ) ? Trade.ToString() : Trade.ToString() + "|" + Extended;
		}
		public static FepTrade Deserialize( string str ) {
			// Empty input and any exception during parsing both yield a default-constructed trade.
			if( string.IsNullOrEmpty( str ) ) return new FepTrade();
			try {
				int i = str.IndexOf( '|' );
				// A '|' after position 0 selects Extended and keeps only the text after it, so
				// "Extended|Tile" gives i=8 and Extended "Tile". Without one, the string is parsed
				// as an enum name, ignoring case.
				return ( i > 0 ) ? new FepTrade( TradeType.Extended, str.Substring( i+1 ) ) : new FepTrade( (TradeType)Enum.Parse( typeof( TradeType ), str, true ), null );
			} catch( Exception ) {
				return new FepTrade();
			}
		}
		
		public override int GetHashCode() {
			int h = Trade.GetHashCode();
			// Empty text is left out of the hash, so trades that Equals treats as equal (null
			// versus empty Extended) also hash alike.
			if( !string.IsNullOrEmpty( Extended ) ) h ^= Extended.GetHashCode();
			return h;
		}

		public override bool Equals( object obj ) {
			if( obj == null || obj.GetType() != typeof(FepTrade) ) return false;
			return Equals( obj as FepTrade );
		}
		
		public bool Equals( FepTrade rhs ) {
			if( rhs == null ) return false;
			return Equals( rhs.Trade, rhs.Extended );
		}
		
		public bool Equals( TradeType trade, string extended ) {
			if( Trade != trade ) return false;
			if( string.IsNullOrEmpty( Extended ) && string.IsNullOrEmpty( extended ) ) return true;
			return Extended == extended;
		}
		
		public override string ToString() { return ( Trade != TradeType.Extended ) ? Trade.ToString() : Extended; }
	}
}
