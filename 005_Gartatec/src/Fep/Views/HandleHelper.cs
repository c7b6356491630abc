/*
 * Extension methods that build the handle lists for a room floor's line markers and for a note's
 * arrow, and hit test a device point against them. Handles are rebuilt on every call. Each Hit
 * method returns the first handle whose Hittest accepts the point, or null if none does.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 表示操作柄的帮助类
	/// </summary>
	public static class HandleHelper
	{
		#region Room Floor Line Delete

		/// <summary>
		/// 获取对象的删除墙线控制点
		/// </summary>
		public static IList<Handle> GetRoomFloorLineDeleteHandle(this IRoom room)
		{
			IList<Handle> handles = new List<Handle>();
			Poly2dInfo poly2DInfo = room.Floor.GeoRegion.PolyInfo;
			var lines = poly2DInfo.PolyLines;
			for (int i = 0; i < lines.Count; i++)
			{
				Polygon2dObj polygon2DObj = null;
				int polylineIndex = 0;
				//找到地板的所有的顶点
				poly2DInfo.MapLineIndex(i, ref polygon2DObj, ref polylineIndex);

				// MapLineIndex yields the polygon that owns line i and the line's index within
				// that polygon; only lines of the floor polygon itself get a handle.
				if (polygon2DObj == room.Floor)
				{
					// Stores the polygon-local index, which RoomFloorLineDeleteHandle uses to read
					// FramePolygon.Lines.
					handles.Add(new RoomFloorLineDeleteHandle(room.Floor, polylineIndex, polygon2DObj));
				}
			}
			return handles;
		}

		/// <summary>
		/// 命中测试删除墙线控制手柄
		/// </summary>
		public static Handle HitRoomFloorLineDeleteHandle(this IRoom room, PointF point, Coordinate coordinate)
		{
			var handles = GetRoomFloorLineDeleteHandle(room);
			foreach (var handle in handles)
			{
				if (handle.Hittest(point, coordinate))
				{
					return handle;
				}
			}
			return null;
		}

		#endregion

        #region Note Handle

        /// <summary>
        /// 获取注释控制点
        /// </summary>
        public static IList<Handle> GetNoteHandle(this INote note)
        {
            return new List<Handle> { new NoteHandle(note, note.ArrowPosition, 0) };
        }

        /// <summary>
        /// 命中注释控制点
        /// </summary>
        public static Handle HitNoteHandle(this INote note, PointF point, Coordinate coordinate)
        {
            // While the arrow is hidden the note has no hittable handle, even though GetNoteHandle
            // still builds one.
            if (note.IsArrowVisible)
            {
                foreach (var handle in GetNoteHandle(note))
                {
                    if (handle.Hittest(point, coordinate))
                    {
                        return handle;
                    }
                }
            }
            return null;
        }

        #endregion

    }
}
