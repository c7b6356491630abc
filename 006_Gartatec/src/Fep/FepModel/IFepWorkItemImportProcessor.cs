/*
 * A single-method hook: Process takes a work item and returns a work item. The work sheet's
 * ImportEstimation overloads accept it as an optional argument.
 */
namespace Gartatec.Fep.FepModel
{
    public interface IFepWorkItemImportProcessor
    {
        IFepWorkItem Process(IFepWorkItem wi);
    }
}
