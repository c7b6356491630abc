namespace Gartatec.Fep.FepModel
{
    using System.Collections.Generic;
    using Gartatec.Fep.Model;
    using Gartatec.Production;

    /// <summary>
    /// A layer with its plan counts and the products assigned in it (answered by FepLayer).
    /// </summary>
    public interface IFepLayer : ILayer, ITopShapesContainer
    {
        IList<ITopPlanCount> PlanCounts { get; }
        void UpdateProducts();
    }
}
