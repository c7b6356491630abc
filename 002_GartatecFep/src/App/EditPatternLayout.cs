/*
 * Builds the edit form for a tile pattern in two sections. The first is a text field bound by
 * property name to FepID. The second, for default grout, holds a grout product picker and a grout
 * width combo. The picker and combo read and write the pattern through Getter and Setter lambdas.
 * The picker receives ProductDatabase at the moment InitDetailSections runs.
 */
using Android.Content;
using Android.Views;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.App.Pattern;
using Gartatec.ValvoLio;
using Gartatec.Production;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class EditPatternLayout : DetailItemsLayout<ITilePattern>
    {
        /// <summary>
        /// Set in the object initializer by EditPatternDialogFragment; InitDetailSections copies
        /// its current value into the grout product item.
        /// </summary>
        public IProductDatabase ProductDatabase { get; set; }

        public EditPatternLayout(Context context) : base(context)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var section = new DetailSection(this);
            sections.Add(section);
            // Bound through the string "FepID", so this text must follow any rename of that
            // property.
            section.AddItem(new EditTextItem<ITilePattern>(this)
            {
                Title = GetString(Resource.String.catalog_number),
                Property = "FepID",
            });

            section = new DetailSection(this)
            {
                Title = GetString(Resource.String.tp_default_grout_products),
            };
            sections.Add(section);

            // Getter and Setter work on the pattern passed in, so the picker changes GroutProduct
            // on the bound pattern.
            section.AddItem(new GroutProductItem(this)
            {
                Title = GetString(Resource.String.grout_product),
                ProductDatabase = ProductDatabase,
                Getter = (p) => p.GroutProduct,
                Setter = (p, g) =>p.GroutProduct = g,
            });

            // Choices come from TilePatternHelper's default list. The same formatter renders both
            // the selected width and the list entries, and GroutLengthConverter is used as the
            // item's converter for the double value.
            var groutWidths = TilePatternHelper.CreateDefaultGroutWidths();
            section.AddItem(new ComboItem<ITilePattern, double>(this)
            {
                Title = GetString(Resource.String.grout_width),
                Converter = GroutLengthConverter.Instance,
                Data = groutWidths,
                Getter = (p) => p.GroutWidth,
                Setter = (p, w) => p.GroutWidth = w,
                Formatter = TilePatternHelper.GroutWidthFormatter,
                ListFormatter = TilePatternHelper.GroutWidthFormatter,
            });
            return sections;
        }

    }
}
