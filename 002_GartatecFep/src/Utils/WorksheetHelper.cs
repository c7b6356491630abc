/*
 * Helper functions for fep worksheets in an Android app. They pick localized labels by worksheet
 * type, format the money amounts shown under a sheet, and create worksheets from the model's
 * estimation, importing them inside a CommandMgr scope whose history is cleared afterwards. They
 * also build manually added items, collect vendors from estimate results, and work out grouping.
 * Import runs ImportEstimation and then filters purchase-order items by vendor SKU.
 * GetWorkSheetItemsByGroup passes one group list through the style, sort and title helpers so that
 * all three agree.
 */
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Fep.App;
using Gartatec.Fep.App.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BR = Gartatec.Resource.String;

namespace Gartatec.Fep.Utils
{
    public static class WorksheetHelper
    {
        #region 名字模板

        #region Bill to

        /// <summary>
        /// Estimation, ChangeOrder and Remodel share one title, while Invoice and PurchaseOrder
        /// each get their own. Any other type returns an empty string. GetBillToHint uses the same
        /// case grouping, so a change to one mapping usually has to be mirrored in the other.
        /// </summary>
        public static string GetBillToTItle(Android.Content.Context context, IFepWorkSheet ws)
        {
            var billTo = string.Empty;
            switch (ws.Type)
            {
                case FepWorkSheetType.Estimation:
                case FepWorkSheetType.ChangeOrder:
                case FepWorkSheetType.Remodel:
                    billTo = context.GetString(BR.string_fep_base_worksheet_detail_billto_cns);
                    break;
                case FepWorkSheetType.Invoice:
                    billTo = context.GetString(BR.string_fep_base_worksheet_detail_bill_to_invoice);
                    break;
                case FepWorkSheetType.PurchaseOrder:
                    billTo = context.GetString(BR.string_fep_base_worksheet_detail_client_hr_ca);
                    break;
                default:
                    break;
            }
            return billTo;
        }

        /// <summary>
        /// Uses the same type grouping as GetBillToTItle, but with the hint strings. Unlisted types
        /// yield an empty string.
        /// </summary>
        public static string GetBillToHint(Android.Content.Context context, IFepWorkSheet ws)
        {
            var billTo = string.Empty;
            switch (ws.Type)
            {
                case FepWorkSheetType.Estimation:
                case FepWorkSheetType.ChangeOrder:
                case FepWorkSheetType.Remodel:
                    billTo = context.GetString(BR.string_fep_base_worksheet_detail_billto_cns_hint);
                    break;
                case FepWorkSheetType.Invoice:
                    billTo = context.GetString(BR.string_fep_base_worksheet_detail_bill_to_invoice_hint);
                    break;
                case FepWorkSheetType.PurchaseOrder:
                    billTo = context.GetString(BR.string_fep_base_worksheet_detail_client_hr_ca_hint);
                    break;
                default:
                    break;
            }
            return billTo;
        }

        #endregion

        #region Ship to

        /// <summary>
        /// Unlike the bill-to mapping, PurchaseOrder shares the common ship-to label here, and only
        /// Invoice switches to the property-info string. Unlisted types yield an empty string.
        /// </summary>
        public static string GetShipToTitle(Android.Content.Context context, IFepWorkSheet ws)
        {
            var shipTo = string.Empty;
            switch (ws.Type)
            {
                case FepWorkSheetType.Estimation:
                case FepWorkSheetType.ChangeOrder:
                case FepWorkSheetType.PurchaseOrder:
                case FepWorkSheetType.Remodel:
                    shipTo = context.GetString(BR.string_include_purchase_order_step2_shipto);
                    break;
                case FepWorkSheetType.Invoice:
                    shipTo = context.GetString(BR.string_fep_base_worksheet_detail_property_info);
                    break;
                default:
                    break;
            }
            return shipTo;
        }

        /// <summary>
        /// Mirrors GetShipToTitle case for case, using the hint strings.
        /// </summary>
        public static string GetShipToHint(Android.Content.Context context, IFepWorkSheet ws)
        {
            var shipToHint = string.Empty;
            switch (ws.Type)
            {
                case FepWorkSheetType.Estimation:
                case FepWorkSheetType.ChangeOrder:
                case FepWorkSheetType.PurchaseOrder:
                case FepWorkSheetType.Remodel:
                    shipToHint = context.GetString(BR.string_include_purchase_order_step2_shipto_hint);
                    break;
                case FepWorkSheetType.Invoice:
                    shipToHint = context.GetString(BR.string_fep_base_worksheet_detail_property_info_hint);
                    break;
                default:
                    break;
            }
            return shipToHint;
        }

