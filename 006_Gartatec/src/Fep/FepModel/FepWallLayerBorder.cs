/*
 * Extends a wall layer border with a count assignment and a linear product assignment, both owned
 * by the border and always assignable. Moving an end point, or a transform that changes the
 * length, marks the linear usage dirty. When the linear assignment changes, the border width
 * follows the widest linear product. That change then goes to the parent wall, whose base layer
 * height is recomputed, or else to the parent wall layer. Each assignment is stored as its own XML
 * child only when it is not empty.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepWallLayerBorder", IsUnique = true)]
	class FepWallLayerBorder : WallLayerBorder, IFepWallLayerBorder
	{
		protected IAssignment _countAssignment;
		protected IAssignment _linearAssignment;

		public FepWallLayerBorder()
		{
			Init();
		}

		public FepWallLayerBorder(Point2d from, Point2d to)
			: base(from, to)
		{
			Init();
		}

		public FepWallLayerBorder(Point2d from, Vector2d vt)
			: base(from, vt)
		{
			Init();
		}

		public FepWallLayerBorder(Line2dAbs rhs)
			: base(rhs)
		{
			Init();
		}

		private void Init()
		{
			_countAssignment = new Assignment(AssignType.Count, this);
			_linearAssignment = new Assignment(AssignType.Linear, this);
		}

		public override Point2d From
		{
			set
			{
				// The old point is read before the base setter runs, so the dirty notice is sent
				// only on a real change.
				Point2d oldFrom = From;
				base.From = value;
				if (oldFrom != value)
					_linearAssignment.NotifyUsageDirty(false);
			}
		}

		public override Point2d To
		{
			set
			{
				Point2d oldTo = To;
				base.To = value;
				if (oldTo != value)
					_linearAssignment.NotifyUsageDirty(false);
			}
		}

		public override void Transform(Matrix2d matrix)
		{
			// Length is captured before the base transform; only a length change, compared with
			// Shape.AreEqual, marks usage dirty, so a pure move or rotation does not.
			double len = this.Length;
			base.Transform(matrix);
			if(!Shape.AreEqual(len, Length))
				_linearAssignment.NotifyUsageDirty(false);
		}

		public int Repetition
		{
			get { return 1; }
			set { }
		}

		public IEnumerable<IAssignment> Assignments
		{
			get
			{
				if (IsAssignable)
				{
					// Count is yielded before Linear.
					yield return _countAssignment;
					yield return _linearAssignment;
				}
			}
		}

		public IAssignment GetAssignment(AssignType at)
		{
			if (!IsAssignable)
				return null;

			switch (at)
			{
				case AssignType.Linear:
					return _linearAssignment;
				case AssignType.Count:
					return _countAssignment;
				default:
					return null;
			}
		}

		public Point2d? CountAssignmentPos
		{
			get
			{
				// The count position is the start point of the geometric line.
				if (!IsAssignable)
					return null;
				else
					return GeoLine.From;
			}
		}

		public bool HasProduct
		{
			get
			{
				return !_countAssignment.IsEmpty || !_linearAssignment.IsEmpty;
			}
		}

		public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
		{
			if (ag != _countAssignment && ag != _linearAssignment)
				LogFepModel.LogWarn("FepWallLayerBorder.OnAssignmentChanged abnormal.");

			IWallLayer wallLayer = Parent as IWallLayer;
			// Width follows the products only for linear changes, only under a wall layer, and
			// only for a base layer border or a border whose width is not fixed.
			if (ag == _linearAssignment && wallLayer != null && (IsWallbaseLayerBorder || !WidthFixed))
			{
				// Starts at zero, so with no linear products the width becomes 0; products of
				// width 20 and 35 give 35, and items that are not ILinearProduct are skipped.
				double maxWidth = 0;
				for (int j = 0; j < _linearAssignment.Products.Count; j++)
				{
					ILinearProduct ap = _linearAssignment.Products[j] as ILinearProduct;
					if (ap != null)
						maxWidth = Math.Max(maxWidth, ap.Width);
				}
				// Nothing is updated unless the width actually changes, which avoids a redundant
				// wall or layer update.
				if (!Shape.AreEqual(BorderWidth, maxWidth))
				{
					BorderWidth = maxWidth;

					// because wallbaselayer height can not be set, it has to be adjusted according to material
					if (IsWallbaseLayerBorder)
					{
						// update base layer height
						IWall wall = Shape.GetParentShape<IWall>(wallLayer);
						if (wall != null)
						{
							// The wall is refreshed, with holes flagged for update, only when
							// UpdateWallBaseLayerHeight reports true.
							if (wall.UpdateWallBaseLayerHeight())
							{
								// update other wall layers
								wall.NeedUpdateHole = true;
								wall.Update(true);
							}
						}
					}
					else
					{
						wallLayer.Update(true);
					}
				}
			}


		}


		public IAssignment CountAssignment
		{
			get { return _countAssignment; }
		}

		public bool CountAssignmentOnFrom
		{
			get { return true; }
		}

		public void ReverseAssignmentOnFrom()
		{
		}

		public IAssignment LinearAssignment
		{
			get { return _linearAssignment; }
		}

		public bool IsAssignable
		{
			get { return true; }
			set { }
		}

		public IFrameLine SourceLine
		{
			get { return null; }
			set { }
		}

		/// <see cref="Shape.FromXml"/>
		public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			// A missing child element yields null and is replaced by a new empty assignment of the
			// matching type, so both fields stay non-null for HasProduct and ToXml.
			this._countAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "countAssign") as IAssignment;
			if (this._countAssignment == null)
				this._countAssignment = new Assignment(AssignType.Count, this);
			this._linearAssignment = XmlToolkit.FromChildElement(xmlEle, cnt, "linearAssign") as IAssignment;
			if (this._linearAssignment == null)
				this._linearAssignment = new Assignment(AssignType.Linear, this);
		}

		/// <see cref="Shape.ToXml"/>
		public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			if (!_countAssignment.IsEmpty)
				XmlToolkit.ToChildElement(xmlEle, cnt, "countAssign", _countAssignment);
			if (!_linearAssignment.IsEmpty)
				XmlToolkit.ToChildElement(xmlEle, cnt, "linearAssign", _linearAssignment);
		}
	}

}
