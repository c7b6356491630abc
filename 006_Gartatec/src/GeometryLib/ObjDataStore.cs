using System;
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Note: this class store the data in the geo levels<br/>
	/// Please don't change the data after the store, otherwise the Restore will recover its original value.
	/// </summary>
	public class ObjDataStore : IDisposable
	{
		/// <summary>
		/// Captures an object together with the Data it held at that moment. Restore writes that
		/// value back.
		/// </summary>
		struct ObjDataInfo
		{
			public IObjData _obj;
			public object _data;

			public ObjDataInfo(IObjData obj)
			{
				_obj = obj;
				_data = obj.Data;
			}
		}//non ObjDataInfo

		/// <summary>
		/// Created on the first Save; null means nothing was saved.
		/// </summary>
		Queue<ObjDataInfo> _queue;
		
		/// <summary>
		/// The finalizer calls Dispose(false), which never restores. Only an explicit Dispose or
		/// Restore writes the values back.
		/// </summary>
		~ObjDataStore()
		{
			Dispose(false);
		}

		#region FUNCTIONS
		#region Static Function To Store
		/// <summary>
		/// copy the data
		/// </summary>
		public static ObjDataStore StoreListData<T>(IList<T> list) where T : class, IObjData
		{
			ObjDataStore rst = new ObjDataStore();
			for (int i = 0; i < list.Count; ++i)
			{
				T obj = list[i];
				rst.Save(obj);
			}
			return rst;
		}
		public static ObjDataStore StoreLinesData(Polygon2dObj poly)
		{
			return StoreListData<Line2dObj>(poly.PolyInfo.PolyLines);
		}
		/// <summary>
		/// copy the data and set the geo data to null
		/// </summary>
		public static ObjDataStore StoreAndClearListData<T>(IList<T> list, bool setDataItemRef=false) where T : class, IObjData
		{
			ObjDataStore rst = new ObjDataStore();
			for (int i = 0; i < list.Count; ++i)
			{
				T obj = list[i];
				rst.Save(obj);
				// Save runs before the change so the previous value is kept. setDataItemRef points
				// each object's Data at itself; otherwise Data is cleared to null.
				obj.Data = setDataItemRef ? obj : null;
			}
			return rst;
		}
		/// <summary>
		/// copy the data and set the geo data to the given data
		/// </summary>
		public static ObjDataStore StoreAndClearListData<T>(IList<T> list, object data) where T : class, IObjData
		{
			ObjDataStore rst = new ObjDataStore();
			for (int i = 0; i < list.Count; ++i)
			{
				T obj = list[i];
				rst.Save(obj);
				obj.Data = data;
			}
			return rst;
		}
		/// <summary>
		/// copy the data and set the geo data to null
		/// </summary>
		public static ObjDataStore StoreAndClearObjsData<T>(IEnumerable<T> objs, bool setDataItemRef = false) where T : class, IObjData
		{
			ObjDataStore rst = new ObjDataStore();
			foreach(T obj in objs)
			{
				rst.Save(obj);
				obj.Data = setDataItemRef ? obj : null;
			}
			
			return rst;
		}
		/// <summary>
		/// copy the data and set the geo data to the given data
		/// </summary>
		public static ObjDataStore StoreAndClearObjsData<T>(IEnumerable<T> objs, object data) where T : class, IObjData
		{
			ObjDataStore rst = new ObjDataStore();
			foreach(T obj in objs)
			{
				rst.Save(obj);
				obj.Data = data;
			}
					
			return rst;
		}
		/// <summary>
		/// copy the data and set the geo data to null
		/// </summary>
		public static ObjDataStore StoreAndClearLinesData(Polygon2dObj poly, bool setDataLineRef=false)
		{
			return StoreAndClearListData<Line2dObj>(poly.PolyInfo.PolyLines, setDataLineRef);
		}
		/// <summary>
		/// copy the data and set the geo data to the given data
		/// </summary>
		public static ObjDataStore StoreAndClearLinesData(Polygon2dObj poly, object data)
		{
			return StoreAndClearListData<Line2dObj>(poly.PolyInfo.PolyLines, data);
		}
		#endregion
		
		public void Save(IObjData obj)
		{
			if (obj == null) return;

			if (_queue == null) _queue = new Queue<ObjDataInfo>();
			_queue.Enqueue(new ObjDataInfo(obj));
		}

		public void Restore()
		{
			if (_queue == null) return;

			// Restores in save order and empties the queue, so a second Restore or Dispose does
			// nothing. An object saved twice ends with the value from its later save.
			while (_queue.Count > 0)
			{
				var info = _queue.Dequeue();
				info._obj.Data = info._data;
			}
		}

		bool _disposed = false;
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					Restore();
				}
			}
			_disposed = true;
		}
		#endregion
	}//end class ObjDataStore
}
