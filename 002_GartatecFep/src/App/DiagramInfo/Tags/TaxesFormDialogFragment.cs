/*
 * Dialog that edits one TaxData, made of a name and a percentage rate, for the tax list. OnCreate
 * takes the TaxesViewModel scoped to the hosting activity and binds its ItemToBeEdited, so the
 * dialog and the list screen work on the same edit object. CreateEditLayout then builds a form
 * with one section of two fields bound to that object.
 */
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using Gartatec.Droid.Converters;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Validators;
using Gartatec.Fep.App.Taxes;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Models;
using Gartatec.Measurement;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App.DiagramInfo.Tags
{
    public class TaxesFormDialogFragment : DetailItemsDialogFragment<TaxData>
    {
        private TaxesViewModel _viewModel;

        public static TaxesFormDialogFragment Create(FragmentActivity fa, Action<DetailItemsDialogFragment<TaxData>> doneAction)
        {
            var dlg = new TaxesFormDialogFragment();
            dlg.SetActions(fa, doneAction, null);
            return dlg;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = TaxesViewModel.CreateViewModel(Activity);
            DataContext = _viewModel.ItemToBeEdited;
        }

        protected override DetailItemsLayout<TaxData> CreateEditLayout(TaxData dataContext)
        {
            // The right-hand DataContext resolves to the fragment's property, so the form binds
            // the view model's item rather than the dataContext argument.
            return new TaxesFormLayout(Context)
            {
                DataContext = DataContext,
            };
        }

        private class TaxesFormLayout : DetailItemsLayout<TaxData>
        {
            public TaxesFormLayout(Context context) : base(context)
            {
            }

            protected override List<DetailSection> InitDetailSections()
            {
                var result = new List<DetailSection>();
                var section = new DetailSection(this);
                var nameItem = new EditTextItem<TaxData>(this)
                {
                    Title = GetString(Resource.String.label_tax_name),
                    Property = nameof(TaxData.TaxName),
                };
                nameItem.AddValidator(new RequiredValidator(Context));
                section.AddItem(nameItem);
                // The rate is edited as a percentage and shown with three decimals: a stored
                // 0.0825 formats as 8.250% under an en-US culture. An unset TaxRate is presented
                // as PrecisionDouble.Empty.
                section.AddItem(new EditTextItem<TaxData, PrecisionDouble>(this)
                {
                    Title = GetString(Resource.String.text_tax),
                    Converter = PrecisionDoublePercentConverter.Instance,
                    Formatter = r => r.Value.ToString("P3"),
                    Getter = (TaxData d) => d.TaxRate.HasValue? d.TaxRate.Value : PrecisionDouble.Empty,
                    Setter = (d, v) => d.TaxRate = v
                });
                result.Add(section);
                return result;
            }
        }
    }

}