        #endregion

        #region Copy button title

        /// <summary>
        /// Uses the same grouping as the bill-to helpers: three estimate-like types, then Invoice,
        /// then PurchaseOrder. Any other type gives an empty label.
        /// </summary>
        public static string GetCopyButtonTitle(Android.Content.Context context, IFepWorkSheet ws)
        {
            var copyButton = string.Empty;
            switch (ws.Type)
            {
                case FepWorkSheetType.Estimation:
                case FepWorkSheetType.ChangeOrder:
                case FepWorkSheetType.Remodel:
                    copyButton = context.GetString(BR.string_fep_base_worksheet_detail_copy_estimate_to_copy);
                    break;
                case FepWorkSheetType.Invoice:
                    copyButton = context.GetString(BR.string_fep_base_worksheet_detail_copy_estimate_to_invoice);
                    break;
                case FepWorkSheetType.PurchaseOrder:
                    copyButton = context.GetString(BR.string_fep_base_worksheet_detail_copy_estimate_to_purchase);
                    break;
                default:
                    break;
            }
            return copyButton;
        }

        #endregion

        #endregion

        /// <summary>
        /// GetCurrencyList
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCurrencyList()
        {
            // Returns a fresh list of four symbols on every call, so a caller can modify its copy
            // without affecting other callers.
            return new List<string> { "$", "€", "¥", "£" };
        }

        /// <summary>
        /// FormatPrice
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string FormatPrice(IFepWorkSheet ws, object o)
        {
            // A PrecisionDouble is unwrapped to its double so that the fixed-point format applies
            // to a number. Any other object reaches string.Format unchanged.
            if (o is PrecisionDouble pd)
            {
                o = pd.Value;
            }
            // "{0:F}" uses the current culture's default number of decimals, usually two. For
            // example, 12.5 becomes "12.50", which gives "$12.50" with the symbol on the left or
            // "12.50$" otherwise. No space is inserted either way.
            var number = string.Format("{0:F}", o);
            return ws.CurrencySymbolOnLeft ? $"{ws.CurrencySymbol}{number}" : $"{number}{ws.CurrencySymbol}";
        }

        /// <summary>
        /// AllocateFormName
        /// </summary>
        /// <param name="model"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string AllocateFormName(this IFepModel model, FepWorkSheetType type)
        {
            // The enum name of the type, such as "Invoice", is the preferred sheet name.
            var preferName = type.ToString();
            // Only sheets of the same type are compared, so an existing sheet of another type
            // never forces a different name.
            var exitNames = model.WorkSheets.Where(ws => ws.Type == type).Select(ws => ws.Name);
            if (!exitNames.Any())
            {
                return preferName;
            }

            // When at least one sheet of this type exists, choosing a free name based on
            // preferName is left to AllocateName.
            return preferName.AllocateName(exitNames);
        }

        /// <summary>
        /// GetContactString
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static string GetContactString(this IContactInfo info)
        {
            var address = info.Address;
            // Country is not part of this emptiness test, so a contact that has only a country
            // still yields an empty string.
            if (string.IsNullOrEmpty(info.Name) && string.IsNullOrEmpty(address.Street) && string.IsNullOrEmpty(address.State) && string.IsNullOrEmpty(address.City) && string.IsNullOrEmpty(address.ZipCode) && string.IsNullOrEmpty(info.Phone) && string.IsNullOrEmpty(info.Mobile))
            {
                return string.Empty;
            }
            // Produces four lines: name; street; city, state, zip and country separated by spaces;
            // phone and mobile. Empty fields leave blank lines or stray spaces, for example a
            // trailing space when there is no mobile number.
            return $"{info.Name}\n{address.Street}\n{address.City} {address.State} {address.ZipCode} {address.Country}\n{info.Phone} {info.Mobile}";
        }

