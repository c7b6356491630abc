// The cloud server stand-in's common profiles, shared by every account: one plain print template of its own
// (a plan page for each chosen floor and a page for each chosen work sheet, bound to the app's print engine, with
// the company and signature options the quotation screen fills), so that a signed-in account can print; and one
// plain shape form (the floor condition of a room), so that a signed-in account can fill a room's form.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Cloud
{
    static class CommonProfiles
    {
        public const string Owner = "common";

        public static readonly Dictionary<string, CloudItem> Items = new Dictionary<string, CloudItem>
        {
            ["print-template-plan-and-sheets"] = Item("print-template-plan-and-sheets", "Print Template", "Plan and work sheets", PlanAndSheets()),
            ["html-form-floor-condition"] = Item("html-form-floor-condition", "HTML Form", "Floor condition", FloorCondition(),
                ("HtmlFormInfo.xml", "<HtmlFormInfo _xid=\"id0\" _xref=\"false\" formType=\"1\" formId=\"html-form-floor-condition\" />"),
                ("room.htm", RoomForm), ("default.htm", FormPage)),
        };

        static CloudItem Item(string id, string type, string name, XElement content, params (string Name, string Text)[] files)
        {
            var created = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return new CloudItem
            {
                Id = id, Type = type, Name = name, Revision = 1, Creator = Owner, CreatedTime = created,
                Modifier = Owner, ModifiedTime = created, Data = Zip(content, files),
            };
        }

        /// <summary>The file the client reads (XmlZip): the serialized content as one zip entry, and the files it
        /// holds beside it.</summary>
        static byte[] Zip(XElement content, params (string Name, string Text)[] files)
        {
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("_serialized_content.xml").Open()))
                    writer.Write(content.ToString());
                foreach (var (name, text) in files)
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write(text);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// A shape form: the room's page and the page the app puts the form's script in.
        /// </summary>
        static XElement FloorCondition()
        {
            return new XElement("HtmlForm", new XAttribute("_xid", "id0"), new XAttribute("name", "Floor condition"), new XAttribute("htmlFile", "room.htm"),
                new XElement("supportFiles", new XElement("item", new XAttribute("path", "default.htm"))));
        }

        /// <summary>The room's floor condition: its values kept in the script, shown in and read from the page's
        /// fields where there is a document, handed to the app as JSON.</summary>
        const string RoomForm = @"<html><head><title>Floor condition</title><script>
var m2Values = { condition: 'Not checked', moisture: '', notes: '' };
function m2Fields() { return typeof document === 'undefined' ? [] : ['condition', 'moisture', 'notes']; }
function m2SetMetaData(data) {
    m2Values = JSON.parse(data);
    m2Fields().forEach(function (name) { document.getElementById(name).value = m2Values[name]; });
}
function m2GetMetaData() {
    m2Fields().forEach(function (name) { m2Values[name] = document.getElementById(name).value; });
    return JSON.stringify(m2Values);
}
</script></head><body></body></html>";

        const string FormPage = @"<html><head><title>Floor condition</title></head><body>
<p>Condition <input id=""condition"" /></p><p>Moisture <input id=""moisture"" /></p><p>Notes <textarea id=""notes""></textarea></p>
</body></html>";

        static XElement Text(string binding)
        {
            return new XElement("PrintText", new XAttribute("TextBinding", binding));
        }

        static XElement Label(string text)
        {
            return new XElement("PrintText", new XAttribute("Text", text));
        }

        static XElement Option(string key, string type)
        {
            return new XElement("item", new XAttribute("key", key), new XAttribute("type", type));
        }

        static XElement Row(params XElement[] columns)
        {
            return new XElement("PrintRow", columns);
        }

        /// <summary>
        /// The company's logo, name, tagline and contact, and a signature a form kind, as the template's options (the
        /// quotation screen fills them). The report's name and the date above every page; a page a floor (its plan),
        /// then a page a work sheet: the company, bill-to and ship-to, its lines (name, quantity, unit, price,
        /// amount), discount, freight, tax, deposit and total, and the signature of its kind.
        /// </summary>
        static XElement PlanAndSheets()
        {
            string[] forms = { "Proposal", "Quotation", "WorkOrder", "Invoice", "PurchaseOrder" };
            return new XElement("PrintDocument", new XAttribute("_xid", "id0"),
                new XElement("Options", Option("CorpLogo", "Image"), Option("CorpName", "EditText"), Option("CorpTagline", "EditText"),
                    Option("CorpContact", "LongEditText"), forms.Select(f => Option(f + "Signature", "Signature"))),
                new XElement("TopBorder", Row(Text("doc.Title"), Text("doc.DateShort"))),
                new XElement("PrintPage", new XAttribute("ItemsSourceBinding", "doc.SelectedLayers"),
                    Row(new XElement("PrintDiagram"))),
                new XElement("PrintPage", new XAttribute("ItemsSourceBinding", "doc.SelectedWorksheets|WorkSheetsToWorkSheetViews"),
                    Row(new XElement("PrintImage", new XAttribute("ImageFileBinding", "doc$.Options.['CorpLogo']"), new XAttribute("Height", "40")),
                        Text("doc$.Options.['CorpName']"), Text("doc$.Options.['CorpTagline']"), Text("doc$.Options.['CorpContact']")),
                    Row(Text("FepWorkSheet.Name")),
                    Row(Label("Bill to"), Text("FepWorkSheet.Contact1"), Label("Ship to"), Text("FepWorkSheet.Contact2")),
                    Row(Label("Item"), Label("Qty"), Label("Unit"), Label("Price"), Label("Amount")),
                    new XElement("PrintRow", new XAttribute("ItemsSourceBinding", "FepItems|WorkViewItemsToPrintItems"),
                        Text("ItemName"), Text("Qty"), Text("Unit"), Text("SalesPrice"), Text("SalesAmount")),
                    Row(Label(""), Label(""), Label(""), Label("Discount"), Text("DiscountAmount")),
                    Row(Label(""), Label(""), Label(""), Label("Freight"), Text("FreightAmount")),
                    Row(Label(""), Label(""), Label(""), Label("Tax"), Text("TotalTaxAmount")),
                    Row(Label(""), Label(""), Label(""), Label("Deposit"), Text("DepositAmount")),
                    Row(Label(""), Label(""), Label(""), Label("Total"), Text("TotalAmount")),
                    Row(forms.Select(f => new XElement("PrintImage",
                        new XAttribute("ImageFileBinding", "doc$.Options.['" + f + "Signature']"), new XAttribute("Height", "60"))).ToArray())));
        }
    }
}
