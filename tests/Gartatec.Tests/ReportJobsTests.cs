/*
 * Drives the host program as a child process through reports, quotations, work sheets, project
 * forms and sharing, on a two-room project written beforehand. It checks the printed screens, the
 * PDFs and the saved project files. SharedProject builds and saves the project, and SignIn gives
 * the commands that sign in and open it. Run feeds the host one step at a time and polls a
 * condition after each, so work done off the UI loop is finished before the next commands go in.
 * ReportWritten, ReportText and PageRatio read the PDF the app leaves under the data folder, while
 * the last tests exercise print types and settings directly in the test's own process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;

namespace Gartatec.Tests
{
    // The work sheet, quotation, project forms, PDF report and sharing jobs (002), through the start: the host program in
    // a process of its own, signed in through the app's sign-in screen, on a shared project of two rooms.
    [Collection("Android host")]
    public class ReportJobsTests
    {
        public ReportJobsTests()
        {
            FepShape.Initialize(null);
        }

        /// <summary>The device type, a sign-in from the projects list, then the shared project opened in the editor.</summary>
        static string SignIn(string project) => "tap button1\nmenu home\ntap bt_sign_in\ntype login_email reports@example.com\n"
            + $"type login_password secret\ntap login_button\nback\nopen {project}\nwait addImageView\n";

        /// <summary>A project of two rooms, as another app would hand it over: the R1 carpet (10 a square metre, cut with a
        /// 100 mm margin) on the 4 x 3 m room, the T1 tile (20 a square metre) on the 2 x 3 m one.</summary>
        static string SharedProject(string data)
        {
            // The cast gives access to Estimate, which the plain model interface is not used for
            // here.
            var model = (IFepModel)Shape.Factory.CreateModel();
            model.XmlZipBaseFolder = Path.Combine(data, "made");
            var carpet = EstimateTests.Roll();
            carpet.Unit = ProductUnit.SquareMeter;
            carpet.PreSalesPrice = new PrecisionDouble(10, 2);
            // The margin is set on the shared FepShape.Settings, not on the model, and before the
            // products are assigned and estimated.
            FepShape.Settings.CarpetLayoutSetting.PreCutMargin = new PrecisionDouble(100, 0);
            var tile = EstimateTests.Tile();
            tile.Unit = ProductUnit.SquareMeter;
            tile.PreSalesPrice = new PrecisionDouble(20, 2);
            using (model.CommandMgr.Start())
            {
                // Each pair is a room's outline, in millimetres, and the product laid in it: 4000
                // x 3000 takes the carpet and 2000 x 3000 the tile.
                foreach (var (rect, product) in new[] { (new Rect2d(0, 3000, 4000, 0), (IProduct)carpet), (new Rect2d(5000, 3000, 7000, 0), tile) })
                {
                    var room = Shape.Factory.CreateRoom(new Polygon2d(rect));
                    model.Layers[0].Rooms.Add(room);
                    EstimateTests.Assign(model, room, product);
                }
                model.CommandMgr.Commit();
            }
            // The estimate runs after the rooms are committed and before the save, so the file is
            // written with the assigned products estimated.
            model.Estimate();
            var file = Path.Combine(data, "Kitchen.fez");
            Assert.True(ModelStore.Save(model, file));
            return file;
        }

        /// <summary>
        /// Runs the host on the data folder: each step's commands, then waits (at most a minute) until its condition
        /// holds, for work the app does off the UI loop (the report is written on a worker thread).
        /// </summary>
        static string Run(string data, params (string Commands, Func<bool> Until)[] steps)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // Reading starts before any command is written, so the host never stalls on a full
            // output pipe while the test waits. The result is taken only after the process has
            // exited.
            var output = run.StandardOutput.ReadToEndAsync();
            foreach (var (commands, until) in steps)
            {
                run.StandardInput.Write(commands);
                // The flush sends the step's commands to the host now, rather than leaving them in
                // the writer's buffer while the condition is polled.
                run.StandardInput.Flush();
                // A null condition means no wait. Otherwise the loop checks every 200 ms and stops
                // once the condition holds or 60 s have passed; a timeout does not fail here, but
                // the later assertions do.
                for (var waited = Stopwatch.StartNew(); until != null && !until() && waited.Elapsed.TotalSeconds < 60;)
                    Thread.Sleep(200);
            }
            run.StandardInput.Write("quit\n");
            run.StandardInput.Close();
            run.WaitForExit();
            // The word "error" anywhere in the output fails the test, not only at the start of a
            // line.
            Assert.DoesNotContain("error", output.Result);
            return output.Result;
        }

        static string Data() => Directory.CreateTempSubdirectory("gartatec-reports-").FullName;

        /// <summary>The report the app wrote (the project's cache folder), once it is whole.</summary>
        static Func<bool> ReportWritten(string data) => () =>
        {
            var reports = Directory.GetFiles(data, "*.pdf", SearchOption.AllDirectories);
            try
            {
                // A PDF ends with its "%%EOF" marker, so a file still being written fails this
                // check. A second PDF also fails it, because the test expects one report.
                return reports.Length == 1 && File.ReadAllBytes(reports[0]).AsSpan().EndsWith("%%EOF"u8);
            }
            catch (IOException)
            {
                // The app is still writing it.
                return false;
            }
        };

        static string Report(string data) => Directory.GetFiles(data, "*.pdf", SearchOption.AllDirectories).Single();

        /// <summary>The report's text ("" before it is written, or while the app writes it again).</summary>
        static string ReportText(string data)
        {
            try
            {
                // Report throws when there is no PDF or more than one, and the reader can fail on
                // a partial file. The catch below turns all of these into "".
                using var reader = Docnet.Core.DocLib.Instance.GetDocReader(File.ReadAllBytes(Report(data)), new Docnet.Core.Models.PageDimensions(1.0));
                return string.Concat(Enumerable.Range(0, reader.GetPageCount()).Select(i =>
                {
                    using var page = reader.GetPageReader(i);
                    return page.GetText() + "\n";
                }));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>The text of the account's saved project file (its zip entries).</summary>
        static string SavedProject(string data)
        {
            // Exactly one project file is expected in the signed-in account's Projects folder.
            var file = Directory.GetFiles(Path.Combine(data, "files", "reports@example.com", "Projects"), "*.fez").Single();
            using var zip = System.IO.Compression.ZipFile.OpenRead(file);
            // Each zip entry is read as text and the texts are joined, so a Contains check can
            // find a form's type in any entry.
            return string.Concat(zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd()));
        }

        /// <summary>
        /// LastIndexOf returns -1 when start is absent, and Substring then throws, which fails the
        /// test.
        /// </summary>
        static string Last(string output, string start) => output.Substring(output.LastIndexOf(start));

        [Fact]
        public void AGuestIsAskedToSignInForReportsFormsAndSharing()
        {
            var data = Data();
            // The sign-in tip is closed after each action that asks for it.
            var tip = "tap Cancel\n";
            var output = Run(data, ("tap button1\nopen " + SharedProject(data) + "\nwait addImageView\n"
                + "tap reportsButton\nmenu action_print\nscreen\n" + tip + "tap reportsButton\nmenu action_bill\nscreen\n" + tip
                + "tap reportsButton\nmenu action_work_sheet\nscreen\n" + tip + "tap shareButton\nmenu action_share_project_file\nscreen\n" + tip
                + "back\ntap rl_dashboard\ntap Add\nscreen\n" + tip + "tap orders_item\nscreen\n", null));

            // There is one tip for each gated action: print, quotation, work sheet, sharing, the
            // dashboard's Add and the orders.
            Assert.Equal(6, Regex.Matches(output, "TextView message \"Tip first use\"").Count);
            Assert.DoesNotContain("intent:", output);
            Assert.DoesNotMatch("activity Gartatec.Fep.App.(Report|Quotation|WorkSheet|DashboardOrderList)Activity", output);
            Assert.Empty(Directory.GetFiles(data, "*.pdf", SearchOption.AllDirectories));
        }

        [Fact]
        public void AWorkSheetTakesLinesFromScratchAndTheCatalogAndTotalsThem()
        {
            var data = Data();
            var output = Run(data, (SignIn(SharedProject(data)) + "tap reportsButton\nmenu action_work_sheet\nscreen\n"
                + "menu action_edit\nmenu action_pick_from_scratch\nmenu action_edit\nmenu action_pick_from_product_database\nitem RecyclerView 1\n"
                + "item workSheet 2\ntap Name\ntype EditText Install labour\ntap button1\ntap Sales price\ntype EditText 25\ntap button1\n"
                + "tap Work item qty\ntype EditText 3\ntap button1\ntap positive_button\nscreen\n"
                // A second form, named in the list: an empty name is refused.
                + "menu action_edit\nmenu action_manage_forms_list\ntap fab\nmenu menu_add_pfc\ntap positive_button\n"
                + "tap ib_menu\nmenu action_menu_rename\ntype EditText \ntap button1\ntype EditText Main sheet\ntap button1\nback\nscreen\n", null));

            // A new sheet lists the rooms' products, with their estimated quantities.
            var opened = output.Remove(output.IndexOf("menu (options)"));
            // The new sheet's first screen is the output cut at the first options menu. R1's
            // amount is 16.40 x 10.00 = 164.00, and T1's is 6.60 x 20.00 = 132.00.
            Assert.Contains("tvSku \"R1\"\n        TextView tvQty \"16.40\"\n        TextView tvUnit \"M²\"\n        TextView tvPrice \"10.00\"\n"
                + "        TextView tvAmount \"164.00\"", opened);
            Assert.Contains("tvSku \"T1\"\n        TextView tvQty \"6.60\"", opened);
            // 164.00 + 132.00 = 296.00, plus 10 % tax, gives 325.60.
            Assert.Contains("tvGrandTotal \"¤325.60\"", opened);
            // The last printing of the default-named sheet is the one taken after the lines were
            // added.
            var sheet = Last(output, "activity Gartatec.Fep.App.WorkSheetActivity \"String fep default work sheet name\"");
            Assert.Contains("tvSku \"Install labour\"\n        TextView tvQty \"3\"\n        TextView tvUnit \"EA\"\n        TextView tvPrice \"25.0\"\n"
                + "        TextView tvAmount \"75.00\"", sheet);
            Assert.Contains("tvSku \"Sample Tile\"", sheet);
            // 408.10 is 10 % on 371.00, which is 164 + 132 + the 75 of labour (3 x 25).
            Assert.Contains("tvGrandTotal \"¤408.10\"", sheet);
            // The first rename, to an empty name, gives this toast, and only the second name is
            // kept.
            Assert.Contains("toast: Content can not be empty", output);
            // "(2/2)" in the title shows the renamed form as the second of two.
            Assert.Contains("activity Gartatec.Fep.App.WorkSheetActivity \"Main sheet (2/2)\"", output);
        }

        [Fact]
        public void AQuotationCarriesBillToChargesAndASignatureIntoItsPdf()
        {
            var data = Data();
            // The second step only prints a screen, once the quotation's PDF is whole.
            var output = Run(data,
                (SignIn(SharedProject(data)) + "tap reportsButton\nmenu action_bill\ntap btnNew\nmenu m_add_from_scratch\n"
                    // A line from the catalogue needs its product.
                    + "tap btnNew\nmenu m_add_from_database\ntap positive_button\nscreen\ntap button1\ntap Product\nitem RecyclerView 0\ntap positive_button\n"
                    + "tap edtBillTo\ntype EditText Jane Doe\ntap button1\ntap txtCopys\n"
                    // A tax rate that is no number is left out.
                    + "tap txtTaxRate\ntype EditText abc\ntap button1\nscreen\ntap txtTaxRate\ntype EditText 8\ntap button1\n"
                    + "tap txtDiscount\ntype EditText 5\ntap button1\ntap txtFreight\ntype EditText 12\ntap button1\n"
                    + "tap txtDeposit\ntype EditText 20\ntap button1\n"
                    + "tap Worksheet type\nitem android:list 4\ntap button1\ntap imgSignature\ntouch handWritingView down 100 100\n"
                    + "touch handWritingView move 200 150\ntouch handWritingView up 300 80\nmenu save\nscreen\ntap btnCreatePdf\n", ReportWritten(data)),
                ("screen\n", null));

            // A line from the catalogue without a product is refused with this message.
            Assert.Contains("TextView message \"Error param required Product\"", output);
            // This screen was printed after "abc" and before "8" was typed, so it shows the rate
            // as it stood, not a parsed value.
            Assert.Contains("txtTaxRate \"10.000 %\"", output);
            var quotation = Last(output, "activity Gartatec.Fep.App.QuotationActivity");
            // The rooms' products (164 and 132) and the line from scratch (1), 8 % tax, less 5 and 20, plus 12.
            Assert.Contains("tvSku \"R1\"\n          TextView tvQty \"16.40\"", quotation);
            Assert.Contains("tvSku \"T1\"\n          TextView tvQty \"6.60\"", quotation);
            Assert.Contains("tvSku \"Sample Carpet\"", quotation);
            Assert.Contains("edtShipTo \"Jane Doe\"", quotation);
            // Worked through: 164 + 132 + 1 = 297, plus 8 % = 320.76, less 5 and 20 = 295.76, plus
            // 12 freight = 307.76.
            Assert.Contains("txtGrantTotal \"¤307.76\"", quotation);
            Assert.Contains("activity Gartatec.Fep.App.ReportActivity \"Quotation\"", output);

            var pdf = File.ReadAllBytes(Report(data));
            using (var reader = Docnet.Core.DocLib.Instance.GetDocReader(pdf, new Docnet.Core.Models.PageDimensions(1.0)))
            {
                Assert.Equal(2, reader.GetPageCount());
                // Page index 1, the second page, holds the quotation sheet.
                using var sheet = reader.GetPageReader(1);
                var text = sheet.GetText();
                Assert.Contains("Jane Doe", text);
                Assert.Contains("R1 16.40", text);
                Assert.Contains("307.76", text);
            }
            // The signature drawn is the one image of the report.
            Assert.Contains("/Subtype /Image", System.Text.Encoding.ASCII.GetString(pdf));
        }

        [Fact]
        public void AQuotationProfitMarginThatIsNoNumberIsLeftOut()
        {
            var data = Data();
            var output = Run(data, (SignIn(SharedProject(data)) + "tap reportsButton\nmenu action_bill\n"
                + "tap Profit margin\ntype EditText abc\ntap button1\nscreen\n", null));

            var quotation = Last(output, "activity Gartatec.Fep.App.QuotationActivity");
            // The rooms' products keep their prices (164 and 132, 10 % tax).
            Assert.Contains("TextView tvPrice \"10.00\"\n          TextView tvAmount \"164.00\"", quotation);
            Assert.Contains("TextView tvPrice \"20.00\"\n          TextView tvAmount \"132.00\"", quotation);
            // The total equals the one with no margin: 296 plus 10 % tax.
            Assert.Contains("txtGrantTotal \"¤325.60\"", quotation);
        }

        [Fact]
        public void ProjectFormsAreAddedFromTheDashboardAndListedAsOrders()
        {
            var data = Data();
            // The wait lasts until the PDF's text names LaborCost, the second form added, so its
            // report has been written.
            var output = Run(data, (SignIn(SharedProject(data)) + "back\ntap rl_dashboard\ntap Add\nmenu order_template_material_sheet\n"
                + "tap positive_button\nscreen\nback\ntap Add\nmenu order_template_time_record\ntap positive_button\nback\ntap orders_item\nscreen\n",
                () => ReportText(data).Contains("LaborCost")));

            Assert.Contains("activity Gartatec.Fep.App.ReportActivity \"MaterialSheet\"", output);
            var orders = Last(output, "activity Gartatec.Fep.App.DashboardOrderListActivity");
            Assert.Contains("RecyclerView 2 items", orders);
            // LaborCost, the form added last, is listed above MaterialSheet.
            Assert.True(orders.IndexOf("Type \"LaborCost\"") < orders.IndexOf("Type \"MaterialSheet\""));
            // Each takes the rooms' products: its report lists them.
            Assert.Equal(2, Regex.Matches(orders, "total \"325.60\"\n        TextView price \"Project detail item count 2\"").Count);
            var report = ReportText(data);
            // The report's lines show quantity, unit, price and amount in the same figures as the
            // work sheet.
            Assert.Contains("R1 16.40 M² ¤10.00 ¤164.00", report);
            Assert.Contains("T1 6.60 M² ¤20.00 ¤132.00", report);
            // Both are kept in the project.
            var saved = SavedProject(data);
            Assert.Contains("MaterialSheet", saved);
            Assert.Contains("LaborCost", saved);
        }

        [Fact]
        public void APrintTemplateKeepsItsOptionsAndTheirOrderThroughASaveAndALoad()
        {
            // A template as a designer writes it: a comment among its translations, an option that orders the pages.
            var template = new System.Xml.XmlDocument();
            // The comment inside Localization and the Order attribute are what the two round trips
            // must keep.
            template.LoadXml("<PrintDocument _xid=\"id0\"><Localization><!-- the option titles --></Localization>"
                + "<Options><item key=\"CorpName\" type=\"EditText\" Order=\"2\" /></Options></PrintDocument>");
            var path = Path.Combine(Data(), "template.xml");
            Gartatec.Print.PrintDocument.Load(template).Save(path);
            var saved = new System.Xml.XmlDocument();
            saved.Load(path);
            // Loading the saved file and saving it again checks a second round trip, not only the
            // first.
            Gartatec.Print.PrintDocument.Load(saved).Save(path);

            // Single makes the check fail if the round trips duplicated or dropped the option.
            var item = System.Xml.Linq.XDocument.Load(path).Descendants("item").Single();
            Assert.Equal("CorpName", (string)item.Attribute("key"));
            Assert.Equal("2", (string)item.Attribute("Order"));

            // A template that can't be read (a pen among its fonts) is refused, not handed on half filled.
            template.LoadXml("<PrintDocument _xid=\"id0\"><Fonts><PrintPen _xid=\"id1\" /></Fonts></PrintDocument>");
            // ThrowsAny accepts any exception type, since only the refusal is checked here.
            Assert.ThrowsAny<System.Exception>(() => Gartatec.Print.PrintDocument.Load(template));
        }

        [Fact]
        public void AReportIsWrittenAsAPdfAndRebuiltInLandscape()
        {
            var data = Data();
            double portrait = 0;
            // Step one waits until the portrait report is whole. Step two sets the orientation to
            // the list's second entry and records the ratio of the report then on disk. Step three
            // saves and waits until the rebuilt report is wider than high.
            var output = Run(data,
                (SignIn(SharedProject(data)) + "tap reportsButton\nmenu action_print\n", ReportWritten(data)),
                ("screen\nmenu action_share\nmenu action_setting\nmenu action_signature_settings\ntap Helptext printer settings\n"
                    + "tap Pp stl orientation\nitem android:list 1\ntap button1\nback\n", () => (portrait = PageRatio(Report(data))) > 0),
                ("menu action_save\n", () => PageRatio(Report(data)) > 1));

            Assert.Contains("activity Gartatec.Fep.App.ReportActivity \"Kitchen.fez\"", output);
            Assert.Matches("intent: android.intent.action.SEND application/octet-stream .*STREAM=content://[^ ]*/Kitchen.fez.pdf", output);
            // A ratio below 1 means the first report was taller than wide.
            Assert.True(portrait < 1);
            using (var reader = Docnet.Core.DocLib.Instance.GetDocReader(File.ReadAllBytes(Report(data)), new Docnet.Core.Models.PageDimensions(1.0)))
            {
                // A floor a page, the project's name above it.
                Assert.Equal(1, reader.GetPageCount());
                using var plan = reader.GetPageReader(0);
                Assert.Contains("Kitchen.fez", plan.GetText());
                Assert.True(plan.GetPageWidth() > plan.GetPageHeight());
            }
        }

        /// <summary>The first page's width over its height, once the report is whole (0 before).</summary>
        static double PageRatio(string pdf)
        {
            // The file is read only once ReportWritten holds over its folder, so a half-written
            // report gives 0. The first MediaBox with whole-number sizes is taken: 595 x 842, for
            // example, gives about 0.71.
            var box = Regex.Match(ReportWritten(Path.GetDirectoryName(pdf))() ? File.ReadAllText(pdf) : "", @"/MediaBox \[0 0 (\d+) (\d+)\]");
            return box.Success ? double.Parse(box.Groups[1].Value) / double.Parse(box.Groups[2].Value) : 0;
        }

        [Fact]
        public void TheProjectFileIsSharedFromTheEditorAndDxfStaysBehindTheLicence()
        {
            var data = Data();
            // This step has no condition, since sharing writes the copy before the share intent is
            // printed.
            var output = Run(data, (SignIn(SharedProject(data)) + "tap shareButton\nscreen\nmenu action_share_project_file\n", null));

            // The signed-in user holds no licence, so no CAD export.
            Assert.Contains("menu (popup): action_share_project_file(Share project file)\n", output);
            // The shared copy is named after the project file with ".fez" added once more.
            Assert.Matches("STREAM=content://[^ ]*/Kitchen.fez.fez", output);
            // The copy is loaded into a fresh model with its own folder, to show both rooms came
            // through the share.
            var shared = Directory.GetFiles(Path.Combine(data, "external", "cache"), "Kitchen.fez.fez", SearchOption.AllDirectories).Single();
            IModel model = Shape.Factory.CreateModel();
            model.XmlZipBaseFolder = Path.Combine(data, "load");
            using (model.CommandMgr.Init())
                ModelStore.Load(model, shared);
            Assert.Equal(2, model.Layers[0].Rooms.Count);
        }

        [Fact]
        public void AFilledBoxsSideLineIsDrawnOverItsFill()
        {
            // The canvas is 40 x 40 and the box spans 10 to 30 on both axes, so it sits clear of
            // the edges.
            var bitmap = Android.Graphics.Bitmap.CreateBitmap(40, 40, Android.Graphics.Bitmap.Config.Argb8888);
            var box = new Gartatec.Print.PrintRow { FillColor = Gartatec.Print.PrintColor.White, LeftPen = new Gartatec.Print.PrintPen() };
            box.BoundingRect.Set(new Gartatec.Print.RectPrt(10, 10, 30, 30));
            box.Draw(new Gartatec.Fep.Reports.PrintViewDroid(), new Android.Graphics.Canvas(bitmap));
            // The pen's black line on the left side, not the white fill.
            var pixel = new int[1];
            // One pixel is read at x 10, y 20: on the box's left side halfway down, where the line
            // and the fill overlap.
            bitmap.GetPixels(pixel, 0, 1, 10, 20, 1, 1);
            // unchecked lets the colour value wrap into the signed int that GetPixels fills,
            // because an ARGB value with full alpha exceeds int.MaxValue.
            Assert.Equal(unchecked((int)Gartatec.Print.PrintColor.Black), pixel[0]);
        }

        [Fact]
        public void PrintSettingsAndARoomsDetailKeepTheirOptionsWhenSavedLoadedOrCopied()
        {
            // Saved and loaded as a print profile's setting.
            var setting = new FepPrintSetting { DiagramPrintCurrentView = true };
            // A clone through the XML formatter writes the setting out and reads it back, so the
            // flag must survive serialization.
            Assert.True(((FepPrintSetting)XmlableFactory.CreateXmlFormatter().Clone(setting)).DiagramPrintCurrentView);

            var detail = new PrintRoomsDetail { WallLayout = "True", ShowHtmlForm = "True" };
            // Both the detail's own Clone and a round trip through the XML formatter must keep the
            // two options.
            foreach (var copy in new[] { (PrintRoomsDetail)detail.Clone(true), (PrintRoomsDetail)XmlableFactory.CreateXmlFormatter().Clone(detail) })
            {
                Assert.Equal("True", copy.WallLayout);
                Assert.Equal("True", copy.ShowHtmlForm);
            }
        }
    }
}
