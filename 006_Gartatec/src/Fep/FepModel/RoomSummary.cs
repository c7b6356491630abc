/*
 * Builds display totals for rooms, stairways, single layers and whole models. RoomSummary sums the
 * floor deck areas, the wall areas less the elevation floors attached to each wall, the plan-line
 * lengths that carry a wall, and door widths and window areas. StairSummary sums steps and
 * stringer lengths. LayerSummary reuses the inherited room fields as running totals over its rooms
 * and adds room and stair counters. The multi-layer constructor builds one LayerSummary per layer
 * and merges them with AddUp. A duplication factor above 1 multiplies the totals and prefixes the
 * name with "(xN)", and every *Info property formats its raw number through Measure.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
	public class RoomSummary
	{
		/// <summary>
		/// Lets LayerSummary start with all totals at zero, without needing a room to read from.
		/// </summary>
		protected RoomSummary() {}
		public RoomSummary(IRoom rm)
		{
			// The floor has to be an IFepFloor, because both the deck areas and the plan regions
			// below are read from it.
			IFepFloor floor = rm.Floor as IFepFloor;
			foreach (var it in floor.GetPlanDecks())
				FloorArea += it.SignedArea;

			foreach (var it in rm.Walls)
			{
				WallArea += it.GeoRegion.SignedArea;

				// for calc wall area
				foreach (var wele in rm.WallElevations)
				{
					if (wele.Deck == it)
						WallArea -= wele.Floor.GeoRegion.SignedArea;
				}
			}

			foreach (var prg in floor.PlanRegions)
			{
				foreach (var pl in prg.PlanLines)
				{
					var fl = pl.SourceLine as IFloorLine;
					// Only plan lines that come from a floor line that is not marked MissingWall
					// count toward the perimeter, so open edges add no length.
					if (null == fl || fl.MissingWall)
						continue;

					BasePerimeter += pl.GeoLine.Length;
				}
			}

			foreach (var wu in rm.OwnWallUnits)
			{
				// The door test runs first, so a unit that is both a door and a window counts only
				// as a door, and a unit that is neither is ignored.
				if (wu is IDoor)
				{
					DoorCount++;
					DoorLen += wu.Width;
				}
				else if (wu is IWindow)
				{
					WindowCount++;
					WindowArea += (wu.Width * wu.Height);
				}
			}

			// A factor of 1 or less leaves the totals unscaled. With Duplication 3 and label
			// "Bath", a floor area of 5 becomes 15 and the name becomes "(x3)Bath".
			if (rm.Duplication > 1)
			{
				Duplicate(rm.Duplication);
				Name = string.Format("(x{0}){1}", rm.Duplication, rm.Label);
			}
			else
			{
				Name = rm.Label;
			}
		}

		public string Name { get; set; }

		public double FloorArea { get; set; }
		public string FloorInfo { get { return Measure.AreaToString(FloorArea); } }

		public double WallArea { get; set; }
		public string WallInfo { get { return Measure.AreaToString(WallArea); } }

		public double BasePerimeter { get; set; }
		public string BaseInfo { get { return Measure.LengthToString(BasePerimeter); } }

		public int DoorCount { get; set; }
		public double DoorLen { get; set; }
		/// <summary>
		/// With no doors the text is just "0"; otherwise it is the count followed by the summed
		/// door width in parentheses.
		/// </summary>
		public string DoorInfo { get { return (DoorCount == 0 ? DoorCount.ToString() : string.Format("{0}({1})", DoorCount, Measure.LengthToString(DoorLen))); } }

		public int WindowCount { get; set; }
		public double WindowArea { get; set; }
		public string WindowInfo { get { return (WindowCount == 0 ? WindowCount.ToString() : string.Format("{0}({1})", WindowCount, Measure.AreaToString(WindowArea))); } }

		/// <summary>
		/// Runs once all sums are in. It is virtual so LayerSummary can scale its own counters as
		/// well.
		/// </summary>
		protected virtual void Duplicate(int times)
		{
			FloorArea *= times;
			WallArea *= times;
			BasePerimeter *= times;
			DoorCount *= times;
			DoorLen *= times;
			WindowCount *= times;
			WindowArea *= times;
		}
	}

    /// <summary>
    /// Steps are summed over all units, but width, tread and rise come from the first unit only, so
    /// with no units they stay 0.
    /// </summary>
    public class StairSummary
    {
        public StairSummary(IStairway st)
        {
            for (int ind = 0; ind < st.Units.Count; ind++)
            {
                var u = st.Units[ind];
                Steps += u.StepCount;

                if (ind == 0)
                {
                    Width = u.StairWidth;
                    TreadWidth = u.TreadWidth;
                    RiseHeight = u.RiseHeight;
                }
            }

            var l = st.LeftStringerLength;
            // A stored stringer length wins; when it has no value, the length of the stringer's
            // geometric line is used instead. Left and right are added together.
            StringerLength += (!l.HasValue ? st.LeftStringer.GeoLine.Length : l.Value);

            l = st.RightStringerLength;
            StringerLength += (!l.HasValue ? st.RightStringer.GeoLine.Length : l.Value);

            // Duplication scales the step count and the stringer length but leaves the per-step
            // dimensions unchanged.
            if (st.Duplication > 1)
            {
                Steps *= st.Duplication;
                StringerLength *= st.Duplication;

                Name = string.Format("(x{0}){1}", st.Duplication, st.Label);
            }
            else
            {
                Name = st.Label;
            }
        }

        public string Name { get; set; }

        public int Steps { get; set; }
        public string StepsInfo { get { return Steps.ToString(); } }

        public double Width { get; set; }
        public string WidthInfo { get { return Measure.LengthToString(Width); } }

        public double TreadWidth { get; set; }
        public string TreadInfo { get { return Measure.LengthToString(TreadWidth); } }

        public double RiseHeight { get; set; }
        public string RiseInfo { get { return Measure.LengthToString(RiseHeight); } }

        public double StringerLength { get; set; }
        public string StringerInfo { get { return Measure.LengthToString(StringerLength); } }
    }

    public class LayerSummary : RoomSummary
    {
        private List<RoomSummary> _rooms = new List<RoomSummary>();
        private List<StairSummary> _stairs = new List<StairSummary>();

        public LayerSummary(ILayer layer)
        {
            foreach (var rm in layer.Rooms)
            {
                var s = new RoomSummary(rm);
                _rooms.Add(s);

                // Adds the room's duplication rather than 1, so a room marked x3 counts as three
                // rooms; its summed values were already multiplied in its own constructor.
                RoomCount += rm.Duplication;
                FloorArea += s.FloorArea;
                WallArea += s.WallArea;
                BasePerimeter += s.BasePerimeter;
                DoorCount += s.DoorCount;
                DoorLen += s.DoorLen;
                WindowCount += s.WindowCount;
                WindowArea += s.WindowArea;
            }

            foreach (var st in layer.Stairs)
            {
                var s = new StairSummary(st);
                _stairs.Add(s);

                // Steps are already scaled by the stair's own duplication, while StairCount adds
                // that factor.
                StairSteps += s.Steps;

                StairCount += st.Duplication;
            }

            // Layer duplication stacks on top of room duplication: a room x2 in a layer x3
            // contributes six times its area.
            if (layer.Duplication > 1)
            {
                Duplicate(layer.Duplication);
                Name = string.Format("(x{0}){1}", layer.Duplication, layer.Name);
            }
            else
            {
                Name = layer.Name;
            }
        }

        /// <summary>
        /// This summary keeps only totals, so its Rooms and Stairs lists stay empty. Name becomes
        /// the layer count weighted by duplication; for example, layers x1 and x2 give "3".
        /// </summary>
        public LayerSummary(IEnumerable<ILayer> layers)
        {
            int count = 0;
            foreach (var l in layers)
            {
                var ls = new LayerSummary(l);
                AddUp(ls);
                count += l.Duplication;
            }

            Name = count.ToString();
        }

        public LayerSummary(IModel model) : this(model.Layers) {}

        public List<RoomSummary> Rooms { get { return _rooms; } }
        public List<StairSummary> Stairs { get { return _stairs; } }

        public int RoomCount { get; set; }
        public string RoomInfo { get { return RoomCount.ToString(); } }

        public int StairCount { get; set; }
        public int StairSteps { get; set; }
        public string StairInfo { get { return (StairCount == 0 ? StairCount.ToString() : string.Format("{0}({1} st)", StairCount, StairSteps)); } }

        /// <summary>
        /// Adds only the numeric totals, leaving the room and stair lists and the name of this
        /// summary unchanged.
        /// </summary>
        public void AddUp(LayerSummary rhs)
        {
            this.RoomCount += rhs.RoomCount;
            this.FloorArea += rhs.FloorArea;
            this.WallArea += rhs.WallArea;
            this.BasePerimeter += rhs.BasePerimeter;
            this.DoorCount += rhs.DoorCount;
            this.DoorLen += rhs.DoorLen;
            this.WindowCount += rhs.WindowCount;
            this.WindowArea += rhs.WindowArea;

            this.StairCount += rhs.StairCount;
            this.StairSteps += rhs.StairSteps;
        }

		/// <summary>
		/// Scales the inherited room totals and then the layer's room and stair counters.
		/// </summary>
		protected override void Duplicate(int times)
		{
			base.Duplicate(times);

			RoomCount *= times;
			StairCount *= times;
			StairSteps *= times;
		}
    }
}
