/*
 * A named, coloured phase that groups top-level shapes by matching each shape's Phase string
 * against its own name. It is not geometry: its shape and geo types are None and Traverse visits
 * nothing. Renaming through Name runs SetPhaseName, which refuses the model's default phase and
 * names already used by another phase, retags every member shape with the new name, and only then
 * stores it. Membership is not stored. It is computed on every access by scanning all layers of
 * the model, and the default phase also collects shapes whose phase tag matches no other named
 * phase.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 分期，必须使用工厂 IExtFactory 来创建实例
	/// </summary>
	public abstract class Phase : IPhase, IShape
	{
		#region Implement

		private IShape _parent;
		public IShape Parent
		{
			get { return Shape.GetParent(ref _parent); }
			set
			{
				// The tags are cleared before SetParent runs, so TopLevelShapes is gathered while
				// the old parent is still set. An unnamed phase, or one that is only being moved
				// to another parent, leaves its shapes untouched.
				if (Parent != null && value == null && !string.IsNullOrEmpty(Name))
				{
					foreach (var shp in TopLevelShapes)
						shp.Phase = string.Empty;
				}
				Shape.SetParent(this, ref _parent, value);
			}
		}

		#endregion Implement

		#region Properties

		private ShapeValueSt<string> _name = new ShapeValueSt<string>();
		public string Name
		{
			get { return _name.Value; }
			set
			{
				// PropertyChanged is raised only when SetPhaseName accepts the name. A refused
				// rename leaves the old name in place and gives no signal.
				if (_name.Value == value) return;

				if (SetPhaseName(value))
					OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Returns false when the name is unchanged, when this is the default phase, or when
		/// another non-default phase already has an equal name. A phase with no model takes any
		/// name without checks or retagging.
		/// </summary>
		protected bool SetPhaseName(string name)
		{
			if (name == null) name = string.Empty;
			// Null has already become the empty string, so going from null to "" counts as no
			// change.
			if (Name == name) return false;
			else if (Model == null)
			{
				SetName(name);
				return true;
			}
			else if (this == Model.DefaultPhase) return false;
			else
			{
				//检查重名
				foreach (var p in Model.Phases)
				{
					// This phase itself is skipped, so changing only the form of its own name is
					// not treated as a duplicate.
					if (p == Model.DefaultPhase || p == this) continue;
					if (Shape.ArePhaseEqual(p.Name, name))
						return false;
				}

				// Shapes are retagged before SetName because TopLevelShapes finds members by the
				// current name. Once the name changed, the old members could no longer be found.
				foreach (var shp in TopLevelShapes) shp.Phase = name;

				SetName(name);
				return true;
			}
		}

		private ShapeValueSt<uint> _color = new ShapeValueSt<uint>(0x00ffffff);
		/// <summary>
		/// RGB, 0x00RRGGBB, LowEndian
		/// </summary>
		public uint Color
		{
			get { return _color.Value; }
			set
			{
				// Setting the same colour does nothing and raises no event.
				if (_color.Value == value) return;

				SetColor(value);
				OnPropertyChanged("Color");
			}
		}

		public IModel Model
		{
			get { return Shape.GetModel(this); }
		}

		public IList<ITopLevelShape> TopLevelShapes
		{
			get { return GetTopLeveShape<ITopLevelShape>(); }
		}

		/// <summary>
		/// Returns phaseable shapes of type T whose Phase equals this name by Shape.ArePhaseEqual.
		/// For the default phase it also returns shapes whose trimmed, upper-cased tag names no
		/// other phase. Example: phases default, "A" and "b ". A shape tagged " B" normalises to
		/// "B", which is a key, so it stays out of the default phase. A shape tagged "C" or "" goes
		/// to the default phase.
		/// </summary>
		protected IList<T> GetTopLeveShape<T>() where T : ITopLevelShape
		{
			List<T> result = new List<T>();

			var m = Model;
			// A phase with no model has no members, so the result is an empty list.
			if (m == null) return result;

			bool isDefault = this == m.DefaultPhase;
			Dictionary<string, IPhase> defaultPhases = null;
			if (isDefault)
			{
				defaultPhases = new Dictionary<string, IPhase>();
				foreach (var p in m.Phases)
				{
					if (p == this) continue;
					string phaseName = p.Name;
					if (phaseName == null) phaseName = string.Empty;
					phaseName = phaseName.Trim().ToUpper();
					// Phases with blank names never become keys, so shapes with a blank or null
					// tag always fall to the default phase.
					if (string.IsNullOrEmpty(phaseName))
					{
						continue;
					}
					defaultPhases[phaseName] = p;
				}
			}

			foreach (var layer in m.Layers)
			{
				foreach (var shp in layer.TopLevelShapes)
				{
					// Null entries, non-phaseable shapes and shapes that are not T are never
					// returned.
					if ((shp == null) || (!shp.IsPhaseable) || !(shp is T)) continue;

					if (Shape.ArePhaseEqual(Name, shp.Phase))
					{
						result.Add((T)shp);
					}
					else if (isDefault)
					{
						string phaseName = shp.Phase;
						if (phaseName == null) phaseName = string.Empty;
						phaseName = phaseName.Trim().ToUpper();
						if (!defaultPhases.ContainsKey(phaseName))
							result.Add((T)shp);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns true as soon as any layer holds a non-null, phaseable shape of type T. It
		/// returns false when there is no model or no such shape.
		/// </summary>
		protected bool HasTopLeveShape<T>() where T : ITopLevelShape
		{
			if (Model == null) return false;

			foreach (var layer in Model.Layers)
			{
				foreach (var shp in layer.TopLevelShapes)
				{
					if ((shp == null) || (!shp.IsPhaseable) || !(shp is T)) continue;

					return true;
				}
			}
			return false;
		}

		#endregion Properties
		#region Constructors

		protected Phase()
		{
		}

		public Phase(string name)
		{
			// Uses SetName directly, so there is no duplicate check, no retagging and no
			// PropertyChanged event.
			SetName(name);
		}

		public Phase(string name, uint color)
			: this(name)
		{
			// Goes through the Color property, so a colour equal to the current default 0x00ffffff
			// is skipped by its equality check.
			Color = color;
		}

		#endregion Constructors

		#region IShape

		public ShapeType ShapeType
		{
			get { return ShapeType.None; }
		}

		public GeoType GeoType
		{
			get { return GeoType.None; }
		}

		bool _everInModel = false;
		public bool EverInModel
		{
			get { return _everInModel; }
			set { _everInModel = value; }
		}

		/// <summary>
		/// A phase has no children, so traversal never reports a hit.
		/// </summary>
		public bool Traverse(IShapeEnumerator se)
		{
			return false;
		}

		#endregion IShape

		#region IXmlable

		/// <summary>
		/// The name is stored with SetName, without the duplicate check or shape retagging done by
		/// Name. If the color attribute is missing, the current colour is kept.
		/// </summary>
		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetName(XmlToolkit.GetAttribute(xmlEle, "name"));
			SetColor(XmlToolkit.GetUInt32Attribute(xmlEle, "color", _color.Value));
			OnPropertyChanged(null);
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "name", _name);
			XmlToolkit.SetAttribute(xmlEle, "color", (uint)_color);
		}

		#endregion IXmlable

		#region IUpdatable Members

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion IUpdatable Members

		#region Implement

		/// <summary>
		/// These setters store name and colour without validation. Name and Color are the paths
		/// that check values and raise events.
		/// </summary>
		protected void SetName(string value)
		{
			SetName(value, true);
		}
		protected void SetName(string value, bool logOwnerWarning)
		{
			_name.SetValue(this, SetName_ValueInner, value, logOwnerWarning);
		}
		protected void SetNameLazy(string value, bool logOwnerWarning)
		{
			_name.SetLazyValue(this, SetName_ValueInner, value, logOwnerWarning);
		}
		private void SetName_ValueInner(string value)
		{
			_name.SetValueInner(value);
		}

		protected void SetColor(uint value)
		{
			SetColor(value, true);
		}
		protected void SetColor(uint value, bool logOwnerWarning)
		{
			_color.SetValue(this, SetColor_ValueInner, value, logOwnerWarning);
		}
		protected void SetColorLazy(uint value, bool logOwnerWarning)
		{
			_color.SetLazyValue(this, SetColor_ValueInner, value, logOwnerWarning);
		}
		private void SetColor_ValueInner(uint value)
		{
			_color.SetValueInner(value);
		}

		#endregion Implement
	}
}
