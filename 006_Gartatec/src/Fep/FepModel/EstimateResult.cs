/*
 * Holds the estimated quantity, usage and price totals for one product in one estimate area, plus
 * nested results for the product's addons. CreateResult picks a concrete subclass from the
 * product's interface, and the constructor builds addon results the same way. Estimate runs the
 * following steps. It gathers the assignments on the area's top-level shapes and lets the subclass
 * turn each assignment into a shape quantity and a usage. It feeds each assignment's figures into
 * every addon result. Then it folds in amounts this product receives as an addon of other
 * products. The cached assignment list, the source-shape strings and the Dirty flag are shared
 * state across these calls. Change events are held back while an estimate runs, and the whole
 * result round-trips through XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using System.ComponentModel;
namespace Gartatec.Fep.FepModel
{
	#region EstimateResult
	public abstract class EstimateResult : IEstimateResult, IXmlable, INotifyPropertyChanged
	{
		#region Constructor
		/// <summary>
		/// Tests run in a fixed order and the first matching interface wins, so a product
		/// implementing several of these interfaces gets the earliest class listed. Null and eraser
		/// products are rejected, and a product matching none of them throws NotSupportedException.
		/// </summary>
		public static IEstimateResult CreateResult ( IEstimateArea ea, IProduct prod, bool isAddon = false )
		{
			if ( prod == null ) throw new ArgumentNullException ();
			if ( FepShape.IsEraserProduct ( prod ) ) throw new ArgumentException ();

			if ( prod is IProductCombo ) return new ProdComboEstimateResult ( ea, prod, isAddon );
			else if ( prod is IRollProduct ) return new RollEstimateResult ( ea, prod, isAddon );
			else if ( prod is IPlankProduct ) return new PlankEstimateResult ( ea, prod, isAddon );
			else if ( prod is ITileProduct ) return new TileEstimateResult ( ea, prod, isAddon );
			else if ( prod is IAreaProduct ) return new AreaEstimateResult ( ea, prod, isAddon );
			else if ( prod is ILinearProduct ) return new LinearEstimateResult ( ea, prod, isAddon );
			else if ( prod is ICountProduct ) return new CountEstimateResult ( ea, prod, isAddon );
			else if ( prod is IVolumeProduct ) return new VolumeEstimateResult ( ea, prod, isAddon );
			else if ( prod is IGeneralProduct ) return new GeneralEstimateResult ( ea, prod, isAddon );
			else
				throw new NotSupportedException ();
		}
		/// <summary>
		/// Fields keep their defaults here; FromXml is the method in this class that fills them
		/// without a product.
		/// </summary>
		protected EstimateResult () { }
		/// <summary>
		/// Starts Dirty so the first ReEstimate runs. An addon result is built for every addon of
		/// the product with isAddon set, and since CreateResult calls this constructor again,
		/// addons of addons are built recursively.
		/// </summary>
		public EstimateResult ( IEstimateArea ea, IProduct prod, bool isAddon )
		{
			this._estimateArea = ea;
			this._product = prod;
			this._dirty = true;
			this._isAddon = isAddon;
			for ( int i = 0; i < prod.Addons.Count; i++ )
			{
				IProductAddon pa = prod.Addons [ i ];
				this._addonResults [ pa.Product ] = CreateResult ( ea, pa.Product, true );
			}
		}
		#endregion

		#region Properties
		IEstimateArea _estimateArea;
		public IEstimateArea EstimateArea { get { return this._estimateArea; } }
		IProduct _product;
		public IProduct Product { get { return this._product; } }
		bool _dirty;
		/// <summary>
		/// Setting Dirty to true also drops the cached Assigned answer so it is recomputed. An
		/// event is raised only on an actual change.
		/// </summary>
		public virtual bool Dirty
		{
			get { return _dirty; }
			set
			{
				if ( _dirty != value )
				{
					_dirty = value;
					if ( _dirty ) _assigned = null;
					NotifyEstimateResultChanged ();
				}
			}
		}
		/// <summary>
		/// The general settings decide which bits of the stored error count as active, so a
		/// non-None Error can still report no active error.
		/// </summary>
		public bool HasActiveErrorOrWarning { get { return FepShapeSettings.GeneralSetting.GetActiveError ( _error ) != ResultError.None; } }
		ResultError _error = ResultError.None;
		public ResultError Error
		{
			get { return _error; }
			set
			{
				if ( _error != value )
				{
					_error = value;
					NotifyEstimateResultChanged ();
				}
			}
		}
		string _lastErrorShape;
		public string LastErrorShape
		{
			get { return _lastErrorShape; }
			set { _lastErrorShape = value; }
		}
		/// <summary>
		/// Falls back to the shape type name when the label is empty and prefixes the parent
		/// layer's name. For example, layer "L1" and an unlabeled shape give "L1 " followed by the
		/// shape type.
		/// </summary>
		public static string GetErrorShapeName ( IShape shape )
		{
			ITopLevelShape tls = Shape.GetTopLevelShape ( shape );
			if ( tls == null ) return string.Empty;
			string label = tls.Label;
			if ( string.IsNullOrEmpty ( label ) ) label = tls.ShapeType.ToString ();
			ILayer fl = tls.Parent as ILayer;
			if ( fl != null ) label = fl.Name + " " + label;
			return label;
		}
		bool? _assigned;
		/// <summary>
		/// Computed lazily by asking each top-level shape in turn and stopping at the first that
		/// reports this product assigned. It is false when there are no shapes, and it stays cached
		/// until Dirty is set to true.
		/// </summary>
		public virtual bool Assigned
		{
			get
			{
				if ( _assigned != null ) return _assigned.Value;
				_assigned = false;
				foreach ( IFepTopLevelShape tls in EstimateArea.TopShapesCtner.FepTopLevelShapes )
				{
					_assigned = FepShape.DetectAssigned ( tls, _product, null );
					if ( _assigned.Value ) break;
				}
				return _assigned.Value;
			}
		}

		string _sourceShapes = string.Empty;
		/// <summary>
		/// The same ';' separator is used to split and to join both the label list and the id list.
		/// </summary>
		protected static char [] SourceShapesSpliter = new char [] { ';' };
		public virtual string SourceShapes
		{
			get { return _sourceShapes; }
			set
			{
				if ( _sourceShapes != value )
				{
					_sourceShapes = value;
					NotifyEstimateResultChanged ();
				}
			}
		}
		string _sourceShapeIds = string.Empty;
		public string SourceShapeIds
		{
			get { return _sourceShapeIds; }
			set { _sourceShapeIds = value; }
		}
		/// <summary>
		/// The check is a substring test on the joined id string, so any id contained in it
		/// triggers a rebuild of the labels.
		/// </summary>
		public void OnShapeLabelChanged ( IShape shape )
		{
			if ( string.IsNullOrEmpty ( _sourceShapeIds ) ) return;
			ITrackableShape ids = shape as ITrackableShape;
			if ( ids != null && _sourceShapeIds.Contains ( ids.ShapeId ) )
				SourceShapesFromId ();
		}
		/// <summary>
		/// Rebuilds SourceShapes from SourceShapeIds using the current labels in the model. For
		/// example, ids "a;b;c" where b is not found and c is labeled "Hall" with a labeled "Room"
		/// give "Room;Hall". The output follows the original id order, and repeated ids repeat
		/// their label.
		/// </summary>
		void SourceShapesFromId ()
		{
			if ( string.IsNullOrEmpty ( _sourceShapeIds ) )
			{
				this.SourceShapes = string.Empty;
				return;
			}
			IModel model = this.EstimateArea.Model;
			Dictionary<string, string> dict = new Dictionary<string, string> ();
			string [] spItems = _sourceShapeIds.Split ( SourceShapesSpliter, StringSplitOptions.RemoveEmptyEntries );
			foreach ( string item in spItems )
				if ( !string.IsNullOrWhiteSpace ( item ) )
					dict [ item ] = null;
			int cnt = 0;
			// The callback returns true once the number of matches reaches the number of distinct
			// ids. The second delegate is true only for shapes that are neither the model, a layer
			// nor a top-level shape.
			Shape.TraverseShape ( model, s =>
			{
				ITopLevelShape tls = s as ITopLevelShape;
				if ( tls != null && dict.ContainsKey ( tls.ShapeId ) )
				{
					dict [ tls.ShapeId ] = tls.Label;
					cnt++;
				}
				return cnt >= dict.Count;
			}, s => s.ShapeType != ShapeType.Model && s.ShapeType != ShapeType.Layer && !(s is ITopLevelShape) );

			StringBuilder sb = new StringBuilder ();
			foreach ( string item in spItems )
			{
				string sourceLabel;
				dict.TryGetValue ( item, out sourceLabel );
				if ( !string.IsNullOrEmpty ( sourceLabel ) )
				{
					if ( sb.Length > 0 ) sb.Append ( SourceShapesSpliter );
					sb.Append ( sourceLabel );
				}
			}
			SourceShapes = sb.ToString ();
		}

		double _originalQty;
		public double OriginalQuantity
		{
			get { return _originalQty; }
			set { _originalQty = value; }
		}

		/// <summary>
		/// Formats the quantity in the product's unit through ProductBase.
		/// </summary>
		public virtual string OriginalQtyString { get { return ProductBase.QuantityToUnitString ( OriginalQuantity, _product, false, true ); } }

		double _usage;
		public virtual double Usage
		{
			get { return _usage; }
			set { _usage = value; }
		}
		/// <summary>
		/// Shows the box-rounded usage, then the box breakdown in parentheses when the product is
		/// sold by box, and wraps the whole text in '!' when an error is active.
		/// </summary>
		public virtual string UsageString
		{
			get
			{
				string str = ProductBase.UsageToUnitString ( this.BoxedUsage, _product, false, true );
				string boxes = BoxesString;
				if ( !string.IsNullOrEmpty ( boxes ) ) str = str + " (" + boxes + ")";
				if ( this.HasActiveErrorOrWarning ) str = "!" + str + "!";
				return str;
			}
		}
		/// <summary>
		/// Rounds the fractional box count up to a whole number via GeoMath.RoundUpInt.
		/// </summary>
		public virtual int BoxCount
		{
			get { return GeoMath.RoundUpInt ( BoxCountDouble, 3 ); }
		}
		/// <summary>
		/// Returns 0 when the product is not sold by box or when the division is not finite, such
		/// as with a zero box amount. Usage 10 with a box amount of 4 gives 2.5.
		/// </summary>
		public virtual double BoxCountDouble
		{
			get
			{
				if ( !_product.SellByBox ) return 0;
				double db = this.Usage / _product.BoxLogicalAmount;
				if ( !GeoMath.IsFinite ( db ) ) return 0;
				return db;
			}
		}
		/// <summary>
		/// Empty when no boxes are needed. Otherwise it is the box count, '*', the per-box amount
		/// with its unit symbol, '/' and the box name.
		/// </summary>
		public string BoxesString
		{
			get
			{
				int cnt = this.BoxCount;
				if ( cnt == 0 ) return string.Empty;
				StringBuilder sb = new StringBuilder ();
				sb.Append ( cnt );
				sb.Append ( "*" );
				sb.Append ( Measure.PrecisionDoubleToString ( _product.PreBoxUnitAmount ) );
				sb.Append ( ProductBase.GetUnitSymbol ( _product.Unit ) );
				sb.Append ( "/" );
				sb.Append ( _product.BoxName );
				return sb.ToString ();
			}
		}
		public virtual double BoxedUsage { get { return GetBoxedUsage ( this.Usage ); } }
		/// <summary>
		/// Rounds usage up to whole boxes. Usage 10 with a box amount of 4 gives 2.5, rounded up to
		/// 3, so 12. Products not sold by box, or a non-finite ratio, return usage unchanged.
		/// </summary>
		public virtual double GetBoxedUsage ( double usage )
		{
			if ( !_product.SellByBox ) return usage;
			double db = usage / _product.BoxLogicalAmount;
			if ( !GeoMath.IsFinite ( db ) ) return usage;
			return ( GeoMath.RoundUpInt ( db, 3 ) * _product.BoxLogicalAmount );
		}
		/// <summary>
		/// The base class has no perimeter, seam or grout figures: getters return 0 or empty and
		/// setters discard the value, so subclasses must override both to keep the sums DoEstimate
		/// adds up.
		/// </summary>
		public virtual double BasePerimeter { get { return 0; } set { } }
		public virtual string BasePerimeterString { get { return string.Empty; } }
		public virtual double SeamLength { get { return 0; } set { } }
		public virtual string SeamLengthString { get { return string.Empty; } }
		public virtual double GroutVolume { get { return 0; } set { } }
		public virtual string GroutVolumeString { get { return string.Empty; } }
		/// <summary>
		/// Roll products measure waste against the boxed usage and the others against the original
		/// quantity. With original 10 and boxed 12, a roll product gives 2/12 ≈ 0.167 and any other
		/// gives 0.2. NaN, infinite or negative ratios become 0.
		/// </summary>
		public virtual double WasteRatio
		{
			get
			{
				if ( this.Product is IRollProduct )
				{
					double db = (this.BoxedUsage - this.OriginalQuantity) / this.BoxedUsage;
					return ( double.IsNaN ( db ) || double.IsInfinity ( db ) || db < 0 ) ? 0 : db;
				}
				else
				{
					double db = (this.BoxedUsage - this.OriginalQuantity) / this.OriginalQuantity;
					return ( double.IsNaN ( db ) || double.IsInfinity ( db ) || db < 0 ) ? 0 : db;
				}
			}
		}
		public virtual string WasteRatioString
		{
			get
			{
				string str = Measure.PercentToString ( this.WasteRatio, 3 );
				if ( this.HasActiveErrorOrWarning ) str = "!" + str + "!";
				return str;
			}
		}
		[Obsolete("use CostAmount instead")]
		public PrecisionDouble TotalCostAmount { get { return this.CostAmount; } }
		/// <summary>
		/// Box products cost box count times box price. Otherwise the usage is formatted in the
		/// product unit and parsed back, so the price applies to the shown rounded figure.
		/// double.TryParse leaves 0 when parsing fails, making the amount 0.
		/// </summary>
		public PrecisionDouble CostAmount
		{
			get
			{
				double db = 0;
				if ( _product.SellByBox )
				{
					db = this.BoxCount * _product.BoxCostPrice;
					return new PrecisionDouble ( db, this.Product.PreBoxCostPrice.Precision );
				}
				else
				{
					double usage;
					double.TryParse (
						ProductBase.UsageToUnitString ( this._usage, this._product, true, false ), out usage );
					db += usage * this.Product.CostPrice;
					return new PrecisionDouble ( db, this.Product.PreCostPrice.Precision );
				}
			}
		}
		[Obsolete("use SalesAmount instead")]
		public PrecisionDouble TotalSalesAmount { get { return this.SalesAmount; } }
		/// <summary>
		/// Mirrors CostAmount with sales prices and their precisions.
		/// </summary>
		public PrecisionDouble SalesAmount
		{
			get
			{
				double db = 0;
				if ( _product.SellByBox )
				{
					db = this.BoxCount * _product.BoxSalesPrice;
					return new PrecisionDouble ( db, this.Product.PreBoxSalesPrice.Precision );
				}
				else
				{
					double usage;
					double.TryParse (
						ProductBase.UsageToUnitString ( this._usage, this._product, true, false ), out usage );
					db += usage * this.Product.SalesPrice;
					return new PrecisionDouble ( db, this.Product.PreSalesPrice.Precision );
				}
			}
		}
		/// <summary>
		/// Sales minus cost, subtracted through PrecisionDouble.PreciseSub.
		/// </summary>
		public PrecisionDouble Profit
		{
			get { return PrecisionDouble.PreciseSub ( this.SalesAmount, this.CostAmount ); }
		}
		#endregion

		#region Operations
		/// <summary>
		/// Removes this product's addon usage from each assignment. When no list is given,
		/// GetAssignments is used, and it may rebuild the cache and the source-shape strings.
		/// </summary>
		public virtual void ClearShapeUsageAsAddon ( IList<IAssignment> val = null )
		{
			IList<IAssignment> ags = val ?? this.GetAssignments ();
			foreach ( IAssignment ag in ags )
				ag.RemoveUsageAsAddon ( this.Product );
		}
		/// <summary>
		/// Dropping the cached assignments, here and in every addon result, makes the next
		/// GetAssignments rescan the shapes.
		/// </summary>
		public void PrepareForEstimate ()
		{
			if ( _assignments != null ) { _assignments.Clear (); _assignments = null; }
			foreach ( var item in this.AddonResultsInner )
				item.Value.PrepareForEstimate ();
		}
		/// <summary>
		/// Change events are deferred for the whole DoEstimate, and the assignment cache is cleared
		/// afterwards so a later call sees current shapes.
		/// </summary>
		public void Estimate ( bool commandEnabled )
		{
			using ( DeferEstimateResultChanged () )
			{
				this.DoEstimate ( commandEnabled );
			}
			if ( _assignments != null ) { _assignments.Clear (); _assignments = null; }
		}
		/// <summary>
		/// Returns true to go on. Without a model it always goes on. When the model refuses, the
		/// result is marked Dirty so it is estimated again later.
		/// </summary>
		internal bool OnEstimating ( EstimatingEventArgs args )
		{
			IFepModel fm = this._estimateArea == null ? null : this._estimateArea.Model;
			if ( fm == null ) return true;
			if ( fm.OnEstimating ( this, args ) ) return true;
			this.Dirty = true;
			return false;
		}
		/// <summary>
		/// Order matters here. Totals are zeroed first, and GetAssignments runs before the addon
		/// results copy SourceShapes, so addons receive this pass's shape lists. addonResults[j]
		/// stays aligned with addons[j] for the loop below.
		/// </summary>
		protected virtual void DoEstimate ( bool commandEnabled )
		{
			this.OriginalQuantity = 0;
			this.Usage = 0;
			this.BasePerimeter = 0;
			this.SeamLength = 0;
			this.GroutVolume = 0;
			this.Error = ResultError.None;
			this.LastErrorShape = string.Empty;
			IList<IAssignment> ags = this.GetAssignments ();
			IProduct prod = this.Product;
			IList<IProductAddon> addons = prod.Addons;
			List<IEstimateResult> addonResults = new List<IEstimateResult> ();
			for ( int i = 0; i < addons.Count; i++ )
			{
				IProductAddon pd = addons [ i ];
				IEstimateResult addonEr = this.GetAddonResult ( pd.Product );
				addonEr.SourceShapes = SourceShapes;
				addonEr.SourceShapeIds = SourceShapeIds;
				addonEr.OriginalQuantity = 0;
				addonEr.Usage = 0;
				addonEr.Error = ResultError.None;
				addonEr.LastErrorShape = string.Empty;
				addonResults.Add ( addonEr );
			}
			object obj = InitEstimateObj ();
			EstimatingEventArgs args = new EstimatingEventArgs ( this );
			// When the hook refuses, the method leaves with zeroed totals and without touching
			// Dirty.
			if ( !EstimateAssignments ( obj, ags, args ) ) return;
			args.TotalStep = ags.Count;
			bool refused = false;
			for ( int i = 0; i < ags.Count; i++ )
			{
				args.CurrentStep = i;
				if ( !OnEstimating ( args ) ) { refused = true; break; }
				IAssignment ag = ags [ i ];
				int nDuplication = FepShape.GetDuplication ( ag );
				int nRepetition = FepShape.GetRepetition ( ag, prod );
				double nOrgShapeQty = ag.ShapeQuantity;
				double nShapeQty;
				double nUsage;
				EstimateAssignment ( obj, ag, nOrgShapeQty, nDuplication, nRepetition, out nShapeQty, out nUsage );
				this.OriginalQuantity += nShapeQty;
				this.Usage += nUsage;
				// Perimeter, seam and grout are per single shape, so they are scaled by
				// duplication only, while the subclass already applied repetition and duplication
				// to the quantity.
				double nBasePerimeter = this.GetBasePerimeter ( ag ) * nDuplication;
				this.BasePerimeter += nBasePerimeter;
				double nSeamLength = this.GetSeamLength ( ag ) * nDuplication;
				this.SeamLength += nSeamLength;
				double nGroutVol = this.GetGroutUsage ( ag, nOrgShapeQty ) * nDuplication;
				this.GroutVolume += nGroutVol;
				for ( int j = 0; j < addons.Count; j++ )
				{
					CalculateAddon ( ag, nShapeQty, nUsage, nBasePerimeter, nSeamLength, nGroutVol, addons [ j ], addonResults [ j ] );
				}
			}
			// Addon results are marked clean before ProductUsage addons are overwritten from the
			// totals. This result then adds what it receives as an addon of other products.
			foreach ( var item in addonResults )
				item.Dirty = false;
			this.Update_UsagAddon_Results ();
			// Stays dirty when any parent result is dirty or the model refused a step. The
			// explicit notify after it fires even when Dirty did not change.
			this.Dirty = AddupResultsAsAddon () || refused;
			this.NotifyEstimateResultChanged ();
		}
		protected virtual object InitEstimateObj () { return null; }
		protected virtual bool EstimateAssignments ( object obj, IList<IAssignment> ags, EstimatingEventArgs args )
			{ return !args.IsCanceled; }
		/// <summary>
		/// Default rule: orgShapeQty 5, repetition 2 and duplication 3 give shapeQty 30. A factor
		/// of 1.1 then gives usage 33, which is also recorded on the assignment.
		/// </summary>
		protected virtual void EstimateAssignment ( object obj, IAssignment ag, double orgShapeQty, int duplication, int repetition, out double shapeQty, out double usage )
		{
			shapeQty = orgShapeQty * repetition * duplication;
			usage = shapeQty * this.Product.QtyToUsageFactor;
			ag.SetUsage ( this.Product, usage );
		}
		protected virtual double GetBasePerimeter ( IAssignment ag ) { return 0; }
		protected virtual double GetSeamLength ( IAssignment ag ) { return 0; }
		protected virtual double GetGroutUsage ( IAssignment ag, double orginalShapeQty ) { return 0; }
		/// <summary>
		/// Selects the base quantity the addon uses according to the addon method. ProductUsage
		/// adds the parent's shape quantity as original quantity and the parent's usage as base.
		/// Update_UsagAddon_Results later replaces that usage with one taken from the totals.
		/// Unknown methods leave the addon untouched and return false.
		/// </summary>
		protected virtual bool CalculateAddon ( IAssignment ag, double shapeQty, double usage, double basePeri, double seamLength, double groutVolume, IProductAddon addon, IEstimateResult addonEr )
		{
			switch ( addon.Method )
			{
				case AddonMethod.ShapeQty:
					CalcAddonUsage ( ag, shapeQty, shapeQty, addon.Product, addonEr );
					return true;
				case AddonMethod.ProductUsage:
					CalcAddonUsage ( ag, shapeQty, usage, addon.Product, addonEr );
					return true;
				case AddonMethod.BasePerimeter:
					CalcAddonUsage ( ag, basePeri, basePeri, addon.Product, addonEr );
					return true;
				case AddonMethod.SeamLen:
					CalcAddonUsage ( ag, seamLength, seamLength, addon.Product, addonEr );
					return true;
				case AddonMethod.Grout:
					CalcAddonUsage ( ag, groutVolume, groutVolume, addon.Product, addonEr );
					return true;
				case AddonMethod.InsideCornerCnt:
				case AddonMethod.OutsideCornerCnt:
				case AddonMethod.AllCornerCnt:
					int cnt = GetCornerCount ( ag, addon.Method );
					CalcAddonUsage ( ag, cnt, cnt, addon.Product, addonEr );
					return true;
				case AddonMethod.FloorArea:
					double self = GetFloorArea ( ag, shapeQty );
					CalcAddonUsage ( ag, self, self, addon.Product, addonEr );
					return true;
				default:
					break;
			}

			return false;
		}
		/// <summary>
		/// Returns 0 unless the assigned shape is a plan region inside a floor. When the floor has
		/// no self-coving size, the shape quantity is returned unchanged. Otherwise it sums the
		/// signed areas of the second output list of the boolean operation between the region and
		/// the floor's plan decks, then scales the sum by duplication.
		/// </summary>
		protected static double GetFloorArea ( IAssignment ag, double shapeQty )
		{
			IPlanRegion pr = ag.AssignShape as IPlanRegion;
			IFepFloor ff = pr == null ? null : pr.Parent as IFepFloor;
			if ( pr == null || ff == null ) return 0;
			if ( !ff.PreSelfCovingSize.HasValue ) return shapeQty;
			var polys = ff.GetPlanDecks ();
			if ( polys.Count == 0 ) return 0;
			Poly2dInfo prInfo = Poly2dInfo.GetPolyInfo ( polys );
			var interRes = new List<Polygon2dObj> ();
			var extnRes = new List<Polygon2dObj> ();
			GeoApiPoly.GetBoolean ( pr.GeoRegion.PolyInfo, prInfo, interRes, extnRes, true, true, false, false, true );
			double extnSum = 0;
			foreach ( Polygon2dObj po in extnRes )
				extnSum += po.SignedArea;
			return extnSum * FepShape.GetDuplication ( ag );
		}
		/// <summary>
		/// Counts floor corners lying in the region. The candidates are the distinct floor lines
		/// that are the source of the region's edges. A corner at a line's start counts only when
		/// its convexity is known, the previous floor line is also a candidate, and the start point
		/// is not outside the region. For example, candidates L1, L2 and L3 in sequence give at
		/// most the corners at L2 and L3.
		/// </summary>
		protected static int GetCornerCount ( IAssignment ag, AddonMethod am )
		{
			if ( ag == null ) return 0;
			if ( am != AddonMethod.InsideCornerCnt && am != AddonMethod.OutsideCornerCnt &&
				am != AddonMethod.AllCornerCnt ) return 0;
			IPlanRegion pr = ag.AssignShape as IPlanRegion;
			IFepFloor ff = pr == null ? null : pr.Parent as IFepFloor;
			if ( pr == null || ff == null ) return 0;
			int res = 0;
			List<Line2dObj> linesToCheck = new List<Line2dObj> ();
			foreach ( Line2dObj line in pr.GeoRegion.PolyInfo.PolyLines )
			{
				IPlanLine pline = line as IPlanLine;
				IFloorLine fline = pline == null ? null : pline.SourceLine as IFloorLine;
				if ( fline != null && !linesToCheck.Contains ( fline.GeoLine ) )
					linesToCheck.Add ( fline.GeoLine );
			}
			var infoFloor = ff.GeoRegion.PolyInfo;
			Poly2dInfo infoRegion = pr.GeoRegion.PolyInfo;
			foreach ( Line2dObj line in linesToCheck )
			{
				int idx = infoFloor.PolyLines.IndexOf ( line );
				if ( idx < 0 ) continue;
				bool? chk = infoFloor.IsConvex ( idx );
				if ( chk == null ) continue;
				int pidx = infoFloor.GetPrevLineIndex ( idx );
				if ( pidx < 0 ) continue;
				var prevLine = infoFloor.PolyLines [ pidx ];
				if ( !linesToCheck.Contains ( prevLine ) )
					continue;
				if ( infoRegion.Contains ( line.From ) < 0 ) continue;
				switch ( am )
				{
					// Corners that IsConvex reports as true are counted as inside corners, the
					// rest as outside corners, and AllCornerCnt counts both.
					case AddonMethod.InsideCornerCnt:
						res += chk.Value ? 1 : 0;
						break;
					case AddonMethod.OutsideCornerCnt:
						res += chk.Value ? 0 : 1;
						break;
					default:
						res += 1;
						break;
				}
			}
			return res * FepShape.GetDuplication ( ag );
		}
		/// <summary>
		/// baseQty 20 with a factor of 0.5 adds 10 to the addon usage and to the assignment, while
		/// shapeQty goes to the addon's original quantity.
		/// </summary>
		protected static void CalcAddonUsage ( IAssignment ag, double shapeQty, double baseQty, IProduct addonProd, IEstimateResult addonEr )
		{
			addonEr.OriginalQuantity += shapeQty;
			double addonUsage = baseQty * addonProd.QtyToUsageFactor;
			ag.AddUsageAsAddon ( addonProd, addonUsage );
			addonEr.Usage += addonUsage;
		}

		/// <summary>
		/// Used for a product that can also stand alone. It adds the addon results held by each
		/// parent result into this result, OR-ing errors and merging the shape lists. It returns
		/// true when any parent is dirty, since those parent figures are stale.
		/// </summary>
		protected virtual bool AddupResultsAsAddon ()
		{
			if ( !this.Product.CanBeAddonOfOther ) return false;
			bool ret = false;
			IList<IEstimateResult> parents = EstimateResult.GetParentResults ( this );
			foreach ( IEstimateResult per in parents )
			{
				IEstimateResult addonEr = per.GetAddonResult ( this.Product );
				if ( addonEr == null ) continue;
				this.Error |= addonEr.Error;
				if ( addonEr.Error != ResultError.None )
					this.LastErrorShape = addonEr.LastErrorShape;
				if ( per.Dirty ) ret = true;
				this.OriginalQuantity += addonEr.OriginalQuantity;
				this.Usage += addonEr.Usage;
				this._sourceShapes = this.MergeSourceShapes ( _sourceShapes, addonEr.SourceShapes );
				this._sourceShapeIds = this.MergeSourceShapes ( _sourceShapeIds, addonEr.SourceShapeIds );
			}
			return ret;
		}
		/// <summary>
		/// Finds results in the same area whose product lists this product as an addon and already
		/// holds an addon result for it. The list is empty for null or non-addon input.
		/// </summary>
		public static IList<IEstimateResult> GetParentResults ( IEstimateResult addonResult )
		{
			List<IEstimateResult> res = new List<IEstimateResult> ();
			if ( addonResult == null ) return res;
			bool isAddon = addonResult.Product.IsAddon;
			if ( !isAddon ) return res;
			foreach ( IEstimateResult er in addonResult.EstimateArea.EstimateResults )
			{
				if ( er == addonResult ) continue;
				if ( !er.Product.HasAddon ( addonResult.Product ) ) continue;
				if ( er.GetAddonResult ( addonResult.Product ) != null )
					res.Add ( er );
			}
			return res;
		}
		/// <summary>
		/// Appends the area's result for each addon product, skipping nulls and entries already in
		/// the list.
		/// </summary>
		public static void GetChildResults ( IEstimateResult ret, IList<IEstimateResult> ers )
		{
			if ( ret == null ) return;
			for ( int i = 0; i < ret.Product.Addons.Count; i++ )
			{
				IEstimateResult addonEr = ret.EstimateArea.GetEstimateResult ( ret.Product.Addons [ i ].Product, true, true );
				if ( addonEr == null ) continue;
				if ( ers.Contains ( addonEr ) ) continue;
				ers.Add ( addonEr );
			}
		}
		/// <summary>
		/// Union keeping the left order and appending new right items. "A;B" merged with "B;C"
		/// gives "A;B;C".
		/// </summary>
		protected string MergeSourceShapes ( string lhs, string rhs )
		{
			if ( string.IsNullOrEmpty ( lhs ) ) return rhs;
			if ( string.IsNullOrEmpty ( rhs ) ) return lhs;

			if ( lhs == rhs ) return lhs;
			List<string> lst = new List<string> ( lhs.Split ( SourceShapesSpliter ) );
			foreach ( string item in rhs.Split ( SourceShapesSpliter ) )
			{
				if ( !lst.Contains ( item ) )
					lst.Add ( item );
			}
			StringBuilder sb = new StringBuilder ();
			foreach ( string item in lst )
			{
				if ( sb.Length > 0 ) sb.Append ( SourceShapesSpliter );
				sb.Append ( item );
			}
			return sb.ToString ();
		}

		/// <summary>
		/// Adds missing items to tar in place; null lists or the same list do nothing.
		/// </summary>
		protected void MergeSourceShapeIds ( IList<string> tar, IList<string> src )
		{
			if ( tar == null || src == null || tar == src ) return;
			foreach ( string item in src )
				if ( !tar.Contains ( item ) )
					tar.Add ( item );
		}

		List<IAssignment> _assignments = null;
		/// <summary>
		/// Cached until PrepareForEstimate or Estimate clears it. A rebuild also resets
		/// SourceShapes and SourceShapeIds to the labels and ids of the top-level shapes that
		/// produced at least one assignment, in shape order. Callers get a read-only view.
		/// </summary>
		public IList<IAssignment> GetAssignments ()
		{
			if ( this._assignments != null ) return this._assignments.AsReadOnly ();
			_sourceShapes = string.Empty;
			_sourceShapeIds = string.Empty;
			StringBuilder sbShape = new StringBuilder ();
			StringBuilder sbShapeId = new StringBuilder ();
			this._assignments = new List<IAssignment> ();
			IProduct prod = this.Product;
			foreach ( IFepTopLevelShape tls in this.EstimateArea.TopShapesCtner.FepTopLevelShapes )
			{
				int cnt = FepShape.GetShapeAssignment ( tls, this._assignments, false, prod, null );
				if ( cnt > 0 )
				{
					if ( !string.IsNullOrEmpty ( tls.Label ) )
					{
						if ( sbShape.Length > 0 ) sbShape.Append ( SourceShapesSpliter );
						sbShape.Append ( tls.Label );
					}
					if ( !string.IsNullOrEmpty ( tls.ShapeId ) )
					{
						if ( sbShapeId.Length > 0 ) sbShapeId.Append ( SourceShapesSpliter );
						sbShapeId.Append ( tls.ShapeId );
					}
				}
			}
			_sourceShapes = sbShape.ToString ();
			_sourceShapeIds = sbShapeId.ToString ();
			return this._assignments.AsReadOnly ();
		}

		/// <summary>
		/// Skips the work entirely unless the result is Dirty.
		/// </summary>
		public virtual void ReEstimate ( bool commandEnabled )
		{
			if ( !this.Dirty ) return;
			this.Estimate ( commandEnabled );
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// DoEstimate and the notifier pass null, which INotifyPropertyChanged listeners take as
		/// every property having changed.
		/// </summary>
		protected void OnPropertyChanged ( string name )
		{
			if ( this.PropertyChanged != null ) this.PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
		}

		#endregion

		#region EstimateResultChanged Event Support
		IEventHandlerMgr _EstimateResultChangedMgr = EventHandlerMgr.Create ();
		public event EventHandler EstimateResultChanged { add { _EstimateResultChangedMgr.AddHandler ( value ); } remove { _EstimateResultChangedMgr.RemoveHandler ( value ); } }
		/// <summary>
		/// While suppressed, the suppressor is only marked dirty instead of the event being
		/// delivered. PropertyChanged and the model notification fire in every case.
		/// </summary>
		public virtual void NotifyEstimateResultChanged ()
		{
			if ( EstimateResultChangedSuppressor.IsSuppressed ) EstimateResultChangedSuppressor.Dirty = true;
			else
				_EstimateResultChangedMgr.DeliverEvent ( this, EventArgs.Empty );
			this.OnPropertyChanged ( null );
			IEstimateArea ea = this.EstimateArea;
			if ( ea != null && ea.Model != null )
				ea.Model.NotifyEstimateResultChanged ( this );
		}
		EventSuppressor _EstimateResultChangedSuppressor = null;
		/// <summary>
		/// Created on first use and tied to this result's event manager.
		/// </summary>
		private EventSuppressor EstimateResultChangedSuppressor
		{
			get
			{
				if ( _EstimateResultChangedSuppressor == null )
					_EstimateResultChangedSuppressor = new EventSuppressor ( _EstimateResultChangedMgr, this );
				return _EstimateResultChangedSuppressor;
			}
		}
		/// <summary>
		/// Returns the suppressor itself as the IDisposable, so callers wrap the work in a using
		/// block as Estimate does.
		/// </summary>
		public IDisposable DeferEstimateResultChanged ()
		{ EstimateResultChangedSuppressor.Suppress (); return EstimateResultChangedSuppressor; }
		#endregion

		#region Addon Related Member
		/// <summary>
		/// Prunes entries whose product is no longer among Product.Addons before returning. The
		/// keys are collected first because removing from a Dictionary while enumerating it throws.
		/// </summary>
		protected Dictionary<IProduct, IEstimateResult> AddonResultsInner
		{
			get
			{
				List<IProduct> keysToClear = null;
				foreach ( var item in this._addonResults )
				{
					bool found = false;
					foreach ( var pa in this.Product.Addons )
					{
						if ( pa.Product == item.Key ) { found = true; break; }
					}
					if ( !found )
					{
						if ( keysToClear == null ) keysToClear = new List<IProduct> ();
						keysToClear.Add ( item.Key );
					}
				}
				if ( keysToClear != null )
				{
					foreach ( IProduct prod in keysToClear )
						this._addonResults.Remove ( prod );
				}
				return this._addonResults;
			}
		}
		public int AddonResultsCount { get { return this.AddonResultsInner.Count; } }
		public IEnumerable<IEstimateResult> AddonResults { get { return this.AddonResultsInner.Values; } }
		Dictionary<IProduct, IEstimateResult> _addonResults = new Dictionary<IProduct, IEstimateResult> ();
		/// <summary>
		/// Returns null for null or for products that are not addons of this product. Otherwise the
		/// addon result is created on first request and stored.
		/// </summary>
		public IEstimateResult GetAddonResult ( IProduct addon )
		{
			if ( addon == null ) return null;
			if ( !this.Product.HasAddon ( addon ) ) return null;
			IEstimateResult er;
			this._addonResults.TryGetValue ( addon, out er );
			if ( er == null )
			{
				er = EstimateResult.CreateResult ( this.EstimateArea, addon, true );
				this._addonResults [ addon ] = er;
			}
			return er;
		}
		bool _isAddon;
		public bool IsAddonResult { get { return _isAddon; } }
		/// <summary>
		/// For ProductUsage addons, the summed usage is replaced by this product's total usage, or
		/// its boxed usage when the model asks for it, times the addon factor. For example, usage
		/// 10, boxed 12 and factor 0.5 give 5 or 6.
		/// </summary>
		public virtual void Update_UsagAddon_Results ()
		{
			foreach ( IProductAddon pa in this._product.Addons )
			{
				if ( pa.Method != AddonMethod.ProductUsage ) continue;
				IEstimateResult eresult = this.GetAddonResult ( pa.Product );
				if ( this._estimateArea.Model.AddonUsageByParentBox )
					eresult.Usage = this.BoxedUsage * pa.Product.QtyToUsageFactor;
				else
					eresult.Usage = this.Usage * pa.Product.QtyToUsageFactor;
				eresult.Dirty = false;
			}
		}
		#endregion

		#region IXmlable Members
		/// <summary>
		/// Dirty defaults to true when the attribute is absent. When the data lacks SARD, and this
		/// result is clean with addon results, addon results flagged dirty but with positive usage
		/// are marked clean.
		/// </summary>
		public virtual void FromXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			this._estimateArea = XmlToolkit.FromChildElement ( xmlEle, cnt, "estimateArea" ) as IEstimateArea;
			this._product = XmlToolkit.FromChildElement ( xmlEle, cnt, "product" ) as IProduct;
			this._dirty = XmlToolkit.GetBoolAttribute ( xmlEle, "dirty", true );
			this._error = XmlToolkit.GetEnumAttribute<ResultError> ( xmlEle, "error", ResultError.None );
			this._lastErrorShape = XmlToolkit.GetAttribute ( xmlEle, "lastErrorShape" );
			this._sourceShapes = XmlToolkit.GetAttribute ( xmlEle, "sourceShapes" );
			this._sourceShapeIds = XmlToolkit.GetAttribute ( xmlEle, "sourceShapeIds" );
			this._originalQty = XmlToolkit.GetDoubleAttribute ( xmlEle, "originalQty", 0 );
			this._usage = XmlToolkit.GetDoubleAttribute ( xmlEle, "usage", 0 );
			this._isAddon = XmlToolkit.GetBoolAttribute ( xmlEle, "isAddon", false );
			XmlToolkit.FromChildElementDict ( xmlEle, cnt, "addonResults", this._addonResults );
			if ( !this._dirty && XmlToolkit.GetInt32Attribute ( xmlEle, "SARD", 0 ) == 0
				&& this._addonResults.Count > 0 )
			{
				foreach ( var item in this._addonResults.Values )
				{
					if ( item.Dirty && item.Usage > 0 )
						item.Dirty = false;
				}
			}
		}
		/// <summary>
		/// Writing through AddonResultsInner prunes stale addons first, so the SARD marker reflects
		/// the count after pruning.
		/// </summary>
		public virtual void ToXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			XmlToolkit.ToChildElementLazy ( xmlEle, cnt, "estimateArea", this._estimateArea );
			XmlToolkit.ToChildElementLazy ( xmlEle, cnt, "product", this._product );
			XmlToolkit.SetAttribute ( xmlEle, "dirty", _dirty, true );
			XmlToolkit.SetEnumAttribute ( xmlEle, "error", _error, ResultError.None );
			XmlToolkit.SetAttribute ( xmlEle, "lastErrorShape", _lastErrorShape );
			XmlToolkit.SetAttribute ( xmlEle, "sourceShapes", _sourceShapes );
			XmlToolkit.SetAttribute ( xmlEle, "sourceShapeIds", _sourceShapeIds );
			XmlToolkit.SetAttribute ( xmlEle, "originalQty", _originalQty );
			XmlToolkit.SetAttribute ( xmlEle, "usage", _usage );
			XmlToolkit.SetAttribute ( xmlEle, "isAddon", _isAddon, false );
			XmlToolkit.ToChildElementDict ( xmlEle, cnt, "addonResults", this.AddonResultsInner, true, false );
			if ( this._addonResults.Count > 0 )
				XmlToolkit.SetAttribute ( xmlEle, "SARD", 1 );
		}
		#endregion
	}
	#endregion
}
