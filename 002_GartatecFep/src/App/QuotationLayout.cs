/*
 * Builds the editable detail view of a quotation worksheet. It creates a list of bound items
 * (name, type, bill-to and ship-to contacts, currency, profit margin, tax, totals, freight,
 * discount, deposit and note), and every item is placed in one section. Each item reads and writes
 * the bound IFepWorkSheet (DataContext) through a Property name or Getter/Setter lambdas.
 * AffectedItems links make an edit to an input redraw the derived total labels. The tax item
 * receives the launcher field at the moment it is built, so it only gets a launcher if
 * RegisterForActivityResult has run first. Contact and note texts are edited in dialog fragments
 * whose confirm callbacks write back to DataContext, redraw the item and raise ValueChanged.
 */
using System.Collections.Generic;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Converters;
using Gartatec.Fep.FepModel;
using Android.Content;
using Android.Util;
using Android.Text;
using Gartatec.Droid;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Converters;
using Gartatec.Fep.Utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    /// <summary>
	/// 报价单内容样式视图
	/// </summary>
    public class QuotationLayout : DetailItemsLayout<IFepWorkSheet>
    {
        /// <summary>
        /// Launcher for the tax-picking activity; null until RegisterForActivityResult assigns it,
        /// and then handed to the tax item in InitDetailSections.
        /// </summary>
        private DetailItemLauncher<TaxData> _pickTaxLauncher;

        /// <summary>
        /// The four constructors mirror the standard Android view constructor overloads, so the
        /// layout can be created in code or inflated from XML.
        /// </summary>
        public QuotationLayout(Context context)
            : base(context)
        {
            Initialize();
        }

        public QuotationLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public QuotationLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public QuotationLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        public override void RegisterForActivityResult(IActivityResultLauncherRegister creator)
        {
            // Gives DetailItemLauncher a lambda that, given an action, registers a
            // PickTaxesContract with the creator and wraps that action in a PickTaxesCallback.
            _pickTaxLauncher = new DetailItemLauncher<TaxData>(action => creator.RegisterForActivityResult(new PickTaxesContract(), new PickTaxesCallback(action)));
        }

        protected override List<DetailSection> InitDetailSections()
        {
            List<DetailSection> detailSections = new List<DetailSection>();

            // Every item goes into this one section; totalSection and global2Section below refer
            // to the same object, so screen order is just the order of the AddItem calls.
            DetailSection generalSection = new DetailSection(this);
            detailSections.Add(generalSection);

            generalSection.AddItem(new EditTextItem<IFepWorkSheet>(this)
            {
                Title = GetString(Resource.String.quatationTitle),
                Property = nameof(IFepWorkSheet.Name),
            });

            // The worksheet type choices are every value of the FepWorkSheetType enum.
            var worksheetTypes = CommonUtil.EnumToList<FepWorkSheetType>();
            var worksheetTypeItem = new ListItem<IFepWorkSheet, FepWorkSheetType>(this)
            {   
                Title = GetString(Resource.String.WorksheetType),
                Data = worksheetTypes,
                Property = nameof(IFepWorkSheet.Type),
            };
            generalSection.AddItem(worksheetTypeItem);

            // Bill-to text is stored in Contact1; its hint and the action title depend on the
            // worksheet type, and both are recomputed by the type item's DidChangeAction near the
            // end of this method.
            var billToItem = new LongEditTextItem<IFepWorkSheet>(this)
            {
                Hint = WorksheetHelper.GetBillToHint(Context, DataContext),
                Property = nameof(IFepWorkSheet.Contact1)
            } ;
            // Tapping this header row opens the bill-to dialog rather than editing inline; it is
            // added before the text item so the header sits above it.
            var billToActionItem = new ActionItem<IFepWorkSheet, string>(this)
            {
                Title = WorksheetHelper.GetBillToTItle(Context, DataContext),
                Action = (i) =>
                {
                    ShowEditBillToDialog(billToItem);
                }
            };
            generalSection.AddItem(billToActionItem);
            generalSection.AddItem(billToItem);
            
            // Same pattern as bill-to, with the text stored in Contact2.
            var shipToItem = new LongEditTextItem<IFepWorkSheet>(this)
            {
                Hint = WorksheetHelper.GetShipToHint(Context, DataContext),
                Property = nameof(IFepWorkSheet.Contact2)
            };
            var shipToActionItem = new ActionItem<IFepWorkSheet, string>(this)
            {
                Title = WorksheetHelper.GetShipToTitle(Context, DataContext),
                Action = (i) => 
                {
                    ShowEditShipToDialog(shipToItem);
                }
            };
            generalSection.AddItem(shipToActionItem);
            generalSection.AddItem(shipToItem);

            var currencyItem = new ComboItem<IFepWorkSheet>(this)
            {
                Title = GetString(Resource.String.Currency),
                Data = WorksheetHelper.GetCurrencyList(),
                Property = nameof(IFepWorkSheet.CurrencySymbol),
                DidChangeAction = (i, w) =>
                {
                    // All price fields format their value from DataContext via FormatPrice, so
                    // every item is redrawn after the currency changes.
                    RefreshAllItems();
                }
            };
            generalSection.AddItem(currencyItem);

            var currencySymbolOnLeftItem = new SwitchItem<IFepWorkSheet>(this)
            {
                Title = GetString(Resource.String.CurrencySymbolLocation),
                Property = nameof(IFepWorkSheet.CurrencySymbolOnLeft)
            };
            generalSection.AddItem(currencySymbolOnLeftItem);

            // Profit margin is not stored on the worksheet: the getter derives it from the totals
            // and the setter writes it to every line item; PercentConverter parses the percent
            // text and ProfitMarginFormat displays it.
            var profitMarginItem = new EditTextItem<IFepWorkSheet, double>(this)
            {
                Title = GetString(Resource.String.ProfitMargin),
                InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal,
                Converter = PercentConverter.Instance,
                Getter = d => GetProfitMargin(d),
                Setter = (d, v) => SetProfitMargin(d, v),
                Formatter = ProfitMarginFormat
            } ;
            generalSection.AddItem(profitMarginItem);

            // Shows TaxName; when a tax is picked through the launcher, both the name and the rate
            // are copied onto the worksheet and ValueChanged is raised so listeners see the new
            // tax.
            var taxItem = new QuotationTaxItem(this, _pickTaxLauncher)
            {
                Title = GetString(Resource.String.Tax),
                Getter = (d) => d.TaxName,
                Setter = (d, v) => d.TaxName = v,
                OnTaxRateSelected = (i, tax) => 
                {
                    DataContext.TaxName = tax.TaxName;
                    DataContext.TaxRate = tax.TaxRate;
                    ValueChanged?.Invoke(DataContext);
                }
            } ;

            // Tax rate is edited directly as a percent; a null TaxRate is shown as
            // PrecisionDouble.Empty, and "P3" formats 0.0825 as 8.250 % (symbol placement depends
            // on culture).
            var taxRateItem = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.TaxRate),
                Converter = PrecisionDoublePercentConverter.Instance,
                Formatter = (r) => r.Value.ToString("P3"),
                Getter = d => d.TaxRate != null ? d.TaxRate.Value : PrecisionDouble.Empty,
                Setter = (d, v) => d.TaxRate = v
            } ;
            generalSection.AddItem(taxItem);
            generalSection.AddItem(taxRateItem);

            // make the 'Tax Rate' item show together with the 'Tax' item.  
            taxItem.AffectedItems.Add(taxRateItem);

            DetailSection totalSection = generalSection;

            // Totals are read-only labels; they only change when an item that lists them in
            // AffectedItems is edited, or when all items are refreshed.
            var totalCostAmountItem = new LabelItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.Subtotal),
                Property = nameof(IFepWorkSheet.TotalCostAmount),
                Converter = PrecisionDoubleConverter.Instance,
                Formatter = (v) => WorksheetHelper.FormatPrice(DataContext, v)
            };
            totalSection.AddItem(totalCostAmountItem);

            var totalSalesAmountItem = new LabelItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.TotalSalesAmount),
                Property = nameof(IFepWorkSheet.TotalSalesAmount),
                Converter = PrecisionDoubleConverter.Instance,
                Formatter = v => WorksheetHelper.FormatPrice(DataContext, v)
            };
            generalSection.AddItem(totalSalesAmountItem);

            var totalTaxAmountItem = new LabelItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.TaxAmount),
                Property = nameof(IFepWorkSheet.TotalTaxAmount),
                Converter = PrecisionDoubleConverter.Instance,
                Formatter = v => WorksheetHelper.FormatPrice(DataContext, v)
            };
            totalSection.AddItem(totalTaxAmountItem);

            // The grand total is created here but added just before the note header, so it appears
            // after freight, discount and deposit, which all list it as affected.
            var totalAmountItem = new LabelItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.Total),
                Property = nameof(IFepWorkSheet.TotalAmount),
                Converter = PrecisionDoubleConverter.Instance,
                Formatter = v => WorksheetHelper.FormatPrice(DataContext, v)
            };

            DetailSection global2Section = generalSection;

            // A null FreightAmount is shown as Empty; an edit redraws the total label.
            var freightAmountItem = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.FreightAmount),
                Getter = w => w.FreightAmount != null ? w.FreightAmount.Value : PrecisionDouble.Empty,
                Setter = (w, f) => w.FreightAmount = f,
                Converter = PrecisionDoubleConverter.Instance,
                AffectedItems = { totalAmountItem },
                Formatter = v => WorksheetHelper.FormatPrice(DataContext, v)
            };
            global2Section.AddItem(freightAmountItem);

            var discountAmountItem = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.Discount),
                Getter = w => w.DiscountAmount != null ? w.DiscountAmount.Value : PrecisionDouble.Empty,
                Setter = (w, f) => w.Discount.ConstantValue = f,
                Formatter = v => WorksheetHelper.FormatPrice(DataContext, v),
                Converter = PrecisionDoubleConverter.Instance,
                AffectedItems = { totalAmountItem }
            };
            global2Section.AddItem(discountAmountItem);

            // Deposit follows the freight pattern: a null value shows as Empty and an edit redraws
            // the total.
            var depositAmountItem = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this)
            {
                Title = GetString(Resource.String.Deposit),
                Getter = w => w.DepositAmount != null ? w.DepositAmount.Value : PrecisionDouble.Empty,
                Setter = (w, f) => w.DepositAmount = f,
                Formatter = v => WorksheetHelper.FormatPrice(DataContext, v),
                Converter = PrecisionDoubleConverter.Instance,
                AffectedItems = { totalAmountItem }
            };
            global2Section.AddItem(depositAmountItem);

            // The note text item is created before its header action so the action lambda can
            // capture it; it is added after the header.
            var instructionItem = new LongEditTextItem<IFepWorkSheet>(this)
            {
                Property = nameof(IFepWorkSheet.Note)
            };

            totalSection.AddItem(totalAmountItem);
            generalSection.AddItem(new ActionItem<IFepWorkSheet, string>(this)
            {
                Title = GetString(Resource.String.NoteKey),
                Action = (i) =>
                {
                    ShowEditInstructionDialog(instructionItem);
                }
            });

            generalSection.AddItem(instructionItem);

            // A margin edit rewrites every line item's margin, so the sales, tax and total labels
            // are refreshed; the subtotal label is not in this list.
            profitMarginItem.AffectedItems.Add(totalTaxAmountItem);
            profitMarginItem.AffectedItems.Add(totalAmountItem);
            profitMarginItem.AffectedItems.Add(totalSalesAmountItem);
            // A new tax rate changes the tax amount and therefore the total.
            taxRateItem.AffectedItems.Add(totalTaxAmountItem);
            taxRateItem.AffectedItems.Add(totalAmountItem);

            // Assigned after all four contact items exist, so the lambda can rebuild their titles
            // and hints from the new worksheet d and then redraw each one.
            worksheetTypeItem.DidChangeAction = (i, d) =>
            {
                billToActionItem.Title = WorksheetHelper.GetBillToTItle(Context, d);
                billToItem.Hint = WorksheetHelper.GetBillToHint(Context, d);
                shipToActionItem.Title = WorksheetHelper.GetShipToTitle(Context, d);
                shipToItem.Hint = WorksheetHelper.GetShipToHint(Context, d);

                billToActionItem.RefreshItem();
                billToItem.RefreshItem();
                shipToActionItem.RefreshItem();
                shipToItem.RefreshItem();
            };

            return detailSections;
        }

        /// <summary>
        /// Opens the bill-to dialog prefilled with Contact1 and the type-dependent title; the host
        /// Context is cast to FragmentActivity. On confirm, the dialog's PredefineText replaces
        /// Contact1, the item is redrawn, ValueChanged is raised and the dialog dismissed.
        /// </summary>
        private void ShowEditBillToDialog(BaseDetailItem billToItem)
        {
            string title = WorksheetHelper.GetBillToTItle(Context, DataContext);
            string predefineText = DataContext.Contact1;
            var dialog = EditBillToDialogFragment.Create(Context as FragmentActivity, dialog =>
            {
                DataContext.Contact1 = dialog.DataContext.PredefineText;
                billToItem.RefreshItem();
                ValueChanged?.Invoke(DataContext);
                dialog.Dismiss();
            }, title, predefineText, false);
            dialog.Show(FragmentManager, string.Empty);
        }
        /// <summary>
        /// Mirror of the bill-to dialog flow, reading and writing Contact2 instead.
        /// </summary>
        private void ShowEditShipToDialog(BaseDetailItem shipToItem)
        {
            string title = WorksheetHelper.GetShipToTitle(Context, DataContext);
            string predefineText = DataContext.Contact2;
            var dialog = EditShipToDialogFragment.Create(Context as FragmentActivity, dialog =>
            {
                DataContext.Contact2 = dialog.DataContext.PredefineText;
                shipToItem.RefreshItem();
                ValueChanged?.Invoke(DataContext);
                dialog.Dismiss();
            }, title, predefineText, false);
            dialog.Show(FragmentManager, string.Empty);
        }

        /// <summary>
        /// Same confirm flow for the note, with the worksheet type also passed to the dialog.
        /// </summary>
        private void ShowEditInstructionDialog(BaseDetailItem instructionItem)
        {
            string title = GetString(Resource.String.NoteKey);
            string predefineText = DataContext.Note;
            var dialog = EditInstructionDialogFragment.Create(Context as FragmentActivity, dialog =>
            {
                DataContext.Note = dialog.DataContext.PredefineText;
                instructionItem.RefreshItem();
                ValueChanged?.Invoke(DataContext);
                dialog.Dismiss();
            }, title, predefineText, false, DataContext.Type);
            dialog.Show(FragmentManager, string.Empty);
        }

        /// <summary>
        /// Margin is (sales − cost) / sales. For example, sales 200 and cost 150 give 50 / 200 =
        /// 0.25, shown as 25.000 %.
        /// </summary>
        private double GetProfitMargin(IFepWorkSheet ws)
        {
            return (ws.TotalSalesAmount.Value - ws.TotalCostAmount.Value) / ws.TotalSalesAmount.Value;
        }

		/// <summary>
		/// 利润率的值在输入框中编辑后的值都是小于100%（1）的
		/// </summary>
		/// <param name="ws"></param>
		/// <param name="margin"></param>
        private void SetProfitMargin(IFepWorkSheet ws, double margin)
        {
            // Inputs above 1 are clamped to 1, so 1.5 becomes 100 %; anything lower, including
            // negative values, passes through unchanged.
            if (margin > 1) margin = 1;
            // All line-item updates run inside one started CommandMgr scope and are committed
            // together as a single change.
            using (ws.CommandMgr.Start())
            {
                foreach (var item in ws.FepItems)
                {
                    // Every line item receives the same margin, overwriting any per-item margins;
                    // the worksheet margin shown afterwards is recomputed from the new totals by
                    // GetProfitMargin.
                    item.ProfitMargin = new PrecisionDouble(margin, 3);
                }

                ws.CommandMgr.Commit();
            }
        }

    	private string ProfitMarginFormat(double margin)
        {
            // 防止在输入利润率为空后进行除法得到NaN，然后显示会抛出FormatException
            if (double.IsNaN(margin) || double.IsInfinity(margin))
            {
                margin = 0;
            }
            // "P3" formats a fraction as a percent with three decimals, so 0.25 becomes 25.000 %
            // (symbol and spacing depend on culture).
            return margin.ToString("P3");
        }
    }
}
