// The cloud server stand-in's common profiles, shared by every account: one plain print template of its own
// (a plan page for each chosen floor and a page for each chosen work sheet, bound to the app's print engine), so
// that a signed-in account has a template to print its reports with.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace Cloud
{
    static class CommonProfiles
    {
        public const string Owner = "common";

        public static readonly Dictionary<string, CloudItem> Items = new Dictionary<string, CloudItem>
        {
            ["print-template-plan-and-sheets"] = Item("print-template-plan-and-sheets", "Print Template", "Plan and work sheets", PlanAndSheets()),
        };

        static CloudItem Item(string id, string type, string name, XElement content)
        {
            var created = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return new CloudItem
            {
                Id = id, Type = type, Name = name, Revision = 1, Creator = Owner, CreatedTime = created,
                Modifier = Owner, ModifiedTime = created, Data = Zip(content),
            };
        }

        /// <summary>The file the client reads (XmlZip): the serialized content as one zip entry.</summary>
        static byte[] Zip(XElement content)
        {
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry("_serialized_content.xml").Open()))
                writer.Write(content.ToString());
            return stream.ToArray();
        }

        static XElement Text(string binding)
        {
            return new XElement("PrintText", new XAttribute("TextBinding", binding));
        }

        static XElement Label(string text)
        {
            return new XElement("PrintText", new XAttribute("Text", text));
        }

        /// <summary>
        /// The report's name and the date above every page; a page a floor (its plan), then a page a work sheet: its
        /// name, its lines (name, quantity, unit, price, amount), its tax and total.
        /// </summary>
        static XElement PlanAndSheets()
        {
            return new XElement("PrintDocument", new XAttribute("_xid", "id0"),
                new XElement("TopBorder", new XElement("PrintRow", Text("doc.Title"), Text("doc.DateShort"))),
                new XElement("PrintPage", new XAttribute("ItemsSourceBinding", "doc.SelectedLayers"),
                    new XElement("PrintRow", new XElement("PrintDiagram"))),
                new XElement("PrintPage", new XAttribute("ItemsSourceBinding", "doc.SelectedWorksheets|WorkSheetsToWorkSheetViews"),
                    new XElement("PrintRow", Text("FepWorkSheet.Name")),
                    new XElement("PrintRow", Label("Item"), Label("Qty"), Label("Unit"), Label("Price"), Label("Amount")),
                    new XElement("PrintRow", new XAttribute("ItemsSourceBinding", "FepItems|WorkViewItemsToPrintItems"),
                        Text("ItemName"), Text("Qty"), Text("Unit"), Text("SalesPrice"), Text("SalesAmount")),
                    new XElement("PrintRow", Label(""), Label(""), Label(""), Label("Tax"), Text("TotalTaxAmount")),
                    new XElement("PrintRow", Label(""), Label(""), Label(""), Label("Total"), Text("TotalAmount"))));
        }
    }
}
