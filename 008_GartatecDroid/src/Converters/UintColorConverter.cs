/*
 * Converts between a uint color value and an Android Color through the ToColor and ToUInt
 * extensions, shared through the single Instance; ConvertBack always reports success.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.Converters
{
	public class UintColorConverter : ValueConverter<uint, Color>
    {
        public static readonly UintColorConverter Instance = new UintColorConverter();

        private UintColorConverter()
        {
        }

        public override Color Convert(uint value)
        {
            return value.ToColor();
        }

        public override System.Tuple<bool, uint> ConvertBack(Color value)
        {
            return new System.Tuple<bool, uint>(true, value.ToUInt());
        }
    }
}
