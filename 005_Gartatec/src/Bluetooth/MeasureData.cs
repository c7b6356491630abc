/*
 * Carries one measurement result: a length from the first constructor or a list of 2D room points
 * from the second, with Type saying which one is set.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Bluetooth
{
    //測量數據
    public class MeasureData : Java.Lang.Object
    {
        public MeasureDataType Type { get; set; }
        public double Length { get; private set; }
        /// <summary>
        /// 房間資料。
        /// </summary>
        public List<Point2d> RoomData { get; private set; }

        public MeasureData(double length)
        {
            Type = MeasureDataType.Length;
            Length = length;
        }

        public MeasureData(List<Point2d> list)
        {
            Type = MeasureDataType.Room;
            this.RoomData = list;
        }
    }

    public enum MeasureDataType
    {
        /// <summary>
        /// Only Length and Room are set by these constructors; other values come only through
        /// Type's public setter.
        /// </summary>
        Length = 0x01,          //距離
        Area = 0x02,            //面積
        Volume = 0x03,          //體積
        Perimeter = 0x04,        //周長
        Room = 0x10             //房間
    }

}