        /// <summary>
        /// ImportWorksheet底图名字规则要一致，避免自动截取
        /// </summary>
        /// <param name="model"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static IFepWorkSheet ImportWorksheet(this IFepModel model, AddDiagramFormData info)
        {
            //（1）图纸中有图层；    
            //（2）estimate 估算模式；    
            //（3）选择了多层绘图；    
            //否则为单层绘图；
            var shouldCreateMultiDrawing = model.EstimationMode == EstimateMode.ByLayer && info.Layers != null &&
                                           (info.Style != FepWorkSheetStyle.ByProduct || model.Layers.Count != 1 ||
                                            info.Layers.Count != 1);
            // This shared setting is switched on for every import, whatever the worksheet type,
            // and before the sheet is created.
            FepModel.FepShapeSettings.GeneralSetting.WoUseCostPrice = true;
            // Example of the flag: in ByLayer mode with a ByProduct style, one model layer and one
            // chosen layer, it is false and the whole model is imported as a single drawing. Any
            // second layer on either side, or a non-ByProduct style, makes it true.
            var ws = WorkSheetFactory.Instance.CreateFepWorkSheet(info.Name, info.Style, shouldCreateMultiDrawing);
            ws.Type = info.Type;
            // Only invoices override these two flags here. Other types keep whatever the factory
            // set.
            if (info.Type == FepWorkSheetType.Invoice)
            {
                ws.UseCostPrice = false;
                ws.NonlaborPriceZero = true;
            }
            // Every import happens inside a single command scope, and its history is cleared
            // before the scope ends.
            using (ws.CommandMgr.Start())
            {
                if (shouldCreateMultiDrawing)
                {
                    var isLayerDefault = true;
                    // isLayerDefault is passed as Import's clear argument. Only the first layer
                    // clears the sheet; later layers append to it instead of replacing earlier
                    // ones.
                    foreach (var layer in info.Layers)
                    {
                        var ea = model.GetEstimateArea(layer);
                        // The vendor SKU only filters items when the sheet is a purchase order;
                        // FliterPurchaseOrderItem ignores it for every other type.
                        ws.Import(ea, isLayerDefault, info.VendonSKU.Key);
                        isLayerDefault = false;
                    }
                }
                else
                {
                    // In single-drawing mode the whole model is imported once, clearing the sheet
                    // first.
                    ws.Import(model, true, info.VendonSKU.Key);
                }
                ws.CommandMgr.ClearHistory();
            }
            return ws;
        }


        /// <summary>
        /// CreateDefaultWorkSheet
        /// </summary>
        /// <param name="context"></param>
        /// <param name="fepModel"></param>
        /// <returns></returns>
        public static IFepWorkSheet CreateDefaultWorkSheet(Android.Content.Context context, IFepModel fepModel)
        {
            // The default sheet is an Estimation with ByProduct style and the localized default
            // name.
            var name = context.GetString(BR.string_fep_default_work_sheet_name);
            var style = FepWorkSheetStyle.ByProduct;
            var type = FepWorkSheetType.Estimation;
            return CreateNormalWorkSheet(fepModel, name, style, type);
        }

        /// <summary>
        /// CreateNormalWorkSheet
        /// </summary>
        /// <param name="fepModel"></param>
        /// <param name="workSheetName"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static IFepWorkSheet CreateNormalWorkSheet(IFepModel fepModel, string workSheetName, FepWorkSheetStyle style, FepWorkSheetType type)
        {
            //只有绘图时才考虑图层信息，
            var isDrawingMode = fepModel.EstimationMode == EstimateMode.ByLayer;
            // Unlike ImportWorksheet, drawing mode here depends only on the estimation mode, not
            // on layer counts. Items also come from ImportEstimation directly, without any vendor
            // filtering.
            var ws = WorkSheetFactory.Instance.CreateFepWorkSheet(workSheetName, style, isDrawingMode);
            ws.Type = type;
            using (ws.CommandMgr.Start())
            {
                // Project info is imported before the estimation items, inside the same command
                // scope, whose history is then cleared.
                ws.ImportProjectInfo(fepModel);
                ws.ImportEstimation(fepModel, true);
                ws.CommandMgr.ClearHistory();
            }
            return ws;
        }

        public static IFepWorkSheet CreateCustomWorkSheet(IFepModel fepModel, string name, FepWorkSheetStyle style, FepWorkSheetType type, bool useCostPrice, bool nonLabor, bool noTax)
        {
            var ws = CreateNormalWorkSheet(fepModel, name, style, type);
            // The three option flags only affect invoices. For every other type they are ignored.
            if (type == FepWorkSheetType.Invoice)
            {
                ws.UseCostPrice = useCostPrice;
                ws.NonlaborPriceZero = nonLabor;
                // When noTax is false, the tax rate is left as the sheet received it.
                if (noTax)
                {
                    ws.TaxRate = new PrecisionDouble(0);
                }
            }

            return ws;
        }

