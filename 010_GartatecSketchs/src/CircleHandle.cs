/*
 * A circular drag handle of radius 8 centred on the location its provider computes from the
 * target. Hit testing adds 4 units of slack, so a point within 12 units counts.
 */
using System;
using System.Numerics;

namespace Gartatec.Sketchs
{
    public class CircleHandle<T> : Handle<T>, ICircleHandle where T : IShape
    {
        public float Radius => 8;

        public CircleHandle(T target, Func<T, Vector2> locationProvider, IHandleExecuter executer)
            :base(target, locationProvider, executer)
        {

        }
        protected override bool DoContains(Vector2 point)
        {
            var radius = Radius + 4;
            return Location.DistanceSquared(point) <= radius * radius;
        }
    }
}
