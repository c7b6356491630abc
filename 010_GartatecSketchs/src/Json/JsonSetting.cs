/*
 * Shared Newtonsoft.Json settings that write property names in camel case and send Matrix3x2 and
 * Rect values through the two custom converters. Pass DefaultSetting to serializer calls to get
 * both behaviours together.
 */
using System.Collections.Generic;
using System.Numerics;
using SkiaSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Gartatec.Sketchs.Json
{
    public static class JsonSetting
    {
        /// <summary>
        /// Json设置
        /// </summary>
        public static readonly JsonSerializerSettings DefaultSetting = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new Matrix32Converter(), new RectConverter() },
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };
    }
}
