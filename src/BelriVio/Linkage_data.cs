/*
 * Links CSV files and database tables from a Windows Forms window. Six import feeds load CSV rows
 * into tables, and three export feeds write table rows out as CSV files. Load reads
 * Linkage_data.ini, waits three minutes, starts the export and import BackgroundWorkers through
 * short Task.Run calls, and then enables two timers that restart them every IntervalImport or
 * IntervalExport milliseconds. Each worker checks a weekday and time window from the ini before it
 * calls its Process_ method. Import workers pass a minute stamp to their Process_Import method
 * through a shared field, and all progress text reaches the form's boxes through the AppendTextBox
 * methods, which marshal to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using lib;
using lib.model;
using System.Threading;
using System.Reflection;
using System.Threading.Tasks;

namespace BelriVio
{
    public partial class Linkage_data : Form
    {
        /// <summary>
        /// Shared logger returned by LogWriter.getInstance. Import failures go to its Error method
        /// as message plus stack trace, and showLog sends every progress line to its Info method,
        /// so the log holds more than the text boxes, which can be cleared.
        /// </summary>
        protected lib.LogWriter logger;

        /// <summary>
        /// Sets up the state that Load and the workers rely on before the window shows: the logger,
        /// the flag-file path, the designer controls and, for each of the six import feeds, a
        /// current stamp plus eleven minute stamps counting back from now. These stamps matter on
        /// the first import run only when the feed's FileDateTime ini entry is set, because that
        /// worker run then replaces just the newest stamp and reuses the ten older ones from here.
        /// </summary>
        public Linkage_data()
        {
            logger = lib.LogWriter.getInstance();

            // The path is fixed from the working directory at construction. Starting the program
            // from another directory therefore points the inventory export gate at a different
            // flag file. Load creates the file holding "true" when it is missing.
            PathFile_isProcess = Directory.GetCurrentDirectory() + "\\isProcessExportInventory.ini";

            InitializeComponent();

            // Stamps use yyyyMMddHHmmss, fourteen digits. Before0 is now and BeforeN is N minutes
            // earlier, so Before10 is the oldest, and each worker walks them from Before10 to
            // Before0. Every line calls DateTime.Now again, so one stamp can be a second later
            // than the one above it. That has no effect, because Process_Import keeps only the
            // minute.
            strDateTimeFCT80T = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT80T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");

            // The same eleven stamps for FCT81T. The blocks below repeat this for FCT82T to
            // FCT85T. Each feed keeps its own fields because each one is read and written only by
            // its own worker and Process_Import method.
            strDateTimeFCT81T = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT81T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");

            strDateTimeFCT82T = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT82T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");

            strDateTimeFCT83T = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT83T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");

            strDateTimeFCT84T = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT84T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");

            strDateTimeFCT85T = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
            strDateTimeBeforeFCT85T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");

            // Stays empty until Load reads the flag file. The inventory export runs only while
            // this field equals "true", so nothing is exported before Load has finished reading
            // the file.
            isProcess = string.Empty;
        }

        private List<List<string>> Import = new List<List<string>>();

        /// <summary>
        /// Relative file name handed to IniFile in Load. Every folder, column name, schedule window
        /// and timer interval used below is read through that one object.
        /// </summary>
        private const string INI = "Linkage_data.ini";

        /// <summary>
        /// Null until Load constructs it. The workers and all Process_ methods dereference it, and
        /// nothing starts them before Load has set it, because the first runs and both timers are
        /// started at the end of Load.
        /// </summary>
        private IniFile ini = null;
        private string log_dir = "";
        /// <summary>
        /// Minute stamp that the FCT80T import is probing. backgroundWorker1_DoWork sets it before
        /// each call and Process_Import_FCT80T reads it to build the file name, so the two must run
        /// in that order on the same thread. The fields for the other feeds below follow the same
        /// rule.
        /// </summary>
        string strDateTimeFCT80T;
        /// <summary>
        /// Eleven minute stamps, Before0 the newest and Before10 the oldest, which one worker run
        /// copies into strDateTimeFCT80T in turn. Each feed below has its own set of eleven under
        /// the same pattern.
        /// </summary>
        string strDateTimeBeforeFCT80T0;
        string strDateTimeBeforeFCT80T1;
        string strDateTimeBeforeFCT80T2;
        string strDateTimeBeforeFCT80T3;
        string strDateTimeBeforeFCT80T4;
        string strDateTimeBeforeFCT80T5;
        string strDateTimeBeforeFCT80T6;
        string strDateTimeBeforeFCT80T7;
        string strDateTimeBeforeFCT80T8;
        string strDateTimeBeforeFCT80T9;
        string strDateTimeBeforeFCT80T10;

        string strDateTimeFCT81T;
        string strDateTimeBeforeFCT81T0;
        string strDateTimeBeforeFCT81T1;
        string strDateTimeBeforeFCT81T2;
        string strDateTimeBeforeFCT81T3;
        string strDateTimeBeforeFCT81T4;
        string strDateTimeBeforeFCT81T5;
        string strDateTimeBeforeFCT81T6;
        string strDateTimeBeforeFCT81T7;
        string strDateTimeBeforeFCT81T8;
        string strDateTimeBeforeFCT81T9;
        string strDateTimeBeforeFCT81T10;

        string strDateTimeFCT82T;
        string strDateTimeBeforeFCT82T0;
        string strDateTimeBeforeFCT82T1;
        string strDateTimeBeforeFCT82T2;
        string strDateTimeBeforeFCT82T3;
        string strDateTimeBeforeFCT82T4;
        string strDateTimeBeforeFCT82T5;
        string strDateTimeBeforeFCT82T6;
        string strDateTimeBeforeFCT82T7;
        string strDateTimeBeforeFCT82T8;
        string strDateTimeBeforeFCT82T9;
        string strDateTimeBeforeFCT82T10;
        string strDateTimeFCT83T;
        string strDateTimeBeforeFCT83T0;
        string strDateTimeBeforeFCT83T1;
        string strDateTimeBeforeFCT83T2;
        string strDateTimeBeforeFCT83T3;
        string strDateTimeBeforeFCT83T4;
        string strDateTimeBeforeFCT83T5;
        string strDateTimeBeforeFCT83T6;
        string strDateTimeBeforeFCT83T7;
        string strDateTimeBeforeFCT83T8;
        string strDateTimeBeforeFCT83T9;
        string strDateTimeBeforeFCT83T10;
        string strDateTimeFCT84T;
        string strDateTimeBeforeFCT84T0;
        string strDateTimeBeforeFCT84T1;
        string strDateTimeBeforeFCT84T2;
        string strDateTimeBeforeFCT84T3;
        string strDateTimeBeforeFCT84T4;
        string strDateTimeBeforeFCT84T5;
        string strDateTimeBeforeFCT84T6;
        string strDateTimeBeforeFCT84T7;
        string strDateTimeBeforeFCT84T8;
        string strDateTimeBeforeFCT84T9;
        string strDateTimeBeforeFCT84T10;
        string strDateTimeFCT85T;
        string strDateTimeBeforeFCT85T0;
        string strDateTimeBeforeFCT85T1;
        string strDateTimeBeforeFCT85T2;
        string strDateTimeBeforeFCT85T3;
        string strDateTimeBeforeFCT85T4;
        string strDateTimeBeforeFCT85T5;
        string strDateTimeBeforeFCT85T6;
        string strDateTimeBeforeFCT85T7;
        string strDateTimeBeforeFCT85T8;
        string strDateTimeBeforeFCT85T9;
        string strDateTimeBeforeFCT85T10;
        /// <summary>
        /// Import timer interval in milliseconds, parsed from the IntervalImport entry in Load.
        /// intTimeExport holds IntervalExport in the same way. Both must parse as integers of at
        /// least 1, or Load throws before any worker starts.
        /// </summary>
        int intTime;
        int intTimeExport;

        bool IsProcess1 = false;
        bool IsProcess2 = false;
        bool IsProcess3 = false;
        bool IsProcess4 = false;
        bool IsProcess5 = false;
        bool IsProcess6 = false;
        /// <summary>
        /// Text of the inventory flag file as last read or written. backgroundWorker9_DoWork
        /// compares it with "true" exactly, so a hand-edited file holding "True" or "true" plus a
        /// newline keeps the inventory export off.
        /// </summary>
        string isProcess = string.Empty;
        /// <summary>
        /// Set by the constructor. Empty only until then.
        /// </summary>
        string PathFile_isProcess = string.Empty;
        /// <summary>
        /// Nine slots for the Task.Run calls. Slots 1 to 3 hold the export starters, and slots 0
        /// and 4 to 8 hold the import starters. Each tick overwrites its slots. The tasks only call
        /// RunWorkerAsync and finish at once, while the real work runs in the workers' DoWork
        /// handlers.
        /// </summary>
        private Task[] tasks = new Task[9];

        /// <summary>
        /// Handler for Form.Load and the only place that starts the workers. Configuration errors
        /// surface here first: a non-numeric interval makes Convert.ToInt32 throw, and a Windows
        /// Forms timer rejects an Interval below 1. In either case the workers and timers never
        /// start.
        /// </summary>
        private async void Linkage_data_Load(object sender, EventArgs e)
        {
            // The assembly version replaces the fixed title from InitializeComponent, so the
            // window title follows the version of the build that is running.
            Version Ver = Assembly.GetEntryAssembly().GetName().Version;
            Text = "Linkage data V." + Ver;

            // Opened here rather than in the constructor. From this point every worker can read
            // its folders, columns and windows. The two Timer entries give milliseconds, for
            // example 60000 for one minute.
            ini = new IniFile(INI);
            string intervalImport = ini.Read("IntervalImport", "Timer");
            string intervalExport = ini.Read("IntervalExport", "Timer");

            intTime = Convert.ToInt32(intervalImport);
            intTimeExport = Convert.ToInt32(intervalExport);

            // Both timers stay disabled until the end of Load, so these intervals take effect only
            // after the first runs have been started.
            timerImport.Interval = intTime;
            timerExport.Interval = intTimeExport;

            // First start only: without the flag file, the inventory export is armed with "true".
            // An existing file keeps whatever the last run wrote, so a restart on a day when the
            // export already ran does not repeat it.
            if (File.Exists(PathFile_isProcess) == false)
            {
                using (StreamWriter wTmp = File.CreateText(PathFile_isProcess))
                {
                    wTmp.Write("true");
                }
            }

            // Reads the whole file text with no trimming. The exact comparison rule on isProcess
            // applies to what is read here.
            isProcess = File.ReadAllText(PathFile_isProcess);

            // Using Background worker for asyncronusly execution. The wait lets the window paint
            // and answer; Load resumes on the UI thread afterwards.
            await Task.Delay(180000);

            // Main Export
            ExecuteMultithreading();

            // The export starters have already been queued at this point. The import starters are
            // queued next and the timers are enabled last, so the first tick of each timer comes
            // one interval after this point rather than during the initial runs. Workers 2 to 6
            // set their own flag back to false when their run ends.
            IsProcess1 = true;
            IsProcess2 = false;
            IsProcess5 = false;
            IsProcess6 = false;
            IsProcess4 = false;
            IsProcess3 = false;
            // Main Import
            ExecuteMultithreadingImport();

            // Enable Tick
            timerImport.Enabled = true;
            // A Windows Forms timer ticks on the UI thread. Each tick only queues Task.Run
            // starters, so the window keeps responding while the workers run on pool threads.
            timerExport.Enabled = true;
        }

        /// <summary>
        /// Reports whether FileName can be opened with no sharing. true covers a file held by
        /// another process, but also a missing file, a bad path or any other failure to open. false
        /// means the file opened exclusively and was closed again.
        /// </summary>
        public static bool FileLocked80T(string FileName)
        {
            FileStream fs = null;

            try
            {
                // NOTE: This doesn't handle situations where file is opened for writing by another process but put into write shared mode, it will not throw an exception and won't show it as write locked
                fs = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None); // If we can't open file for reading and writing then it's locked by another process for writing
            }
            catch (UnauthorizedAccessException) // https://msdn.microsoft.com/en-us/library/y973b725(v=vs.110).aspx
            {
                // This is because the file is Read-Only and we tried to open in ReadWrite mode, now try to open in Read only mode
                try
                {
                    fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true; // This file has been locked, we can't even open it to read
                }
            }
            catch (Exception)
            {
                return true; // This file has been locked
            }
            finally
            {
                // Runs on every path, including both return true paths where fs is still null. The
                // probe therefore holds no handle once it returns, and the CsvReader later opens
                // the file anew.
                if (fs != null)
                    fs.Close();
            }

            return false;
        }

        /// <summary>
        /// Imports one FCT80T CSV for the minute in strDateTimeFCT80T, first from Folder and then
        /// from FolderManual, each pass standing alone. A pass finds the earliest second of that
        /// minute that exists, fetching it from Download when configured, and skips the file when
        /// it is locked. It upserts each 16-field data row through ImportMRPfactory, records today
        /// as LastUpdate and moves the file to FolderBackup. An exception ends only the current
        /// pass and is logged, and the file stays where it was.
        /// </summary>
        private void Process_Import_FCT80T()
        {
            var csvPath = ini.Read("FCT80T", "Folder");
            // Pass 0 reads Folder and pass 1 reads FolderManual. Both passes look for the same
            // minute, and a continue below ends only the current pass, so a missing file in Folder
            // does not stop the FolderManual check.
            for (int countForFCT80TCsvPath = 0; countForFCT80TCsvPath < 2; countForFCT80TCsvPath++)
            {
                if (countForFCT80TCsvPath == 1)
                {
                    csvPath = ini.Read("FCT80T", "FolderManual");
                }
                else
                {
                    csvPath = ini.Read("FCT80T", "Folder");
                }

                try
                {
                    List<string> row = null;
                    // Counts the rows read while the header is skipped. It starts at 1 and the
                    // header branch raises it, so with Header 2 the first two rows are skipped
                    // (cnt 1, then 2) and the third row is the first data row. Header 0 skips
                    // nothing.
                    int cnt = 1;
                    var header = ini.Read("FCT80T", "Header");
                    // Header must be a whole number, or Convert throws and the pass is logged and
                    // ends before any file is read or moved.
                    int headerrow = Convert.ToInt32(header);
                    // FolderBackup must end with a path separator, like Folder and FolderManual,
                    // because file names are joined to these folders by plain concatenation.
                    var csvPathBackup = ini.Read("FCT80T", "FolderBackup");

                    // Built from the shared stamp, so the name starts as FCT80T_ followed by all
                    // fourteen digits. The probe loop below replaces the seconds part before any
                    // name is tested.
                    var csvFileName = "FCT80T_" + strDateTimeFCT80T + ".csv";
                    // An empty value means nothing is fetched. Any other value is used as a
                    // prefix, and the probed file name is appended to it to form the source of the
                    // fetch.
                    var csvFileDownload = ini.Read("FCT80T", "Download");

                    // Tries seconds 00 to 59 in order and stops at the first name present. When
                    // two files share a minute, only the lower second is handled in this pass; the
                    // other is found on a later run that probes the same minute again.
                    for (int countForSecond = 0; countForSecond < 60; countForSecond++)
                    {
                        // Pads to two digits, so 7 becomes 07 while 59 stays 59, keeping every
                        // probed name 25 characters long.
                        var countSecond = countForSecond.ToString();
                        if (countSecond.Length == 1)
                        {
                            countSecond = "0" + countSecond;
                        }

                        // "FCT80T_" is 7 characters and the stamp is 14, so Substring(0, 19) keeps
                        // the prefix plus yyyyMMddHHmm and drops the seconds. Appending countSecond
                        // tries every second of that one minute, e.g. FCT80T_yyyyMMddHHmm00.csv,
                        // then …01.csv, up to …59.csv. Every later pass cuts the 25-character name
                        // back to the same 19, so a different prefix length would shift the cut.
                        csvFileName = csvFileName.Substring(0, 19) + countSecond + ".csv";
                        var fileName = csvPath + csvFileName;

                        // When Download is set, each probed second that the folder does not hold
                        // is first fetched from Download + file name into the folder, as a failed
                        // fetch deletes the file it was to write. WebClient.DownloadFile throws on
                        // an HTTP error; any but 404 lands in the catch below and ends this pass.
                        if (csvFileDownload != "" && File.Exists(fileName) == false)
                        {
                            string csvDataFile = csvFileDownload + csvFileName;
                            WebClient client = new WebClient();
                            try
                            {
                                client.DownloadFile(csvDataFile, fileName);
                            }
                            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                            {
                                // Download holds no file for this second, so the next one is probed.
                            }
                        }

                        if (File.Exists(csvPath + csvFileName) == true)
                        {
                            break;
                        }
                    }

                    // After the loop, csvFileName is either the name that was found or, when
                    // nothing turned up, the name for second 59. This test therefore decides
                    // whether the minute had any file in this folder.
                    if (File.Exists(csvPath + csvFileName) == false)
                    {
                        continue;
                    }

                    // A file that another process still holds is left for a later run. It is not
                    // read or moved, and LastUpdate keeps its old value.
                    if (FileLocked80T(csvPath + csvFileName) == true)
                    {
                        continue;
                    }


                    // CsvReader is disposed at the end of the using block. The file is therefore
                    // closed again before File.Move below needs it.
                    using (var reader = new CsvReader(csvPath + csvFileName))
                    {
                        // ReadRow yields one row's fields and null at the end. An empty file still
                        // reaches the LastUpdate write and the move with no rows imported.
                        while ((row = reader.ReadRow()) != null)
                        {
                            if (cnt <= headerrow)
                            {
                                cnt = cnt + 1;
                            }
                            else
                            {
                                // Only rows with exactly 16 fields are imported. Longer or shorter
                                // rows are passed over with no message, and their content does not
                                // reach the date check.
                                if (row.LongCount() == 16)
                                {
                                    // Takes the first eight characters of row[14] as yyyyMMdd and
                                    // compares that date with the date in LastUpdate. A row older
                                    // than LastUpdate is shown as OLD Data and skipped, so once a
                                    // file has set LastUpdate to today, rows of later files dated
                                    // yesterday or earlier are skipped. A row[14] shorter than
                                    // eight characters or not a date, or a LastUpdate that does
                                    // not parse, throws and ends the whole pass with the file
                                    // unmoved.
                                    if (Convert.ToDateTime(row[14].Substring(0, 4) + "-" + row[14].Substring(4, 2) + "-" + row[14].Substring(6, 2)).Date < Convert.ToDateTime(ini.Read("FCT80T", "LastUpdate")).Date)
                                    {
                                        AppendTextBox1(string.Format("Data inserted failed=> {0}.", "OLD Data"));
                                        continue;
                                    }
                                    // A new model object for every row. At most one add and one
                                    // set are called on it.
                                    var importMRPfactory = new ImportMRPfactory();

                                    // calling add of superclass
                                    var data = new Dictionary<string, object>();

                                    // Column names come from the ColFCT80T ini entries Col1 to
                                    // Col21. The dictionary indexer overwrites, so when two
                                    // entries name the same column, the later value is the one
                                    // sent.
                                    data[ini.Read("Col1", "ColFCT80T")] = row[0];
                                    data[ini.Read("Col2", "ColFCT80T")] = row[1];
                                    data[ini.Read("Col3", "ColFCT80T")] = row[2];
                                    data[ini.Read("Col4", "ColFCT80T")] = row[3];
                                    data[ini.Read("Col5", "ColFCT80T")] = row[4];
                                    data[ini.Read("Col6", "ColFCT80T")] = row[5];
                                    data[ini.Read("Col7", "ColFCT80T")] = row[6];
                                    data[ini.Read("Col8", "ColFCT80T")] = row[7];
                                    data[ini.Read("Col9", "ColFCT80T")] = row[8];
                                    data[ini.Read("Col10", "ColFCT80T")] = row[9];
                                    data[ini.Read("Col11", "ColFCT80T")] = row[10];
                                    data[ini.Read("Col12", "ColFCT80T")] = row[11];
                                    data[ini.Read("Col13", "ColFCT80T")] = row[12];
                                    data[ini.Read("Col14", "ColFCT80T")] = row[13];
                                    data[ini.Read("Col15", "ColFCT80T")] = row[14];
                                    data[ini.Read("Col16", "ColFCT80T")] = row[15];
                                    // Besides the sixteen CSV fields, Col17 to Col21 store the
                                    // source file name, the import time twice and the literal Test
                                    // twice.
                                    data[ini.Read("Col17", "ColFCT80T")] = csvFileName;
                                    data[ini.Read("Col18", "ColFCT80T")] = DateTime.Now;
                                    data[ini.Read("Col19", "ColFCT80T")] = "Test";
                                    data[ini.Read("Col20", "ColFCT80T")] = DateTime.Now;
                                    data[ini.Read("Col21", "ColFCT80T")] = "Test";

                                    // add is tried first, with false as its second argument, and a
                                    // result above 0 counts as inserted. Any other result falls
                                    // through to an update of the same dictionary, matched on the
                                    // Col1 column equal to row[0] with its quotes doubled by
                                    // EscapeSql, so a key a'b is matched as 'a''b'.
                                    int result = importMRPfactory.add(data, false);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox1(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        //Update value
                                        result = importMRPfactory.set(data, string.Format(ini.Read("Col1", "ColFCT80T") + "='{0}'", EscapeSql(row[0])));
                                        // An update result of 0 or less is logged and shown as
                                        // failed. The file is still moved at the end whatever the
                                        // individual row results were.
                                        if (result > 0)
                                        {
                                            showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox1(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                        else
                                        {
                                            showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox1(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                    }

                                    // Counting data rows has no effect on the header test, because
                                    // cnt is already past headerrow by now.
                                    cnt = cnt + 1;
                                }
                            }

                        }
                    }
                    // LastUpdate becomes today in yyyy-MM-dd, a form that Convert.ToDateTime reads
                    // back in the date check. It is written before the move, so if the move then
                    // throws, a retry of the same file on the same day skips every row dated
                    // before today.
                    ini.Write("FCT80T", DateTime.Now.ToString("yyyy-MM-dd"), "LastUpdate");
                    // File.Move throws when FolderBackup already holds this name. The catch logs
                    // that, and the file stays in its source folder, to be read again on a later
                    // probe of this minute.
                    File.Move(csvPath + csvFileName, csvPathBackup + csvFileName);
                }
                catch (Exception ex)
                {
                    // Errors from either pass are only logged. Nothing is shown in the form's text
                    // box, and the second pass still runs after a failed first one.
                    logger.Error(ex.Message + ex.StackTrace);
                }
            }

        }

        /// <summary>
        /// Appends one line to the FCT80T import box and scrolls to it. Invoke is synchronous, so
        /// the worker waits here until the UI thread has applied the text.
        /// </summary>
        public void AppendTextBox1(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBox1), new object[] { value });
                return;
            }

            // Rebuilds the whole Text on each call, so the box keeps growing until btnClear
            // empties it.
            txtDisplayImport1.Text += value + Environment.NewLine;
            txtDisplayImport1.SelectionStart = txtDisplayImport1.TextLength;
            txtDisplayImport1.ScrollToCaret();
        }

        /// <summary>
        /// Same marshalling and append as AppendTextBox1, for the FCT81T import box.
        /// </summary>
        public void AppendTextBox2(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBox2), new object[] { value });
                return;
            }

            txtDisplayImport2.Text += value + Environment.NewLine;
            txtDisplayImport2.SelectionStart = txtDisplayImport2.TextLength;
            txtDisplayImport2.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT82T import box.
        /// </summary>
        public void AppendTextBox3(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBox3), new object[] { value });
                return;
            }

            txtDisplayImport3.Text += value + Environment.NewLine;
            txtDisplayImport3.SelectionStart = txtDisplayImport3.TextLength;
            txtDisplayImport3.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT83T import box.
        /// </summary>
        public void AppendTextBox4(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBox4), new object[] { value });
                return;
            }

            txtDisplayImport4.Text += value + Environment.NewLine;
            txtDisplayImport4.SelectionStart = txtDisplayImport4.TextLength;
            txtDisplayImport4.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT84T import box.
        /// </summary>
        public void AppendTextBox5(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBox5), new object[] { value });
                return;
            }

            txtDisplayImport5.Text += value + Environment.NewLine;
            txtDisplayImport5.SelectionStart = txtDisplayImport5.TextLength;
            txtDisplayImport5.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT85T import box.
        /// </summary>
        public void AppendTextBox6(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBox6), new object[] { value });
                return;
            }

            txtDisplayImport6.Text += value + Environment.NewLine;
            txtDisplayImport6.SelectionStart = txtDisplayImport6.TextLength;
            txtDisplayImport6.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT90 export box.
        /// </summary>
        public void AppendTextBoxExport1(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBoxExport1), new object[] { value });
                return;
            }

            txtDisplayExport1.Text += value + Environment.NewLine;
            txtDisplayExport1.SelectionStart = txtDisplayExport1.TextLength;
            txtDisplayExport1.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT91 export box.
        /// </summary>
        public void AppendTextBoxExport2(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBoxExport2), new object[] { value });
                return;
            }

            txtDisplayExport2.Text += value + Environment.NewLine;
            txtDisplayExport2.SelectionStart = txtDisplayExport2.TextLength;
            txtDisplayExport2.ScrollToCaret();
        }

        /// <summary>
        /// Same as AppendTextBox1, for the FCT92 export box.
        /// </summary>
        public void AppendTextBoxExport3(string value)
        {
            // Invoke is required because this method is called by the backgroundWorker thread, and the backgroundWorker thread cannot access to the GUI thread directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(AppendTextBoxExport3), new object[] { value });
                return;
            }

            txtDisplayExport3.Text += value + Environment.NewLine;
            txtDisplayExport3.SelectionStart = txtDisplayExport3.TextLength;
            txtDisplayExport3.ScrollToCaret();
        }

        /// <summary>
        /// Same exclusive-open probe as FileLocked80T, used by Process_Import_FCT81T. As there, a
        /// missing file also returns true.
        /// </summary>
        public static bool FileLocked81T(string FileName)
        {
            FileStream fs = null;

            try
            {
                // NOTE: This doesn't handle situations where file is opened for writing by another process but put into write shared mode, it will not throw an exception and won't show it as write locked
                fs = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None); // If we can't open file for reading and writing then it's locked by another process for writing
            }
            catch (UnauthorizedAccessException) // https://msdn.microsoft.com/en-us/library/y973b725(v=vs.110).aspx
            {
                // This is because the file is Read-Only and we tried to open in ReadWrite mode, now try to open in Read only mode
                try
                {
                    fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true; // This file has been locked, we can't even open it to read
                }
            }
            catch (Exception)
            {
                return true; // This file has been locked
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return false;
        }

        /// <summary>
        /// Imports one FCT81T CSV per pass through ImportSupplier. It uses the same
        /// Folder-then-FolderManual passes, second probing, LastUpdate check and backup move as
        /// Process_Import_FCT80T. Rows must have 17 fields, the date is in row[15], and an update
        /// is matched on Col7 equal to row[6] rather than on the first column.
        /// </summary>
        private void Process_Import_FCT81T()
        {
            var csvPath = ini.Read("FCT81T", "Folder");
            for (int countForFCT81TCsvPath = 0; countForFCT81TCsvPath < 2; countForFCT81TCsvPath++)
            {
                if (countForFCT81TCsvPath == 1)
                {
                    csvPath = ini.Read("FCT81T", "FolderManual");
                }
                else
                {
                    csvPath = ini.Read("FCT81T", "Folder");
                }

                try
                {
                    List<string> row = null;
                    int cnt = 1;
                    var header = ini.Read("FCT81T", "Header");
                    // A Header that is not a whole number throws here and ends the pass before any
                    // file is read.
                    int headerrow = Convert.ToInt32(header);
                    var csvPathBackup = ini.Read("FCT81T", "FolderBackup");
                    // The stamp comes from strDateTimeFCT81T, which backgroundWorker2_DoWork sets
                    // before each call.
                    var csvFileName = "FCT81T_" + strDateTimeFCT81T + ".csv";
                    var csvFileDownload = ini.Read("FCT81T", "Download");

                    for (int countForSecond = 0; countForSecond < 60; countForSecond++)
                    {
                        var countSecond = countForSecond.ToString();
                        if (countSecond.Length == 1)
                        {
                            countSecond = "0" + countSecond;
                        }

                        // Keeps FCT81T_ plus the twelve digits up to the minute, and appends the
                        // probed second and .csv.
                        csvFileName = csvFileName.Substring(0, 19) + countSecond + ".csv";
                        var fileName = csvPath + csvFileName;

                        // When Download is set, every probed second the folder lacks is fetched
                        // first. A failed fetch other than 404 throws and ends this pass.
                        if (csvFileDownload != "" && File.Exists(fileName) == false)
                        {
                            string csvDataFile = csvFileDownload + csvFileName;
                            WebClient client = new WebClient();
                            try
                            {
                                client.DownloadFile(csvDataFile, fileName);
                            }
                            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                            {
                                // Download holds no file for this second, so the next one is probed.
                            }
                        }

                        if (File.Exists(csvPath + csvFileName) == true)
                        {
                            break;
                        }
                    }

                    // No file for any second of this minute in this folder. The next pass or the
                    // next stamp of the worker tries again.
                    if (File.Exists(csvPath + csvFileName) == false)
                    {
                        continue;
                    }

                    // A file held open elsewhere is left in place for a later run, unread and
                    // unmoved.
                    if (FileLocked81T(csvPath + csvFileName) == true)
                    {
                        continue;
                    }


                    using (var reader = new CsvReader(csvPath + csvFileName))
                    {
                        while ((row = reader.ReadRow()) != null)
                        {
                            if (cnt <= headerrow)
                            {
                                cnt = cnt + 1;
                            }
                            else
                            {
                                // Only 17-field rows are imported. Rows with any other count are
                                // passed over silently.
                                if (row.LongCount() == 17)
                                {
                                    // The yyyyMMdd date is read from row[15]. A row older than
                                    // LastUpdate is skipped as OLD Data, while a short or non-date
                                    // value throws and abandons the pass with the file left
                                    // unmoved.
                                    if (Convert.ToDateTime(row[15].Substring(0, 4) + "-" + row[15].Substring(4, 2) + "-" + row[15].Substring(6, 2)).Date < Convert.ToDateTime(ini.Read("FCT81T", "LastUpdate")).Date)
                                    {
                                        AppendTextBox2(string.Format("Data inserted failed=> {0}.", "OLD Data"));
                                        continue;
                                    }
                                    // A fresh model object per row, used for one insert and at
                                    // most one update.
                                    var importSupplier = new ImportSupplier();

                                    // calling add of superclass
                                    var data = new Dictionary<string, object>();

                                    // Col1 to Col17 of ColFCT81T receive row[0] to row[16] in
                                    // order. Duplicate column names in the ini overwrite earlier
                                    // entries.
                                    data[ini.Read("Col1", "ColFCT81T")] = row[0];
                                    data[ini.Read("Col2", "ColFCT81T")] = row[1];
                                    data[ini.Read("Col3", "ColFCT81T")] = row[2];
                                    data[ini.Read("Col4", "ColFCT81T")] = row[3];
                                    data[ini.Read("Col5", "ColFCT81T")] = row[4];
                                    data[ini.Read("Col6", "ColFCT81T")] = row[5];
                                    data[ini.Read("Col7", "ColFCT81T")] = row[6];
                                    data[ini.Read("Col8", "ColFCT81T")] = row[7];
                                    data[ini.Read("Col9", "ColFCT81T")] = row[8];
                                    data[ini.Read("Col10", "ColFCT81T")] = row[9];
                                    data[ini.Read("Col11", "ColFCT81T")] = row[10];
                                    data[ini.Read("Col12", "ColFCT81T")] = row[11];
                                    data[ini.Read("Col13", "ColFCT81T")] = row[12];
                                    data[ini.Read("Col14", "ColFCT81T")] = row[13];
                                    data[ini.Read("Col15", "ColFCT81T")] = row[14];
                                    data[ini.Read("Col16", "ColFCT81T")] = row[15];
                                    data[ini.Read("Col17", "ColFCT81T")] = row[16];
                                    // Col18 to Col22 hold the file name, two import times and the
                                    // literal Test twice.
                                    data[ini.Read("Col18", "ColFCT81T")] = csvFileName;
                                    data[ini.Read("Col19", "ColFCT81T")] = DateTime.Now;
                                    data[ini.Read("Col20", "ColFCT81T")] = "Test";
                                    data[ini.Read("Col21", "ColFCT81T")] = DateTime.Now;
                                    data[ini.Read("Col22", "ColFCT81T")] = "Test";

                                    // Insert first. A result of 0 or less leads to the update
                                    // keyed on the Col7 column, whose value is row[6] with its
                                    // quotes doubled, so rows sharing that value are all updated
                                    // with this row's data.
                                    int result = importSupplier.add(data, false);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox2(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        //Update value
                                        result = importSupplier.set(data, string.Format(ini.Read("Col7", "ColFCT81T") + "='{0}'", EscapeSql(row[6])));
                                        // A failed update is logged and shown, and processing
                                        // continues with the next row.
                                        if (result > 0)
                                        {
                                            showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox2(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                        else
                                        {
                                            showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox2(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                    }

                                    cnt = cnt + 1;
                                }
                            }

                        }
                    }
                    // Records today as the FCT81T LastUpdate, which the date check of every later
                    // FCT81T row compares against.
                    ini.Write("FCT81T", DateTime.Now.ToString("yyyy-MM-dd"), "LastUpdate");
                    // Throws when FolderBackup already holds the name. The file then stays put and
                    // is processed again by a later run that probes this minute.
                    File.Move(csvPath + csvFileName, csvPathBackup + csvFileName);
                }
                catch (Exception ex)
                {
                    // Only logged. The other pass is unaffected.
                    logger.Error(ex.Message + ex.StackTrace);
                }
            }

        }

        /// <summary>
        /// Same exclusive-open probe as FileLocked80T, used by Process_Import_FCT82T.
        /// </summary>
        public static bool FileLocked82T(string FileName)
        {
            FileStream fs = null;

            try
            {
                // NOTE: This doesn't handle situations where file is opened for writing by another process but put into write shared mode, it will not throw an exception and won't show it as write locked
                fs = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None); // If we can't open file for reading and writing then it's locked by another process for writing
            }
            catch (UnauthorizedAccessException) // https://msdn.microsoft.com/en-us/library/y973b725(v=vs.110).aspx
            {
                // This is because the file is Read-Only and we tried to open in ReadWrite mode, now try to open in Read only mode
                try
                {
                    fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true; // This file has been locked, we can't even open it to read
                }
            }
            catch (Exception)
            {
                return true; // This file has been locked
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return false;
        }

        /// <summary>
        /// Imports FCT82T files through ImportItemDPP in the same two passes as FCT80T. It expects
        /// 66-field rows, reads the date from row[64] and matches updates on three columns
        /// together.
        /// </summary>
        private void Process_Import_FCT82T()
        {
            var csvPath = ini.Read("FCT82T", "Folder");
            for (int countForFCT82TCsvPath = 0; countForFCT82TCsvPath < 2; countForFCT82TCsvPath++)
            {
                if (countForFCT82TCsvPath == 1)
                {
                    csvPath = ini.Read("FCT82T", "FolderManual");
                }
                else
                {
                    csvPath = ini.Read("FCT82T", "Folder");
                }

                try
                {
                    List<string> row = null;
                    int cnt = 1;
                    var header = ini.Read("FCT82T", "Header");
                    // A non-numeric Header ends the pass here, logged, with nothing touched.
                    int headerrow = Convert.ToInt32(header);
                    var csvPathBackup = ini.Read("FCT82T", "FolderBackup");
                    var csvFileName = "FCT82T_" + strDateTimeFCT82T + ".csv";
                    var csvFileDownload = ini.Read("FCT82T", "Download");

                    for (int countForSecond = 0; countForSecond < 60; countForSecond++)
                    {
                        var countSecond = countForSecond.ToString();
                        if (countSecond.Length == 1)
                        {
                            countSecond = "0" + countSecond;
                        }

                        // Replaces the seconds of the FCT82T stamp with the probed second.
                        csvFileName = csvFileName.Substring(0, 19) + countSecond + ".csv";
                        var fileName = csvPath + csvFileName;

                        // When Download is set, a missing second is fetched first. Any
                        // WebException other than 404 leaves the probe loop and ends this pass
                        // through the catch.
                        if (csvFileDownload != "" && File.Exists(fileName) == false)
                        {
                            string csvDataFile = csvFileDownload + csvFileName;
                            WebClient client = new WebClient();
                            try
                            {
                                client.DownloadFile(csvDataFile, fileName);
                            }
                            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                            {
                                // Download holds no file for this second, so the next one is probed.
                            }
                        }

                        if (File.Exists(csvPath + csvFileName) == true)
                        {
                            break;
                        }
                    }

                    // No FCT82T file for this minute in this folder. The pass ends without writing
                    // LastUpdate.
                    if (File.Exists(csvPath + csvFileName) == false)
                    {
                        continue;
                    }

                    // A locked file is retried by a later run, when this minute is probed again.
                    if (FileLocked82T(csvPath + csvFileName) == true)
                    {
                        continue;
                    }

                    using (var reader = new CsvReader(csvPath + csvFileName))
                    {
                        while ((row = reader.ReadRow()) != null)
                        {
                            if (cnt <= headerrow)
                            {
                                cnt = cnt + 1;
                            }
                            else
                            {
                                // Rows must have exactly 66 fields. Any other count is passed over
                                // with no message.
                                if (row.LongCount() == 66)
                                {
                                    // The date comes from the first eight characters of row[64].
                                    // Rows older than LastUpdate are skipped, and an unparsable
                                    // value ends the pass with the file unmoved.
                                    if (Convert.ToDateTime(row[64].Substring(0, 4) + "-" + row[64].Substring(4, 2) + "-" + row[64].Substring(6, 2)).Date < Convert.ToDateTime(ini.Read("FCT82T", "LastUpdate")).Date)
                                    {
                                        AppendTextBox3(string.Format("Data inserted failed=> {0}.", "OLD Data"));
                                        continue;
                                    }
                                    // A new model object per row.
                                    var importItemDPP = new ImportItemDPP();

                                    //calling add of superclass
                                    var data = new Dictionary<string, object>();

                                    // Col1 to Col66 of ColFCT82T take row[0] to row[65] in order,
                                    // so adding a CSV column shifts every later mapping unless the
                                    // ini entries move with it.
                                    data[ini.Read("Col1", "ColFCT82T")] = row[0];
                                    data[ini.Read("Col2", "ColFCT82T")] = row[1];
                                    data[ini.Read("Col3", "ColFCT82T")] = row[2];
                                    data[ini.Read("Col4", "ColFCT82T")] = row[3];
                                    data[ini.Read("Col5", "ColFCT82T")] = row[4];
                                    data[ini.Read("Col6", "ColFCT82T")] = row[5];
                                    data[ini.Read("Col7", "ColFCT82T")] = row[6];
                                    data[ini.Read("Col8", "ColFCT82T")] = row[7];
                                    data[ini.Read("Col9", "ColFCT82T")] = row[8];
                                    data[ini.Read("Col10", "ColFCT82T")] = row[9];
                                    data[ini.Read("Col11", "ColFCT82T")] = row[10];
                                    data[ini.Read("Col12", "ColFCT82T")] = row[11];
                                    data[ini.Read("Col13", "ColFCT82T")] = row[12];
                                    data[ini.Read("Col14", "ColFCT82T")] = row[13];
                                    data[ini.Read("Col15", "ColFCT82T")] = row[14];
                                    data[ini.Read("Col16", "ColFCT82T")] = row[15];
                                    data[ini.Read("Col17", "ColFCT82T")] = row[16];
                                    data[ini.Read("Col18", "ColFCT82T")] = row[17];
                                    data[ini.Read("Col19", "ColFCT82T")] = row[18];
                                    data[ini.Read("Col20", "ColFCT82T")] = row[19];
                                    data[ini.Read("Col21", "ColFCT82T")] = row[20];
                                    data[ini.Read("Col22", "ColFCT82T")] = row[21];
                                    data[ini.Read("Col23", "ColFCT82T")] = row[22];
                                    data[ini.Read("Col24", "ColFCT82T")] = row[23];
                                    data[ini.Read("Col25", "ColFCT82T")] = row[24];
                                    data[ini.Read("Col26", "ColFCT82T")] = row[25];
                                    data[ini.Read("Col27", "ColFCT82T")] = row[26];
                                    data[ini.Read("Col28", "ColFCT82T")] = row[27];
                                    data[ini.Read("Col29", "ColFCT82T")] = row[28];
                                    data[ini.Read("Col30", "ColFCT82T")] = row[29];
                                    data[ini.Read("Col31", "ColFCT82T")] = row[30];
                                    data[ini.Read("Col32", "ColFCT82T")] = row[31];
                                    data[ini.Read("Col33", "ColFCT82T")] = row[32];
                                    data[ini.Read("Col34", "ColFCT82T")] = row[33];
                                    data[ini.Read("Col35", "ColFCT82T")] = row[34];
                                    data[ini.Read("Col36", "ColFCT82T")] = row[35];
                                    data[ini.Read("Col37", "ColFCT82T")] = row[36];
                                    data[ini.Read("Col38", "ColFCT82T")] = row[37];
                                    data[ini.Read("Col39", "ColFCT82T")] = row[38];
                                    data[ini.Read("Col40", "ColFCT82T")] = row[39];
                                    data[ini.Read("Col41", "ColFCT82T")] = row[40];
                                    data[ini.Read("Col42", "ColFCT82T")] = row[41];
                                    data[ini.Read("Col43", "ColFCT82T")] = row[42];
                                    data[ini.Read("Col44", "ColFCT82T")] = row[43];
                                    data[ini.Read("Col45", "ColFCT82T")] = row[44];
                                    data[ini.Read("Col46", "ColFCT82T")] = row[45];
                                    data[ini.Read("Col47", "ColFCT82T")] = row[46];
                                    data[ini.Read("Col48", "ColFCT82T")] = row[47];
                                    data[ini.Read("Col49", "ColFCT82T")] = row[48];
                                    data[ini.Read("Col50", "ColFCT82T")] = row[49];
                                    data[ini.Read("Col51", "ColFCT82T")] = row[50];
                                    data[ini.Read("Col52", "ColFCT82T")] = row[51];
                                    data[ini.Read("Col53", "ColFCT82T")] = row[52];
                                    data[ini.Read("Col54", "ColFCT82T")] = row[53];
                                    data[ini.Read("Col55", "ColFCT82T")] = row[54];
                                    data[ini.Read("Col56", "ColFCT82T")] = row[55];
                                    data[ini.Read("Col57", "ColFCT82T")] = row[56];
                                    data[ini.Read("Col58", "ColFCT82T")] = row[57];
                                    data[ini.Read("Col59", "ColFCT82T")] = row[58];
                                    data[ini.Read("Col60", "ColFCT82T")] = row[59];
                                    data[ini.Read("Col61", "ColFCT82T")] = row[60];
                                    data[ini.Read("Col62", "ColFCT82T")] = row[61];
                                    data[ini.Read("Col63", "ColFCT82T")] = row[62];
                                    data[ini.Read("Col64", "ColFCT82T")] = row[63];
                                    data[ini.Read("Col65", "ColFCT82T")] = row[64];
                                    data[ini.Read("Col66", "ColFCT82T")] = row[65];
                                    // Col67 to Col71 add the file name, the import time twice and
                                    // Test twice.
                                    data[ini.Read("Col67", "ColFCT82T")] = csvFileName;
                                    data[ini.Read("Col68", "ColFCT82T")] = DateTime.Now;
                                    data[ini.Read("Col69", "ColFCT82T")] = "Test";
                                    data[ini.Read("Col70", "ColFCT82T")] = DateTime.Now;
                                    data[ini.Read("Col71", "ColFCT82T")] = "Test";

                                    // Tries an insert first. A result above 0 counts as a new row;
                                    // anything else goes on to the keyed update.
                                    int result = importItemDPP.add(data, false);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox3(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        // The update key joins Col1, Col2 and Col3 with row[0],
                                        // row[1] and row[2], each quote-doubled. Fields a, b, c
                                        // give Col1='a' AND Col2='b' AND Col3='c', so only a
                                        // record matching all three is updated.
                                        var keyWhere = string.Format(ini.Read("Col1", "ColFCT82T") + "='{0}' AND " + ini.Read("Col2", "ColFCT82T") + "='{1}' AND " + ini.Read("Col3", "ColFCT82T") + "='{2}'", EscapeSql(row[0]), EscapeSql(row[1]), EscapeSql(row[2]));
                                        result = importItemDPP.set(data, keyWhere);
                                        if (result > 0)
                                        {
                                            showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox3(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                        else
                                        {
                                            showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox3(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                    }

                                    cnt = cnt + 1;
                                }
                            }

                        }
                    }
                    // Today becomes the FCT82T LastUpdate, even if some rows failed to insert or
                    // update.
                    ini.Write("FCT82T", DateTime.Now.ToString("yyyy-MM-dd"), "LastUpdate");
                    // Moves the processed file to FolderBackup. An existing name there makes this
                    // throw and leaves the file in place.
                    File.Move(csvPath + csvFileName, csvPathBackup + csvFileName);
                }
                catch (Exception ex)
                {
                    // Logs and lets the next pass run.
                    logger.Error(ex.Message + ex.StackTrace);
                }
            }

        }

        /// <summary>
        /// Same exclusive-open probe as FileLocked80T, used by Process_Import_FCT83T.
        /// </summary>
        public static bool FileLocked83T(string FileName)
        {
            FileStream fs = null;

            try
            {
                // NOTE: This doesn't handle situations where file is opened for writing by another process but put into write shared mode, it will not throw an exception and won't show it as write locked
                fs = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None); // If we can't open file for reading and writing then it's locked by another process for writing
            }
            catch (UnauthorizedAccessException) // https://msdn.microsoft.com/en-us/library/y973b725(v=vs.110).aspx
            {
                // This is because the file is Read-Only and we tried to open in ReadWrite mode, now try to open in Read only mode
                try
                {
                    fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true; // This file has been locked, we can't even open it to read
                }
            }
            catch (Exception)
            {
                return true; // This file has been locked
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return false;
        }

        /// <summary>
        /// Imports FCT83T files through ImportBucketQuantity, with the same Folder and FolderManual
        /// passes as FCT80T. It expects 13-field rows, reads the date from row[11] and updates on
        /// the same three-column key as FCT82T.
        /// </summary>
        private void Process_Import_FCT83T()
        {
            var csvPath = ini.Read("FCT83T", "Folder");
            for (int countForFCT83TCsvPath = 0; countForFCT83TCsvPath < 2; countForFCT83TCsvPath++)
            {
                if (countForFCT83TCsvPath == 1)
                {
                    csvPath = ini.Read("FCT83T", "FolderManual");
                }
                else
                {
                    csvPath = ini.Read("FCT83T", "Folder");
                }

                try
                {
                    List<string> row = null;
                    int cnt = 1;
                    var header = ini.Read("FCT83T", "Header");
                    // Header rows to skip. A non-numeric value ends the pass here.
                    int headerrow = Convert.ToInt32(header);
                    var csvPathBackup = ini.Read("FCT83T", "FolderBackup");
                    var csvFileName = "FCT83T_" + strDateTimeFCT83T + ".csv";
                    var csvFileDownload = ini.Read("FCT83T", "Download");

                    for (int countForSecond = 0; countForSecond < 60; countForSecond++)
                    {
                        var countSecond = countForSecond.ToString();
                        if (countSecond.Length == 1)
                        {
                            countSecond = "0" + countSecond;
                        }

                        // Trims the FCT83T name to its minute and appends the probed second.
                        csvFileName = csvFileName.Substring(0, 19) + countSecond + ".csv";
                        var fileName = csvPath + csvFileName;

                        if (csvFileDownload != "" && File.Exists(fileName) == false)
                        {
                            string csvDataFile = csvFileDownload + csvFileName;
                            WebClient client = new WebClient();
                            try
                            {
                                client.DownloadFile(csvDataFile, fileName);
                            }
                            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                            {
                                // Download holds no file for this second, so the next one is probed.
                            }
                        }

                        if (File.Exists(csvPath + csvFileName) == true)
                        {
                            break;
                        }
                    }

                    // No file for this minute in this folder, so the pass ends with LastUpdate
                    // unchanged.
                    if (File.Exists(csvPath + csvFileName) == false)
                    {
                        continue;
                    }
                    // A locked file is not read. It stays for a later probe of the same minute.
                    if (FileLocked83T(csvPath + csvFileName) == true)
                    {
                        continue;
                    }

                    using (var reader = new CsvReader(csvPath + csvFileName))
                    {
                        while ((row = reader.ReadRow()) != null)
                        {
                            if (cnt <= headerrow)
                            {
                                cnt = cnt + 1;
                            }
                            else
                            {
                                // Only 13-field rows are imported; others are passed over with no
                                // message.
                                if (row.LongCount() == 13)
                                {
                                    // The row date is the first eight characters of row[11]. Rows
                                    // older than LastUpdate are skipped as OLD Data, and an
                                    // unparsable value ends the pass.
                                    if (Convert.ToDateTime(row[11].Substring(0, 4) + "-" + row[11].Substring(4, 2) + "-" + row[11].Substring(6, 2)).Date < Convert.ToDateTime(ini.Read("FCT83T", "LastUpdate")).Date)
                                    {
                                        AppendTextBox4(string.Format("Data inserted failed=> {0}.", "OLD Data"));
                                        continue;
                                    }

                                    // One model object per data row.
                                    var importBucketQuantity = new ImportBucketQuantity();

                                    //calling add of superclass
                                    var data = new Dictionary<string, object>();

                                    // Col1 to Col13 of ColFCT83T receive row[0] to row[12].
                                    data[ini.Read("Col1", "ColFCT83T")] = row[0];
                                    data[ini.Read("Col2", "ColFCT83T")] = row[1];
                                    data[ini.Read("Col3", "ColFCT83T")] = row[2];
                                    data[ini.Read("Col4", "ColFCT83T")] = row[3];
                                    data[ini.Read("Col5", "ColFCT83T")] = row[4];
                                    data[ini.Read("Col6", "ColFCT83T")] = row[5];
                                    data[ini.Read("Col7", "ColFCT83T")] = row[6];
                                    data[ini.Read("Col8", "ColFCT83T")] = row[7];
                                    data[ini.Read("Col9", "ColFCT83T")] = row[8];
                                    data[ini.Read("Col10", "ColFCT83T")] = row[9];
                                    data[ini.Read("Col11", "ColFCT83T")] = row[10];
                                    data[ini.Read("Col12", "ColFCT83T")] = row[11];
                                    data[ini.Read("Col13", "ColFCT83T")] = row[12];
                                    // Col14 to Col18 hold the file name, two import times and Test
                                    // twice.
                                    data[ini.Read("Col14", "ColFCT83T")] = csvFileName;
                                    data[ini.Read("Col15", "ColFCT83T")] = DateTime.Now;
                                    data[ini.Read("Col16", "ColFCT83T")] = "Test";
                                    data[ini.Read("Col17", "ColFCT83T")] = DateTime.Now;
                                    data[ini.Read("Col18", "ColFCT83T")] = "Test";

                                    // Insert first. Anything but a positive result goes to the
                                    // update.
                                    int result = importBucketQuantity.add(data, false);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox4(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        // Key on Col1, Col2 and Col3 equal to the first three
                                        // fields, each with quotes doubled, so a record is updated
                                        // only when all three match.
                                        var keyWhere = string.Format(ini.Read("Col1", "ColFCT83T") + "='{0}' AND " + ini.Read("Col2", "ColFCT83T") + "='{1}' AND " + ini.Read("Col3", "ColFCT83T") + "='{2}'", EscapeSql(row[0]), EscapeSql(row[1]), EscapeSql(row[2]));
                                        result = importBucketQuantity.set(data, keyWhere);
                                        if (result > 0)
                                        {
                                            showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox4(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                        else
                                        {
                                            showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                            AppendTextBox4(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        }
                                    }

                                    cnt = cnt + 1;
                                }
                            }

                        }
                    }
                    // Today becomes the FCT83T LastUpdate, affecting the date check of every later
                    // FCT83T file.
                    ini.Write("FCT83T", DateTime.Now.ToString("yyyy-MM-dd"), "LastUpdate");
                    // Moves to FolderBackup. A clash with an existing name throws and leaves the
                    // file for a retry.
                    File.Move(csvPath + csvFileName, csvPathBackup + csvFileName);
                }
                catch (Exception ex)
                {
                    // Logs and ends only this pass.
                    logger.Error(ex.Message + ex.StackTrace);
                }
            }

        }

        /// <summary>
        /// Same exclusive-open probe as FileLocked80T, used by Process_Import_FCT84T.
        /// </summary>
        public static bool FileLocked84T(string FileName)
        {
            FileStream fs = null;

            try
            {
                // NOTE: This doesn't handle situations where file is opened for writing by another process but put into write shared mode, it will not throw an exception and won't show it as write locked
                fs = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None); // If we can't open file for reading and writing then it's locked by another process for writing
            }
            catch (UnauthorizedAccessException) // https://msdn.microsoft.com/en-us/library/y973b725(v=vs.110).aspx
            {
                // This is because the file is Read-Only and we tried to open in ReadWrite mode, now try to open in Read only mode
                try
                {
                    fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true; // This file has been locked, we can't even open it to read
                }
            }
            catch (Exception)
            {
                return true; // This file has been locked
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return false;
        }

        /// <summary>
        /// Imports one FCT84T file through ImportPurchaseOrder. Unlike FCT80T to FCT83T, it makes a
        /// single pass over Folder only and does not read FolderManual. It expects 43 fields, reads
        /// the date from row[41] and matches updates on Col1 alone.
        /// </summary>
        private void Process_Import_FCT84T()
        {
            try
            {
                List<string> row = null;
                int cnt = 1;
                var header = ini.Read("FCT84T", "Header");
                // A non-numeric Header throws and ends the whole call, logged in the catch at the
                // end.
                int headerrow = Convert.ToInt32(header);
                // Folder is the only source directory for this feed.
                var csvPath = ini.Read("FCT84T", "Folder");
                var csvPathBackup = ini.Read("FCT84T", "FolderBackup");
                var csvFileName = "FCT84T_" + strDateTimeFCT84T + ".csv";
                var csvFileDownload = ini.Read("FCT84T", "Download");

                for (int countForSecond = 0; countForSecond < 60; countForSecond++)
                {
                    var countSecond = countForSecond.ToString();
                    if (countSecond.Length == 1)
                    {
                        countSecond = "0" + countSecond;
                    }

                    // Keeps FCT84T_ and the twelve digits up to the minute, then adds the probed
                    // second.
                    csvFileName = csvFileName.Substring(0, 19) + countSecond + ".csv";
                    var fileName = csvPath + csvFileName;

                    // A failed fetch from Download other than 404 throws into the catch and ends
                    // this run.
                    if (csvFileDownload != "" && File.Exists(fileName) == false)
                    {
                        string csvDataFile = csvFileDownload + csvFileName;
                        WebClient client = new WebClient();
                        try
                        {
                            client.DownloadFile(csvDataFile, fileName);
                        }
                        catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Download holds no file for this second, so the next one is probed.
                        }
                    }

                    if (File.Exists(csvPath + csvFileName) == true)
                    {
                        break;
                    }
                }

                // With no file for this minute the method returns at once, since there is no
                // second folder to try.
                if (File.Exists(csvPath + csvFileName) == false)
                {
                    return;
                }

                // A locked file is left untouched and the method returns. A later run probing this
                // minute tries again.
                if (FileLocked84T(csvPath + csvFileName) == true)
                {
                    return;
                }

                using (var reader = new CsvReader(csvPath + csvFileName))
                {
                    while ((row = reader.ReadRow()) != null)
                    {
                        if (cnt <= headerrow)
                        {
                            cnt = cnt + 1;
                        }
                        else
                        {
                            // Only rows with exactly 43 fields are imported; others are passed
                            // over silently.
                            if (row.LongCount() == 43)
                            {
                                // The first eight characters of row[41] give the row date. Rows
                                // older than LastUpdate are skipped, and an unparsable value ends
                                // the call with the file unmoved.
                                if (Convert.ToDateTime(row[41].Substring(0, 4) + "-" + row[41].Substring(4, 2) + "-" + row[41].Substring(6, 2)).Date < Convert.ToDateTime(ini.Read("FCT84T", "LastUpdate")).Date)
                                {
                                    AppendTextBox5(string.Format("Data inserted failed=> {0}.", "OLD Data"));
                                    continue;
                                }

                                // A new model object per row.
                                var importPurchaseOrder = new ImportPurchaseOrder();

                                //calling add of superclass
                                var data = new Dictionary<string, object>();

                                // Col1 to Col43 of ColFCT84T take row[0] to row[42] in order.
                                data[ini.Read("Col1", "ColFCT84T")] = row[0];
                                data[ini.Read("Col2", "ColFCT84T")] = row[1];
                                data[ini.Read("Col3", "ColFCT84T")] = row[2];
                                data[ini.Read("Col4", "ColFCT84T")] = row[3];
                                data[ini.Read("Col5", "ColFCT84T")] = row[4];
                                data[ini.Read("Col6", "ColFCT84T")] = row[5];
                                data[ini.Read("Col7", "ColFCT84T")] = row[6];
                                data[ini.Read("Col8", "ColFCT84T")] = row[7];
                                data[ini.Read("Col9", "ColFCT84T")] = row[8];
                                data[ini.Read("Col10", "ColFCT84T")] = row[9];
                                data[ini.Read("Col11", "ColFCT84T")] = row[10];
                                data[ini.Read("Col12", "ColFCT84T")] = row[11];
                                data[ini.Read("Col13", "ColFCT84T")] = row[12];
                                data[ini.Read("Col14", "ColFCT84T")] = row[13];
                                data[ini.Read("Col15", "ColFCT84T")] = row[14];
                                data[ini.Read("Col16", "ColFCT84T")] = row[15];
                                data[ini.Read("Col17", "ColFCT84T")] = row[16];
                                data[ini.Read("Col18", "ColFCT84T")] = row[17];
                                data[ini.Read("Col19", "ColFCT84T")] = row[18];
                                data[ini.Read("Col20", "ColFCT84T")] = row[19];
                                data[ini.Read("Col21", "ColFCT84T")] = row[20];
                                data[ini.Read("Col22", "ColFCT84T")] = row[21];
                                data[ini.Read("Col23", "ColFCT84T")] = row[22];
                                data[ini.Read("Col24", "ColFCT84T")] = row[23];
                                data[ini.Read("Col25", "ColFCT84T")] = row[24];
                                data[ini.Read("Col26", "ColFCT84T")] = row[25];
                                data[ini.Read("Col27", "ColFCT84T")] = row[26];
                                data[ini.Read("Col28", "ColFCT84T")] = row[27];
                                data[ini.Read("Col29", "ColFCT84T")] = row[28];
                                data[ini.Read("Col30", "ColFCT84T")] = row[29];
                                data[ini.Read("Col31", "ColFCT84T")] = row[30];
                                data[ini.Read("Col32", "ColFCT84T")] = row[31];
                                data[ini.Read("Col33", "ColFCT84T")] = row[32];
                                data[ini.Read("Col34", "ColFCT84T")] = row[33];
                                data[ini.Read("Col35", "ColFCT84T")] = row[34];
                                data[ini.Read("Col36", "ColFCT84T")] = row[35];
                                data[ini.Read("Col37", "ColFCT84T")] = row[36];
                                data[ini.Read("Col38", "ColFCT84T")] = row[37];
                                data[ini.Read("Col39", "ColFCT84T")] = row[38];
                                data[ini.Read("Col40", "ColFCT84T")] = row[39];
                                data[ini.Read("Col41", "ColFCT84T")] = row[40];
                                data[ini.Read("Col42", "ColFCT84T")] = row[41];
                                data[ini.Read("Col43", "ColFCT84T")] = row[42];
                                // Col44 to Col48 hold the file name, two import times and Test
                                // twice.
                                data[ini.Read("Col44", "ColFCT84T")] = csvFileName;
                                data[ini.Read("Col45", "ColFCT84T")] = DateTime.Now;
                                data[ini.Read("Col46", "ColFCT84T")] = "Test";
                                data[ini.Read("Col47", "ColFCT84T")] = DateTime.Now;
                                data[ini.Read("Col48", "ColFCT84T")] = "Test";

                                // Insert first. A result of 0 or less leads to the update below.
                                int result = importPurchaseOrder.add(data, false);
                                if (result > 0)
                                {
                                    showLog(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    AppendTextBox5(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                }
                                else
                                {
                                    // Matches the update on Col1 equal to row[0], with quotes
                                    // doubled. Every record sharing that first field receives this
                                    // row's values.
                                    var keyWhere = string.Format(ini.Read("Col1", "ColFCT84T") + "='{0}'", EscapeSql(row[0]));
                                    result = importPurchaseOrder.set(data, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox5(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox5(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }

                                cnt = cnt + 1;
                            }
                        }
                    }
                }
                // Records today as the FCT84T LastUpdate.
                ini.Write("FCT84T", DateTime.Now.ToString("yyyy-MM-dd"), "LastUpdate");
                // Moves to FolderBackup. This throws when the name is already there, leaving the
                // file in Folder.
                File.Move(csvPath + csvFileName, csvPathBackup + csvFileName);
            }
            catch (Exception ex)
            {
                // Any failure in the call lands here and is only logged.
                logger.Error(ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Same exclusive-open probe as FileLocked80T, used by Process_Import_FCT85T.
        /// </summary>
        public static bool FileLocked85T(string FileName)
        {
            FileStream fs = null;

            try
            {
                // NOTE: This doesn't handle situations where file is opened for writing by another process but put into write shared mode, it will not throw an exception and won't show it as write locked
                fs = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None); // If we can't open file for reading and writing then it's locked by another process for writing
            }
            catch (UnauthorizedAccessException) // https://msdn.microsoft.com/en-us/library/y973b725(v=vs.110).aspx
            {
                // This is because the file is Read-Only and we tried to open in ReadWrite mode, now try to open in Read only mode
                try
                {
                    fs = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true; // This file has been locked, we can't even open it to read
                }
            }
            catch (Exception)
            {
                return true; // This file has been locked
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return false;
        }

        /// <summary>
        /// Imports one FCT85T file through ImportDeliveryInstruction, in a single pass over Folder
        /// like FCT84T. It expects 52-field rows, takes the date from row[50] and matches updates
        /// on Col1.
        /// </summary>
        private void Process_Import_FCT85T()
        {
            try
            {
                List<string> row = null;
                int cnt = 1;
                var header = ini.Read("FCT85T", "Header");
                // A non-numeric Header throws and ends the call, logged below.
                int headerrow = Convert.ToInt32(header);
                // Folder is the only source directory. FolderManual is not read for this feed.
                var csvPath = ini.Read("FCT85T", "Folder");
                var csvPathBackup = ini.Read("FCT85T", "FolderBackup");
                var csvFileName = "FCT85T_" + strDateTimeFCT85T + ".csv";
                var csvFileDownload = ini.Read("FCT85T", "Download");

                for (int countForSecond = 0; countForSecond < 60; countForSecond++)
                {
                    var countSecond = countForSecond.ToString();
                    if (countSecond.Length == 1)
                    {
                        countSecond = "0" + countSecond;
                    }

                    // Keeps the FCT85T name up to the minute and appends the probed second.
                    csvFileName = csvFileName.Substring(0, 19) + countSecond + ".csv";
                    var fileName = csvPath + csvFileName;

                    if (csvFileDownload != "" && File.Exists(fileName) == false)
                    {
                        string csvDataFile = csvFileDownload + csvFileName;
                        WebClient client = new WebClient();
                        try
                        {
                            client.DownloadFile(csvDataFile, fileName);
                        }
                        catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Download holds no file for this second, so the next one is probed.
                        }
                    }

                    if (File.Exists(csvPath + csvFileName) == true)
                    {
                        break;
                    }
                }

                // No file for this minute, so the method returns at once.
                if (File.Exists(csvPath + csvFileName) == false)
                {
                    return;
                }

                // A file still held by another process is left for a later run.
                if (FileLocked85T(csvPath + csvFileName) == true)
                {
                    return;
                }

                using (var reader = new CsvReader(csvPath + csvFileName))
                {
                    while ((row = reader.ReadRow()) != null)
                    {
                        if (cnt <= headerrow)
                        {
                            cnt = cnt + 1;
                        }
                        else
                        {
                            // Only 52-field rows are imported; others are skipped without a
                            // message.
                            if (row.LongCount() == 52)
                            {
                                // The row date is the first eight characters of row[50]. Older
                                // rows than LastUpdate are skipped, and an unparsable value ends
                                // the call.
                                if (Convert.ToDateTime(row[50].Substring(0, 4) + "-" + row[50].Substring(4, 2) + "-" + row[50].Substring(6, 2)).Date < Convert.ToDateTime(ini.Read("FCT85T", "LastUpdate")).Date)
                                {
                                    AppendTextBox6(string.Format("Data inserted failed=> {0}.", "OLD Data"));
                                    continue;
                                }

                                // One model object per row.
                                var importDeliveryInstruction = new ImportDeliveryInstruction();

                                //calling add of superclass
                                var data = new Dictionary<string, object>();

                                // Col1 to Col52 of ColFCT85T receive row[0] to row[51] in order.
                                data[ini.Read("Col1", "ColFCT85T")] = row[0];
                                data[ini.Read("Col2", "ColFCT85T")] = row[1];
                                data[ini.Read("Col3", "ColFCT85T")] = row[2];
                                data[ini.Read("Col4", "ColFCT85T")] = row[3];
                                data[ini.Read("Col5", "ColFCT85T")] = row[4];
                                data[ini.Read("Col6", "ColFCT85T")] = row[5];
                                data[ini.Read("Col7", "ColFCT85T")] = row[6];
                                data[ini.Read("Col8", "ColFCT85T")] = row[7];
                                data[ini.Read("Col9", "ColFCT85T")] = row[8];
                                data[ini.Read("Col10", "ColFCT85T")] = row[9];
                                data[ini.Read("Col11", "ColFCT85T")] = row[10];
                                data[ini.Read("Col12", "ColFCT85T")] = row[11];
                                data[ini.Read("Col13", "ColFCT85T")] = row[12];
                                data[ini.Read("Col14", "ColFCT85T")] = row[13];
                                data[ini.Read("Col15", "ColFCT85T")] = row[14];
                                data[ini.Read("Col16", "ColFCT85T")] = row[15];
                                data[ini.Read("Col17", "ColFCT85T")] = row[16];
                                data[ini.Read("Col18", "ColFCT85T")] = row[17];
                                data[ini.Read("Col19", "ColFCT85T")] = row[18];
                                data[ini.Read("Col20", "ColFCT85T")] = row[19];
                                data[ini.Read("Col21", "ColFCT85T")] = row[20];
                                data[ini.Read("Col22", "ColFCT85T")] = row[21];
                                data[ini.Read("Col23", "ColFCT85T")] = row[22];
                                data[ini.Read("Col24", "ColFCT85T")] = row[23];
                                data[ini.Read("Col25", "ColFCT85T")] = row[24];
                                data[ini.Read("Col26", "ColFCT85T")] = row[25];
                                data[ini.Read("Col27", "ColFCT85T")] = row[26];
                                data[ini.Read("Col28", "ColFCT85T")] = row[27];
                                data[ini.Read("Col29", "ColFCT85T")] = row[28];
                                data[ini.Read("Col30", "ColFCT85T")] = row[29];
                                data[ini.Read("Col31", "ColFCT85T")] = row[30];
                                data[ini.Read("Col32", "ColFCT85T")] = row[31];
                                data[ini.Read("Col33", "ColFCT85T")] = row[32];
                                data[ini.Read("Col34", "ColFCT85T")] = row[33];
                                data[ini.Read("Col35", "ColFCT85T")] = row[34];
                                data[ini.Read("Col36", "ColFCT85T")] = row[35];
                                data[ini.Read("Col37", "ColFCT85T")] = row[36];
                                data[ini.Read("Col38", "ColFCT85T")] = row[37];
                                data[ini.Read("Col39", "ColFCT85T")] = row[38];
                                data[ini.Read("Col40", "ColFCT85T")] = row[39];
                                data[ini.Read("Col41", "ColFCT85T")] = row[40];
                                data[ini.Read("Col42", "ColFCT85T")] = row[41];
                                data[ini.Read("Col43", "ColFCT85T")] = row[42];
                                data[ini.Read("Col44", "ColFCT85T")] = row[43];
                                data[ini.Read("Col45", "ColFCT85T")] = row[44];
                                data[ini.Read("Col46", "ColFCT85T")] = row[45];
                                data[ini.Read("Col47", "ColFCT85T")] = row[46];
                                data[ini.Read("Col48", "ColFCT85T")] = row[47];
                                data[ini.Read("Col49", "ColFCT85T")] = row[48];
                                data[ini.Read("Col50", "ColFCT85T")] = row[49];
                                data[ini.Read("Col51", "ColFCT85T")] = row[50];
                                data[ini.Read("Col52", "ColFCT85T")] = row[51];
                                // Col53 to Col57 add the file name, the import time twice and Test
                                // twice.
                                data[ini.Read("Col53", "ColFCT85T")] = csvFileName;
                                data[ini.Read("Col54", "ColFCT85T")] = DateTime.Now;
                                data[ini.Read("Col55", "ColFCT85T")] = "Test";
                                data[ini.Read("Col56", "ColFCT85T")] = DateTime.Now;
                                data[ini.Read("Col57", "ColFCT85T")] = "Test";

                                // Insert first. A result that is not positive goes to the update.
                                int result = importDeliveryInstruction.add(data, false);
                                if (result > 0)
                                {
                                    showLog(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    AppendTextBox6(string.Format("Data inserted => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                }
                                else
                                {
                                    // Update key is Col1 equal to row[0], with quotes doubled.
                                    var keyWhere = string.Format(ini.Read("Col1", "ColFCT85T") + "='{0}'", EscapeSql(row[0]));
                                    result = importDeliveryInstruction.set(data, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox6(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBox6(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }

                                cnt = cnt + 1;
                            }
                        }

                    }
                }
                // Today becomes the FCT85T LastUpdate.
                ini.Write("FCT85T", DateTime.Now.ToString("yyyy-MM-dd"), "LastUpdate");
                // Moves to FolderBackup. A name clash throws and the file stays for a retry.
                File.Move(csvPath + csvFileName, csvPathBackup + csvFileName);
            }
            catch (Exception ex)
            {
                // Failures are only logged. The worker goes on to its next stamp.
                logger.Error(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes inbound rows from ExportInbound to a CSV named FCT90 plus the current
        /// yyyyMMddHHmm, marks each row in the table as it is written, and then publishes the file.
        /// The file is built in FolderLocal, copied to FolderBackup, and moved into Folder under a
        /// [CREATE] prefix before its final rename. No new rows are written when FolderLocal or
        /// FolderBackup already holds the name. Exceptions are rethrown to
        /// backgroundWorker7_DoWork.
        /// </summary>
        private void Process_Export_FCT90()
        {
            string FCT90_BaseBarCode = string.Empty;
            string FCT90_Suffix = string.Empty;
            string FCT90_ItemNumber = string.Empty;
            string FCT90_Revision = string.Empty;
            string FCT90_Quantity = string.Empty;
            string FCT90_ProductionCode = string.Empty;
            string FCT90_Destination = string.Empty;
            string FCT90_HachikenNumber = string.Empty;
            string FCT90_Operator = string.Empty;
            string FCT90_GenerateDateTime = string.Empty;
            string FCT90_UnloadLocationCode = string.Empty;
            string FCT90_Counter = string.Empty;

            var FilePath = ini.Read("FCT90", "Folder");
            // The name carries only the minute, FCT90 followed by twelve digits and .csv. Two runs
            // within the same minute resolve to the same name, and the backup test below keeps the
            // second run from writing over the first.
            var FileName = DateTime.Now.ToString("yyyyMMddHHmm");
            var FCT90_FileName = "FCT90" + FileName + ".csv";
            var FilePathBackup = ini.Read("FCT90", "FolderBackup");
            var FCT90_FileNamePATH = string.Empty;
            var FCT90_FileNamePATHBackup = string.Empty;
            // Like Folder and FolderBackup, FolderLocal must end with a separator because names
            // are joined by concatenation. The Directory.GetFiles call below throws if the folder
            // does not exist, before the try is entered.
            var FilePathLocal = ini.Read("FCT90", "FolderLocal");
            // A local file that an earlier run could not publish keeps its name, so this run
            // publishes it and writes no new one.
            FCT90_FileName = Directory.GetFiles(FilePathLocal, "FCT90*.csv").Select(Path.GetFileName).OrderBy(name => name).FirstOrDefault() ?? FCT90_FileName;
            var FCT90_FileNamePATHLocal = string.Empty;
            var FCT90_FileNamePATHCreate = string.Empty;

            // All three paths share one file name, so the backup copy and the published file can
            // be traced back to the same local file.
            FCT90_FileNamePATH = FilePath + FCT90_FileName;
            FCT90_FileNamePATHBackup = FilePathBackup + FCT90_FileName;
            FCT90_FileNamePATHLocal = FilePathLocal + FCT90_FileName;
            try
            {
                // When the query returns no rows, no file is written. A leftover local file is
                // still published below.
                List<object[]> resultExport = lib.datasource.ExportInbound.GetExportInboundDataSelect(0, 2);

                // Rows fetched while a leftover local file or a backup of this name exists are
                // neither written nor marked. They remain for a later run under a later minute's
                // name.
                if (resultExport.Count > 0)
                {
                    // The local file is written only if no file of this name exists in
                    // FolderLocal or FolderBackup. The publish step below runs whenever the local
                    // file exists, whether or not this run wrote it.
                    if (File.Exists(FCT90_FileNamePATHLocal) == false && File.Exists(FCT90_FileNamePATHBackup) == false)
                    {
                        // Create a file to write to.
                        using (StreamWriter swMain = File.CreateText(FCT90_FileNamePATHLocal))
                        {
                            // countExport runs from 0, and the counter field is countExport + 1,
                            // so lines are numbered 1, 2, 3 in query order.
                            for (int countExport = 0; countExport < resultExport.Count; countExport++)
                            {
                                // Column 0 of the result. A blank or whitespace-only value is
                                // written as a single space so that no field is empty. Most text
                                // fields below follow the same rule.
                                FCT90_BaseBarCode = resultExport[countExport][0].ToString();
                                if (FCT90_BaseBarCode.Trim() == string.Empty)
                                {
                                    FCT90_BaseBarCode = " ";
                                }

                                FCT90_Suffix = resultExport[countExport][1].ToString();
                                if (FCT90_Suffix.Trim() == string.Empty)
                                {
                                    FCT90_Suffix = " ";
                                }

                                FCT90_ItemNumber = resultExport[countExport][2].ToString();
                                if (FCT90_ItemNumber.Trim() == string.Empty)
                                {
                                    FCT90_ItemNumber = " ";
                                }

                                FCT90_Revision = resultExport[countExport][3].ToString();
                                if (FCT90_Revision.Trim() == string.Empty)
                                {
                                    FCT90_Revision = " ";
                                }

                                // Quantity alone falls back to 0 instead of a space, so a blank
                                // quantity is written as 0.
                                FCT90_Quantity = resultExport[countExport][4].ToString();
                                if (FCT90_Quantity.Trim() == string.Empty)
                                {
                                    FCT90_Quantity = "0";
                                }

                                FCT90_ProductionCode = resultExport[countExport][5].ToString();
                                if (FCT90_ProductionCode.Trim() == string.Empty)
                                {
                                    FCT90_ProductionCode = " ";
                                }

                                FCT90_Destination = resultExport[countExport][6].ToString();
                                if (FCT90_Destination.Trim() == string.Empty)
                                {
                                    FCT90_Destination = " ";
                                }

                                // The counter written to the file is the row's position, so the
                                // second row gets 2. Column 7 of the result is not read.
                                FCT90_Counter = (countExport + 1).ToString();

                                // Hachiken comes from column 8, one past the column that is
                                // skipped.
                                FCT90_HachikenNumber = resultExport[countExport][8].ToString();
                                if (FCT90_HachikenNumber.Trim() == string.Empty)
                                {
                                    FCT90_HachikenNumber = " ";
                                }

                                FCT90_Operator = resultExport[countExport][9].ToString();
                                // One timestamp per row, with milliseconds. It is stored with the
                                // flag in Col12 and is taken before the line is written.
                                FCT90_GenerateDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                                // A new model object per row. Only its set method is used here.
                                lib.model.ExportInboundM exportInboundM = new lib.model.ExportInboundM();
                                var dataM = new Dictionary<string, object>();

                                var result = 0;
                                //Write line to StreamWriter inside loop
                                try
                                {
                                    // Nine comma-joined fields, in the order BaseBarCode, Suffix,
                                    // ItemNumber, Revision, Quantity, ProductionCode, Destination,
                                    // counter and Hachiken. Values are written as they are,
                                    // without quotes, so a comma inside a value adds a field to
                                    // that line.
                                    swMain.WriteLine(FCT90_BaseBarCode + ',' + FCT90_Suffix + ',' + FCT90_ItemNumber + ',' + FCT90_Revision + ',' + FCT90_Quantity + ',' + FCT90_ProductionCode + ',' + FCT90_Destination + ',' + FCT90_Counter + ',' + FCT90_HachikenNumber);

                                    // A 50 ms pause per row, so a run of 200 rows takes at least
                                    // ten seconds before the file is published.
                                    Thread.Sleep(50);

                                    // Flag 1 in Col11 marks the row as written to the file. Col12
                                    // gets the time taken above.
                                    dataM[ini.Read("Col11", "ColFCT90")] = 1;
                                    dataM[ini.Read("Col12", "ColFCT90")] = FCT90_GenerateDateTime;

                                    // Matches Col10 to Hachiken and Col2, Col3, Col4, Col5 and
                                    // Col7 to barcode, suffix, item, revision and production code,
                                    // plus the trimmed destination against ISNULL(Col8, ''), which
                                    // lets a NULL column match. A blank destination, written as a
                                    // space, trims to '' and so matches NULL or empty. Quantity is
                                    // not part of the key.
                                    var keyWhere = string.Format(ini.Read("Col10", "ColFCT90") + "='{0}' and " + ini.Read("Col2", "ColFCT90") + "='{1}' and " + ini.Read("Col3", "ColFCT90") + "='{2}' and " + ini.Read("Col4", "ColFCT90") + "='{3}' and " + ini.Read("Col5", "ColFCT90") + "='{4}' and " + ini.Read("Col7", "ColFCT90") + "='{5}' and ISNULL(" + ini.Read("Col8", "ColFCT90") + ",'')='{6}'", EscapeSql(FCT90_HachikenNumber), EscapeSql(FCT90_BaseBarCode), EscapeSql(FCT90_Suffix), EscapeSql(FCT90_ItemNumber), EscapeSql(FCT90_Revision), EscapeSql(FCT90_ProductionCode), EscapeSql(FCT90_Destination.Trim()));

                                    // A result of 0 or less only logs a failure. The line stays in
                                    // the file whatever the update returned.
                                    result = exportInboundM.set(dataM, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport1(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport1(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }
                                catch (Exception)
                                {
                                    // Reached when writing the line or the first update throws.
                                    // The row is then flagged 2 with the same key. If this update
                                    // also throws, the exception leaves the using block and closes
                                    // a partly written local file, which the next run publishes as
                                    // it is.
                                    Thread.Sleep(50);

                                    // Flag 2 in Col11, with the same generation time in Col12,
                                    // records a row whose write or first update failed.
                                    dataM[ini.Read("Col11", "ColFCT90")] = 2;
                                    dataM[ini.Read("Col12", "ColFCT90")] = FCT90_GenerateDateTime;

                                    var keyWhere = string.Format(ini.Read("Col10", "ColFCT90") + "='{0}' and " + ini.Read("Col2", "ColFCT90") + "='{1}' and " + ini.Read("Col3", "ColFCT90") + "='{2}' and " + ini.Read("Col4", "ColFCT90") + "='{3}' and " + ini.Read("Col5", "ColFCT90") + "='{4}' and " + ini.Read("Col7", "ColFCT90") + "='{5}' and ISNULL(" + ini.Read("Col8", "ColFCT90") + ",'')='{6}'", EscapeSql(FCT90_HachikenNumber), EscapeSql(FCT90_BaseBarCode), EscapeSql(FCT90_Suffix), EscapeSql(FCT90_ItemNumber), EscapeSql(FCT90_Revision), EscapeSql(FCT90_ProductionCode), EscapeSql(FCT90_Destination.Trim()));

                                    // Result of the flag-2 update, logged and shown in the same
                                    // way as the flag-1 update.
                                    result = exportInboundM.set(dataM, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport1(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport1(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }
                            }
                        }
                    }
                }

                // Publishes whichever local file of this name exists, whether written just now or
                // left by an earlier run.
                if (File.Exists(FCT90_FileNamePATHLocal) == true)
                {
                    // The backup copy is taken from the local file before it moves. A copy of this
                    // name in FolderBackup can only be this file's own, from a run whose move
                    // threw, so it is overwritten.
                    System.IO.File.Copy(FCT90_FileNamePATHLocal, FCT90_FileNamePATHBackup, true);

                    // The file arrives in Folder first under a name that begins with [CREATE] and
                    // a space. Only the rename that follows gives it its final name, inside
                    // Folder.
                    FCT90_FileNamePATHCreate = FilePath + "[CREATE] " + FCT90_FileName;

                    // A move, not a copy, so once it succeeds the local file is gone and the next
                    // run does not publish it again.
                    System.IO.File.Move(FCT90_FileNamePATHLocal, FCT90_FileNamePATHCreate);

                    // If Folder already holds the final name, this Move throws and the file is
                    // left under its [CREATE] name. The local file is already gone by then, so the
                    // next run does not pick it up.
                    System.IO.File.Move(FCT90_FileNamePATHCreate, FCT90_FileNamePATH);

                    // A missing file is only logged, and the method ends normally either way.
                    if (!File.Exists(FCT90_FileNamePATH))
                    {
                        showLog(string.Format("Not Found " + FCT90_FileNamePATH + " => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                    }
                    else
                    {
                        // Logs the size in bytes of the published file, so an empty or truncated
                        // file can be spotted in the log.
                        System.IO.FileInfo fi = new System.IO.FileInfo(FCT90_FileNamePATH);
                        long size = fi.Length;

                        showLog(string.Format("Found " + FCT90_FileNamePATH + " File Size in Bytes: {0} => {1}.", size, DateTime.Now.ToString("HH:mm:ss")));
                    }
                }
            }
            catch (Exception)
            {
                // The exception ends this export run and goes back to the BackgroundWorker instead
                // of reaching the form. The local file is left in FolderLocal for the next run.
                throw;
            }
        }

        /// <summary>
        /// Same write, mark and publish cycle as Process_Export_FCT90, for outbound rows from
        /// ExportOutbound, under names starting with FCT91 and the FCT91 ini entries. Lines have
        /// ten fields ending with operator and counter, and rows are marked in Col12 with the time
        /// in Col13.
        /// </summary>
        private void Process_Export_FCT91()
        {
            string FCT91_BaseBarCode = string.Empty;
            string FCT91_Suffix = string.Empty;
            string FCT91_ItemNumber = string.Empty;
            string FCT91_Revision = string.Empty;
            string FCT91_Quantity = string.Empty;
            string FCT91_ProductionCode = string.Empty;
            string FCT91_Destination = string.Empty;
            string FCT91_HachikenNumber = string.Empty;
            string FCT91_Operator = string.Empty;
            string FCT91_GenerateDateTime = string.Empty;
            string FCT91_UnloadLocationCode = string.Empty;
            string FCT91_Counter = string.Empty;
            string FCT91_InboundDateTime = string.Empty;

            var FilePath = ini.Read("FCT91", "Folder");
            // Minute-only name, so the same name is reused by every run within one minute. The
            // backup test keeps that minute to a single file.
            var FileName = DateTime.Now.ToString("yyyyMMddHHmm");
            var FCT91_FileName = "FCT91" + FileName + ".csv";
            var FilePathBackup = ini.Read("FCT91", "FolderBackup");
            var FCT91_FileNamePATH = string.Empty;
            var FCT91_FileNamePATHBackup = string.Empty;
            // Must end with a separator. A missing folder makes the Directory.GetFiles call below
            // throw before the try.
            var FilePathLocal = ini.Read("FCT91", "FolderLocal");
            // A local file that an earlier run could not publish keeps its name, so this run
            // publishes it and writes no new one.
            FCT91_FileName = Directory.GetFiles(FilePathLocal, "FCT91*.csv").Select(Path.GetFileName).OrderBy(name => name).FirstOrDefault() ?? FCT91_FileName;
            var FCT91_FileNamePATHLocal = string.Empty;
            var FCT91_FileNamePATHCreate = string.Empty;

            // Folder, FolderBackup and FolderLocal paths all use the one chosen name.
            FCT91_FileNamePATH = FilePath + FCT91_FileName;
            FCT91_FileNamePATHBackup = FilePathBackup + FCT91_FileName;
            FCT91_FileNamePATHLocal = FilePathLocal + FCT91_FileName;
            try
            {
                // With no rows, nothing is written. A leftover local file is still published.
                List<object[]> resultExport = lib.datasource.ExportOutbound.GetExportOutboundDataSelect(0, 2);

                // A non-empty result may still write nothing, when this name is already present
                // locally or in backup. Those rows stay unmarked for a later minute.
                if (resultExport.Count > 0)
                {
                    // Skipped when this minute's name already exists in FolderLocal or
                    // FolderBackup, so a file is never written twice under one name.
                    if (File.Exists(FCT91_FileNamePATHLocal) == false && File.Exists(FCT91_FileNamePATHBackup) == false)
                    {
                        // Create a file to write to.
                        using (StreamWriter swMain = File.CreateText(FCT91_FileNamePATHLocal))
                        {
                            // The counter written to the file is countExport + 1, so the first
                            // line carries 1.
                            for (int countExport = 0; countExport < resultExport.Count; countExport++)
                            {
                                FCT91_BaseBarCode = resultExport[countExport][0].ToString();
                                if (FCT91_BaseBarCode.Trim() == string.Empty)
                                {
                                    FCT91_BaseBarCode = " ";
                                }

                                // Here blank suffix and production code become 0 and blank
                                // quantity becomes a space. Blank operators also become a space.
                                // The WHERE below reuses these values, except the suffix, which
                                // it matches as read.
                                FCT91_Suffix = resultExport[countExport][1].ToString();
                                if (FCT91_Suffix.Trim() == string.Empty)
                                {
                                    FCT91_Suffix = "0";
                                }

                                FCT91_ItemNumber = resultExport[countExport][2].ToString();
                                if (FCT91_ItemNumber.Trim() == string.Empty)
                                {
                                    FCT91_ItemNumber = " ";
                                }

                                FCT91_Revision = resultExport[countExport][3].ToString();
                                if (FCT91_Revision.Trim() == string.Empty)
                                {
                                    FCT91_Revision = " ";
                                }

                                // Unlike the FCT90 export, which writes 0 for a blank quantity,
                                // this feed writes the space.
                                FCT91_Quantity = resultExport[countExport][4].ToString();
                                if (FCT91_Quantity.Trim() == string.Empty)
                                {
                                    FCT91_Quantity = " ";
                                }

                                FCT91_ProductionCode = resultExport[countExport][5].ToString();
                                if (FCT91_ProductionCode.Trim() == string.Empty)
                                {
                                    FCT91_ProductionCode = "0";
                                }

                                FCT91_Destination = resultExport[countExport][6].ToString();
                                if (FCT91_Destination.Trim() == string.Empty)
                                {
                                    FCT91_Destination = " ";
                                }

                                // Hachiken comes from column 7 here, while the FCT90 export reads
                                // it from column 8.
                                FCT91_HachikenNumber = resultExport[countExport][7].ToString();
                                if (FCT91_HachikenNumber.Trim() == string.Empty)
                                {
                                    FCT91_HachikenNumber = " ";
                                }

                                FCT91_Operator = resultExport[countExport][8].ToString();
                                if (FCT91_Operator.Trim() == string.Empty)
                                {
                                    FCT91_Operator = " ";
                                }

                                // The counter is the row's position in the result, starting at 1,
                                // and it is the last of the ten fields.
                                FCT91_Counter = (countExport + 1).ToString();

                                FCT91_InboundDateTime = resultExport[countExport][10].ToString();
                                FCT91_GenerateDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                                lib.model.ExportOutboundM exportOutboundM = new lib.model.ExportOutboundM();
                                var dataM = new Dictionary<string, object>();

                                var result = 0;
                                //Write line to StreamWriter inside loop
                                try
                                {
                                    // Ten fields: barcode, suffix, item, revision, quantity,
                                    // production code, destination, Hachiken, operator and
                                    // counter. They are joined with commas and written without
                                    // quoting.
                                    swMain.WriteLine(FCT91_BaseBarCode + ',' + FCT91_Suffix + ',' + FCT91_ItemNumber + ',' + FCT91_Revision + ',' + FCT91_Quantity + ',' + FCT91_ProductionCode + ',' + FCT91_Destination + ',' + FCT91_HachikenNumber + ',' + FCT91_Operator + ',' + FCT91_Counter);

                                    // A 50 ms pause per row before the update, as in the FCT90
                                    // export.
                                    Thread.Sleep(50);

                                    // Col12 gets 1 and Col13 the generation time when the line has
                                    // been written.
                                    dataM[ini.Read("Col12", "ColFCT91")] = 1;
                                    dataM[ini.Read("Col13", "ColFCT91")] = FCT91_GenerateDateTime;

                                    // The match uses Col2 to Col6, Col8, ISNULL(Col9, '') and
                                    // Col10, with the operator, untrimmed destination and Hachiken
                                    // values as substituted above and the suffix as read.
                                    var keyWhere = string.Format(ini.Read("Col2", "ColFCT91") + "='{0}' and " + ini.Read("Col3", "ColFCT91") + "='{1}' and " + ini.Read("Col4", "ColFCT91") + "='{2}' and " + ini.Read("Col5", "ColFCT91") + "='{3}' and " + ini.Read("Col6", "ColFCT91") + "='{4}' and " + ini.Read("Col8", "ColFCT91") + "='{5}' and ISNULL(" + ini.Read("Col9", "ColFCT91") + ",'')='{6}' and " + ini.Read("Col10", "ColFCT91") + "='{7}' ", EscapeSql(FCT91_BaseBarCode), EscapeSql(resultExport[countExport][1].ToString()), EscapeSql(FCT91_ItemNumber), EscapeSql(FCT91_Revision), EscapeSql(FCT91_Quantity), EscapeSql(FCT91_Destination), EscapeSql(FCT91_HachikenNumber), EscapeSql(FCT91_Operator));

                                    // A non-positive result is logged as failed. The line already
                                    // written stays in the file.
                                    result = exportOutboundM.set(dataM, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport2(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport2(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }
                                catch (Exception)
                                {
                                    // Reached when the write or the first update throws. The row
                                    // is flagged 2 with the same key, and a second exception
                                    // escapes the using block and leaves a partial local file for
                                    // the next run to publish.
                                    Thread.Sleep(50);

                                    // Flag 2 in Col12, with the time in Col13.
                                    dataM[ini.Read("Col12", "ColFCT91")] = 2;
                                    dataM[ini.Read("Col13", "ColFCT91")] = FCT91_GenerateDateTime;

                                    var keyWhere = string.Format(ini.Read("Col2", "ColFCT91") + "='{0}' and " + ini.Read("Col3", "ColFCT91") + "='{1}' and " + ini.Read("Col4", "ColFCT91") + "='{2}' and " + ini.Read("Col5", "ColFCT91") + "='{3}' and " + ini.Read("Col6", "ColFCT91") + "='{4}' and " + ini.Read("Col8", "ColFCT91") + "='{5}' and ISNULL(" + ini.Read("Col9", "ColFCT91") + ",'')='{6}' and " + ini.Read("Col10", "ColFCT91") + "='{7}' ", EscapeSql(FCT91_BaseBarCode), EscapeSql(resultExport[countExport][1].ToString()), EscapeSql(FCT91_ItemNumber), EscapeSql(FCT91_Revision), EscapeSql(FCT91_Quantity), EscapeSql(FCT91_Destination), EscapeSql(FCT91_HachikenNumber), EscapeSql(FCT91_Operator));

                                    result = exportOutboundM.set(dataM, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport2(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport2(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }
                            }
                        }
                    }
                }

                // Publishes the local file of this name, whether new or left over from an earlier
                // run.
                if (File.Exists(FCT91_FileNamePATHLocal) == true)
                {
                    // A copy of this name in FolderBackup is this file's own, left by a run whose
                    // move threw, and is overwritten.
                    System.IO.File.Copy(FCT91_FileNamePATHLocal, FCT91_FileNamePATHBackup, true);

                    // The file first appears in Folder with the [CREATE] prefix and receives its
                    // final name only by the rename that follows.
                    FCT91_FileNamePATHCreate = FilePath + "[CREATE] " + FCT91_FileName;

                    // After this move the local file is gone, so a later run does not publish it
                    // again.
                    System.IO.File.Move(FCT91_FileNamePATHLocal, FCT91_FileNamePATHCreate);

                    // Throws when Folder already has the final name, leaving the [CREATE] file in
                    // Folder.
                    System.IO.File.Move(FCT91_FileNamePATHCreate, FCT91_FileNamePATH);

                    // Only logs when the file is missing. No exception is raised here.
                    if (!File.Exists(FCT91_FileNamePATH))
                    {
                        showLog(string.Format("Not Found " + FCT91_FileNamePATH + " => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                    }
                    else
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(FCT91_FileNamePATH);
                        long size = fi.Length;

                        showLog(string.Format("Found " + FCT91_FileNamePATH + " File Size in Bytes: {0} => {1}.", size, DateTime.Now.ToString("HH:mm:ss")));
                    }
                }
            }
            catch (Exception)
            {
                // The exception ends this run inside the BackgroundWorker. The local file stays in
                // FolderLocal for the next run.
                throw;
            }
        }

        /// <summary>
        /// Writes inventory rows from ExportInventory to an FCT92 file and publishes it along the
        /// same local, backup and [CREATE] path as the FCT90 export. Lines have eleven fields, and
        /// each row's update also stores the operator name admin in Col15. It is called only from
        /// backgroundWorker9_DoWork, once for each time the inventory flag is armed.
        /// </summary>
        private void Process_Export_FCT92()
        {
            string FCT92_BaseBarCode = string.Empty;
            string FCT92_Suffix = string.Empty;
            string FCT92_ItemNumber = string.Empty;
            string FCT92_Revision = string.Empty;
            string FCT92_Quantity = string.Empty;
            string FCT92_ProductionCode = string.Empty;
            string FCT92_HachikenNumber = string.Empty;
            string FCT92_InventoryFlag = string.Empty;
            string FCT92_Comment = string.Empty;
            string FCT92_StoreLocationCode = string.Empty;
            string FCT92_UpdateDatetime = string.Empty;
            string FCT92_UpdateOperator = string.Empty;

            var FilePath = ini.Read("FCT92", "Folder");
            var FileName = DateTime.Now.ToString("yyyyMMddHHmm");
            var FCT92_FileName = "FCT92" + FileName + ".csv";
            var FCT92_GenerateDateTime = string.Empty;
            var FCT92_GenerateOperator = string.Empty;
            var FilePathBackup = ini.Read("FCT92", "FolderBackup");
            var FCT92_FileNamePATH = string.Empty;
            var FCT92_FileNamePATHBackup = string.Empty;
            // Must end with a separator. A missing folder throws in the Directory.GetFiles call
            // below, outside the try.
            var FilePathLocal = ini.Read("FCT92", "FolderLocal");
            // A local file that an earlier run could not publish keeps its name, so this run
            // publishes it and writes no new one.
            FCT92_FileName = Directory.GetFiles(FilePathLocal, "FCT92*.csv").Select(Path.GetFileName).OrderBy(name => name).FirstOrDefault() ?? FCT92_FileName;
            var FCT92_FileNamePATHLocal = string.Empty;
            var FCT92_FileNamePATHCreate = string.Empty;

            FCT92_FileNamePATH = FilePath + FCT92_FileName;
            FCT92_FileNamePATHBackup = FilePathBackup + FCT92_FileName;
            FCT92_FileNamePATHLocal = FilePathLocal + FCT92_FileName;
            try
            {
                List<object[]> resultStore = lib.datasource.ExportInventory.GetExportInventoryStore();
                // An empty result writes no new file, though a leftover local file is still
                // published below.
                List<object[]> resultExport = lib.datasource.ExportInventory.GetExportInventoryDataSelect(0);

                if (resultExport.Count > 0)
                {
                    // Skipped when the name is already in FolderLocal or FolderBackup. The fetched
                    // rows then stay unmarked.
                    if (File.Exists(FCT92_FileNamePATHLocal) == false && File.Exists(FCT92_FileNamePATHBackup) == false)
                    {
                        // Create a file to write to.
                        using (StreamWriter swMain = File.CreateText(FCT92_FileNamePATHLocal))
                        {
                            // One line and one update per row, in query order.
                            for (int countExport = 0; countExport < resultExport.Count; countExport++)
                            {
                                FCT92_BaseBarCode = resultExport[countExport][0].ToString();
                                if (FCT92_BaseBarCode.Trim() == string.Empty)
                                {
                                    FCT92_BaseBarCode = " ";
                                }

                                FCT92_Suffix = resultExport[countExport][1].ToString();
                                if (FCT92_Suffix.Trim() == string.Empty)
                                {
                                    FCT92_Suffix = " ";
                                }

                                FCT92_ItemNumber = resultExport[countExport][2].ToString();
                                if (FCT92_ItemNumber.Trim() == string.Empty)
                                {
                                    FCT92_ItemNumber = " ";
                                }

                                FCT92_Revision = resultExport[countExport][3].ToString();
                                if (FCT92_Revision.Trim() == string.Empty)
                                {
                                    FCT92_Revision = " ";
                                }

                                FCT92_Quantity = resultExport[countExport][4].ToString();
                                if (FCT92_Quantity.Trim() == string.Empty)
                                {
                                    FCT92_Quantity = " ";
                                }

                                FCT92_ProductionCode = resultExport[countExport][5].ToString();
                                if (FCT92_ProductionCode.Trim() == string.Empty)
                                {
                                    FCT92_ProductionCode = " ";
                                }

                                FCT92_HachikenNumber = resultExport[countExport][6].ToString();
                                if (FCT92_HachikenNumber.Trim() == string.Empty)
                                {
                                    FCT92_HachikenNumber = " ";
                                }

                                // InventoryFlag falls back to 0 rather than a space.
                                FCT92_InventoryFlag = resultExport[countExport][7].ToString();
                                if (FCT92_InventoryFlag.Trim() == string.Empty)
                                {
                                    FCT92_InventoryFlag = "0";
                                }

                                FCT92_Comment = resultExport[countExport][8].ToString();
                                if (FCT92_Comment.Trim() == string.Empty)
                                {
                                    FCT92_Comment = " ";
                                }

                                FCT92_StoreLocationCode = resultExport[countExport][9].ToString();
                                if (FCT92_StoreLocationCode.Trim() == string.Empty)
                                {
                                    FCT92_StoreLocationCode = " ";
                                }

                                // The value's ToString text. For a DateTime that text follows the
                                // current culture, and it is written to the file and compared with
                                // Col12 in the key in that same form.
                                FCT92_UpdateDatetime = resultExport[countExport][10].ToString();
                                if (FCT92_UpdateDatetime.Trim() == string.Empty)
                                {
                                    FCT92_UpdateDatetime = " ";
                                }

                                FCT92_UpdateOperator = resultExport[countExport][11].ToString();

                                lib.model.ExportInventoryM exportInventoryM = new lib.model.ExportInventoryM();
                                var dataM = new Dictionary<string, object>();

                                var result = 0;
                                //Write line to StreamWriter inside loop
                                try
                                {
                                    // Eleven fields: barcode, suffix, item, revision, quantity,
                                    // production code, Hachiken, inventory flag, comment, store
                                    // location and update time, joined with commas and not quoted.
                                    swMain.WriteLine(FCT92_BaseBarCode + ',' + FCT92_Suffix + ',' + FCT92_ItemNumber + ',' + FCT92_Revision + ',' + FCT92_Quantity + ',' + FCT92_ProductionCode + ',' + FCT92_HachikenNumber + ',' + FCT92_InventoryFlag + ',' + FCT92_Comment + ',' + FCT92_StoreLocationCode + ',' + FCT92_UpdateDatetime);

                                    // A 50 ms pause per row, so the rows of a run are marked at
                                    // least 50 ms apart.
                                    Thread.Sleep(50);
                                    // Taken after the line and the pause, so each row's stored
                                    // time is later than the previous row's by at least 50 ms.
                                    FCT92_GenerateDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                    // The literal admin is stored as the operator for every row.
                                    FCT92_GenerateOperator = "admin";

                                    // Col13 holds 1 on success, with the time and operator in
                                    // Col14 and Col15.
                                    dataM[ini.Read("Col13", "ColFCT92")] = 1;
                                    dataM[ini.Read("Col14", "ColFCT92")] = FCT92_GenerateDateTime;
                                    dataM[ini.Read("Col15", "ColFCT92")] = FCT92_GenerateOperator;

                                    // The key compares Col2 to Col7 with barcode through
                                    // production code, ISNULL(Col8, '') with Hachiken, and Col10
                                    // to Col12 with comment, store location and update time.
                                    // Neither Col9 nor the inventory flag is part of it.
                                    // Substituted spaces are compared as they are.
                                    var keyWhere = string.Format(ini.Read("Col2", "ColFCT92") + "='{0}' and " + ini.Read("Col3", "ColFCT92") + "='{1}' and " + ini.Read("Col4", "ColFCT92") + "='{2}' and " + ini.Read("Col5", "ColFCT92") + "='{3}' and " + ini.Read("Col6", "ColFCT92") + "='{4}' and " + ini.Read("Col7", "ColFCT92") + "='{5}' and ISNULL(" + ini.Read("Col8", "ColFCT92") + ",'')='{6}' and " + ini.Read("Col10", "ColFCT92") + "='{7}' and " + ini.Read("Col11", "ColFCT92") + "='{8}' and " + ini.Read("Col12", "ColFCT92") + "='{9}' ", EscapeSql(FCT92_BaseBarCode), EscapeSql(FCT92_Suffix), EscapeSql(FCT92_ItemNumber), EscapeSql(FCT92_Revision), EscapeSql(FCT92_Quantity), EscapeSql(FCT92_ProductionCode), EscapeSql(FCT92_HachikenNumber), EscapeSql(FCT92_Comment), EscapeSql(FCT92_StoreLocationCode), EscapeSql(FCT92_UpdateDatetime));

                                    // A non-positive result is only logged. The line stays in the
                                    // file.
                                    result = exportInventoryM.set(dataM, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport3(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport3(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }
                                catch (Exception)
                                {
                                    // Reached when the write or the first update throws. The row
                                    // is then flagged 2 under the same key, and a second failure
                                    // escapes with the local file partly written.
                                    Thread.Sleep(50);
                                    FCT92_GenerateDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                    FCT92_GenerateOperator = "admin";

                                    // Flag 2 in Col13, with time and admin in Col14 and Col15.
                                    dataM[ini.Read("Col13", "ColFCT92")] = 2;
                                    dataM[ini.Read("Col14", "ColFCT92")] = FCT92_GenerateDateTime;
                                    dataM[ini.Read("Col15", "ColFCT92")] = FCT92_GenerateOperator;

                                    var keyWhere = string.Format(ini.Read("Col2", "ColFCT92") + "='{0}' and " + ini.Read("Col3", "ColFCT92") + "='{1}' and " + ini.Read("Col4", "ColFCT92") + "='{2}' and " + ini.Read("Col5", "ColFCT92") + "='{3}' and " + ini.Read("Col6", "ColFCT92") + "='{4}' and " + ini.Read("Col7", "ColFCT92") + "='{5}' and ISNULL(" + ini.Read("Col8", "ColFCT92") + ",'')='{6}' and " + ini.Read("Col10", "ColFCT92") + "='{7}' and " + ini.Read("Col11", "ColFCT92") + "='{8}' and " + ini.Read("Col12", "ColFCT92") + "='{9}' ", EscapeSql(FCT92_BaseBarCode), EscapeSql(FCT92_Suffix), EscapeSql(FCT92_ItemNumber), EscapeSql(FCT92_Revision), EscapeSql(FCT92_Quantity), EscapeSql(FCT92_ProductionCode), EscapeSql(FCT92_HachikenNumber), EscapeSql(FCT92_Comment), EscapeSql(FCT92_StoreLocationCode), EscapeSql(FCT92_UpdateDatetime));

                                    result = exportInventoryM.set(dataM, keyWhere);
                                    if (result > 0)
                                    {
                                        showLog(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport3(string.Format("Data updated => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                    else
                                    {
                                        showLog(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                        AppendTextBoxExport3(string.Format("Data updated failed => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                                    }
                                }
                            }
                        }
                    }
                }

                // Publishes the local file of this name, new or left over.
                if (File.Exists(FCT92_FileNamePATHLocal) == true)
                {
                    // A duplicate name in FolderBackup is this file's own copy, left by a run
                    // whose move threw, and is overwritten.
                    System.IO.File.Copy(FCT92_FileNamePATHLocal, FCT92_FileNamePATHBackup, true);

                    FCT92_FileNamePATHCreate = FilePath + "[CREATE] " + FCT92_FileName;

                    // The file enters Folder under the [CREATE] prefix, and the local copy is gone
                    // once this succeeds.
                    System.IO.File.Move(FCT92_FileNamePATHLocal, FCT92_FileNamePATHCreate);

                    // Throws when Folder already has the final name, and the file keeps its
                    // [CREATE] name.
                    System.IO.File.Move(FCT92_FileNamePATHCreate, FCT92_FileNamePATH);

                    if (!File.Exists(FCT92_FileNamePATH))
                    {
                        showLog(string.Format("Not Found " + FCT92_FileNamePATH + " => {0}.", DateTime.Now.ToString("HH:mm:ss")));
                    }
                    else
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(FCT92_FileNamePATH);
                        long size = fi.Length;

                        showLog(string.Format("Found " + FCT92_FileNamePATH + " File Size in Bytes: {0} => {1}.", size, DateTime.Now.ToString("HH:mm:ss")));
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows to backgroundWorker9_DoWork, which then skips writing false to the flag
                // file, so the export is tried again on the next tick inside the window.
                throw;
            }
        }

        /// <summary>
        /// Sends one progress line to the logger's Info level. Every insert, update and publish
        /// message passes through here in addition to its text box.
        /// </summary>
        private void showLog(string msg)
        {
            logger.Info(msg);
        }

        /// <summary>
        /// Doubles every single quote so a value stays inside its quoted SQL literal: a'b becomes
        /// a''b, which SQL reads back as a'b. Null stays null, and string.Format then writes it as
        /// an empty string, giving ''. Only quotes are changed.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        // Using task multithreading for asynchronously execution
        public void ExecuteMultithreading()
        {
            // Starts the FCT90, FCT91 and FCT92 export workers. Each task only calls a starter and
            // ends, so the three exports then run in parallel on their own BackgroundWorker
            // threads.
            tasks[1] = Task.Run(() => RunBackgroundWorker7());
            tasks[2] = Task.Run(() => RunBackgroundWorker8());
            tasks[3] = Task.Run(() => RunBackgroundWorker9());
        }

        public void ExecuteMultithreadingImport()
        {
            // Starts the six import workers. Each worker uses its own stamp fields, folders and
            // text box, so this order only affects which one begins first.
            tasks[0] = Task.Run(() => RunBackgroundWorker1());
            tasks[4] = Task.Run(() => RunBackgroundWorker3());
            tasks[5] = Task.Run(() => RunBackgroundWorker4());
            tasks[6] = Task.Run(() => RunBackgroundWorker6());
            tasks[7] = Task.Run(() => RunBackgroundWorker5());
            tasks[8] = Task.Run(() => RunBackgroundWorker2());
        }

        /// <summary>
        /// Starts backgroundWorker1, the FCT80T import, only when it is idle. RunWorkerAsync on a
        /// busy worker throws InvalidOperationException, so a tick that arrives mid-run is dropped
        /// for this feed.
        /// </summary>
        private void RunBackgroundWorker1()
        {
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker2, the FCT81T import.
        /// </summary>
        private void RunBackgroundWorker2()
        {
            if (!backgroundWorker2.IsBusy)
            {
                backgroundWorker2.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker3, the FCT82T import.
        /// </summary>
        private void RunBackgroundWorker3()
        {
            if (!backgroundWorker3.IsBusy)
            {
                backgroundWorker3.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker4, the FCT83T import.
        /// </summary>
        private void RunBackgroundWorker4()
        {
            if (!backgroundWorker4.IsBusy)
            {
                backgroundWorker4.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker5, the FCT84T import.
        /// </summary>
        private void RunBackgroundWorker5()
        {
            if (!backgroundWorker5.IsBusy)
            {
                backgroundWorker5.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker6, the FCT85T import.
        /// </summary>
        private void RunBackgroundWorker6()
        {
            if (!backgroundWorker6.IsBusy)
            {
                backgroundWorker6.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker7, the FCT90 export.
        /// </summary>
        private void RunBackgroundWorker7()
        {
            if (!backgroundWorker7.IsBusy)
            {
                backgroundWorker7.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker8, the FCT91 export.
        /// </summary>
        private void RunBackgroundWorker8()
        {
            if (!backgroundWorker8.IsBusy)
            {
                backgroundWorker8.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same idle check for backgroundWorker9, the FCT92 inventory export.
        /// </summary>
        private void RunBackgroundWorker9()
        {
            if (!backgroundWorker9.IsBusy)
            {
                backgroundWorker9.RunWorkerAsync();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This import worker is started by RunBackgroundWorker1 and covers FCT80T in the RunTimeImport window.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // A non-empty FileDateTime entry lets one chosen stamp be processed: it replaces the
            // current and newest stamps, while the ten older ones keep their values from the last
            // run or the constructor. An empty entry rebuilds all eleven from now. The entry must
            // hold at least twelve characters, or the name cut in Process_Import_FCT80T throws and
            // each pass only logs.
            strDateTimeFCT80T = ini.Read("FCT80T", "FileDateTime");
            strDateTimeBeforeFCT80T0 = ini.Read("FCT80T", "FileDateTime");
            if (strDateTimeFCT80T == "")
            {
                strDateTimeFCT80T = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT80T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");
            }
            // The entry is cleared at once, before the window check, so a configured stamp is used
            // by one run only, even when that run falls outside the window and imports nothing.
            ini.Write("FCT80T", "", "FileDateTime");

            // All six import workers share the RunTimeImport window. Each reads it afresh on every
            // run, so ini edits take effect from the next tick.
            string StartDateStr = ini.Read("StartDate", "RunTimeImport");
            string EndDateStr = ini.Read("EndDate", "RunTimeImport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeImport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeImport");

            // Defaults that hold only until the switches below, which also fall back to Monday and
            // Saturday.
            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            // StartTime is H or H:MM, and a missing minute part means 0, so 8 reads as 08:00. A
            // value like 8:30:00 has three parts and keeps minute 0. An empty or non-numeric hour
            // throws, which ends the run inside the BackgroundWorker with nothing imported.
            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            // Day names must match exactly, in English with a capital first letter. Anything else
            // falls back to Monday here and to Saturday for the end day.
            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Eleven iterations, one per stamp, oldest first. Each one probes both folders for its
            // minute.
            for (int countForFCT80TQueryDatetime = 0; countForFCT80TQueryDatetime < 11; countForFCT80TQueryDatetime++)
            {
                // Iteration 0 takes Before10 and iteration 10 takes Before0, so minutes are probed
                // in time order. With a one-minute IntervalImport, each minute is probed on about
                // eleven successive runs, while an interval longer than eleven minutes leaves
                // minutes that are never probed.
                switch (countForFCT80TQueryDatetime)
                {
                    case 0:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T10;
                        break;

                    case 1:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T9;
                        break;

                    case 2:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T8;
                        break;

                    case 3:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T7;
                        break;

                    case 4:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T6;
                        break;

                    case 5:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T5;
                        break;

                    case 6:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T4;
                        break;

                    case 7:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T3;
                        break;

                    case 8:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T2;
                        break;

                    case 9:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T1;
                        break;

                    case 10:
                        strDateTimeFCT80T = strDateTimeBeforeFCT80T0;
                        break;
                }

                // Days compare by DayOfWeek value, Sunday 0 to Saturday 6, so the range does not
                // wrap: Start Friday with End Monday matches no day. The check runs inside the
                // loop, so if the window closes part way through, the remaining stamps are skipped
                // for this run.
                if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
                {
                    if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                    {
                        // A worked case for 08:30 to 17:15: 08:29 fails, 08:30 passes this branch,
                        // 12:00 passes the third branch, 17:15 passes the second and 17:16 fails
                        // all three. When start and end share an hour, only this branch applies,
                        // and the minute must lie between both limits.
                        if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT80T();
                        }
                        else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT80T();
                        }
                        else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                        {
                            this.Process_Import_FCT80T();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as backgroundWorker1_DoWork, for FCT81T: a configured FileDateTime stamp or
        /// eleven fresh ones, the entry cleared, the shared import window, and one
        /// Process_Import_FCT81T call per stamp, oldest first.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            strDateTimeFCT81T = ini.Read("FCT81T", "FileDateTime");
            strDateTimeBeforeFCT81T0 = ini.Read("FCT81T", "FileDateTime");
            if (strDateTimeFCT81T == "")
            {
                strDateTimeFCT81T = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT81T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");
            }
            // Clears the FCT81T FileDateTime entry before the window check, so a configured stamp
            // is consumed by this run whether or not anything is imported.
            ini.Write("FCT81T", "", "FileDateTime");

            string StartDateStr = ini.Read("StartDate", "RunTimeImport");
            string EndDateStr = ini.Read("EndDate", "RunTimeImport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeImport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeImport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Walks the eleven FCT81T stamps from Before10 to Before0, each call probing both
            // folders for that minute.
            for (int countForFCT81TQueryDatetime = 0; countForFCT81TQueryDatetime < 11; countForFCT81TQueryDatetime++)
            {
                switch (countForFCT81TQueryDatetime)
                {
                    case 0:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T10;
                        break;

                    case 1:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T9;
                        break;

                    case 2:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T8;
                        break;

                    case 3:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T7;
                        break;

                    case 4:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T6;
                        break;

                    case 5:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T5;
                        break;

                    case 6:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T4;
                        break;

                    case 7:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T3;
                        break;

                    case 8:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T2;
                        break;

                    case 9:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T1;
                        break;

                    case 10:
                        strDateTimeFCT81T = strDateTimeBeforeFCT81T0;
                        break;
                }

                if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
                {
                    if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                    {
                        if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT81T();
                        }
                        else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT81T();
                        }
                        else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                        {
                            this.Process_Import_FCT81T();
                        }
                    }
                }
            }

            // Reset when the run ends normally. An exception from the time parsing above skips it.
            IsProcess2 = false;
        }

        /// <summary>
        /// Same flow as backgroundWorker1_DoWork, for FCT82T, calling Process_Import_FCT82T once
        /// per stamp while the import window is open.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            strDateTimeFCT82T = ini.Read("FCT82T", "FileDateTime");
            strDateTimeBeforeFCT82T0 = ini.Read("FCT82T", "FileDateTime");
            if (strDateTimeFCT82T == "")
            {
                strDateTimeFCT82T = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT82T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");
            }
            // Consumes the FCT82T FileDateTime entry for this run only.
            ini.Write("FCT82T", "", "FileDateTime");

            string StartDateStr = ini.Read("StartDate", "RunTimeImport");
            string EndDateStr = ini.Read("EndDate", "RunTimeImport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeImport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeImport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Eleven FCT82T stamps, oldest first.
            for (int countForFCT82TQueryDatetime = 0; countForFCT82TQueryDatetime < 11; countForFCT82TQueryDatetime++)
            {
                switch (countForFCT82TQueryDatetime)
                {
                    case 0:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T10;
                        break;

                    case 1:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T9;
                        break;

                    case 2:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T8;
                        break;

                    case 3:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T7;
                        break;

                    case 4:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T6;
                        break;

                    case 5:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T5;
                        break;

                    case 6:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T4;
                        break;

                    case 7:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T3;
                        break;

                    case 8:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T2;
                        break;

                    case 9:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T1;
                        break;

                    case 10:
                        strDateTimeFCT82T = strDateTimeBeforeFCT82T0;
                        break;
                }

                if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
                {
                    if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                    {
                        if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT82T();
                        }
                        else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT82T();
                        }
                        else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                        {
                            this.Process_Import_FCT82T();
                        }
                    }
                }
            }

            // Reset at the end of a normal run.
            IsProcess3 = false;
        }

        /// <summary>
        /// Same flow as backgroundWorker1_DoWork, for FCT83T, calling Process_Import_FCT83T once
        /// per stamp inside the window.
        /// </summary>
        private void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            strDateTimeFCT83T = ini.Read("FCT83T", "FileDateTime");
            strDateTimeBeforeFCT83T0 = ini.Read("FCT83T", "FileDateTime");
            if (strDateTimeFCT83T == "")
            {
                strDateTimeFCT83T = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT83T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");
            }
            // Clears the FCT83T FileDateTime entry so the configured stamp is used once.
            ini.Write("FCT83T", "", "FileDateTime");

            string StartDateStr = ini.Read("StartDate", "RunTimeImport");
            string EndDateStr = ini.Read("EndDate", "RunTimeImport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeImport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeImport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Eleven FCT83T stamps, oldest first.
            for (int countForFCT83TQueryDatetime = 0; countForFCT83TQueryDatetime < 11; countForFCT83TQueryDatetime++)
            {
                switch (countForFCT83TQueryDatetime)
                {
                    case 0:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T10;
                        break;

                    case 1:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T9;
                        break;

                    case 2:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T8;
                        break;

                    case 3:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T7;
                        break;

                    case 4:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T6;
                        break;

                    case 5:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T5;
                        break;

                    case 6:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T4;
                        break;

                    case 7:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T3;
                        break;

                    case 8:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T2;
                        break;

                    case 9:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T1;
                        break;

                    case 10:
                        strDateTimeFCT83T = strDateTimeBeforeFCT83T0;
                        break;
                }

                if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
                {
                    if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                    {
                        if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT83T();
                        }
                        else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT83T();
                        }
                        else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                        {
                            this.Process_Import_FCT83T();
                        }
                    }
                }
            }

            // Reset at the end of a normal run.
            IsProcess4 = false;
        }

        /// <summary>
        /// Same flow as backgroundWorker1_DoWork, for FCT84T. Its Process_Import method reads
        /// Folder only, so each stamp is probed in one folder.
        /// </summary>
        private void backgroundWorker5_DoWork(object sender, DoWorkEventArgs e)
        {
            strDateTimeFCT84T = ini.Read("FCT84T", "FileDateTime");
            // Copies the value read just above instead of reading the ini a second time. The
            // result is the same as in the other workers.
            strDateTimeBeforeFCT84T0 = strDateTimeFCT84T;
            if (strDateTimeFCT84T == "")
            {
                strDateTimeFCT84T = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT84T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");
            }
            // Clears the FCT84T FileDateTime entry before the window check.
            ini.Write("FCT84T", "", "FileDateTime");

            string StartDateStr = ini.Read("StartDate", "RunTimeImport");
            string EndDateStr = ini.Read("EndDate", "RunTimeImport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeImport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeImport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Eleven FCT84T stamps, oldest first.
            for (int countForFCT84TQueryDatetime = 0; countForFCT84TQueryDatetime < 11; countForFCT84TQueryDatetime++)
            {
                switch (countForFCT84TQueryDatetime)
                {
                    case 0:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T10;
                        break;

                    case 1:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T9;
                        break;

                    case 2:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T8;
                        break;

                    case 3:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T7;
                        break;

                    case 4:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T6;
                        break;

                    case 5:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T5;
                        break;

                    case 6:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T4;
                        break;

                    case 7:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T3;
                        break;

                    case 8:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T2;
                        break;

                    case 9:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T1;
                        break;

                    case 10:
                        strDateTimeFCT84T = strDateTimeBeforeFCT84T0;
                        break;
                }

                if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
                {
                    if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                    {
                        if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT84T();
                        }
                        else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT84T();
                        }
                        else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                        {
                            this.Process_Import_FCT84T();
                        }
                    }
                }
            }

            // Reset at the end of a normal run.
            IsProcess5 = false;
        }

        /// <summary>
        /// Same flow as backgroundWorker1_DoWork, for FCT85T, which like FCT84T reads Folder only.
        /// </summary>
        private void backgroundWorker6_DoWork(object sender, DoWorkEventArgs e)
        {
            strDateTimeFCT85T = ini.Read("FCT85T", "FileDateTime");
            strDateTimeBeforeFCT85T0 = ini.Read("FCT85T", "FileDateTime");
            if (strDateTimeFCT85T == "")
            {
                strDateTimeFCT85T = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T0 = DateTime.Now.ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T1 = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T2 = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T3 = DateTime.Now.AddMinutes(-3).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T4 = DateTime.Now.AddMinutes(-4).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T5 = DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T6 = DateTime.Now.AddMinutes(-6).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T7 = DateTime.Now.AddMinutes(-7).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T8 = DateTime.Now.AddMinutes(-8).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T9 = DateTime.Now.AddMinutes(-9).ToString("yyyyMMddHHmmss");
                strDateTimeBeforeFCT85T10 = DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss");
            }

            // Clears the FCT85T FileDateTime entry so a configured stamp is used by one run only.
            ini.Write("FCT85T", "", "FileDateTime");

            string StartDateStr = ini.Read("StartDate", "RunTimeImport");
            string EndDateStr = ini.Read("EndDate", "RunTimeImport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeImport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeImport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Eleven FCT85T stamps, oldest first.
            for (int countForFCT85TQueryDatetime = 0; countForFCT85TQueryDatetime < 11; countForFCT85TQueryDatetime++)
            {
                switch (countForFCT85TQueryDatetime)
                {
                    case 0:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T10;
                        break;

                    case 1:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T9;
                        break;

                    case 2:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T8;
                        break;

                    case 3:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T7;
                        break;

                    case 4:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T6;
                        break;

                    case 5:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T5;
                        break;

                    case 6:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T4;
                        break;

                    case 7:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T3;
                        break;

                    case 8:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T2;
                        break;

                    case 9:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T1;
                        break;

                    case 10:
                        strDateTimeFCT85T = strDateTimeBeforeFCT85T0;
                        break;
                }

                if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
                {
                    if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                    {
                        if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT85T();
                        }
                        else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                        {
                            this.Process_Import_FCT85T();
                        }
                        else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                        {
                            this.Process_Import_FCT85T();
                        }
                    }
                }
            }
            // Reset at the end of a normal run.
            IsProcess6 = false;
        }

        /// <summary>
        /// Runs the FCT90 export once per export tick while the time is inside the RunTimeExport
        /// window. Unlike the import workers it has no stamps to walk, and the file name comes from
        /// the current minute.
        /// </summary>
        private void backgroundWorker7_DoWork(object sender, DoWorkEventArgs e)
        {
            // The RunTimeExport window is shared by the FCT90 and FCT91 workers and is read afresh
            // on each run.
            string StartDateStr = ini.Read("StartDate", "RunTimeExport");
            string EndDateStr = ini.Read("EndDate", "RunTimeExport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeExport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeExport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            // H or H:MM as for imports. An empty or non-numeric hour throws and ends the run with
            // nothing exported.
            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // The same non-wrapping day range and three time branches as the import workers,
            // evaluated once per run.
            if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
            {
                if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                {
                    if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                    {
                        this.Process_Export_FCT90();
                    }
                    else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                    {
                        this.Process_Export_FCT90();
                    }
                    else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                    {
                        this.Process_Export_FCT90();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the FCT91 export once per export tick inside the same RunTimeExport window as
        /// backgroundWorker7_DoWork.
        /// </summary>
        private void backgroundWorker8_DoWork(object sender, DoWorkEventArgs e)
        {
            string StartDateStr = ini.Read("StartDate", "RunTimeExport");
            string EndDateStr = ini.Read("EndDate", "RunTimeExport");
            string StartTimeStr = ini.Read("StartTime", "RunTimeExport");
            string EndTimeStr = ini.Read("EndTime", "RunTimeExport");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Same day and time test as backgroundWorker7_DoWork. Exceptions from
            // Process_Export_FCT91 end the run inside the BackgroundWorker.
            if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
            {
                if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                {
                    if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd))
                    {
                        this.Process_Export_FCT91();
                    }
                    else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd))
                    {
                        this.Process_Export_FCT91();
                    }
                    else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd)
                    {
                        this.Process_Export_FCT91();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the inventory export at most once for each arming of the flag file, inside its own
        /// RunTimeExportInventory window. A run before the start hour re-arms the flag, and the
        /// first run inside the window that finds it armed exports and disarms it. The day range
        /// applies only to the export, not to the re-arming.
        /// </summary>
        private void backgroundWorker9_DoWork(object sender, DoWorkEventArgs e)
        {
            // A separate window from the other exports, so inventory can be scheduled on its own
            // hours.
            string StartDateStr = ini.Read("StartDate", "RunTimeExportInventory");
            string EndDateStr = ini.Read("EndDate", "RunTimeExportInventory");
            string StartTimeStr = ini.Read("StartTime", "RunTimeExportInventory");
            string EndTimeStr = ini.Read("EndTime", "RunTimeExportInventory");

            DayOfWeek StartDate = DayOfWeek.Monday;
            DayOfWeek EndDate = DayOfWeek.Saturday;

            string[] StartTime = StartTimeStr.Split(':');
            int hourStart = Convert.ToInt32(StartTime[0]);
            int minuteStart = 0;
            if (StartTime.Length == 2)
            {
                minuteStart = Convert.ToInt32(StartTime[1]);
            }

            string[] EndTime = EndTimeStr.Split(':');
            int hourEnd = Convert.ToInt32(EndTime[0]);
            int minuteEnd = 0;
            if (EndTime.Length == 2)
            {
                minuteEnd = Convert.ToInt32(EndTime[1]);
            }

            switch (StartDateStr)
            {
                case "Sunday":
                    StartDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    StartDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    StartDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    StartDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    StartDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    StartDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    StartDate = DayOfWeek.Saturday;
                    break;

                default:
                    StartDate = DayOfWeek.Monday;
                    break;
            }

            switch (EndDateStr)
            {
                case "Sunday":
                    EndDate = DayOfWeek.Sunday;
                    break;

                case "Monday":
                    EndDate = DayOfWeek.Monday;
                    break;

                case "Tuesday":
                    EndDate = DayOfWeek.Tuesday;
                    break;

                case "Wednesday":
                    EndDate = DayOfWeek.Wednesday;
                    break;

                case "Thursday":
                    EndDate = DayOfWeek.Thursday;
                    break;

                case "Friday":
                    EndDate = DayOfWeek.Friday;
                    break;

                case "Saturday":
                    EndDate = DayOfWeek.Saturday;
                    break;

                default:
                    EndDate = DayOfWeek.Saturday;
                    break;
            }

            // Before the start hour, allow the next inventory export
            if (DateTime.Now.Hour < hourStart)
            {
                if (!(DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart))
                {
                    // The file is written before the field, so a restart at this point still finds
                    // the export armed. With a start hour of 0 no hour is earlier, so only editing
                    // the file re-arms the export.
                    File.WriteAllText(PathFile_isProcess, "true");
                    isProcess = "true";
                }
            }

            // Same non-wrapping day range and time branches as the other workers, each branch also
            // requiring the armed flag.
            if (DateTime.Now.DayOfWeek >= StartDate && DateTime.Now.DayOfWeek <= EndDate)
            {
                if (DateTime.Now.Hour >= hourStart && DateTime.Now.Hour <= hourEnd)
                {
                    if (DateTime.Now.Hour == hourStart && DateTime.Now.Minute >= minuteStart && (DateTime.Now.Hour < hourEnd || DateTime.Now.Minute <= minuteEnd) && isProcess == "true")
                    {
                        // If the export throws, the lines below are skipped and the flag stays
                        // true, so the next export tick inside the window tries again.
                        this.Process_Export_FCT92();

                        // Disarmed only after a finished export and persisted to the file, so a
                        // restart later that day does not export again.
                        File.WriteAllText(PathFile_isProcess, "false");
                        isProcess = "false";
                    }
                    else if ((DateTime.Now.Hour > hourStart && DateTime.Now.Hour == hourEnd && DateTime.Now.Minute <= minuteEnd && isProcess == "true"))
                    {
                        this.Process_Export_FCT92();

                        File.WriteAllText(PathFile_isProcess, "false");
                        isProcess = "false";
                    }
                    else if (DateTime.Now.Hour > hourStart && DateTime.Now.Hour < hourEnd && isProcess == "true")
                    {
                        this.Process_Export_FCT92();

                        File.WriteAllText(PathFile_isProcess, "false");
                        isProcess = "false";
                    }
                }
            }
        }

        /// <summary>
        /// Ends the message loop for the whole application. BackgroundWorker threads come from the
        /// thread pool, so a run in progress does not keep the process alive.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Clears only the nine text boxes. Lines already sent to the log through showLog remain,
        /// and running workers keep appending after the clear.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtDisplayImport1.Clear();
            txtDisplayImport2.Clear();
            txtDisplayImport3.Clear();
            txtDisplayImport4.Clear();
            txtDisplayImport5.Clear();
            txtDisplayImport6.Clear();
            txtDisplayExport1.Clear();
            txtDisplayExport2.Clear();
            txtDisplayExport3.Clear();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is the handler for timerImport.Tick. It restarts all six import workers every
        /// IntervalImport milliseconds.
        /// </summary>
        private void timerImport_Tick(object sender, EventArgs e)
        {
            // A worker still busy from the previous tick is skipped by its RunBackgroundWorker
            // method, so each import feed has at most one run at a time.
            ExecuteMultithreadingImport();
        }

        private void timer5_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handler for timerExport.Tick. It restarts the three export workers every IntervalExport
        /// milliseconds, subject to the same busy check and to each worker's own time window.
        /// </summary>
        private void timerExport_Tick(object sender, EventArgs e)
        {
            ExecuteMultithreading();
        }
    }
}
