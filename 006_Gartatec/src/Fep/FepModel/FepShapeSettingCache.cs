using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// The shape settings that FepShapeSettings keeps per thread, taken from the thread that makes
    /// the cache; Apply puts them in force on the calling thread (FepShape.Initialize), so a worker
    /// thread reads plans with the same settings.
    /// </summary>
    public class FepShapeSettingCache
    {
        readonly MeasureSetting _measureSetting;
        readonly FepShapeSettings _metric;
        readonly FepShapeSettings _imperial;
        readonly FepGeneralSetting _general;

        public FepShapeSettingCache()
        {
            _measureSetting = FepShapeSettings.DefaultMeasureSetting;
            _metric = FepShapeSettings.MetricInstance;
            _imperial = FepShapeSettings.ImperialInstance;
            _general = FepShapeSettings.GeneralSetting;
        }

        public void Apply()
        {
            FepShapeSettings.DefaultMeasureSetting = _measureSetting;
            FepShapeSettings.MetricInstance = _metric;
            FepShapeSettings.ImperialInstance = _imperial;
            FepShapeSettings.GeneralSetting = _general;
            Shape.Settings = FepShapeSettings.CurrentInstance;
        }
    }
}
