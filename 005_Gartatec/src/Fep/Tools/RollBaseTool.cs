/*
 * Base for roll tools, exposing the host's RollContext, or null for other hosts.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Tools;

public class RollBaseTool : Tool
{
    public RollBaseTool(ToolManager toolManager) : base(toolManager)
    {
    }

    protected RollContext RollContext => (Host as IRollToolHost)?.RollContext;
}
