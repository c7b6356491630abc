using System;
using System.Xml.Schema;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Delegate to filter relevant assignments
    /// </summary>
    /// <param name="ag">the assignment to filter</param>
    /// <returns>true to filter out the specified assignment</returns>
    public delegate bool AssignmentFilterOut(IAssignment ag);
}