        /// <summary>
        /// 判定一个工作表是Group工作表
        /// </summary>
        /// <param name="workSheet"></param>
        /// <returns></returns>
        public static bool IsWorkSheetGroup(IFepWorkSheet workSheet)
        {
            // The pattern test is false for null, so a null sheet returns false. The result is
            // true only when the sheet is grouped by both floor name and room name.
            return workSheet is IFepWorkSheet ws && ws.IsGrouped(nameof(IFepWorkItem.FloorName)) &&
                   ws.IsGrouped(nameof(IFepWorkItem.RoomName));
        }

        #region 纸张下方的数量

        /// <summary>
        /// GetSubtotalText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetSubtotalText(IFepWorkSheet ws)
        {
            // Purchase orders, and invoices with UseCostPrice set, use the cost total; every other
            // case uses the sales total. The item-level UseCostPrice extension applies the same
            // rule.
            var subtotal = ((ws.Type == FepWorkSheetType.Invoice && ws.UseCostPrice) || ws.Type == FepWorkSheetType.PurchaseOrder) ? ws.TotalCostAmount.Value : ws.TotalSalesAmount.Value;
            return FormatPrice(ws, subtotal);
        }

        /// <summary>
        /// GetMaterialText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetMaterialText(IFepWorkSheet ws)
        {
            // Material and labor are always taken from sales amounts, even when the subtotal shows
            // cost.
            return FormatPrice(ws, ws.NonLaborSalesAmount.Value);
        }

        /// <summary>
        /// GetLaborText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetLaborText(IFepWorkSheet ws)
        {
            return FormatPrice(ws, ws.LaborSalesAmount.Value);
        }

        /// <summary>
        /// GetTaxRateText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetTaxRateText(IFepWorkSheet ws)
        {
            // A missing tax rate is shown as zero.
            double taxrate = 0;
            if (ws.TaxRate.HasValue)
            {
                taxrate = ws.TaxRate.Value.Value;
            }
            // "P3" multiplies by 100 and keeps three decimals, so 0.0825 becomes about "8.250%",
            // with spacing that depends on culture.
            return taxrate.ToString("P3");
        }

        /// <summary>
        /// GetTaxAmountText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetTaxAmountText(IFepWorkSheet ws)
        {
            // A missing tax amount is formatted as zero rather than failing.
            var tax = ws.TotalTaxAmount?.Value ?? 0d;
            return FormatPrice(ws, tax);
        }

        /// <summary>
        /// GetTotolSalesText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetTotolSalesText(IFepWorkSheet ws)
        {
            // Reads TotalSalesAmount, the same source as the non-cost subtotal. The grand total
            // comes from TotalAmount instead.
            return FormatPrice(ws, ws.TotalSalesAmount.Value);
        }

        /// <summary>
        /// GetDiscountAmountText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetDiscountAmountText(IFepWorkSheet ws)
        {
            var discount = ws.DiscountAmount?.Value ?? 0d;
            return FormatPrice(ws, discount);
        }

        public static bool HasFreightAmount(IFepWorkSheet ws)
        {
            // Zero or negative freight counts as none here, while GetFreightAmountText still
            // formats it.
            return ws.FreightAmount.HasValue && ws.FreightAmount.Value.Value > 0d;
        }

        /// <summary>
        /// GetFreightAmountText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetFreightAmountText(IFepWorkSheet ws)
        {
            // Missing freight is shown as zero.
            var freight = ws.FreightAmount?.Value ?? 0d;
            return FormatPrice(ws, freight);
        }

        /// <summary>
        /// GetDepositText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetDepositText(IFepWorkSheet ws)
        {
            // Missing deposit is shown as zero.
            var deposit = ws.DepositAmount?.Value ?? 0d;
            return FormatPrice(ws, deposit);
        }

