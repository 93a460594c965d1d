/*
 * Drives the import and export feeds end to end through the FeedTest base class. Each test
 * prepares ini keys, CSV files in the in, manual, local or backup folders, or table records, then
 * calls Run with the feed's worker number. It then checks the table rows, the feed's text box, the
 * folders and the ini file. All three classes share the feeds collection, so xUnit runs their
 * tests one after another rather than in parallel.
 */
using lib;
using lib.model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BelriVio.Tests
{
    [Collection("feeds")]
    public class ImportTests : FeedTest
    {
        /// <summary>
        /// Each entry gives the feed key, the worker number passed to Run, the number of fields a
        /// row needs, the text box that worker writes to and the model whose table receives the
        /// rows.
        /// </summary>
        public static IEnumerable<object[]> Feeds()
        {
            yield return new object[] { "FCT80T", 1, 16, "txtDisplayImport1", typeof(ImportMRPfactory) };
            yield return new object[] { "FCT81T", 2, 17, "txtDisplayImport2", typeof(ImportSupplier) };
            yield return new object[] { "FCT82T", 3, 66, "txtDisplayImport3", typeof(ImportItemDPP) };
            yield return new object[] { "FCT83T", 4, 13, "txtDisplayImport4", typeof(ImportBucketQuantity) };
            yield return new object[] { "FCT84T", 5, 43, "txtDisplayImport5", typeof(ImportPurchaseOrder) };
            yield return new object[] { "FCT85T", 6, 52, "txtDisplayImport6", typeof(ImportDeliveryInstruction) };
        }

        /// <summary>A row of width fields, field i holding "f{i}{tag}" and the date second to last.</summary>
        private static string Row(int width, string tag, string date = null)
        {
            // Row(4, "r1") gives f0r1,"a,b",Today,f3r1, and Row(4, "r2") gives
            // f0r2,f1r2,Today,f3r2. Only row r1 carries a quoted field that holds a comma.
            return string.Join(",", Enumerable.Range(0, width).Select(i => i == width - 2 ? (date ?? Today) : i == 1 && tag == "r1" ? "\"a,b\"" : "f" + i + tag));
        }

        private string Drop(string folder, string feed, DateTime stamp, params string[] rows)
        {
            // The name is the feed key, an underscore, the stamp to the minute and a fixed 07. Two
            // drops in one minute would therefore share a name, which is why the update test names
            // its second file with 08.
            string name = feed + "_" + stamp.ToString("yyyyMMddHHmm") + "07.csv";
            File.WriteAllLines(Path.Combine(folder, name), new[] { "header" }.Concat(rows));
            return name;
        }

        [Theory]
        [MemberData(nameof(Feeds))]
        public void ImportsAFileIntoItsTable(string feed, int worker, int width, string box, Type model)
        {
            string name = Drop("in", feed, DateTime.Now, Row(width, "r1"), Row(width, "r2"));

            Run(worker);

            var rows = Rows((DbTableItemDPP)Activator.CreateInstance(model), "Col1", "Col2");
            // The quoted "a,b" of row r1 arrives as one field without its quotes. Col1 holds the
            // first field and Col2 the second.
            Assert.Equal(new[] { "f0r1|a,b", "f0r2|f1r2" }, rows.Select(r => r[0] + "|" + r[1]));
            Assert.Contains("Data inserted", Box(box));
            Assert.True(File.Exists("backup/" + name));
            Assert.False(File.Exists("in/" + name));
            // A successful import records today's date under the feed key in [LastUpdate].
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), ini.Read(feed, "LastUpdate"));
        }

        [Theory]
        [MemberData(nameof(Feeds))]
        public void UpdatesTheRowsWhoseKeyIsKnown(string feed, int worker, int width, string box, Type model)
        {
            Drop("in", feed, DateTime.Now, Row(width, "r1"), Row(width, "r2"));
            Run(worker);
            string name = feed + "_" + DateTime.Now.ToString("yyyyMMddHHmm") + "08.csv";
            // Row r1 again, with only its last field, f{width-1}r1, replaced by "changed".
            File.WriteAllLines("in/" + name, new[] { "header", Row(width, "r1").Replace("f" + (width - 1) + "r1", "changed") });

            Run(worker);

            var rows = Rows((DbTableItemDPP)Activator.CreateInstance(model), "Col1", "Col" + width);
            // Col{width} holds the last field, so only r1 shows the change while r2 keeps its
            // value. The two-row sequence also shows that no third row was added.
            Assert.Equal(new[] { "f0r1|changed", "f0r2|f" + (width - 1) + "r2" }, rows.Select(r => r[0] + "|" + r[1]));
            Assert.Contains("Data updated =>", Box(box));
            Assert.True(File.Exists("backup/" + name));
        }

        [Fact]
        public void SkipsHeaderRowsRowsOfAnotherWidthAndOldRows()
        {
            // With Header set to 2, the header line and r0 are skipped. r1 has 15 fields instead
            // of 16, and r2 carries a date older than yesterday's LastUpdate, so only r3 is
            // imported.
            ini.Write("FCT80T", "2", "Header");
            ini.Write("FCT80T", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "LastUpdate");
            Drop("in", "FCT80T", DateTime.Now, Row(16, "r0"), Row(15, "r1"), Row(16, "r2", "20200101"), Row(16, "r3"));

            Run(1);

            Assert.Equal(new[] { "f0r3" }, Rows(new ImportMRPfactory(), "Col1").Select(r => r[0]));
            Assert.Contains("OLD Data", Box("txtDisplayImport1"));
        }

        [Fact]
        public void ImportsFromFolderManualToo()
        {
            string name = Drop("manual", "FCT81T", DateTime.Now, Row(17, "r1"));

            Run(2);

            Assert.Single(Rows(new ImportSupplier(), "Col1"));
            Assert.True(File.Exists("backup/" + name));
        }

        [Fact]
        public void LeavesALockedFileForALaterRun()
        {
            string name = Drop("in", "FCT84T", DateTime.Now, Row(43, "r1"));
            // FileShare.None keeps the worker from opening the file during the first run. The file
            // must stay in "in" and be imported by the second run, after the handle is closed.
            using (File.Open("in/" + name, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Run(5);
            }
            Assert.Empty(Rows(new ImportPurchaseOrder(), "Col1"));
            Assert.True(File.Exists("in/" + name));

            Run(5);

            Assert.Single(Rows(new ImportPurchaseOrder(), "Col1"));
        }

        [Fact]
        public void AStoredFileDateTimeDrivesOneRunAndIsBlanked()
        {
            // The stored FileDateTime has seconds, while the dropped name carries the same minute,
            // so the worker has to find the file by that stamp. After the run the key must be
            // empty.
            DateTime stamp = DateTime.Now.AddMinutes(-30);
            ini.Write("FCT85T", stamp.ToString("yyyyMMddHHmmss"), "FileDateTime");
            string name = Drop("in", "FCT85T", stamp, Row(52, "r1"));

            Run(6);

            Assert.Single(Rows(new ImportDeliveryInstruction(), "Col1"));
            Assert.True(File.Exists("backup/" + name));
            Assert.Equal("", ini.Read("FCT85T", "FileDateTime"));
        }

        [Fact]
        public void ImportsNothingOutsideItsWindow()
        {
            // Start and end both tomorrow put today outside the import window, so the file must
            // stay in "in" untouched.
            ini.Write("StartDate", Tomorrow, "RunTimeImport");
            ini.Write("EndDate", Tomorrow, "RunTimeImport");
            string name = Drop("in", "FCT83T", DateTime.Now, Row(13, "r1"));

            Run(4);

            Assert.Empty(Rows(new ImportBucketQuantity(), "Col1"));
            Assert.True(File.Exists("in/" + name));
        }

        [Fact]
        public void FetchesEachFileFromDownloadFirst()
        {
            // Binding port 0 and stopping at once yields a free port number for the HttpListener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string name = "FCT80T_" + DateTime.Now.ToString("yyyyMMddHHmm") + "07.csv";
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            var requests = new List<string>();
            new Thread(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = server.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    requests.Add(context.Request.Url.AbsolutePath);
                    byte[] body = Encoding.ASCII.GetBytes("header\n" + Row(16, "r1") + "\n");
                    // Only the exact file name for the current minute gets 200 and the body; every
                    // other path gets 404 with an empty body.
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/" + name ? 200 : 404;
                    context.Response.OutputStream.Write(body, 0, context.Response.StatusCode == 200 ? body.Length : 0);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            ini.Write("FCT80T", "http://127.0.0.1:" + port + "/", "Download");
            // The manual file, stamped a minute earlier, supplies r2. The downloaded file supplies
            // r1, so both rows in the assert show that both sources were read.
            Drop("manual", "FCT80T", DateTime.Now.AddMinutes(-1), Row(16, "r2"));

            Run(1);
            server.Stop();

            Assert.Contains("/" + name, requests);
            Assert.Equal(new[] { "f0r1|a,b", "f0r2|f1r2" }, Rows(new ImportMRPfactory(), "Col1", "Col2").Select(r => r[0] + "|" + r[1]));
            Assert.True(File.Exists("backup/" + name));
        }
    }

    [Collection("feeds")]
    public class ExportTests : FeedTest
    {
        /// <summary>
        /// Three records, flagged 0, 2 and 1, their ColN holding "v{N}n{record}"; the first has
        /// the blank columns: the suffix, the quantity, which the line shows as 0, and one the
        /// marking matches.
        /// </summary>
        private void Records(DbTableItemDPP model, int flagColumn, params int[] blankColumns)
        {
            int[] flags = { 0, 2, 1 };
            for (int n = 1; n <= 3; n++)
            {
                var data = new Dictionary<string, object>();
                for (int i = 2; i < flagColumn; i++)
                {
                    data["Col" + i] = blankColumns.Contains(i) && n == 1 ? "" : "v" + i + "n" + n;
                }
                data["Col" + flagColumn] = flags[n - 1];
                Assert.Equal(1, model.add(data));
            }
        }

        /// <summary>
        /// Columns: feed, worker, text box, flag column, the blank column and the empty column
        /// given to Records, the expected lines joined by "|", and the flags after the run in
        /// record order. FCT90 and FCT91 write records 1 and 2 (flags 0 and 2) and end with all
        /// flags 1. FCT92 writes only record 1 (flag 0) and leaves record 2 at 2.
        /// </summary>
        [Theory]
        [InlineData("FCT90", 7, "txtDisplayExport1", 11, 6, 0, "v2n1, ,v4n1,v5n1,0,v7n1,v8n1,1,v10n1|v2n2,v3n2,v4n2,v5n2,v6n2,v7n2,v8n2,2,v10n2", "1,1,1")]
        [InlineData("FCT91", 8, "txtDisplayExport2", 12, 7, 9, "v2n1,0,v4n1,v5n1,v6n1,0,v8n1, ,v10n1,1|v2n2,v3n2,v4n2,v5n2,v6n2,v7n2,v8n2,v9n2,v10n2,2", "1,1,1")]
        [InlineData("FCT92", 9, "txtDisplayExport3", 13, 9, 8, "v2n1, ,v4n1,v5n1,v6n1,v7n1, ,0,v10n1,v11n1,v12n1", "1,2,1")]
        public void ExportsFlaggedRecordsAndMarksThem(string feed, int worker, string box, int flagColumn, int blankColumn, int emptyColumn, string lines, string flags)
        {
            DbTableItemDPP model = feed == "FCT90" ? new ExportInboundM() : feed == "FCT91" ? (DbTableItemDPP)new ExportOutboundM() : new ExportInventoryM();
            // Column 3 is blank in every case. In the lines it shows as a space for FCT90 and
            // FCT92, and as 0 for FCT91.
            Records(model, flagColumn, 3, blankColumn, emptyColumn);
            Set("isProcess", "true");

            Run(worker);

            // Single also asserts that the run wrote exactly one file for the feed into "out"; the
            // same file must be in "backup" and "local" must be empty.
            string name = Path.GetFileName(Directory.GetFiles("out", feed + "*.csv").Single());
            Assert.Equal(lines.Split('|'), File.ReadAllLines("out/" + name));
            Assert.Equal(lines.Split('|'), File.ReadAllLines("backup/" + name));
            Assert.Empty(Directory.GetFiles("local"));
            var rows = Rows(model, "Col2", "Col" + flagColumn, "Col" + (flagColumn + 1));
            Assert.Equal(flags, string.Join(",", rows.Select(r => r[1])));
            // Records marked 1 by this run, which excludes record 3 because it was already 1, must
            // carry today's date in the column after the flag.
            Assert.All(rows.Where(r => r[0].ToString() != "v2n3" && r[1].ToString() == "1"), r => Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), r[2].ToString()));
            Assert.Contains("Data updated", Box(box));
        }

        [Fact]
        public void WritesNoFileWithoutFlaggedRecords()
        {
            // A record already flagged 1 is not selected, so no file may appear in any of the
            // three folders.
            Assert.Equal(1, new ExportInboundM().add(new Dictionary<string, object> { { "Col2", "sent" }, { "Col11", 1 } }));

            Run(7);

            Assert.Empty(Directory.GetFiles("out").Concat(Directory.GetFiles("local")).Concat(Directory.GetFiles("backup")));
        }

        [Fact]
        public void ExportsNothingOutsideItsWindow()
        {
            ini.Write("StartDate", Tomorrow, "RunTimeExport");
            ini.Write("EndDate", Tomorrow, "RunTimeExport");
            Records(new ExportOutboundM(), 12, 0);

            Run(8);

            Assert.Empty(Directory.GetFiles("out"));
            // Outside the window the flags stay in their seeded order of 0, 2 and 1.
            Assert.Equal("0,2,1", string.Join(",", Rows(new ExportOutboundM(), "Col2", "Col12").Select(r => r[1])));
        }

        [Fact]
        public void PublishesALocalFileAnEarlierRunLeftAndWritesNoneOverABackup()
        {
            Records(new ExportInboundM(), 11, 0);
            // A file left in "local" that already has a copy in "backup" must be moved to "out"
            // unchanged.
            File.WriteAllText("local/FCT90202601010000.csv", "earlier");
            File.Copy("local/FCT90202601010000.csv", "backup/FCT90202601010000.csv");

            Run(7);

            Assert.Equal("earlier", File.ReadAllText("out/FCT90202601010000.csv"));
            Assert.Empty(Directory.GetFiles("local"));
            // Backups for both this minute and the next already exist, so the check holds even if
            // the run starts after the minute turns. The run must write nothing and leave the
            // flags as seeded.
            foreach (DateTime minute in new[] { DateTime.Now, DateTime.Now.AddMinutes(1) })
            {
                File.WriteAllText("backup/FCT90" + minute.ToString("yyyyMMddHHmm") + ".csv", "earlier");
            }

            Run(7);

            Assert.Single(Directory.GetFiles("out"));
            Assert.Empty(Directory.GetFiles("local"));
            Assert.Equal("0,2,1", string.Join(",", Rows(new ExportInboundM(), "Col2", "Col11").Select(r => r[1])));
        }

        [Fact]
        public void ExportsInventoryOncePerWindowUntilReArmed()
        {
            Records(new ExportInventoryM(), 13, 0);
            Set("isProcess", "true");
            Run(9);
            // After one inventory export the marker file holds "false".
            Assert.Equal("false", File.ReadAllText("isProcessExportInventory.ini"));
            File.Delete(Directory.GetFiles("out").Single());
            File.Delete(Directory.GetFiles("backup").Single());
            // Resetting Col13 to 0 makes the records eligible again. The next run must still write
            // nothing while the marker says false.
            new ExportInventoryM().set(new Dictionary<string, object> { { "Col13", 0 } });

            Run(9);

            Assert.Empty(Directory.GetFiles("out"));
            // The guard skips the last check at 23 h, where Hour + 1 would give 24:00. A start
            // time one hour ahead must set the marker back to "true".
            if (DateTime.Now.Hour < 23)
            {
                ini.Write("StartTime", (DateTime.Now.Hour + 1) + ":00", "RunTimeExportInventory");
                Run(9);
                Assert.Equal("true", File.ReadAllText("isProcessExportInventory.ini"));
            }
        }
    }

    [Collection("feeds")]
    public class FormTests : FeedTest
    {
        [Fact]
        public void ClearEmptiesAllNineBoxes()
        {
            string[] boxes = { "txtDisplayImport1", "txtDisplayImport2", "txtDisplayImport3", "txtDisplayImport4", "txtDisplayImport5", "txtDisplayImport6", "txtDisplayExport1", "txtDisplayExport2", "txtDisplayExport3" };
            // Each Append adds its text and a newline, which the next assert expects as "line"
            // plus Environment.NewLine.
            form.AppendTextBox1("line");
            form.AppendTextBox2("line");
            form.AppendTextBox3("line");
            form.AppendTextBox4("line");
            form.AppendTextBox5("line");
            form.AppendTextBox6("line");
            form.AppendTextBoxExport1("line");
            form.AppendTextBoxExport2("line");
            form.AppendTextBoxExport3("line");
            Assert.All(boxes, box => Assert.Equal("line" + Environment.NewLine, Box(box)));

            Click("btnClear");

            Assert.All(boxes, box => Assert.Equal("", Box(box)));
        }

        /// <summary>
        /// Starts the program by its Main in a domain of its own, which Load's version caption
        /// needs, and clicks Exit as soon as the window takes messages, long before Load's wait
        /// ends.
        /// </summary>
        [Fact]
        public void ExitEndsTheProgramWhileLoadWaits()
        {
            AppDomain program = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // DoCallBack runs the watcher inside the new domain, so Application.OpenForms there
            // sees the program's own window.
            program.DoCallBack(ClickExitOnceShown);
            // ExecuteAssembly runs Main and returns only once the form has closed. The elapsed
            // time therefore measures how long Exit took to end the program.
            program.ExecuteAssembly(typeof(Linkage_data).Assembly.Location);
            AppDomain.Unload(program);

            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60));
        }

        private static void ClickExitOnceShown()
        {
            new Thread(() =>
            {
                // The loop polls every 50 ms until Main has shown its first form.
                while (Application.OpenForms.Count == 0)
                {
                    Thread.Sleep(50);
                }
                Form window = Application.OpenForms[0];
                // BeginInvoke performs the click on the form's own UI thread, where its controls
                // must be used.
                window.BeginInvoke(new Action(() => ClickOn(window, "btnExit")));
            }) { IsBackground = true }.Start();
        }
    }
}
