/*
 * Builds the editable detail form for a single layer and the data object it edits.
 * InitDetailSections returns one section with two items that read and write a LayerDetailData
 * through their Getter and Setter lambdas: a required name, and an integer duplication count
 * checked by DuplicationValidator. LayerDetailData is filled from an ILayer, and the form edits
 * that copy.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Java.IO;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Converters;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio.Validators;
using Gartatec.M2CloudClient;
using Gartatec.Utilities;

namespace Gartatec.ValvoLio.ShapeDetails.LayerDetails
{
    public class LayerDetailsLayout : DetailItemsLayout<LayerDetailData>
    {
        public LayerDetailsLayout(Context context) : base(context)
        { }

        protected override List<DetailSection> InitDetailSections()
        {
            List<DetailSection> sections = new List<DetailSection>();

            var section = new DetailSection(this);
            sections.Add(section);

            // The name item gets a RequiredValidator before it is added to the section.
            var nameItem = new EditTextItem<LayerDetailData>(this)
            {
                Title = GetString(Resource.String.name),
                Getter = (l => l.Name),
                Setter = ((l, name) => l.Name = name)
            };
            nameItem.AddValidator(new Droid.Validators.RequiredValidator(Context));
            section.AddItem(nameItem);

            // The input type allows a minus sign, so zero or negative counts can be typed;
            // DuplicationValidator rejects them because it only accepts values of 1 or more.
            // Whether the field can be edited is decided by the license check in IsEnableFunc.
            var duplicationItem = new EditTextItem<LayerDetailData, int>(this)
            {
                Title = GetString(Resource.String.duplication),
                InputType = InputTypes.NumberFlagSigned | InputTypes.ClassNumber,
                IsEnableFunc = () => M2Client.Instance.License.IsLayerDuplicationEnabled(),
                Converter = IntergerConverter.Instance,
                Getter = l => l.Duplication,
                Setter = (l, duplication) => l.Duplication = duplication
            };
            duplicationItem.AddValidator(new DuplicationValidator(Context));
            section.AddItem(duplicationItem);

            return sections;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object and implements Java's ISerializable, so this holder is a
    /// Java-side object as well as a plain pair of properties.
    /// </summary>
    public class LayerDetailData : Java.Lang.Object, ISerializable
    {
        public string Name { get; set; }
        public int Duplication { get; set; }

        public LayerDetailData() { }

        /// <summary>
        /// Copies Name and Duplication from the layer; later edits change only this copy, not the
        /// layer.
        /// </summary>
        public LayerDetailData(ILayer layer)
        {
            Name = layer.Name;
            Duplication = layer.Duplication;
        }
    }
}