        /// <summary>
        /// GetGrandTotalText
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetGrandTotalText(IFepWorkSheet ws)
        {
            return FormatPrice(ws, ws.TotalAmount.Value);
        }
        /// <summary>
        /// RoundUpQty
        /// </summary>
        /// <param name="ws"></param>
        public static void RoundUpQty(IFepWorkSheet ws)
        {
            // Every item's quantity is rounded up to a whole number: 2.1 becomes 3 and 4 stays 4.
            // All changes are committed as one command, unlike the creation helpers, which clear
            // history.
            var mgr = ws.CommandMgr;
            using (mgr.Start())
            {
                foreach (var wi in ws.FepItems)
                {
                    // Uses PreciseValue, so the ceiling works on the precise stored quantity.
                    var value = Math.Ceiling(wi.Qty.PreciseValue);
                    wi.Qty = new PrecisionDouble(value);
                }
                mgr.Commit();
            }
        }

        #endregion

        public static void MergeAddOns(IFepModel model, IFepWorkSheet worksheet)
        {
            // The flag is flipped before the reimport so the rebuilt items follow the new setting.
            // The reimport clears the sheet and its command history.
            worksheet.MergeAddons = !worksheet.MergeAddons;
            using (worksheet.CommandMgr.Start())
            {
                worksheet.ImportEstimation(model, true);
                worksheet.CommandMgr.ClearHistory();
            }
        }


        #region Item手动添加

        public static IFepWorkItem CreateWorkItemFromScratch(IFepWorkSheet ws, Android.Content.Context context)
        {
            // Manual items start with cost 1, sales price 1 and quantity 1, priced per each.
            var item = ws.CreateItem(null) as IFepWorkItem;
            item.ItemName = context.GetString(BR.string_fep_default_work_item_name);
            item.CostPrice = new PrecisionDouble(1);
            item.SalesPrice = new PrecisionDouble(1);
            item.Qty = new PrecisionDouble(1);
            item.Unit = ProductUnit.Each;
            return item;
        }

        public static IFepWorkItem CreateWorkItemFromProduct(IFepWorkSheet ws, IProduct product)
        {
            var item = ws.CreateItem(null) as IFepWorkItem;
            // For a null product, the blank item from CreateItem is returned as is.
            if (product is null)
            {
                return item;
            }

            item.ItemName = product.FepID;
            item.SalesPrice = product.PreSalesPrice;
            item.CostPrice = product.PreCostPrice;
            // The starting quantity is the logical value per unit that ProductBase gives for the
            // product's unit.
            item.Qty = new PrecisionDouble(ProductBase.GetLogicalValuePerUnit(product.Unit));
            item.Unit = product.Unit;
            item.DisplayColor = product.DisplayColor;
            item.SaleByBox = product.SellByBox;
            item.BoxName = product.BoxName;
            item.BoxCostPrice = new PrecisionDouble(product.BoxCostPrice);
            item.BoxSalesPrice = new PrecisionDouble(product.BoxSalesPrice);
            item.BoxUnitAmount = new PrecisionDouble(product.BoxUnitAmount);
            item.Taxable = product.IsTaxable;
            item.Description = product.FepDesc;
            return item;
        }

        #endregion

        public static List<KeyValuePair<string, string>> GetVendors(IFepModel model, IList<ILayer> selectedLayers = null)
        {
            // Layer filtering applies only in ByLayer mode with more than one layer. Otherwise
            // every estimate area in the model is scanned and selectedLayers is ignored.
            var isAdvanceMode = model.EstimationMode == EstimateMode.ByLayer &&
                                model.Layers.Count > 1;
            // Keyed by vendor SKU, so TryAdd keeps the first vendor seen for each SKU and skips
            // later duplicates.
            var vendorDic = new Dictionary<string, string>();
            // In advanced mode with selectedLayers null, this falls through to scanning the whole
            // model.
            if (isAdvanceMode && selectedLayers != null)
            {
                foreach (var layer in selectedLayers)
                {
                    var ea = model.GetEstimateArea(layer);
                    foreach (var result in ea.EstimateResults)
                    {
                        var product = result.Product;
                        //没有信息的不计入
                        if (!string.IsNullOrEmpty(product.Vendor) && !string.IsNullOrEmpty(product.VendorSku))
                        {
                            vendorDic.TryAdd(product.VendorSku, product.Vendor);
                        }
                    }
                }
            }
            else
            {
                // Applies the same filter as the layer branch, requiring both vendor and SKU, but
                // across every estimate area of the model.
                foreach (var result in from ea in model.EstimateAreas from result in ea.EstimateResults let product = result.Product where !string.IsNullOrEmpty(product.Vendor) && !string.IsNullOrEmpty(product.VendorSku) select result)
                {
                    var product = result.Product;
                    vendorDic.TryAdd(product.VendorSku, product.Vendor);
                }
            }
            return vendorDic.ToList();
        }
        /// <summary>
        /// Imports from one estimate area, then removes purchase-order items whose vendor SKU does
        /// not match.
        /// </summary>
        public static void Import(this IFepWorkSheet ws, IEstimateArea ea, bool clear, string selectedVendorSKU = null, IFepWorkItemImportProcessor proc = null)
        {
            ws.ImportEstimation(ea, clear, proc);
            FliterPurchaseOrderItem(ws, selectedVendorSKU);
        }

