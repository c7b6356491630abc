/*
 * Carries an array of shapes to event handlers, keeping the caller's array reference as-is.
 */
using System;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.ViewModels
{
    public class ShapeEventArgs : EventArgs
    {
        public ShapeEventArgs(IShape[] shapes)
        {
            Shapes = shapes;
        }
        public IShape[] Shapes { get; set; }
    }
}
