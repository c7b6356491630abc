/*
 * Callbacks that IShape.Traverse receives to visit shapes, with enter and leave hooks.
 */
using System;

namespace Gartatec.Fep.Model
{
	public interface IShapeEnumerator
	{
		bool EnumrateShape(IShape shape);
		bool Skip(IShape shape);
		bool SkipLines { get; }
		void OnEnter(IShape shape, Type type);
		void OnLeave(IShape Shape, Type type);
	}
}
