/*
 * Describes a point shape carrying one count assignment. It has an absolute Position and a
 * RelativePos, a symbol vector and a reflection flag.
 */
using System;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IPlanCount : IPointShape, IPlanShape
    {
        IAssignment CountAssignment { get; }

        Point2d Position { get; set; }
        Point2d RelativePos { get; set; }
        /// <summary>
        /// IsValid is get-only.
        /// </summary>
        Boolean IsValid { get; }
        Vector2d SymbolVector { get; set; }
        Boolean SymbolReflected { get; set; }
        /// <summary>
        /// Takes no arguments and returns nothing, so it can work only from state the instance
        /// already holds.
        /// </summary>
        void UpdateAbsolutePos();
    }
}
