/*
 * Serializes the sketch Rect type as a JSON object with the lowercase keys x, y, width and height,
 * and rebuilds it from those four keys. It is registered in JsonSetting.DefaultSetting.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gartatec.Sketchs.Json
{
    public class RectConverter : JsonConverter<Rect>
    {
        public override void WriteJson(JsonWriter writer, Rect value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(value.X);
            writer.WritePropertyName("y");
            writer.WriteValue(value.Y);
            writer.WritePropertyName("width");
            writer.WriteValue(value.Width);
            writer.WritePropertyName("height");
            writer.WriteValue(value.Height);
            writer.WriteEndObject();
        }

        public override Rect ReadJson(JsonReader reader, Type objectType, Rect existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var json = JObject.Load(reader);
            // JObject lookups match the key names exactly as WriteJson wrote them, and the
            // constructor takes position first and then size.
            return new Rect(json["x"].Value<float>(), json["y"].Value<float>(), json["width"].Value<float>(), json["height"].Value<float>());
        }
    }
}
