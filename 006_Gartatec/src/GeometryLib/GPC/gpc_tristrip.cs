using System.Collections.Generic;


namespace Gartatec.GeometryLib.GPC
{
    /*
    ===========================================================================

                                Public Data Types

    ===========================================================================
    */
    internal class gpc_tristrip : List<gpc_vertex[]>
    {
    }
}
