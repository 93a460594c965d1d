/*
 * Shared state and helpers for xUnit feed tests. The Fixture starts one stub SQL server for the
 * "feeds" collection: it makes the folders under Root, moves the working directory there, picks a
 * free loopback port and waits for the server to accept connections. FeedTest then resets state
 * before every test by copying the ini into Root, pointing it at Fixture.Port, emptying the
 * folders and tables, and putting the ini into the form. Test parallelism is off because the
 * working directory and Port are process-wide statics that every test shares.
 */
using BelriVio;
using lib;
using lib.model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelriVio.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free port with a fresh database made from the shipped
    /// schema, and makes a temporary folder with the feed folders the working directory.
    /// </summary>
    public class Fixture : IDisposable
    {
        /// <summary>
        /// The GUID gives each test process its own folder under the temp path.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "linkage-" + Guid.NewGuid().ToString("N"));
        public static int Port;
        private Process server;

        public Fixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string repo = bin;
            // Walks up from the output folder until one holds "stubs". If none does, repo becomes
            // null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(repo, "stubs")))
            {
                repo = Path.GetDirectoryName(repo);
            }
            foreach (string folder in new[] { "in", "manual", "backup", "out", "local" })
            {
                Directory.CreateDirectory(Path.Combine(Root, folder));
            }
            // Relative paths used by FeedTest, such as "in" or "Linkage_data.ini", now resolve
            // under Root.
            Directory.SetCurrentDirectory(Root);
            // Binding to port 0 makes the OS pick a free port. The listener is then stopped so the
            // server can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The stub gets the port, the database file path and the schema script copied beside
            // the test binaries.
            server = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", Path.Combine(repo, "stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"), Port, Path.Combine(Root, "test.db"), Path.Combine(bin, "Linkage_data.sql"))) { UseShellExecute = false });
            // Polls for at most 300 × 100 ms = 30 s. After that it goes on without raising an
            // error.
            for (int i = 0; i < 300 && !Listening(Port); i++)
            {
                Thread.Sleep(100);
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                // A completed connect counts as listening. The client is closed at once.
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            server.Kill();
        }
    }

    /// <summary>
    /// Tests marked with the "feeds" collection share a single Fixture instance.
    /// </summary>
    [CollectionDefinition("feeds")]
    public class FeedCollection : ICollectionFixture<Fixture>
    {
    }

    /// <summary>
    /// Each test starts from the shipped ini, pointed at the stand-in with its windows open all
    /// day every day, empty folders and tables, and a new form whose ini Load would have set.
    /// </summary>
    public abstract class FeedTest
    {
        protected readonly IniFile ini = new IniFile("Linkage_data.ini");
        /// <summary>
        /// Tomorrow's weekday name, for example "Tuesday" when the class is first used on a Monday.
        /// It is set once per process.
        /// </summary>
        protected static readonly string Tomorrow = DateTime.Now.AddDays(1).DayOfWeek.ToString();
        protected readonly Linkage_data form = new Linkage_data();
        protected static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        protected FeedTest()
        {
            // Overwriting restores the shipped ini, so nothing an earlier test wrote carries over.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Linkage_data.ini"), "Linkage_data.ini", true);
            File.Delete("isProcessExportInventory.ini");
            ini.Write("ConnectionString", "Data Source=127.0.0.1," + Fixture.Port + ";Initial Catalog=Linkage;User ID=sa;Password=test;Encrypt=false", "Database");
            foreach (string section in new[] { "RunTimeImport", "RunTimeExport", "RunTimeExportInventory" })
            {
                ini.Write("StartDate", "Sunday", section);
                ini.Write("EndDate", "Saturday", section);
                ini.Write("StartTime", "0:00", section);
                ini.Write("EndTime", "23:59", section);
            }
            // The field initialiser builds the form before this body runs, so the ini set up above
            // is put into its private field.
            Set("ini", ini);
            foreach (string folder in new[] { "in", "manual", "backup", "out", "local" })
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    File.Delete(file);
                }
            }
            // Every model is cast to DbTableItemDPP, and the condition "1=1" matches every row.
            foreach (Type model in new[] { typeof(ImportMRPfactory), typeof(ImportSupplier), typeof(ImportItemDPP), typeof(ImportBucketQuantity), typeof(ImportPurchaseOrder), typeof(ImportDeliveryInstruction), typeof(ExportInboundM), typeof(ExportOutboundM), typeof(ExportInventoryM) })
            {
                ((DbTableItemDPP)Activator.CreateInstance(model)).remove("1=1");
            }
        }

        protected void Set(string field, object value)
        {
            // GetField returns null for an unknown name, so a misspelt field throws
            // NullReferenceException here.
            typeof(Linkage_data).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }

        protected string Box(string name)
        {
            return ((TextBox)typeof(Linkage_data).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text;
        }

        protected void Click(string button)
        {
            ClickOn(form, button);
        }

        /// <summary>Raises the button's Click event, as a click on the shown window does.</summary>
        protected static void ClickOn(Form window, string button)
        {
            var control = (Control)window.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            // Calls the protected Control.OnClick, which runs the Click handlers without showing
            // the window.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        protected void Run(int worker)
        {
            // Runs a handler such as backgroundWorker2_DoWork on the calling thread, with null
            // sender and null arguments.
            typeof(Linkage_data).GetMethod("backgroundWorker" + worker + "_DoWork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        /// <summary>Rows of a table, the columns named, ordered by the first.</summary>
        internal static List<object[]> Rows(DbTableItemDPP model, params string[] columns)
        {
            // Each named column is passed with a null value, and rows are ordered by the first
            // column. With no columns, columns[0] throws.
            return model.get(columns.ToDictionary(c => c, c => (object)null), null, null, columns[0]);
        }
    }
}
