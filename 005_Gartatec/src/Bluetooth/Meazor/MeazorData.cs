/*
 * Parses one upper-cased UTF-8 text frame made of a two-character head "AB", a two-character type,
 * hex content and a two-character check code. Types 01 and 02 carry one distance. Type 03 carries
 * a list of angle and distance pairs, which GetRoomPoints turns into 2D points and closes into an
 * outline. The check code is kept as text only.
 */
using Gartatec.GeometryLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Gartatec.Bluetooth.Meazor
{
    internal class MeazorData
    {
        private const string HEAD = "AB";
        public const string NO_ROLLER = "01";
        public const string NO_LASER = "02";
        public const string NO_ROOM = "03";

        public string No { get; private set; }

        //数据内容
        public string Content { get; private set; }

        public string CheckCode { get; private set; }

        private readonly string _data;

        public static MeazorData Create(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;

            // Upper-casing first means a lower-case head or hex digits are accepted.
            string data = Encoding.UTF8.GetString(bytes).ToUpper();

            if (!data.StartsWith(HEAD)) return null;

            string no = data.Substring(2, 2);

            return no switch
            {
                NO_ROLLER or NO_LASER => (18 == bytes.Length) ? new MeazorData(data) : null,
                NO_ROOM => ((bytes.Length - 12) % 14 == 0) ? new MeazorData(data) : null,
                _ => null
            };
        }

        private MeazorData(string data)
        {
            _data = data;
            No = data.Substring(2, 2);
            // Content runs from index 4 up to the check code; an 18-character frame gives 12
            // content characters.
            Content = data.Substring(4, data.Length - 2 - 4);
            CheckCode = data.Substring(data.Length - 2, data.Length - (data.Length - 2));
        }

        /// <summary>
        /// Skips the first four content characters and parses the rest as hex. For type 01 the
        /// result is integer-divided by 10 before becoming a float, so 0x4D2 = 1234 gives 123. Type
        /// 02 returns 1234 unchanged. Any other type gives 0.
        /// </summary>
        public float GetDistance() => No switch
        {
            NO_ROLLER => (int.Parse(Content.Substring(4, Content.Length - 4), System.Globalization.NumberStyles.HexNumber) / 10),
            NO_LASER => int.Parse(Content.Substring(4, Content.Length - 4), System.Globalization.NumberStyles.HexNumber),
            _ => 0
        };

        public List<Point2d> GetRoomPoints()
        {
            var roomDatas = GetRoomData();
            // Returns null when the counts disagree or there are no points, so the first and last
            // calls below always have data.
            if (roomDatas == null || roomDatas.Count == 0) return null;

            List<Point2d> results = new List<Point2d>();
            foreach (var data in roomDatas)
            {
                double r = data.Distance;
                //向右为X轴，向上为Y轴
                double x = r * Math.Cos(data.Angle / 180 * Math.PI);
                // Y is negated, so angles run clockwise from the +X axis. For example, angle 90
                // with r 100 gives about (0, -100).
                double y = -r * Math.Sin(data.Angle / 180 * Math.PI);
                results.Add(new Point2d(x, y));
            }

            //如果首尾相隔大于2m，那么闭合，否则的话为第一个点
            var first = results.First();
            var last = results.Last();
            var p = new Point2d(first.X, first.Y);
            // If the last point is within 200 of the first, it is replaced by a copy of the first.
            // Otherwise a copy of the first is appended. For example, with first (0,0) and last
            // (150,0), the last point becomes (0,0).
            if (first.Distance(last) > 200)
            {
                results.Add(p);
            }
            else
            {
                results[results.Count - 1] = p;
            }

            return results;
        }
 
        private List<RoomUnitData> GetRoomData()
        {
            string data = Content;
            if (string.IsNullOrEmpty(data)) return null;

            int index = 0;
            int pointCount = int.Parse(data.Substring(index, 2), System.Globalization.NumberStyles.HexNumber);

            index = 2;
            int repeatedPointCount = int.Parse(data.Substring(index, 2), System.Globalization.NumberStyles.HexNumber);

            // The first two hex bytes must hold the same count, or the room data is rejected.
            if (pointCount != repeatedPointCount) return null;

            index = 4;
            int realCount = int.Parse(data.Substring(index, 2), System.Globalization.NumberStyles.HexNumber);

            index = 6;
            List<RoomUnitData> results = new List<RoomUnitData>();
            // The loop uses the third count. Each point takes 14 characters: two that are skipped,
            // four hex digits of angle in tenths of a degree, and eight hex digits of distance.
            for (int i = 0; i < realCount; i++)
            {
                RoomUnitData unitData = new RoomUnitData();

                index += 2;
                int angleTenths = int.Parse(data.Substring(index, 4), System.Globalization.NumberStyles.HexNumber);
                // For example, "0384" = 900 tenths gives an angle of 90.0.
                unitData.Angle = (float)angleTenths / 10;

                index += 4;
                int distance = int.Parse(data.Substring(index, 8), System.Globalization.NumberStyles.HexNumber);
                unitData.Distance = distance;

                index += 8;

                results.Add(unitData);
            }
            return results;
        }

        private class RoomUnitData
        {
            public double Angle { get; set; }

            public double Distance { get; set; }
        }
    }
}
