/*
 * Abstract root of a shape tree that owns the layers, the phases, the photos, per-shape HTML data
 * and the CommandManager through which every change runs. Shapes report changes through the On*
 * methods, which record a reversible pair of events in the open command and fire the event at
 * once. When a command commits, the queues of delayed updates are drained and HTML data for shapes
 * no longer in the model is pruned; when it cancels, the queues are dropped. ValidatePhases keeps
 * one unnamed default phase pinned at index 0. Trackable shapes get unique eight-character ids,
 * which are rebuilt after deserialization.
 */
using System;
using System.Linq;
using Gartatec.Xmlable;
using System.Xml;
using System.IO.Compression;
using Gartatec.Revertible;
using System.IO;
using System.Collections;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Model.Shapes
{
	using System.ComponentModel;
	using System.Collections.ObjectModel;
	using LayerChildrenList = System.Collections.ObjectModel.ObservableCollection<ILayer>;
	using LayerDictionary = Dictionary<string, ILayer>;

	public abstract class ShapeModel : IModel, INotifyDeserialized
	{
		protected string _xmlZipbaseFolder;
		protected IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
		protected bool _modified = false;
		protected readonly CommandManager _cmdMgr = new CommandManager();

		protected readonly ShapeChildrenList<ILayer> _layers;
		protected readonly ShapeChildrenList<Phase> _phases;
		/// <summary>
		/// IPhase view over _phases, which is returned by Phases.
		/// </summary>
		protected readonly IList<IPhase> _iphases;
		/// <summary>
		/// The phase with an empty name, chosen by ValidatePhases. It cannot be deleted, swapped,
		/// or have anything moved before it.
		/// </summary>
		protected IPhase _defPhase;

		/// <summary>
		/// There are three queues so that commit updates layers first, then floors, then everything
		/// else. The Delayed flag on each object keeps it from being queued twice.
		/// </summary>
		protected Queue<IDelayUpdate> _delayedLayers = new Queue<IDelayUpdate>();
		protected Queue<IDelayUpdate> _delayedFloors = new Queue<IDelayUpdate>();
		protected Queue<IDelayUpdate> _delayedOthers = new Queue<IDelayUpdate>();

		protected readonly ObservableCollection<IPhotoData> _photos = new ObservableCollection<IPhotoData>();

		/// <summary>
		/// Free-form HTML string per shape. Entries whose shape's Model is no longer this model are
		/// removed on commit and before saving.
		/// </summary>
		protected ShapeDictionary<IShape, string> _shapeHtmlDataDict;

		/// <summary>
		/// Registers the four fixers once for the type, before the first model is created.
		/// </summary>
		static ShapeModel()
		{
			ModelFixer.Register(typeof(WallLengthFixer), -1);
			ModelFixer.Register(typeof(DrawImageFixer), -1);
			ModelFixer.Register(typeof(WallSectionFixer), -1);
			ModelFixer.Register(typeof(FloorLineZeroFixer), -1);
		}

		protected abstract IPhase CreatePhase(string name);
		public bool IsPhased
		{
			get
			{
				// Any phase with a non-null, non-empty name makes the model phased. A model
				// holding only the unnamed default phase counts as unphased.
				for (int i = 0; i < _phases.Count; i++) { if (!string.IsNullOrEmpty(_phases[i].Name)) return true; }
				return false;
			}
		}
		public IList<IPhase> Phases { get { return _iphases; } }
		public IPhase GetPhase(string name, bool defIfNoExist)
		{
			// A null name is compared as an empty string, the name the default phase carries.
			if (name == null) name = string.Empty;

			foreach (var l in Phases) { if (Shape.ArePhaseEqual(l.Name, name)) return l; }
			// GetPhase(ITopLevelShape) passes true, so a shape whose phase name matches nothing
			// resolves to the default phase instead of null.
			return defIfNoExist ? _defPhase : null;
		}
		public IPhase GetPhase(ITopLevelShape ts) { return GetPhase(ts == null ? string.Empty : ts.Phase, true); }

		public IPhase DefaultPhase { get { return _defPhase; } }
		/// <summary>
		/// For example, with phases named "A", "", "B", null: the "" phase at index 1 becomes the
		/// default, and the null-named one at index 3 (empty once trimmed) is removed. The default
		/// is then moved to the front, giving "", "A", "B". If no phase has an empty name, one is
		/// created.
		/// </summary>
		protected void ValidatePhases()
		{
			var tar = null as IPhase;
			for (int i = 0; i < _phases.Count; i++)
			{
				string n = _phases[i].Name;
				n = n == null ? string.Empty : n.Trim();
				if (string.IsNullOrEmpty(n))
				{
					// RemoveAt shifts later items down, so i is decremented to look at the same
					// index again.
					if (tar == null) tar = _phases[i];
					else { _phases.RemoveAt(i--); }
				}
			}
			if (tar == null) tar = CreatePhase(string.Empty);
			_defPhase = tar;
			if (_phases.Count == 0 || _phases[0] != tar) { _phases.Remove(tar as Phase); _phases.Insert(0, tar as Phase); }
		}
		/// <summary>
		/// Names are trimmed. An empty name returns the default phase, and an existing name returns
		/// that phase, so duplicates are never created. A new phase is appended at the end.
		/// </summary>
		public virtual IPhase AddPhase(string name)
		{
			if (name != null) name = name.Trim();
			if (string.IsNullOrEmpty(name))
			{
				return DefaultPhase;
			}
			IPhase phase = GetPhase(name, false);
			if (phase != null) return phase;
			phase = CreatePhase(name);
			_phases.Add(phase as Phase);
			return phase;
		}
		public bool DeletePhase(string name)
		{
			return DeletePhase(GetPhase(name, false));
		}
		/// <summary>
		/// Shapes in the deleted phase are reset to the empty phase name, which is the default
		/// phase, before the phase leaves the list.
		/// </summary>
		public virtual bool DeletePhase(IPhase phase)
		{
			if (phase == null || phase == _defPhase) return false;
			if (_phases.IndexOf(phase as Phase) == -1) return false;
			foreach (var item in phase.TopLevelShapes) item.Phase = string.Empty;
			return _phases.Remove(phase as Phase);
		}
		public bool SwapPhaseOrder(IPhase lhs, IPhase rhs)
		{
			// The default phase is pinned at index 0, so it may take part in neither side of a
			// swap.
			if (lhs == null || rhs == null || lhs == _defPhase || rhs == _defPhase || lhs == rhs) return false;
			int li = _phases.IndexOf(lhs as Phase);
			int ri = _phases.IndexOf(rhs as Phase);
			return _phases.Swap(li, ri);
		}
		public bool MovePhase(IPhase item, IPhase tar, bool before)
		{
			// The target may be the default phase only when moving after it (before false), so
			// nothing ever lands ahead of index 0.
			if (item == null || tar == null || item == _defPhase || (tar == _defPhase && before) || item == tar) return false;
			int li = _phases.IndexOf(item as Phase);
			int ri = _phases.IndexOf(tar as Phase);
			return _phases.Move(li, ri, before);
		}
		public void SortPhases(Comparison<IPhase> cmper)
		{
			if (_phases.Count <= 1) return;
			// The comparer may move the default phase off index 0; ValidatePhases puts it back.
			_phases.Sort((Phase l, Phase r) => cmper(l, r));
			ValidatePhases();
		}

		protected ShapeModel()
		{
			_layers = new ShapeChildrenList<ILayer>(this);
			_phases = new ShapeChildrenList<Phase>(this);
			_iphases = new ListConverter<IPhase, Phase>(_phases, true);
			// The default phase is created inside the command manager's Init scope, not inside a
			// user command.
			using (_cmdMgr.Init()) ValidatePhases();

			ModelStore.SetProjectInfo(_subContents, Shape.Factory.CreateProjectInfo());
			_shapeHtmlDataDict = new ShapeDictionary<IShape, string>(this);
			_cmdMgr.CommandCommitting += _cmdMgr_CommandCommitting;
			_cmdMgr.CommandCancelling += _cmdMgr_CommandCancelling;
			_cmdMgr.CommandDone += _cmdMgr_CommandDone;
		}
		void _cmdMgr_CommandDone(object sender, CommandDoneEventArgs e)
		{
			OnModelCommandDone(sender as Command, e);
		}
		/// <summary>
		/// Any completed command marks the model as modified.
		/// </summary>
		protected virtual void OnModelCommandDone(Command cmd, CommandDoneEventArgs e)
		{
			Modified = true;
		}
		void _cmdMgr_CommandCancelling(object sender, EventArgs e)
		{
			OnModelCommandCancelling(sender as Command);
		}
		/// <summary>
		/// Clears each queued object's Delayed flag without calling Update, so it can be queued
		/// again in a later command.
		/// </summary>
		protected virtual void OnModelCommandCancelling(Command cmd)
		{
			if (_delayedLayers.Count != 0)
			{
				foreach (var item in _delayedLayers) item.Delayed = false;
				_delayedLayers.Clear();
			}
			if (_delayedFloors.Count != 0)
			{
				foreach (var item in _delayedFloors) item.Delayed = false;
				_delayedFloors.Clear();
			}
			if (_delayedOthers.Count != 0)
			{
				foreach (var item in _delayedOthers) item.Delayed = false;
				_delayedOthers.Clear();
			}
		}
		void _cmdMgr_CommandCommitting(object sender, EventArgs e)
		{
			OnModelCommandCommitting(sender as Command);
		}
		/// <summary>
		/// Runs before the command completes. On any exception the error is logged, the command is
		/// cancelled and the exception is rethrown to the caller.
		/// </summary>
		protected virtual void OnModelCommandCommitting(Command cmd)
		{
			try
			{
				UpdateDelayedObjs();
				UpdateShapeHtmlData();
			}
			catch(Exception ex)
			{
				LogModel.LogError("OnModelCommandCommitting Exception", ex);
				CommandMgr.Cancel(); throw;
			}
		}
		protected virtual void UpdateDelayedObjs()
		{
			// Loops until all three queues are empty, so objects queued while others are being
			// updated are handled in a later pass, again in layer, floor, other order.
			while (_delayedLayers.Count + _delayedFloors.Count + _delayedOthers.Count != 0)
			{
				while (_delayedLayers.Count != 0)
				{
					var dl = _delayedLayers.Dequeue();
					// A shape that has left the model is not updated. Only its flag is cleared.
					if (((IShape)dl).Model != null) dl.Update(false);
					else dl.Delayed = false;
				}
				while (_delayedFloors.Count != 0)
				{
					var df = _delayedFloors.Dequeue();
					if (((IShape)df).Model != null) df.Update(false);
					else df.Delayed = false;
				}
				while (_delayedOthers.Count != 0)
				{
					var df = _delayedOthers.Dequeue();
					if (((IShape)df).Model != null) df.Update(false);
					else df.Delayed = false;
				}
			}
		}

		protected virtual void UpdateShapeHtmlData()
		{
			if (_shapeHtmlDataDict.Count == 0) return;
			// The keys are copied first because entries are removed while iterating.
			var irs = new List<IShape>(_shapeHtmlDataDict.Keys);
			foreach (var ir in irs)
			{
				if (ir.Model == this) continue;
				_shapeHtmlDataDict.Remove(ir);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		public Gartatec.Fep.Model.ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.Model; } }
		public GeoType GeoType { get { return Gartatec.Fep.Model.GeoType.None; } }

		/// <summary>
		/// A skipped model returns false without OnEnter. Otherwise OnLeave always runs, and true
		/// is returned as soon as the enumerator or any layer's traversal returns true.
		/// </summary>
		public virtual bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this)) return false;
			se.OnEnter(this, typeof(IModel));
			try
			{
				if (se.EnumrateShape(this)) return true;
				if (Shape.TraverseShapes(_layers, se)) return true;
			}
			finally { se.OnLeave(this, typeof(IModel)); }
			return false;
		}
		/// <summary>
		/// The model is the tree root; assigning a parent always throws.
		/// </summary>
		public IShape Parent { get { return null; } set { throw new ShapeException("Model should have not parent."); } }
		public IModel Model { get { return this; } }
		public bool EverInModel { get { return false; } set {} }
		/// <summary>
		/// Phases are read before layers, and ValidatePhases runs in between, reassigning _defPhase
		/// to the unnamed phase it finds or creates. Layers therefore load with a valid default
		/// phase in place.
		/// </summary>
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_defPhase = XmlToolkit.FromChildElement(xmlEle, cnt, "defPhase") as IPhase;
			XmlToolkit.FromChildElement(xmlEle, cnt, "phases", _phases);
			ValidatePhases();
			XmlToolkit.FromChildElement(xmlEle, cnt, "layers", _layers);
			LoadShapeHtmlData(xmlEle, cnt);
			XmlModellToolkit.LoadPhotos(this, xmlEle, cnt, "photos");
		}
		/// <summary>
		/// Runs after deserialization and rebuilds the set of shape ids.
		/// </summary>
		void INotifyDeserialized.OnDeserialized()
		{
			OnDeserializedInner();
		}
		protected virtual void OnDeserializedInner()
		{
			InitShapeIds();
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.ToChildElement(xmlEle, cnt, "layers", _layers);
			XmlToolkit.ToChildElement(xmlEle, cnt, "phases", _phases);
			SaveShapeHtmlData(xmlEle, cnt);
			XmlModellToolkit.SavePhotos(this, xmlEle, cnt, "photos");
		}
		/// <summary>
		/// Clears first so no old entries survive a reload. Items whose shape cannot be resolved
		/// are skipped, and a repeated shape keeps the last data read.
		/// </summary>
		private void LoadShapeHtmlData(XmlElement xmlEle, IXmlContext cnt)
		{
			_shapeHtmlDataDict.Clear();
			if (xmlEle == null) return;
			var xmlShapeHtmlData = xmlEle["ShapeHtmlData"]; if (xmlShapeHtmlData == null) return;
			foreach (XmlElement xmlRes in xmlShapeHtmlData.SelectNodes("item"))
			{
				if (xmlRes == null) continue;
				IShape shape = XmlToolkit.FromChildElement(xmlRes, cnt, "shape") as IShape;
				if (shape == null) continue;
				string r = XmlToolkit.GetAttribute(xmlRes, "data");
				_shapeHtmlDataDict[shape] = r;
			}
		}
		/// <summary>
		/// Prunes stale entries first, and writes the ShapeHtmlData element only if it has at least
		/// one item.
		/// </summary>
		private void SaveShapeHtmlData(XmlElement xmlEle, IXmlContext cnt)
		{
			UpdateShapeHtmlData();
			if (_shapeHtmlDataDict.Count == 0) return;
			XmlElement xmlShapeHtmlData = cnt.CreateElement("ShapeHtmlData");
			foreach (var kvp in _shapeHtmlDataDict)
			{
				var xmlRes = cnt.CreateElement("item");
				XmlToolkit.ToChildElementLazy(xmlRes, cnt, "shape", kvp.Key);
				XmlToolkit.SetAttribute(xmlRes, "data", kvp.Value);
				xmlShapeHtmlData.AppendChild(xmlRes);
			}
			if (xmlShapeHtmlData.ChildNodes.Count != 0) xmlEle.AppendChild(xmlShapeHtmlData);
		}

		public IList<IPhotoData> Photos { get { return _photos; } }

		public CommandManager CommandMgr { get { return _cmdMgr; } }

		/// <summary>
		/// Returns null during initialization, undo or redo, so replayed changes are not recorded
		/// again. Outside those states it throws if no command is open.
		/// </summary>
		protected Command CurrentCommand
		{
			get
			{
				if (_cmdMgr.IsInitializing || _cmdMgr.Undoing || _cmdMgr.Redoing) return null;
				var cmd = _cmdMgr.CurrentCommand;
				if (cmd == null) throw new RevertibleException("To modify revertible object from out side of command manager, start a command first or call SetLazyValue.");
				return cmd;
			}
		}
		/// <summary>
		/// Same rules as CurrentCommand, but also returns null while the command is wrapped.
		/// </summary>
		public Command ModifyCommand
		{
			get
			{
				if (_cmdMgr.IsInitializing || _cmdMgr.Undoing || _cmdMgr.Redoing) return null;
				var cmd = _cmdMgr.CurrentCommand;
				if (cmd == null) throw new RevertibleException("To modify revertible object from out side of command manager, start a command first or call SetLazyValue.");
				if (_cmdMgr.CommandWrapped) return null;
				return cmd;
			}
		}
		/// <summary>
		/// Never throws for lack of an open command: it falls back to the last command, and may
		/// still return null.
		/// </summary>
		public Command LazyCommand
		{
			get
			{
				if (_cmdMgr.IsInitializing || _cmdMgr.Undoing || _cmdMgr.Redoing) return null;
				var cmd = _cmdMgr.CurrentCommand;
				if (cmd == null) cmd = _cmdMgr.LastCommand;
				if (_cmdMgr.CommandWrapped) return null;
				return cmd;
			}
		}
		#region IModel
		public string XmlZipBaseFolder { get { return _xmlZipbaseFolder; } set { _xmlZipbaseFolder = value; } }
		public IXmlZipSubContents SubContents
		{
			get { return _subContents; }
			set
			{
				if (value == null) throw new ArgumentNullException();
				_subContents = value;
				OnSubContentsChanged();
			}
		}
		private IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
		public event EventHandler SubContentsChanged { add { _SubContentsChangedMgr.AddHandler(value); } remove { _SubContentsChangedMgr.RemoveHandler(value); } }
		protected void OnSubContentsChanged()
		{
			_SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}
		public virtual bool IsDamaged { get { return CommandMgr.IsDamaged; } }
		public virtual IDisposable ModifyLock() { return new ModelModifyLocker(this); }
		/// <summary>
		/// Enters the modification mutex on construction. Dispose leaves it at most once, guarded
		/// by _disposed, so use it in a using block.
		/// </summary>
		protected class ModelModifyLocker : IDisposable
		{
			IModel _model;
			bool _disposed = false;
			public ModelModifyLocker(IModel model) { _model = model; _model.CommandMgr.EnterModificationMutex(); }
			~ModelModifyLocker() { Dispose(false); }
			public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
			protected virtual void Dispose(bool disposing)
			{
				if (!_disposed)
				{
					if (disposing)
					{
						_model.CommandMgr.LeaveModificationMutex();
					}
				}
				_disposed = true;
			}
		}
		/// <summary>
		/// PropertyChanged is raised only when the value actually changes.
		/// </summary>
		public virtual bool Modified { get { return _modified; } set { if (_modified == value) return; _modified = value; OnPropertyChanged("Modified"); } }
		#endregion

		public IList<ILayer> Layers { get { return _layers; } }
		/// <summary>
		/// Unlike phases, layers have no pinned entry, so any two different layers can be swapped.
		/// </summary>
		public bool SwapLayerOrder(ILayer lhs, ILayer rhs)
		{
			if (lhs == null || rhs == null || lhs == rhs) return false;
			int li = _layers.IndexOf(lhs);
			int ri = _layers.IndexOf(rhs);
			return _layers.Swap(li, ri);
		}
		public bool MoveLayer(ILayer lhs, ILayer rhs, bool before)
		{
			if (lhs == null || rhs == null || lhs == rhs) return false;
			int li = _layers.IndexOf(lhs);
			int ri = _layers.IndexOf(rhs);
			return _layers.Move(li, ri, before);
		}
		public void SortLayers(Comparison<ILayer> cmper)
		{
			if (_layers.Count <= 1) return;
			_layers.Sort(cmper);
		}

		/// <summary>
		/// The change recorded in the command fires Changing to redo and Changed to undo, so
		/// listeners see the mirrored event when the change is undone.
		/// </summary>
		public virtual void OnShapeChanging(IShape shape)
		{
			var cmdMotify = CurrentCommand;
			if (cmdMotify != null) cmdMotify.AddChange(
				() => FireShapeChanging(shape), () => FireShapeChanged(shape));
			FireShapeChanging(shape);
		}
		private IEventHandlerMgr _ShapeChangingMgr = EventHandlerMgr.Create();
		public event EventHandler ShapeChanging { add { _ShapeChangingMgr.AddHandler(value); } remove { _ShapeChangingMgr.RemoveHandler(value); } }
		protected void FireShapeChanging(IShape shape)
		{
			_ShapeChangingMgr.DeliverEvent(shape, EventArgs.Empty);
		}
		public virtual void OnShapeChanged(IShape shape)
		{
			var cmdMotify = CurrentCommand;
			if (cmdMotify != null) cmdMotify.AddChange(
				() => FireShapeChanged(shape), () => FireShapeChanging(shape));
			FireShapeChanged(shape);
		}
		private IEventHandlerMgr _ShapeChangedMgr = EventHandlerMgr.Create();
		public event EventHandler ShapeChanged { add { _ShapeChangedMgr.AddHandler(value); } remove { _ShapeChangedMgr.RemoveHandler(value); } }
		protected void FireShapeChanged(IShape shape)
		{
			_ShapeChangedMgr.DeliverEvent(shape, EventArgs.Empty);
		}
		public virtual void OnShapeLabelChanging(IShape shape)
		{
			var cmdMotify = CurrentCommand;
			if (cmdMotify != null) cmdMotify.AddChange(
				() => FireShapeLabelChanging(shape), () => FireShapeLabelChanged(shape));
			FireShapeLabelChanging(shape);
		}
		private IEventHandlerMgr _ShapeLabelChangingMgr = EventHandlerMgr.Create();
		public event EventHandler ShapeLabelChanging { add { _ShapeLabelChangingMgr.AddHandler(value); } remove { _ShapeLabelChangingMgr.RemoveHandler(value); } }
		protected void FireShapeLabelChanging(IShape shape)
		{
			_ShapeLabelChangingMgr.DeliverEvent(shape, EventArgs.Empty);
		}
		public virtual void OnShapeLabelChanged(IShape shape)
		{
			var cmdMotify = CurrentCommand;
			if (cmdMotify != null) cmdMotify.AddChange(
				() => FireShapeLabelChanged(shape), () => FireShapeLabelChanging(shape));
			FireShapeLabelChanged(shape);
		}
		private IEventHandlerMgr _ShapeLabelChangedMgr = EventHandlerMgr.Create();
		public event EventHandler ShapeLabelChanged { add { _ShapeLabelChangedMgr.AddHandler(value); } remove { _ShapeLabelChangedMgr.RemoveHandler(value); } }
		protected void FireShapeLabelChanged(IShape shape)
		{
			_ShapeLabelChangedMgr.DeliverEvent(shape, EventArgs.Empty);
		}
		/// <summary>
		/// Used as a set of ids in use; the stored values are always null.
		/// </summary>
		private Dictionary<string, object> _dictTrackIds = new Dictionary<string, object>();
		/// <summary>
		/// During undo or redo, phase checks and id assignment are skipped. Otherwise, for a layer,
		/// each of its top-level shapes is checked, then the shape itself. The recorded pair
		/// refires Added on redo and Removing on undo.
		/// </summary>
		public virtual void OnShapeAdded(IShape shape)
		{
			if (!CommandMgr.UndoingOrRedoing)
			{
				if (shape.ShapeType == Gartatec.Fep.Model.ShapeType.Layer)
				{
					var lr = shape as ILayer;
					foreach (var ts in lr.TopLevelShapes) ValidatePhase(ts);
				}
				ValidatePhase(shape as ITopLevelShape);
				Shape.TraverseShape(shape, AddTrackable);
			}
			shape.EverInModel = false;
			var cmdMotify = CurrentCommand;
			if (cmdMotify != null) cmdMotify.AddChange(
				() => FireShapeAdded(shape), () => FireShapeRemoving(shape));
			FireShapeAdded(shape);
		}

		private void ValidatePhase(ITopLevelShape ts)
		{
			// A phaseable shape naming a phase that does not exist is moved to the default,
			// empty-named phase.
			if (ts != null && ts.IsPhaseable && !string.IsNullOrEmpty(ts.Phase) && GetPhase(ts.Phase, false) == null)
			{
				// cannot found the phase
				ts.Phase = string.Empty;
			}
		}

		private bool AddTrackable(IShape shape)
		{
			var ts = shape as ITrackableShape;
			if (ts == null) return false;
			// A new id is assigned when the shape has none or its id is already taken by another
			// shape.
			if (string.IsNullOrEmpty(ts.ShapeId) || _dictTrackIds.ContainsKey(ts.ShapeId)) ts.ShapeId = GenerateShapeId();
			_dictTrackIds[ts.ShapeId] = null;
			return false;
		}
		/// <summary>
		/// Frees the shape's id so it can be generated again.
		/// </summary>
		private bool RemoveTrackable(IShape shape)
		{
			var ts = shape as ITrackableShape;
			if (ts == null) return false;
			if (string.IsNullOrEmpty(ts.ShapeId)) { return false; }
			_dictTrackIds.Remove(ts.ShapeId);
			return false;
		}
		/// <summary>
		/// The 16 GUID bytes become 24 Base64 characters. The first 8 characters encode 48 bits;
		/// '+' and '/' are swapped for '-' and '_'. A new GUID is drawn until the id is not already
		/// in use.
		/// </summary>
		private string GenerateShapeId()
		{
			while (true)
			{
				string id = System.Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Substring(0, 8);
				id = id.Replace('+', '-');
				id = id.Replace('/', '_');
				if (!_dictTrackIds.ContainsKey(id)) return id;
			}
		}
		/// <summary>
		/// After loading, the whole tree is walked from an empty set. The first shape met with a
		/// given id keeps it, and later duplicates get new ids.
		/// </summary>
		private void InitShapeIds()
		{
			_dictTrackIds.Clear();
			Shape.TraverseShape(this, InitTrackable);
		}
		private bool InitTrackable(IShape shape)
		{
			var ts = shape as ITrackableShape;
			if (ts == null) return false;
			if (string.IsNullOrEmpty(ts.ShapeId) || _dictTrackIds.ContainsKey(ts.ShapeId)) ts.ShapeId = GenerateShapeId();
			_dictTrackIds[ts.ShapeId] = null;
			return false;
		}
		
		private IEventHandlerMgr _ShapeAddedMgr = EventHandlerMgr.Create();
		public event EventHandler ShapeAdded { add { _ShapeAddedMgr.AddHandler(value); } remove { _ShapeAddedMgr.RemoveHandler(value); } }
		protected void FireShapeAdded(IShape shape)
		{
			_ShapeAddedMgr.DeliverEvent(shape, EventArgs.Empty);
		}
		public virtual void OnShapeRemoving(IShape shape)
		{
			// Marks the shape as having been in the model. The recorded pair refires Removing on
			// redo and Added on undo.
			shape.EverInModel = true;
			var cmdMotify = CurrentCommand;
			if (cmdMotify != null) cmdMotify.AddChange(
				() => FireShapeRemoving(shape), () => FireShapeAdded(shape));
			FireShapeRemoving(shape);
		}
		private IEventHandlerMgr _ShapeRemovingMgr = EventHandlerMgr.Create();
		public event EventHandler ShapeRemoving { add { _ShapeRemovingMgr.AddHandler(value); } remove { _ShapeRemovingMgr.RemoveHandler(value); } }
		protected void FireShapeRemoving(IShape shape)
		{
			_ShapeRemovingMgr.DeliverEvent(shape, EventArgs.Empty);
		}

		/// <summary>
		/// Ignored when no command is open, or when the object is already queued. The object is
		/// cast to IShape, so a non-shape throws InvalidCastException. It is routed to a queue by
		/// its ShapeType.
		/// </summary>
		public void AddDelayedUpdate(IDelayUpdate obj)
		{
			if (CommandMgr.CurrentCommand == null) return;
			if (obj.Delayed) return;
			obj.Delayed = true;
			if (((IShape)obj).ShapeType == Gartatec.Fep.Model.ShapeType.Layer) _delayedLayers.Enqueue(obj);
			else if (((IShape)obj).ShapeType == Gartatec.Fep.Model.ShapeType.Floor) _delayedFloors.Enqueue(obj);
			else _delayedOthers.Enqueue(obj);
		}

		/// <summary>
		/// Get and Set refuse shapes that belong to another model or to none. Remove accepts any
		/// non-null shape.
		/// </summary>
		public bool GetShapeHtmlData(IShape shape, out string data)
		{
			data = null;
			if (shape == null || shape.Model != this) return false;
			return _shapeHtmlDataDict.TryGetValue(shape, out data);
		}
		public bool SetShapeHtmlData(IShape shape, string data)
		{
			if (shape == null || shape.Model != this) return false;
			_shapeHtmlDataDict[shape] = data;
			return true;
		}
		public bool RemoveShapeHtmlData(IShape shape)
		{
			if (shape == null) return false;
			return _shapeHtmlDataDict.Remove(shape);
		}
		public void ClearShapeHtmlData()
		{
			_shapeHtmlDataDict.Clear();
		}
	}
}
