/*
 * Detects floors that have an edge of zero length and repairs them in place. DetectFault walks the
 * model and gathers each such floor into the enumerator's list. FixImpl and Shapes reuse that
 * list, so detection must come first.
 */
using System;
using System.Collections.Generic;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	public sealed class FloorLineZeroFixer : ModelFixer
	{
		private FloorLineZeroEnumObj _obj = new FloorLineZeroEnumObj();

		public FloorLineZeroFixer(IModel model)
			: base(model)
		{ }

		protected override bool DetectFault(ref string title, ref string desc)
		{
			title = ModelLocalization.GetLocalization("MF_FloorLineLength", "Floor Edge Zero.");
			desc = ModelLocalization.GetLocalization("MF_FloorLineLength_Desc", "Some floor edges are zero length.");

			IModel model = Model;
			if (model == null)
				return false;

			model.Traverse(_obj);
			return _obj.Floors.Count > 0;
		}

		protected override bool FixImpl()
		{
			if (_obj.Floors.Count == 0)
				return false;
			// The fix reports success only if no collected floor still has a zero-length edge
			// after Remove0LengthLines; an empty list means nothing to fix and yields false.
			bool ret = true;

			foreach (IFloor floor in _obj.Floors)
			{
				floor.Remove0LengthLines();
				if (FloorLineZeroEnumObj.DetectFloorLineZero(floor))
					ret = false;
			}
			return ret;
		}

		public override IEnumerable<IShape> Shapes
		{
			get { return _obj.Floors; }
		}

		private class FloorLineZeroEnumObj : IShapeEnumerator
		{
			public List<IFloor> Floors
			{
				get { return this._floors; }
			}
			public bool EnumrateShape(IShape shape)
			{
				IFloor floor = shape as IFloor;
				if (floor == null)
					return false;
				if (DetectFloorLineZero(floor))
				{
					_floors.Add(floor);
					return false;
				}
				return false;
			}

			/// <summary>
			/// Returns true at the first floor line whose length GeoMath.AreGeoEqual, called
			/// without a tolerance argument, treats as equal to 0; a floor with no lines yields
			/// false.
			/// </summary>
			public static bool DetectFloorLineZero(IFloor fl)
			{
				foreach (IFloorLine floorline in fl.FloorLines)
				{
					if (GeoMath.AreGeoEqual(floorline.GeoLine.Length, 0))
						return true;
				}

				return false;
			}	

			#region IShapeEnumerator Members
			public void OnEnter(IShape shape, Type type) { }
			public void OnLeave(IShape Shape, Type type) { }
			public bool Skip(IShape shape)
			{
				return false;
			}
			public bool SkipLines
			{
				get { return false; }
			}
			#endregion

			private List<IFloor> _floors = new List<IFloor>();
		}
	}
}
