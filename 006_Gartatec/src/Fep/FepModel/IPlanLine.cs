/*
 * Describes a frame line that is also a plan shape. It has count and linear assignments, an
 * assignable flag and a settable SourceLine frame line.
 */
using System;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IPlanLine : IFrameLine, IPlanShape
    {
        IAssignment CountAssignment { get; }
        /// <summary>
        /// CountAssignmentOnFrom is read-only in this interface, and ReverseAssignmentOnFrom is the
        /// declared way to change it.
        /// </summary>
        Boolean CountAssignmentOnFrom { get; }
        void ReverseAssignmentOnFrom();

        IAssignment LinearAssignment { get; }

        Boolean IsAssignable { get; set; }

        IFrameLine SourceLine { get; set; }
    }
}
