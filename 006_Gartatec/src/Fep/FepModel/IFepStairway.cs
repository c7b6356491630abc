/*
 * Describes a stairway that is also a top-level shape, with a covering style, a description, a
 * steps-per-break count and a read-only list of stair plan regions.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel
{
    public interface IFepStairway : IStairway, IFepTopLevelShape
    {
        StairCoveringStyle CoveringStyle { get; set; }
        String Description { get; set; }
        Int32 StepPerBreak { get; set; }

        IList<IStairPlanRegion> StairRegions { get; }
        /// <summary>
        /// Takes one stair plan region and returns a list of shapes for it.
        /// </summary>
        IList<IShape> GetStairRegionSource(IStairPlanRegion plan);

        /// <summary>
        /// Takes no arguments and returns nothing, so it works only from state the stairway already
        /// holds.
        /// </summary>
        void UpdatePlanCounts();
    }
}
