using System.Runtime.CompilerServices;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Tests
{
    /// <summary>The model set-up that the app's start (AppContext.InitializeFep) does, once for every test;
    /// FepShape.Initialize, whose settings are kept per thread, stays in the tests.</summary>
    internal static class ModelSetup
    {
        [ModuleInitializer]
        internal static void Initialize()
        {
            XmlableFactory.InitAssemblyXmlalbe<IShape>();
            Shape.Factory = FepShapeFactory.Instance;
            ProductLocalization.LocalizationFunction = key => key;
        }
    }
}
