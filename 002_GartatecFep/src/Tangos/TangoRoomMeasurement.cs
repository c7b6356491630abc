using System.Collections.Generic;
using Gartatec.Fep.Tangos.utils;

namespace Gartatec.Fep.Tangos
{
    /// <summary>
    /// The walls of one room, measured in turn round it; each corner is where a wall meets the
    /// next.
    /// </summary>
    public class TangoRoomMeasurement
    {
        private readonly List<WallMeasurement> _measurements = new List<WallMeasurement>();

        public IList<WallMeasurement> MeasurementList => _measurements;

        public int WallCount => _measurements.Count;

        public bool HasWallMeasurement => _measurements.Count > 0;

        /// <summary>
        /// Three walls are the fewest that close a room.
        /// </summary>
        public bool CanBuildRoom => _measurements.Count >= 3;

        public void AddWallMeasurement(WallMeasurement measurement)
        {
            _measurements.Add(measurement);
        }

        public void RemoveLastWallMeasurement()
        {
            if (_measurements.Count > 0)
            {
                _measurements.RemoveAt(_measurements.Count - 1);
            }
        }

        public void ResetWallMeasurement()
        {
            _measurements.Clear();
        }

        public void UpdateMeasurements()
        {
            foreach (var measurement in _measurements)
            {
                measurement.Update();
            }
        }

        /// <summary>
        /// The room's corners in metres on the floor plan, one for each wall and the next; closed,
        /// the last wall meets the first too. Walls parallel to the next give no corner.
        /// </summary>
        public TangoRoom BuildRoom(bool closed)
        {
            var vertices = new List<float>();
            int count = closed ? _measurements.Count : _measurements.Count - 1;
            for (int i = 0; i < count; i++)
            {
                _measurements[i].GetFloorLine(out double px, out double py, out double dx, out double dy);
                _measurements[(i + 1) % _measurements.Count].GetFloorLine(out double qx, out double qy, out double ex, out double ey);
                var corner = PolygonUtils.IntersectLines(px, py, dx, dy, qx, qy, ex, ey);
                if (corner != null)
                {
                    vertices.Add(corner.X);
                    vertices.Add(corner.Y);
                }
            }
            return new TangoRoom(vertices.ToArray());
        }
    }
}
