/*
 * Holds Image, a shape anchored at its bottom centre, and Sketch, the top-level container. Sketch
 * keeps three linked lists: every shape in insertion order, the selected shapes, and the handles
 * made for them. Its public views skip hidden shapes. Adding a shape sets its Parent to the sketch
 * and removing clears it, which the Handles view depends on. Point queries are mapped through the
 * sketch's transform first and then through each shape's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Gartatec.Geometries;

namespace Gartatec.Sketchs
{
	public class Image : Shape
	{
		public override string ShapeType => "Image";
		
		/// <summary>
		/// Getter-only with no initializer, so it stays 0×0 unless a subclass overrides it.
		/// </summary>
		public virtual Size Size { get; }

		public Vector2 Location { get; set; }
		
		public Image()
		{
		}

		protected override Rect DoGetBounds()
		{
			// Location is the bottom centre: Location (100,200) with Size 40×30 gives a rectangle
			// at (80,170) sized 40×30.
			return new Rect(new Vector2(Location.X - Size.Width * 0.5f, Location.Y - Size.Height), Size);
		}

		protected override bool DoContains(Vector2 point)
		{
			return DoGetBounds().Contains(point);
		}
	}

	public class Sketch : Shape
	{
		public override string ShapeType => "Sketch";

		public IEnumerable<IShape> AllShapes => _shapes;

		public IEnumerable<IShape> Shapes => _shapes.Where(s => !s.IsHidden);

		public IEnumerable<IShape> Selection => _selection.Where(s => !s.IsHidden);

		/// <summary>
		/// Keeps only handles whose target still has a Parent and is visibly selected. Handles of
		/// removed shapes remain in the list but are filtered out here.
		/// </summary>
		public IEnumerable<IHandle> Handles => _handles.Where(h => h.Target.Parent != null && Selection.Contains(h.Target));

		public override Matrix3x2 Transform
		{
			get => base.Transform;
			set
			{
				base.Transform = value;
				TransformChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler SelectionChanged;
		public event EventHandler TransformChanged;
		public event EventHandler ShapeAdded;

		private readonly LinkedList<IShape> _selection = new LinkedList<IShape>();
		private readonly LinkedList<IHandle> _handles = new LinkedList<IHandle>();
		private readonly LinkedList<IShape> _shapes = new LinkedList<IShape>();

		public Sketch()
		{
		}

		public Sketch(IEnumerable<IShape> shapes)
		{
			foreach(var shape in shapes)
			{
				// Adds the shapes without raising ShapeAdded.
				DoAddShape(shape);
			}
		}

		public void AddShape(IShape shape)
		{
			DoAddShape(shape);
			ShapeAdded?.Invoke(this, EventArgs.Empty);
		}

		public void AddShapes(IEnumerable<IShape> shapes)
		{
			foreach(var shape in shapes)
			{
				DoAddShape(shape);
			}
			// Raised once after the whole batch. If a duplicate throws partway, the shapes before
			// it stay added and no event is raised.
			ShapeAdded?.Invoke(this, EventArgs.Empty);
		}

		private void DoAddShape(IShape shape)
		{
			// Duplicates throw ArgumentException, and the check walks the whole list.
			if(_shapes.Contains(shape)) { throw new ArgumentException(string.Format("{0} already exists.", shape)); }

			shape.Parent = this;
			_shapes.AddLast(shape);
		}

		public void RemoveShape(IShape shape)
		{
			shape.Parent = null;
			_shapes.Remove(shape);

			if(Selection.Contains(shape))
			{
				_selection.Remove(shape);
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void RemoveShapes(IEnumerable<IShape> shapes)
		{
			foreach(var shape in shapes)
			{
				RemoveShape(shape);
			}
		}

		public void ClearSelection()
		{
			// Hidden selections count too, and the event is raised only if anything was selected.
			if(_selection.Count > 0)
			{
				_selection.Clear();
				_handles.Clear();
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void SelectShape(IShape shape)
		{
			// There is no duplicate check, so selecting a shape twice adds it and its handles
			// twice.
			_selection.AddLast(shape);

			var handles = HandleProvider.CreateHandles(shape);
			// HandleProvider may return null or an empty array, and either adds no handles.
			if(handles != null && handles.Length != 0)
			{
				foreach(var handle in handles)
				{
					_handles.AddLast(handle);
				}
			}

			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		public IHandle HitTestHandle(Vector2 point)
		{
			// Maps the point into sketch space once; each handle then maps it into its own
			// target's space.
			var inverted = this.InvertPoint(point);

			return Handles.FirstOrDefault(h => h.Contains(inverted));
		}

		protected override Rect DoGetBounds()
		{
			// Because of this, Bounds, Frame, Center and the inherited Contains all throw on a
			// Sketch.
			throw new NotSupportedException();
		}

		protected override IShape DoHitTest(Vector2 point, Func<IShape, bool> predicate)
		{
			// Hidden shapes are skipped; the first shape added wins.
			foreach(var shape in Shapes)
			{
				// The predicate is never applied to the Sketch itself; it is only passed down to
				// each child.
				var hit = shape.HitTest(point, predicate);
				if(hit != null) { return hit; }
			}

			return null;
		}
	}
}
