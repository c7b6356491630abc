/*
 * Base for drag handles tied to one shape. The handle's position is computed on demand from its
 * target, Start and Commit are forwarded to an executer, and hit testing runs in the target's
 * local space.
 */
using System;
using System.Numerics;

namespace Gartatec.Sketchs
{
	/// <summary>
	/// Handle はハンドルを中心とする位置を表現します。
	/// 1 回の操作でハンドル位置を上下できるのは上下方向ひとつのみと決めるならば、
	/// ハンドルは上下左右の 4 方向に対してひとつあればよく。任意の方向へ拡大縮小させるならば
	/// 任意の方向に対して 4 方向に対してひとつあれば方向が制限できるような位置へのハンドルとして作用します。
	/// </summary>
	public abstract class Handle<T> : IHandle where T : IShape
	{
		public T Target { get; private set; }
		
		public Vector2 Location => LocationProvider.Invoke(Target);

		public IHandleExecuter Executer { get; private set; }

		public Func<T, Vector2> LocationProvider { get; private set; }


		IShape IHandle.Target => (IShape)Target;

		protected Handle(T target, Func<T, Vector2> locationProvider, IHandleExecuter executer)
		{
			Target = target;
			LocationProvider = locationProvider;
			Executer = executer;
		}

		public void Start()
		{
			// When Executer is null, both Start and Commit do nothing.
			Executer?.Start(this);
		}

		public void Commit(Vector2 offset)
		{
			Executer?.Execute(this, offset);
		}
		
		public bool Contains(Vector2 point)
		{
			if(Target.Transform.IsIdentity) { return DoContains(point); }

			// Maps the point through the inverse of the target's transform, so DoContains always
			// gets untransformed target coordinates; the identity case skips the inversion.
			return DoContains(Target.Transform.Invert().TransformPoint(point));
		}

		protected abstract bool DoContains(Vector2 point);
	}
}
