/*
 * Holds the settings for a roll estimate: a direction and a layout setting. The layout setting
 * starts as a new instance rather than null.
 */
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Model
{
    public class RollEstimateOption
    {
        protected RollEstDirection _estDirection;

        public RollEstDirection EstDirection
        {
            get { return _estDirection; }
            set { _estDirection = value; }
        }

        public LayoutSetting LayoutOptions
        {
            get { return _layoutSetting; }
            set { _layoutSetting = value; }        
        }

        protected LayoutSetting _layoutSetting = new LayoutSetting();
    }
}
