/*
 * Defines the base for worksheet items and the list that owns them. A WorkItem records which
 * IWorkSheet it belongs to, raises PropertyChanged, persists its sticked flag as XML and compares
 * itself with another item on a reflected property. WorkItemList wraps RevertibleList so that each
 * change also attaches or detaches items by setting their Worksheet. When a ModifyCommand is
 * active, the list records that attach or detach as a paired do and undo action before making the
 * change itself. The Worksheet setter rejects a move straight from one sheet to another, so items
 * must be detached before they are attached elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using Gartatec.Xmlable;
using Gartatec.Revertible;
namespace Gartatec.Fep.FepModel.WorkSheet
{
    public abstract class WorkItem : IWorkItem
    {
        protected bool _everInWorksheet = false;
        protected bool _sticked = false;
        protected IWorkSheet _worksheet;

        protected WorkItem()
        {
        }

        public abstract IWorkItem Clone();
                        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public void CopyDataFrom(IWorkItem rhs)
        {
            // Null or self returns at once; otherwise the copy is handed to the XML formatter's
            // CopyData with this item and rhs.
            if (rhs == null || this == rhs)
                return;

            var fmt = XmlableFactory.CreateXmlFormatter();
            fmt.CopyData(this, rhs);

        }
        public virtual int CompareOn(IWorkItem rhs, PropertyInfo info)
        {
            // Compares the values of one reflected property on both items. A missing rhs or
            // property gives 0, identical references give 0, and a null value sorts before a
            // non-null one. Otherwise the left value must implement IComparable, or
            // NotImplementedException is thrown. Because the equality test compares object
            // references, boxed value types always go on to CompareTo.
            if (rhs == null || null == info)
                return 0;

            var lhsValue = info.GetValue(this, null);
            var rhsValue = info.GetValue(rhs, null);

            if (lhsValue == rhsValue)
                return 0;
            if (lhsValue == null)
                return -1;
            if (rhsValue == null)
                return 1;

            var cmp = lhsValue as IComparable;
            if (cmp != null)
                return cmp.CompareTo(rhsValue);

            throw new NotImplementedException();
        }

        public virtual IWorkSheet Worksheet
        {
            get { return _worksheet; }
            set
            { 
                // Exactly one of the new and current values must be null: attaching needs a
                // detached item and detaching needs an attached one, so setting a sheet on an
                // attached item, or null on a detached one, throws FepModelException.
                if( (null == value) == (null == _worksheet) )
                    throw new FepModelException("invalid value for WorkItem.Worksheet");

                _worksheet = value;                
                
                // The flag ends up true after a detach and false after an attach.
                _everInWorksheet = null == _worksheet;
            }
        }

        public bool EverInWorksheet { get { return _everInWorksheet; } }

        public bool Sticked
        {
            get { return _sticked; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (_sticked == value)
                    return;
                _sticked = value;
                NotifyPropertyChanged("Sticked");

            }
        }

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Loading sets the field directly, so no change notification is raised; false is the
            // default passed both when reading and when writing the attribute.
            _sticked = XmlToolkit.GetBoolAttribute(xmlEle, "sticked", false);
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "sticked", _sticked, false);
        }
    }
    public class WorkItemList<T> : RevertibleList<T> where T : IWorkItem
    {
        private IWorkSheet _owner;
        public WorkItemList(IWorkSheet owner)
        {
            _owner = owner;
        }
        /// <summary>
        /// The owning sheet serves as the revertible area for every recorded change.
        /// </summary>
        public override IRevertibleArea RevertibleArea { get { return _owner; } }
        

        public IWorkSheet Owner { get { return _owner; } }


		private void SetItemsParent( System.Collections.Generic.IList<T> items , IWorkSheet parent )
		{
			for( int i = 0 ; i < items.Count ; i++ )
				items[ i ].Worksheet = parent;
		}
		private void SetItemsParent( System.Collections.Generic.IList<T> items , int index , int count , IWorkSheet parent )
		{
			// Touches the items from index through index + count - 1.
			for( int i = index ; i < index + count ; i++ )
				items[ i ].Worksheet = parent;
		}
        #region change methods

        public override T this[int index]
        {
            get { return base[index]; }
            set
            {
                // Assigning the same instance returns early, so no change is recorded.
                if ((object)base[index] == (object)value)
                    return;

                Command cmd = ModifyCommand;
                var old = base[index];

                if (cmd != null)
                {
                    cmd.AddChange(
                        ()=>{  old.Worksheet = null; value.Worksheet = Owner;},
                        ()=>{value.Worksheet = null;old.Worksheet = Owner; });
                }

                // The old item is detached and the new one attached before the slot is replaced
                // through SetItem with the same command.
                old.Worksheet = null;
                value.Worksheet = Owner;
                SetItem(cmd, index, value);
            }
        }

		public override void Add( T item )
		{
			Command cmd = ModifyCommand;

			if( cmd != null )
			{
				cmd.AddChange(
					()=>{item.Worksheet = Owner; } ,
					()=>{item.Worksheet = null; });
			}

			item.Worksheet = Owner;
			Add( cmd , item );
		}

		public override void AddRange( System.Collections.Generic.IEnumerable<T> collection )
		{
			// The collection is copied once so the recorded actions and the insertion work on the
			// same snapshot, even if the source is a lazy enumerable.
			var clone = new List<T>( collection );
			Command cmd = ModifyCommand;

			if( cmd != null )
			{
				cmd.AddChange(
					()=>{SetItemsParent( clone , Owner );}, 
					()=>{SetItemsParent( clone , null );});
			}

			SetItemsParent( clone , Owner );
			AddRange( cmd , clone );
		}
		
        public override void Clear()
        {
            // An empty list returns early, so no empty change is recorded.
            if (Count == 0)
                return;
            
            Command cmd = ModifyCommand;

            if (cmd != null)
            {
                cmd.AddChange(
					()=>{SetItemsParent( this , null );},
					()=>{SetItemsParent( this , Owner );});
            }
			
			SetItemsParent( this , null );
            Clear( cmd );
        }
		
		public override void Insert( int index , T item )
		{
			Command cmd = ModifyCommand;

			if( cmd != null )
			{
				cmd.AddChange(
					()=>{item.Worksheet = Owner; },
					()=>{item.Worksheet = null; });
			}

			item.Worksheet = Owner;
			Insert( cmd , index , item );
		}

		public override void InsertRange( int index , System.Collections.Generic.IEnumerable<T> collection )
		{
			var clone = new List<T>( collection );

			Command cmd = ModifyCommand;
			if( cmd != null )
			{
				cmd.AddChange(
					()=>{SetItemsParent( clone , Owner );}, 
					()=>{SetItemsParent( clone , null );});
			}

			SetItemsParent( clone , Owner );
			InsertRange( cmd , index , clone );
		}
		
		public override void RemoveAt( int index )
		{
			// The item is captured before removal so the undo action can reattach it.
			var item = base[ index ];

			Command cmd = ModifyCommand;

			if( cmd != null )
			{
				cmd.AddChange(
					()=>{ item.Worksheet = null; },
					()=>{item.Worksheet = Owner; });
			}

			item.Worksheet = null;
			RemoveAt( cmd , index );
		}
		
		public override void RemoveRange( int index , int count )
		{
			Command cmd = ModifyCommand;

			if( cmd != null )
			{
				cmd.AddChange(
					()=>{ SetItemsParent( this , index , count , null );},
					()=>{  SetItemsParent( this , index , count , Owner );});
			}

			SetItemsParent( this , index , count , null );
			base.RemoveRange( index , count );
		}

        #endregion

        /// <summary>
        /// a specific implementation
        /// </summary>
        public override bool Update(IEnumerable<T> lstNew)
        {
            // Returns false when IsSameWith finds no difference; otherwise the old and new
            // contents are compared by item, with the dictionaries used only as sets.
            if (IsSameWith(lstNew))
                return false;

            var dictNew = new Dictionary<T, object>();
            foreach (var item in lstNew)
                dictNew[item] = null;
            var lstRemove = new List<T>();
            for (int i = 0; i < Count; i++)
            {
                var item = this[i];
                if (!dictNew.ContainsKey(item))
                    lstRemove.Add(item);
            }

            var dictOld = new Dictionary<T, object>();
            for (int i = 0; i < Count; i++)
                dictOld[this[i]] = null;
            var lstAdd = new List<T>();
            foreach (var item in lstNew)
            {
                if (!dictOld.ContainsKey(item))
                    lstAdd.Add(item);
            }

            Command cmd = ModifyCommand;
            
            // With the same members in a new order, for example [A, B] updated to [B, A], the list
            // is rebuilt through the command-taking overloads and no Worksheet is touched, since
            // every item stays attached.
            if (lstRemove.Count == 0 && lstAdd.Count == 0)
            {//if just change order
                Clear(cmd);
                IList<T> temp = new List<T>(lstNew);
                AddRange(cmd, temp);
                return true;
            }
            else
            {
                if (cmd != null)
                {
                    cmd.AddChange(
                        ()=>
                        {
                            SetItemsParent(lstRemove, null);
                            SetItemsParent(lstAdd, Owner);
                        }, 
                        ()=>
                        {
                            SetItemsParent(lstRemove, Owner);
                            SetItemsParent(lstAdd, null);
                        }
                    );
                }

                // Example: [A, B] updated to [B, C] detaches A and attaches C while B keeps its
                // sheet; the contents are then replaced with lstNew.
                SetItemsParent(lstRemove, null);
                SetItemsParent(lstAdd, Owner);
                base.Clear();

                base.AddRange(lstNew);
                return true;
            }
        }
    }
	
}
