/*
 * Process-wide clipboard kept in static state: a dictionary keyed by format string, plus a center
 * point. SetData overwrites any value already stored under the same format, and GetData returns
 * null for an absent one. IsEmpty looks only at the dictionary, so CenterPoint is kept across
 * Clear.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 表示剪贴板
	/// </summary>
	public class Clipboard
	{
		private static Point2d centerPoint;
		private static IDictionary<string, object> formateCache = new Dictionary<string, object>();

		/// <summary>
		/// 获取或设置中心点
		/// </summary>
		public static Point2d CenterPoint
		{
			get { return centerPoint; }
			set { centerPoint = value; }
		}

		public static IDictionary<string, object> FormateCache
		{
			get { return formateCache; }
		}

		public static bool IsEmpty
		{
			get { return FormateCache.Count == 0; }
		}

		/// <summary>
		/// 清除剪切板
		/// </summary>
		public static void Clear()
		{
			FormateCache.Clear();
		}

		/// <summary>
		/// 设置数据
		/// </summary>
		public static void SetData(string formate, object data)
		{
			FormateCache[formate] = data;
		}

		/// <summary>
		/// 获取数据
		/// </summary>
		public static object GetData(string formate)
		{
			if (FormateCache.ContainsKey(formate))
			{
				return FormateCache[formate];
			}
			return null;
		}
	}
}
