/*
 * Exports each worksheet of a model as a separate XML entry when the model is saved to a zip
 * container, through one shared instance. SaveSubContents yields one entry per worksheet, and
 * ExportWorkSheet builds and refreshes a view and serialises it through WorkSheetToEle and
 * WorkItemToEle into a rewound memory stream. PreSave and PostSave always report success, and
 * LoadSubContents reads nothing back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public class WorkSheetStoreAgent : IXmlZipStoreAgent
    {
        private WorkSheetStoreAgent() { }
        private static IXmlZipStoreAgent _worksheetAgent = new WorkSheetStoreAgent();
        public static IXmlZipStoreAgent Instance { get { return _worksheetAgent; } }

		#region IXmlZipStoreAgent implementation
		public string FileEntry
		{
			get { return @"ExportedWorksheets\worksheet?.xml"; }
		}
		
		public bool PreSave(IXmlZipable doc, string targetFile)
		{
			return true;
		}

		public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
		{ 
			IFepModel fepModel = doc as IFepModel;
			// A document that is not an FEP model produces no entries.
			if (null == fepModel) yield break;
			int ind = 0;
			// The loop index also numbers the entries from 1, so a null worksheet leaves a gap:
			// with the second sheet null, the output is worksheet1 and worksheet3.
			while (ind < fepModel.WorkSheets.Count)
			{
				IFepWorkSheet ws = fepModel.WorkSheets[ind];
				Stream ms = ExportWorkSheet(ws);
				if (null != ms)
				{ 
					// Path.Combine uses the platform's separator, which on Windows matches the
					// backslash in FileEntry.
					yield return new XmlZipSubFileInfo() { Entry = Path.Combine("ExportedWorksheets", "worksheet" + (ind + 1) + ".xml"), ForceEntry = true, FileStream = ms, NeedCleanUp = true, IsContent = false };
				}

				++ind;
			}
		}

		public bool PostSave(Gartatec.Xmlable.IXmlZipable doc, string targetFile, string intermediateFile)
		{
			return true;
		}

		public void LoadSubContents(Gartatec.Xmlable.IXmlZipSubContents subContents, System.IO.Stream stream)
		{}
		#endregion
		
		//========================================================================
		private static Stream ExportWorkSheet(IFepWorkSheet ws)
		{
			if (null == ws) return null;

			XmlDocument xmlDoc = new XmlDocument();
            XmlElement worksheet = xmlDoc.CreateElement("Worksheet");

			// The view is refreshed before any totals or items are read from it.
			var wv = WorkSheetFactory.Instance.CreateFepWorkSheetView(ws, false, false, null, false, null, CurrencySymbolType.Summary);
			wv.Refresh(false);

			WorkSheetToEle(wv, worksheet);

			xmlDoc.AppendChild(worksheet);

			Stream ms = XmlableFactory.CreateMemoryStream();
			XmlToolkit.SaveXmlFile(xmlDoc, ms);
			// The stream is rewound so the consumer reads the XML from its start.
			ms.Position = 0;
			return ms;
		}
		
        public static void WorkSheetToEle(IFepWorkSheetView wv, XmlElement ele)
        {
            if (null == wv || null == ele) return;

			XmlToolkit.SetAttribute(ele, "Name", wv.Sheet.Name);
			
			IFepWorkSheetView fv = wv;
			if (null != fv)
			{
				// The tax data and the four totals go on the root element as attributes.
				XmlToolkit.SetAttribute(ele, "TaxName", fv.TaxName);
				XmlToolkit.SetAttribute(ele, "TaxRate", fv.TaxRate);

                XmlToolkit.SetAttribute(ele, "TotalSalesAmount", fv.TotalSalesAmount);
				XmlToolkit.SetAttribute(ele, "TotalCostAmount", fv.TotalCostAmount);
				XmlToolkit.SetAttribute(ele, "TotalTaxAmount", fv.TotalTaxAmount);
				XmlToolkit.SetAttribute(ele, "TotalSalesTaxAmount", fv.TotalSalesTaxAmount);
			}
			
            foreach (var it in wv.FepItems)
            {
                var item = ele.OwnerDocument.CreateElement("Item");
				WorkItemToEle(it, item);
				
                ele.AppendChild(item);
            }
        }

        public static void WorkItemToEle(IFepWorkViewItem item, XmlElement ele)
        {
			if (null == item || null == ele) return;

			// Writes one attribute per visible sheet property that the view can resolve, read by
			// reflection from the item. A value that is not a string is passed as null.
			foreach (var prop in item.WorkSheetView.Sheet.GetProperties())
            {
                if (!prop.Visible) continue;

                var pi = item.WorkSheetView.GetPropertyInfo(prop.Name);
                if (null == pi)
                {
                    continue;
                }

                XmlToolkit.SetAttribute(ele, pi.Name, pi.GetValue(item, null) as string);
            }			
        }
    }
}
