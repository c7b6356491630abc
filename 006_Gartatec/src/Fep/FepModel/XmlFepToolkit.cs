/*
 * Extension methods that write a MeasureSetting as a named child element with seven integer
 * attributes and read it back. Reading starts from a setting built from the shape defaults, so a
 * missing element or attribute leaves the default value for that field.
 */
using Gartatec.Measurement;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.Fep.FepModel
{
	public static class XmlFepToolkit
	{
        public static void ToChildElement(this XmlElement xmlEle, IXmlContext cnt, string name, MeasureSetting setting ) {
            // A null setting writes no element, which the reader later turns into the defaults.
            if( setting == null ) return;
            XmlElement xmlSetting = cnt.CreateElement( name );
            xmlEle.AppendChild( xmlSetting );

            // Enums are stored as their integer values, so renumbering one of these enums would
            // change how saved documents read back.
            xmlSetting.SetAttribute( "measureSystem", (int)setting.MeasureSystemSetting );
            xmlSetting.SetAttribute( "lengthUnit", (int)setting.LengthUnitSetting );
            xmlSetting.SetAttribute( "lengthPrecision", (int)setting.LengthPrecisionSetting );
            xmlSetting.SetAttribute( "areaUnit", (int)setting.AreaUnitSetting );
            xmlSetting.SetAttribute( "areaPrecision", (int)setting.AreaPrecisionSetting );
            xmlSetting.SetAttribute( "volumeUnit", (int)setting.VolumeUnitSetting );
            xmlSetting.SetAttribute( "volumePrecision", (int)setting.VolumePrecisionSetting );
        }

        public static MeasureSetting FromChildElementMeasureSetting( this XmlElement xmlEle, IXmlContext cnt, string name ) {
            MeasureSetting setting = new MeasureSetting( FepShapeSettings.DefaultMeasureSetting );
            if( xmlEle == null ) return setting;
            // xmlEle[name] returns the first child element with that name; if there is none, the
            // default-based setting is returned.
            xmlEle = xmlEle[name]; if( xmlEle == null ) return setting;

            // Each read passes the field's current default as the fallback value, and the
            // resulting integer is cast back to its enum.
            setting.MeasureSystemSetting = (MeasureSystem)xmlEle.GetInt32Attribute( "measureSystem", (int)setting.MeasureSystemSetting );
            setting.LengthUnitSetting = (LengthUnit)xmlEle.GetInt32Attribute( "lengthUnit", (int)setting.LengthUnitSetting );
            setting.LengthPrecisionSetting = (LengthPrecision)xmlEle.GetInt32Attribute( "lengthPrecision", (int)setting.LengthPrecisionSetting );
            setting.AreaUnitSetting = (AreaUnit)xmlEle.GetInt32Attribute( "areaUnit", (int)setting.AreaUnitSetting );
            setting.AreaPrecisionSetting = (AreaPrecision)xmlEle.GetInt32Attribute( "areaPrecision", (int)setting.AreaPrecisionSetting );
            setting.VolumeUnitSetting = (VolumeUnit)xmlEle.GetInt32Attribute( "volumeUnit", (int)setting.VolumeUnitSetting );
            setting.VolumePrecisionSetting = (VolumePrecision)xmlEle.GetInt32Attribute( "volumePrecision", (int)setting.VolumePrecisionSetting );
            return setting;
        }
	}
}
