/*
 * A single shared do-nothing shape. It reports no shape or geometry type, has no parent or model,
 * and refuses traversal. It ignores parent and in-model assignments, and it reads and writes no
 * XML.
 */
using Gartatec.Xmlable;
using System.ComponentModel;
using System.Xml;

namespace Gartatec.Fep.Model.Shapes {
	[Xmlable("EmptyShape", IsUnique = true)]
	class EmptyShape : IShape {
		/// <summary>
		/// Created once when the type loads; since the constructor is private, Instance is the only
		/// way to reach it.
		/// </summary>
		private static EmptyShape _instance = new EmptyShape();

		private EmptyShape() { }

		public static IShape Instance { get { return _instance; } }

		#region OnPropertyChanged()
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
		#endregion

		#region IShape的类型和布局

		public ShapeType ShapeType { get { return ShapeType.None; } }
		public GeoType GeoType { get { return GeoType.None; } }

		public bool Traverse(IShapeEnumerator se) {
			return false;
		}

		/// <summary>
		/// The setter discards the value, so Parent always reads null.
		/// </summary>
		public IShape Parent { get { return null; } set { } }
		public IModel Model { get { return null; } }
		public bool EverInModel { get { return false; } set { } }

		#endregion

		#region IXmlable Members

		public void FromXml(XmlElement xmlEle, IXmlContext cnt) {
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt) {
		}

		#endregion

	}
}
