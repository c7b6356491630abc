/*
 * Serializes a System.Numerics Matrix3x2 as a flat JSON array of six numbers in row order M11,
 * M12, M21, M22, M31, M32, and reads the same array back. It is registered in
 * JsonSetting.DefaultSetting, so any Matrix3x2 property takes this form.
 */
using System;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gartatec.Sketchs.Json
{
    public class Matrix32Converter : JsonConverter<Matrix3x2>
    {
        public override void WriteJson(JsonWriter writer, Matrix3x2 value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            writer.WriteValue(value.M11);
            writer.WriteValue(value.M12);
            writer.WriteValue(value.M21);
            writer.WriteValue(value.M22);
            writer.WriteValue(value.M31);
            writer.WriteValue(value.M32);
            writer.WriteEndArray();
        }

        public override Matrix3x2 ReadJson(JsonReader reader, Type objectType, Matrix3x2 existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var json = JArray.Load(reader);
            // Array positions map straight to the constructor arguments in the order written
            // above. For example, [1,0,0,1,10,20] reads back as the identity matrix translated by
            // (10,20).
            return new Matrix3x2(json[0].Value<float>(), json[1].Value<float>(), json[2].Value<float>(), json[3].Value<float>(), json[4].Value<float>(), json[5].Value<float>());
        }
    }
}
