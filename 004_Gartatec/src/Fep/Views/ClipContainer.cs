/*
 * Keeps a process-wide paste buffer: a string-keyed dictionary of data plus a separate centre
 * point, all in static fields. Every ClipContainer instance and caller therefore shares one state,
 * and the empty constructor sets nothing.
 */
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Views
{
    public class ClipContainer
    {
        public ClipContainer()
        {

        }

        /// <summary>
        /// Clear does not reset this point; it keeps its value until assigned again.
        /// </summary>
        static Point2d centerPoint;
        /// <summary>
        /// 构件个体裁剪的中心点
        /// </summary>
        public static Point2d CenterPoint 
        {
            get 
            {
                return ClipContainer.centerPoint;
            }
            set
            {
                ClipContainer.centerPoint = value;
            }
        }

        /// <summary>
        /// No locking is used, so calls from several threads at once need outside synchronisation.
        /// </summary>
        static IDictionary<string, object> formateCache = new Dictionary<string, object>();

        /// <summary>
        /// 描图粘贴缓冲图层
        /// </summary>
        public static IDictionary<string, object> FormateCache
        {
            get
            {
                return ClipContainer.formateCache;
            }
        }

        /// <summary>
        /// 获取描图图层是否为空
        /// </summary>
        public static bool IsEmpty
        {
            get
            {
                if (ClipContainer.FormateCache.Count != 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 清空描点缓冲图层
        /// </summary>
        public static void Clear()
        {
            ClipContainer.FormateCache.Clear();
        }

        /// <summary>
        /// 设置描图图层 数据
        /// 格式+图元数据
        /// </summary>
        /// <param name="formate"></param>
        /// <param name="data"></param>
        public static void SetData(string formate, object data)
        {
            // An existing entry under the same key is replaced.
            ClipContainer.FormateCache[formate] = data;
        }

        /// <summary>
        /// 取出指定格式数据
        /// </summary>
        /// <param name="formate"></param>
        /// <returns></returns>
        public static object GetData(string formate)
        {
            // Returns null both for a missing key and for a stored null, so the two cannot be told
            // apart here; ContainsKey on FormateCache can.
            if (ClipContainer.FormateCache.ContainsKey(formate))
            {
                return ClipContainer.FormateCache[formate];
            }
            return null;
        }
    }
}