        /// <summary>
        /// Imports from the whole model, then applies the same vendor filter as the estimate-area
        /// overload.
        /// </summary>
        public static void Import(this IFepWorkSheet ws, IFepModel model, bool clear, string selectedVendorSKU = null, IFepWorkItemImportProcessor proc = null)
        {
            ws.ImportEstimation(model, clear, proc);
            FliterPurchaseOrderItem(ws, selectedVendorSKU);
        }

        private static void FliterPurchaseOrderItem(IFepWorkSheet ws, string vendorSku)
        {
            // Filtering only happens for purchase orders with a non-empty SKU. The loop walks
            // backward so RemoveAt does not shift items it has not yet visited. Entries that are
            // not IFepWorkItem are kept.
            if (ws.Type == FepWorkSheetType.PurchaseOrder && !string.IsNullOrEmpty(vendorSku))
            {
                for (var i = ws.Items.Count - 1; i >= 0; i--)
                {
                    if (ws.Items[i] is IFepWorkItem item && item.VendorSku != vendorSku)
                    {
                        ws.Items.RemoveAt(i);
                    }
                }
            }
        }

        public static bool UseCostPrice(this IFepWorkItem wi)
        {
            // Uses the same cost-or-sales rule as GetSubtotalText, applied per item through its
            // owning sheet.
            return wi.FepWorkSheet.Type == FepWorkSheetType.PurchaseOrder ||
                   (wi.FepWorkSheet.Type == FepWorkSheetType.Invoice && wi.FepWorkSheet.UseCostPrice);
        }

        public static (IList<IWorkPropertyInfo> groups, FepWorkSheetStyle style, List<IFepWorkItem> orderWorkItems,
            Dictionary<IFepWorkItem, List<QuotationWorkSheetTitle>> item_title) GetWorkSheetItemsByGroup(
                this IFepWorkSheet worksheet, IFepModel model)
        {
            // The single group list feeds style, order and titles, so the three stay consistent.
            var groups = worksheet.GetGroupBy();
            var style = GetFepWorkSheetStyle(groups);
            var orderWorkItems = GetSortWorkItems(model, groups, worksheet.FepItems);
            var item_title = GetWorkItemTitles(model, orderWorkItems, groups);
            return (groups, style, orderWorkItems, item_title);
        }

        #region group logic

        /// <summary>
        /// The innermost group, which is the last in the list, decides the style.
        /// </summary>
        private static FepWorkSheetStyle GetFepWorkSheetStyle(IList<IWorkPropertyInfo> groups)
        {
            // The last, innermost group decides the style: Trade gives ByProductTrade, RoomName gives ByRoom,
            // and anything else, including FloorName, an empty list or null, gives ByProduct.
            var style = groups?.LastOrDefault()?.Name switch
            {
                nameof(IFepWorkItem.Trade) => FepWorkSheetStyle.ByProductTrade,
                nameof(IFepWorkItem.RoomName) => FepWorkSheetStyle.ByRoom,
                _ => FepWorkSheetStyle.ByProduct,
            };
            return style;
        }

        private static List<IFepWorkItem> GetSortWorkItems(IFepModel model, IList<IWorkPropertyInfo> groups, IEnumerable<IFepWorkItem> workItems)
        {
            // groups must be non-null here, unlike in GetFepWorkSheetStyle, which tolerates null.
            if (groups.Any())
            {
                // OrderBy is stable, and keys are applied from the innermost group to the
                // outermost, so the outermost key is applied last and dominates while inner keys
                // break ties. With [Floor, Room], items end up ordered by floor, then by room
                // within each floor. They are compared with the default string comparer.
                foreach (var group in groups.Reverse())
                {
                    workItems = workItems.OrderBy(i => GetSortKey(model, i, group));
                }
            }
            return workItems.ToList();
        }

