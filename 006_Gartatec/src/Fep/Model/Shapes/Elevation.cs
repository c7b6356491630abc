/*
 * Abstract prism that is tied to a parent through its deck (an area shape) and keeps a sunken flag
 * and a list of child elevations standing on its floors. Deck and sunken changes go through value
 * holders, which receive this object and a private inner setter as a callback. Traversal visits
 * the elevation, then its floor, then the child elevations, then the walls. XML loading and saving
 * cover deck, flag and children. CloneWithoutDeck sets a flag that ToXml reads, so the deck is
 * left out while the formatter clones.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
    public abstract class Elevation : Prism, IElevation
    {
        /// <summary>
        /// Holds only child elevations whose deck is a Floor, because AddElevation rejects every
        /// other deck type; the list is created with this elevation as its owner.
        /// </summary>
        private readonly ShapeChildrenList<IElevation> _floorElevations;

        /// <summary>
        /// Shorthand that always asks the holder to log owner warnings.
        /// </summary>
        protected void SetDeck(IAreaShape value)
        {
            SetDeck(value, true);
        }

        /// <summary>
        /// Hands the holder this shape, the inner writer and the warning flag; the actual write
        /// happens when the holder calls SetDeck_ValueInner.
        /// </summary>
        protected void SetDeck(IAreaShape value, bool logOwnerWarning)
        {
            _deck.SetValue(
                    this,
                    SetDeck_ValueInner,
                    value,
                    logOwnerWarning
                );
        }

        /// <summary>
        /// Same routing as SetDeck, but through the holder's lazy path.
        /// </summary>
        protected void SetDeckLazy(IAreaShape value, bool logOwnerWarning)
        {
            _deck.SetLazyValue(
                    this,
                    SetDeck_ValueInner,
                    value,
                    logOwnerWarning
                );
        }

        /// <summary>
        /// Callback target that lets the holder write the value into itself.
        /// </summary>
        private void SetDeck_ValueInner(IAreaShape value)
        {
            _deck.SetValueInner(value);
        }

        protected void SetIsSunken(bool value)
        {
            SetIsSunken(value, true);
        }

        protected void SetIsSunken(bool value, bool logOwnerWarning)
        {
            _isSunken.SetValue(
                    this,
                    SetIsSunken_ValueInner,
                    value,
                    logOwnerWarning
                );
        }

        protected void SetIsSunkenLazy(bool value, bool logOwnerWarning)
        {
            _isSunken.SetLazyValue(
                    this,
                    SetIsSunken_ValueInner,
                    value,
                    logOwnerWarning
                );
        }

        private void SetIsSunken_ValueInner(bool value)
        {
            _isSunken.SetValueInner(value);
        }

        private ShapeValueSt<IAreaShape> _deck = default(ShapeValueSt<IAreaShape>);
        private ShapeValueSt<bool> _isSunken = new ShapeValueSt<bool>(false);
        /// <summary>
        /// True only inside CloneWithoutDeck; the finally block there resets it.
        /// </summary>
        private bool _toXmlIgnoreDeck = false;

        protected Elevation()
        {
            _floorElevations = new ShapeChildrenList<IElevation>(this);
        }

        /// <summary>
        /// Floor.Update(false) runs after WallHeight is assigned, so the floor update sees the new
        /// height.
        /// </summary>
        public Elevation(Polygon2dObj rhs, double height, bool copyLineData)
                : base(rhs, copyLineData)
        {
            _floorElevations = new ShapeChildrenList<IElevation>(this);
            WallHeight = height;
            ((IDelayUpdate)Floor).Update(false);
        }

        #region IFoldable
        public override UnfoldType UnflodType
        {
            get { return UnfoldType.Both; }
        }

        /// <summary>
        /// Walks up the deck chain. If the current shape is IFoldable it is returned; otherwise the
        /// walk moves to the deck of the elevation that encloses that shape. It returns null when
        /// no enclosing elevation exists or a deck is null.
        /// </summary>
        public override IFoldable UpLevelFoldable
        {
            get
            {
                IShape theShape = _deck.Value;
                while (theShape != null)
                {
                    if (theShape is IFoldable)
                        return theShape as IFoldable;

                    IElevation levelEle = Shape.GetParentShape<IElevation>(theShape);
                    if (levelEle != null)
                        theShape = levelEle.Deck;
                    else
                        return null;
                }
                return null;
            }
        }
        #endregion

        #region IShape
        public override GeoType GeoType
        {
            get { return GeoType.PointAndText; }
        }

        public override ShapeType ShapeType
        {
            get { return ShapeType.Elevation; }
        }

        /// <summary>
        /// Skip returns false before OnEnter, so OnEnter/OnLeave stay paired. Any stage that
        /// returns true stops the walk and passes true up; finally runs OnLeave even on early
        /// return or exception.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IElevation));
            try
            {
                if (se.EnumrateShape(this))
                    return true;

                if (((IShape)_floor).Traverse(se))
                    return true;

                if (Shape.TraverseShapes(_floorElevations, se))
                    return true;

                if (Shape.TraverseShapes(_walls, se))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IElevation));
            }
            return false;
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            SetDeck(XmlToolkit.FromChildElement(xmlEle, cnt, "deck") as IAreaShape);
            // When the attribute is missing, the current flag is kept (false after construction).
            bool? isSunken = XmlToolkit.GetAttributeAsBool(xmlEle, "isSunken");
            if (isSunken != null)
                SetIsSunken((bool)isSunken);

            // Children are loaded into the existing owned list rather than a new one.
            XmlToolkit.FromChildElement(xmlEle, cnt, "floorElevations", _floorElevations);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            // The deck is omitted only during CloneWithoutDeck.
            if (!_toXmlIgnoreDeck)
                XmlToolkit.ToChildElementLazy(xmlEle, cnt, "deck", _deck.Value);
            XmlToolkit.SetAttribute(xmlEle, "isSunken", _isSunken.Value);
            XmlToolkit.ToChildElement(xmlEle, cnt, "floorElevations", _floorElevations);
        }
        #endregion

        #region IElevation
        public IAreaShape Deck
        {
            get { return _deck.Value; }

            set { SetDeck(value); }
        }

        /// <summary>
        /// Climbs while the deck's parent is an elevation, replacing the deck with that elevation's
        /// deck. Example: A stands on a floor of elevation B, and B stands on a floor of room R;
        /// the result is R's floor. If the final parent is not a Room, the result is null.
        /// </summary>
        private IAreaShape OnRoomDeck
        {
            get
            {
                IAreaShape deck = Deck;
                while (deck != null &&
                        deck.Parent != null &&
                        deck.Parent.ShapeType == ShapeType.Elevation)
                {
                    IElevation theEle = deck.Parent as IElevation;
                    deck = theEle.Deck;
                }

                if (!(deck != null && deck.Parent != null &&
                    deck.Parent.ShapeType == ShapeType.Room))
                {
                    deck = null;
                }

                return deck;
            }
        }

        public bool IsSunken
        {
            get { return _isSunken.Value; }

            set { SetIsSunken(value); }
        }

        /// <summary>
        /// Sets the flag read by ToXml while the formatter clones this object; finally clears it
        /// even if cloning throws.
        /// </summary>
        public IElevation CloneWithoutDeck()
        {
            try
            {
                _toXmlIgnoreDeck = true;
                IXmlFormatter formatter = XmlableFactory.CreateXmlFormatter();
                return formatter.Clone(this) as IElevation;
            }
            finally
            {
                _toXmlIgnoreDeck = false;
            }
        }
        #endregion

        #region IPrism
        public override void AddElevation(IElevation elevation, bool checkDeck = true)
        {
            // With checkDeck, the elevation's deck must lie inside this elevation, otherwise it
            // throws.
            if (checkDeck && Shape.GetParentShape(elevation.Deck, ShapeType.Elevation) != this)
                throw new ShapeException("elevation's deck do not belong to this elevation.");

            switch (elevation.Deck.ShapeType)
            {
                case ShapeType.Floor:
                    // Adding an elevation that is already in the list does nothing, but the
                    // updater below still runs.
                    if (!_floorElevations.Contains(elevation))
                        _floorElevations.Add(elevation);
                    break;

                default:
                    throw new ShapeException("Invalid elevation deck.");
            }
            ElevationUpdater.UpdateElevationLinesActived(elevation);
        }

        /// <summary>
        /// There is no ownership check here; a deck that is not a Floor throws, just as in
        /// AddElevation.
        /// </summary>
        public override void RemoveElevation(IElevation elevation)
        {
            switch (elevation.Deck.ShapeType)
            {
                case ShapeType.Floor:
                    _floorElevations.Remove(elevation);
                    break;

                default:
                    throw new ShapeException("Invalid elevation deck.");
            }
        }

        public override IList<IElevation> FloorElevations
        {
            get { return _floorElevations; }
        }

        public override void OnFloorUpdated(bool delayedUpdate)
        {
            base.OnFloorUpdated(delayedUpdate);

            IAreaShape roomDeck = OnRoomDeck;

            // ShapeType.None stands in when no room deck exists, so the switch does nothing.
            switch (roomDeck != null ? roomDeck.ShapeType : ShapeType.None)
            {
                case ShapeType.Floor:
                    IRoom room = roomDeck.Parent as IRoom;
                    // The room's walls are refreshed with the same delayedUpdate flag, after the
                    // base floor handling.
                    room.UpdateWall(delayedUpdate, false);
                    break;
            }
        }
        #endregion
    }
}
