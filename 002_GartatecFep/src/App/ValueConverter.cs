/*
 * One-way converters that turn trade types, top-level shapes and layers into display text for the
 * combo items of the new item form. A null shape or layer becomes empty text. ConvertBack returns
 * null in each converter, so no value is parsed back from text.
 */
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using System;


namespace Gartatec.Fep.App
{
    class TradeConverter : ValueConverter<TradeType, string>
    {
        public override string Convert(TradeType value)
        {
            // Shows the enum member name.
            return value.ToString();
        }

        public override Tuple<bool, TradeType> ConvertBack(string value)
        {
            return null;
        }
    }
    class TopLevelConverter : ValueConverter<ITopLevelShape, string>
    {
        public override string Convert(ITopLevelShape value)
        {
            return value?.Label ?? string.Empty;
        }

        public override Tuple<bool, ITopLevelShape> ConvertBack(string value)
        {
            return null;
        }
    }

    class LayerConverter : ValueConverter<ILayer, string>
    {
        public override string Convert(ILayer value)
        {
            return value?.Name ?? string.Empty;
        }

        public override Tuple<bool, ILayer> ConvertBack(string value)
        {
            return null;
        }
    }
}
