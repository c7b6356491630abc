/*
 * Creates worksheets, worksheet views and view items through a single settable global instance
 * whose subclass supplies view creation. For a named worksheet it derives grouping property names
 * from a style and a by-layer flag. It then hides the floor and room properties that are not
 * grouped, and hides source shapes when rooms are grouped.
 */
using Gartatec.Fep.FepModel.WorkSheet;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel
{
	public abstract class WorkSheetFactory
	{
		static WorkSheetFactory _instance;
		public abstract IFepWorkSheetView CreateFepWorkSheetView(IFepWorkSheet ws, bool listenEvent, bool subtotalGroup = false, string subtotalPrefix = null, bool salesTaxGroup = false, string salesTaxPrefix = null, CurrencySymbolType cst = CurrencySymbolType.Summary );
		
		/// <summary>
		/// Instance stays null until some code assigns a concrete subclass.
		/// </summary>
		public static WorkSheetFactory Instance {
			get { return _instance; }
			set { _instance = value; }
		}
		public IFepWorkSheet CreateFepWorkSheet() {
			return new FepWorkSheet();
		}

		public IFepWorkSheet CreateFepWorkSheet(string name, FepWorkSheetStyle style, bool byLayer) {
			List<string> group = GetGroupProperties( style, byLayer );
			List<string> hidden = GetHiddenProperties( style, group );
			return CreateFepWorkSheet( name, group, hidden );
		}

		public IFepWorkSheet CreateFepWorkSheet(string name, List<string> groupProperties, List<string> hiddenProperties) {
			return new FepWorkSheet( name, groupProperties, hiddenProperties );
		}
		
		static List<string> GetGroupProperties( FepWorkSheetStyle style, bool byLayer ) {
			List<string> grp = new List<string>();
			// ByProduct and any style not listed here give no grouping.
			switch( style ) {
			case FepWorkSheetStyle.ByProduct:
				break;
			case FepWorkSheetStyle.ByRoom: {
				grp.Add( "FloorName" );
				grp.Add( "RoomName" );
			}
				break;
			case FepWorkSheetStyle.ByProductTrade:
				grp.Add( "Trade" );
				break;
			case FepWorkSheetStyle.ByProductBreakByRoom: {
				grp.Add( "ItemName" );
				grp.Add( "FloorName" );
				grp.Add( "RoomName" );	
			}
				break;
			}
			// By-layer grouping moves FloorName to the front, adding it if absent: ByRoom stays
			// FloorName, RoomName, while ByProductTrade becomes FloorName, Trade.
			if( byLayer ) {
				grp.Remove( "FloorName" );
				grp.Insert( 0, "FloorName" );
			}
			return grp;
		}

		static List<string> GetHiddenProperties( FepWorkSheetStyle style, IList<string> group ) {
			List<string> hidden = new List<string>();
			AddHiddenIfNotGrouped( hidden, group, "FloorName" );
			AddHiddenIfNotGrouped( hidden, group, "RoomName" );
			// When rooms are grouped, SourceShapes is hidden as well.
			if( group.Contains( "RoomName" ) ) hidden.Add( "SourceShapes" );
			return hidden;
		}
		
		static void AddHiddenIfNotGrouped( List<string> hidden, IList<string> group, string prop ) {
			if( string.IsNullOrEmpty( prop ) ) return;
			if( group.Contains( prop ) ) return;
			// Duplicates are skipped, so a property appears in the hidden list at most once.
			if( !hidden.Contains( prop ) ) hidden.Add( prop );
		}
		
		public IFepWorkViewItem CreateFepViewDataItem(IFepWorkItem data, bool listenEvent) {
			return new FepWorkViewItem( WorkViewItemType.DataItem, data, listenEvent );
		}
		public IFepWorkViewItem CreateFepViewGroupItem(bool listenEvent) {
			return new FepWorkViewItem( WorkViewItemType.GroupItem, null, listenEvent );
		}

		public List<string> GetVisibleProperties(IWorkSheet ws) {
			// A null worksheet yields an empty list rather than null.
			return ( ws == null ) ? new List<string>() : WorkSheetImpl.GetStrings( ws.GetVisible() );
		}
		public List<string> GetGroupedProperties(IWorkSheet ws) {
			return ( ws == null ) ? new List<string>() : WorkSheetImpl.GetStrings( ws.GetGroupBy() );
		}
	}
}
