/*
 * Defines the common plan shape contract: a repetition count, its assignments with a lookup by
 * AssignType, an optional count position, a product flag and a callback for assignment changes.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IPlanShape : IShape
    {
        Int32 Repetition { get; set; }

        IEnumerable<IAssignment> Assignments { get; }
        IAssignment GetAssignment(AssignType at);

        /// <summary>
        /// A nullable point, so a plan shape may have no count assignment position.
        /// </summary>
        Nullable<Point2d> CountAssignmentPos { get; }

        Boolean HasProduct { get; }

        /// <summary>
        /// The callback receives the changed assignment, the product it held first before the
        /// change, and a surface flag.
        /// </summary>
        void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, Boolean surface);
    }
}