        private static string GetSortKey(IFepModel model, IFepWorkItem item, IWorkPropertyInfo group)
        {
            // For Trade, an Extended trade uses the item's ExtendedTrade text, None gives an empty
            // string, and other trades give the enum name. Other groups read their property
            // through group.Info, with null becoming an empty string.
            var value = group.Name == nameof(IFepWorkItem.Trade) ? item.Trade switch
            {
                TradeType.Extended => item.ExtendedTrade,
                TradeType.None => string.Empty,
                _ => item.Trade.ToString(),
            } : group.Info.GetValue(item)?.ToString() ?? string.Empty;
            if (nameof(IFepWorkItem.FloorName).Equals(group.Name))
            {
                // The floor is matched to the first layer with exactly the same name. A layer
                // duplicated three times turns "Level 1" into "(x3)Level 1", and that prefix
                // affects both the sort order and the group keys.
                var layer = model.Layers.FirstOrDefault(l => l.Name.Equals(item.FloorName));
                if (layer != null && layer.Duplication > 1)
                {
                    value = $"(x{layer.Duplication}){value}";
                }
            }
            return value;
        }

        /// <summary>
        /// At level n, items are grouped by the key built from the first n+1 groups. With [Floor,
        /// Room] and items A (floor 1, room K) and B (floor 1, room L), level 0 has one group
        /// totalling A and B, and level 1 has two groups. A ends with two titles: floor 1, then
        /// floor 1 with room K. An empty groups list returns an empty dictionary.
        /// </summary>
        private static Dictionary<IFepWorkItem, List<QuotationWorkSheetTitle>> GetWorkItemTitles(IFepModel model, List<IFepWorkItem> list, IList<IWorkPropertyInfo> groups)
        {
            var item_title = new Dictionary<IFepWorkItem, List<QuotationWorkSheetTitle>>();
            var currentGroups = new List<IWorkPropertyInfo>();
            var level = 0;
            foreach (var group in groups)
            {
                currentGroups.Add(group);
                foreach (var g in list.GroupBy(i => GetGroupKey(model, i, currentGroups)))
                {
                    var wis = g.ToList();
                    // Each item contributes its cost or its sales amount according to its own
                    // UseCostPrice result.
                    var amount = wis.Sum(i => i.UseCostPrice() ? i.CostAmount.Value : i.SalesAmount.Value); //内部要求的表格数字必须是计算出来的
                    var tax_amount = wis.Sum(i => i.TaxAmount.Value);
                    foreach (var wi in wis)
                    {
                        if (!item_title.TryGetValue(wi, out var titles))
                        {
                            titles = new List<QuotationWorkSheetTitle>();
                            item_title.Add(wi, titles);
                        }
                        // Each item collects one title per level, in level order, so titles[0] is its
                        // outermost group. Every item in a group gets its own title object
                        // carrying the same totals.
                        var title = new QuotationWorkSheetTitle { Level = level, FullTitle = g.Key, Amount = amount, TaxAmount = tax_amount };
                        titles.Add(title);
                    }
                }
                level++;
            }
            return item_title;
        }

        private static string GetGroupKey(IFepModel model, IFepWorkItem item, IList<IWorkPropertyInfo> groups)
        {
            // Each group adds its localized label, " : ", its sort key and the "@###@" separator.
            // For example, a floor level yields the floor label followed by " : (x2)Level 1@###@".
            // The whole string becomes the title's FullTitle.
            var enrty = new StringBuilder();
            foreach (var group in groups)
            {
                enrty.Append($"{FormatGroupName(group.Name)} : {GetSortKey(model, item, group)}@###@");
            }
            return enrty.ToString();
        }

        private static string FormatGroupName(string groupName)
        {
            // An unknown group name gives an empty label, so its key part still reads " : value".
            var name = groupName switch
            {
                nameof(IFepWorkItem.FloorName) => StringUtils.GetString(BR.string_fep_work_sheet_detail_group_order_by_floor),
                nameof(IFepWorkItem.RoomName) => StringUtils.GetString(BR.string_fep_work_sheet_detail_group_order_by_room),
                nameof(IFepWorkItem.Trade) => StringUtils.GetString(BR.string_fep_work_sheet_detail_group_order_by_trade),
                _ => string.Empty
            };
            return name;
        }

        #endregion
    }
}
