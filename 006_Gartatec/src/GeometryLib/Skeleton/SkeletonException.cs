/*
 * Exception for errors raised by the skeleton code, carrying only a message.
 */
using System;

namespace Gartatec.GeometryLib.Skeleton
{
    [Serializable]
	public class SkeletonException : Exception
	{
        public SkeletonException(string message)
            : base(message)
        {
        }
	}
}
