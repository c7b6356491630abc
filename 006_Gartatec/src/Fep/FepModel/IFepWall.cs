/*
 * Extends the wall contract with a single settable Boolean, SelfCovable.
 */
using System;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IFepWall : IWall
    {
        Boolean SelfCovable { get; set; }
    }
}
