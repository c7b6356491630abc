/*
 * This settings screen shows two sections, label fonts and dimension fonts, each with a typeface
 * item, a size item and a colour item. Every item reads its current value from Setting through a
 * Getter and applies a choice through a Setter. Both colour items use the launcher built in
 * RegisterForActivityResult. That method must therefore run before InitDetailSections, or the
 * colour items are built with a null launcher.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Typeface, size and colour of the label font and of the dimension font. Each setter writes
    /// the setting and updates every drawing scheme, so the drawing shows the change at once.
    /// </summary>
    class FontSettingsLayout : DetailItemsLayout<string>
    {
        /// <summary>
        /// One launcher serves both colour items; the item that starts it supplies the action that
        /// receives the picked colour.
        /// </summary>
        private DetailItemLauncher<Color?> _pickColorLauncher;

        public FontSettingsLayout(Context context) : base(context)
        {
        }

        public override void RegisterForActivityResult(IActivityResultLauncherRegister creator)
        {
            // Registered before the activity starts, as the result API requires.
            _pickColorLauncher = new DetailItemLauncher<Color?>(action => creator.RegisterForActivityResult(
                new PickColorContract(), new PickColorCallback(action)));
        }

        /// <summary>
        /// The two sections mirror each other item for item, so a change to one usually needs the
        /// same change in the other.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            var labelSection = new DetailSection(this) { Title = GetString(Resource.String.label_fonts), BoldTitle = true };
            // The typeface is stored by name: the setter turns it into a name with
            // GetTypefaceName, and the getter turns the stored name back into a typeface.
            labelSection.AddItem(new FontItem<string>(this)
            {
                Getter = s => TypefaceUtil.GetTypeface(Setting.LabelFontName),
                Setter = (s, t) => { Setting.LabelFontName = TypefaceUtil.GetTypefaceName(t); DrawScheme.SetLabelTypeface(t); }
            });
            // The size is stored as the int value of the FontSizeOption and mapped back with
            // GetFontOptionFromInt; the list offers every value of the enum.
            labelSection.AddItem(new ListItem<string, FontSizeOption>(this)
            {
                Title = GetString(Resource.String.normal_fragment_size_title),
                Data = CommonUtil.EnumToList<FontSizeOption>(),
                Getter = s => DrawScheme.GetFontOptionFromInt(Setting.LabelFontSize),
                Setter = (s, o) => { Setting.LabelFontSize = (int)o; DrawScheme.SetLabelTextSize(o); }
            });
            // The colour is stored in Setting as it is, with no conversion, unlike the typeface
            // and the size.
            labelSection.AddItem(new ColorItem<string>(this, _pickColorLauncher)
            {
                Title = GetString(Resource.String.normal_fragment_color_title),
                Getter = s => Setting.LabelFontColor,
                Setter = (s, c) => { Setting.LabelFontColor = c; DrawScheme.SetLabelTextColor(c); }
            });

            var dimensionSection = new DetailSection(this) { Title = GetString(Resource.String.dimension), BoldTitle = true };
            dimensionSection.AddItem(new FontItem<string>(this)
            {
                Getter = s => TypefaceUtil.GetTypeface(Setting.DimensionFontName),
                Setter = (s, t) => { Setting.DimensionFontName = TypefaceUtil.GetTypefaceName(t); DrawScheme.SetDimensionTypeface(t); }
            });
            dimensionSection.AddItem(new ListItem<string, FontSizeOption>(this)
            {
                Title = GetString(Resource.String.normal_fragment_size_title),
                Data = CommonUtil.EnumToList<FontSizeOption>(),
                Getter = s => DrawScheme.GetFontOptionFromInt(Setting.DimensionFontSize),
                Setter = (s, o) => { Setting.DimensionFontSize = (int)o; DrawScheme.SetDimensionTextSize(o); }
            });
            dimensionSection.AddItem(new ColorItem<string>(this, _pickColorLauncher)
            {
                Title = GetString(Resource.String.normal_fragment_color_title),
                Getter = s => Setting.DimensionFontColor,
                Setter = (s, c) => { Setting.DimensionFontColor = c; DrawScheme.SetDimensionTextColor(c); }
            });

            // The order of this list is the order shown on screen, with the label fonts first.
            return new List<DetailSection> { labelSection, dimensionSection };
        }
    }
}
