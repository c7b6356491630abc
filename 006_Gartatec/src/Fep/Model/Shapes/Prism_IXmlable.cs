/*
 * Loads and saves a prism: shape id, photos, floor, both wall lists, label and label position.
 * Load ends with one change notification.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using System.Xml;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism
	{
		#region Gartatec.Xmlable.IXmlable

		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
			XmlModellToolkit.LoadPhotos(this, xmlEle, cnt, "photos");

			_floor = XmlToolkit.FromChildElement(xmlEle, cnt, "floor") as IFloor;
			// The XML must contain a floor element that loads as an IFloor, because its Parent is
			// set without a null check.
			_floor.Parent = this;

			// Both wall lists are filled in place, so their owner stays this prism.
			XmlToolkit.FromChildElement(xmlEle, cnt, "walls", _walls);
			XmlToolkit.FromChildElement(xmlEle, cnt, "missingWalls", _missingWalls);

			SetLabel(XmlToolkit.GetAttribute(xmlEle, "label"));
			// When labelPos is absent from the XML, the current position is kept.
			SetLabelPos(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "labelPos", _labelPos.Value));

			OnPropertyChanged(null);
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
			XmlModellToolkit.SavePhotos(this, xmlEle, cnt, "photos");

			XmlToolkit.ToChildElement(xmlEle, cnt, "floor", _floor);

			XmlToolkit.ToChildElement(xmlEle, cnt, "walls", _walls);
			XmlToolkit.ToChildElement(xmlEle, cnt, "missingWalls", _missingWalls);

			XmlToolkit.SetAttribute(xmlEle, "label", _label.Value);
			XmlGeoToolkit.SetAttribute(xmlEle, "labelPos", _labelPos.Value);
		}
		#endregion Gartatec.Xmlable.IXmlable
	}
}
