/*
 * Runs the whole program through ProgramDriver, which starts its entry point and answers every
 * dialog. The tests then check the captions in the order they appeared, the main window's
 * controls, the snapshot run and the log check. HostInstall changes the current folder and the
 * machine-wide registry values. Parallel runs are turned off by the assembly attribute, so tests
 * do not overwrite each other's folder or values. The close test runs the program in a separate
 * mono process, because answering Yes ends that process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickSnapshot.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// The true argument searches nested controls too, and [0] throws if no control has that
        /// name.
        /// </summary>
        private static Button SnapshotButton(Form1 main)
        {
            return (Button)main.Controls.Find("btnDTXSnapshot", true)[0];
        }

        [Fact]
        public void StartShowsTheNoticeThenTheMainWindowWithItsVersion()
        {
            string status = null;
            ProgramDriver driver = new ProgramDriver
            {
                OnShown = main => status = ((StatusStrip)main.Controls.Find("statusStrip1", true)[0]).Items["tSStatus01"].Text
            };
            driver.Run();
            // The empty caption is the notice that Form1's constructor shows, then comes the main
            // window, then the close question.
            Assert.Equal(new[] { "", "Quick Snapshot", "Quick Snapshot is closing..." }, driver.Captions);
            Assert.Equal("Version: " + typeof(Form1).Assembly.GetName().Version, status);
        }

        /// <summary>
        /// "HOST/" holds snapshot.exe, so the button is enabled and its text gains "&amp;", which
        /// makes D its access key. "HOST/DOC/" exists but lacks the exe, and null leaves no value
        /// at all.
        /// </summary>
        [Theory]
        [InlineData("HOST/", true, "Run &Dentrix Snapshot")]
        [InlineData("HOST/DOC/", false, "Run Dentrix Snapshot")]
        [InlineData(null, false, "Run Dentrix Snapshot")]
        public void LoadEnablesTheButtonOnlyWhenEXEPathHoldsSnapshotExe(string exePath, bool enabled, string text)
        {
            using (new HostInstall("16.2"))
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(HostInstall.SubKey, true))
                {
                    // HostInstall always sets EXEPath, so it is removed first and written again
                    // only when the case supplies one.
                    key.DeleteValue("EXEPath");
                    if (exePath != null)
                    {
                        key.SetValue("EXEPath", exePath);
                    }
                }
                Button button = null;
                new ProgramDriver { OnShown = main => button = SnapshotButton(main) }.Run();
                Assert.Equal(enabled, button.Enabled);
                Assert.Equal(text, button.Text);
            }
        }

        /// <summary>
        /// Without HOST/DATA, snapshot.exe logs an error and returns 1, so the caption is "Error"
        /// and no zip is made. The 3000 extra files make it print over 3000 lines.
        /// </summary>
        [Theory]
        [InlineData(true, 0, "Success")]
        [InlineData(false, 0, "Error")]
        [InlineData(true, 3000, "Success")]
        public void SnapshotButtonRunsSnapshotExeAndReportsWhatItsLogSays(bool databaseFound, int moreFiles, string caption)
        {
            using (new HostInstall("16.2"))
            {
                if (!databaseFound)
                {
                    Directory.Delete("HOST/DATA", true);
                }
                // snapshot.exe prints a line for each file, more than the output pipe holds.
                for (int i = 0; i < moreFiles; i++)
                {
                    File.WriteAllText("HOST/DATA/RECORD" + i + ".DAT", "");
                }
                ProgramDriver driver = new ProgramDriver { OnShown = main => SnapshotButton(main).PerformClick() };
                driver.Run();
                Assert.Equal(new[] { "", "Quick Snapshot", caption, "Quick Snapshot is closing..." }, driver.Captions);
                Assert.Equal(databaseFound ? 1 : 0, Directory.GetFiles("HOST/DOC/Exports", "*.zip").Length);
            }
        }

        /// <summary>
        /// The check passes only when the success line for the installed major version follows the
        /// latest start line. 16.2 needs the "Server:" line, while 14.1 or no version needs the
        /// "Completed" line. It fails on a later start followed by Error, on an empty log, on a
        /// success line with no start, and when there is no log file.
        /// </summary>
        [Theory]
        [InlineData("16.2", "Snapshot started|Server: Successfully created a snapshot file.", true)]
        [InlineData("16.2", "Snapshot started|Completed Snapshot Create/Restore process", false)]
        [InlineData("14.1", "Snapshot started|Completed Snapshot Create/Restore process", true)]
        [InlineData("14.1", "Snapshot started|Server: Successfully created a snapshot file.", false)]
        [InlineData(null, "Snapshot started|Completed Snapshot Create/Restore process", true)]
        [InlineData("16.2", "Snapshot started|Server: Successfully created a snapshot file.|Snapshot started|Error", false)]
        [InlineData("16.2", "", false)]
        [InlineData("16.2", "Server: Successfully created a snapshot file.", false)]
        [InlineData("16.2", null, false)]
        public void LogCheckCountsOnlyTheVersionsSuccessLineAfterTheLatestStart(string version, string log, bool success)
        {
            using (new HostInstall(version))
            {
                if (log != null)
                {
                    // InlineData cannot hold line breaks, so '|' marks them.
                    File.WriteAllText(HostInstall.Log, log.Replace('|', '\n'));
                }
                // CheckDtxLog uses no state of the form, so the form is left unbuilt (its
                // constructor would show the notice).
                Form1 form = (Form1)FormatterServices.GetUninitializedObject(typeof(Form1));
                // Keeps the finalizer from running on an object whose constructor never ran.
                GC.SuppressFinalize(form);
                // Invoke returns the boolean result boxed, which Assert.Equal compares with the
                // expected value.
                Assert.Equal(success, typeof(Form1).GetMethod("CheckDtxLog", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null));
            }
        }

        [Theory]
        [InlineData("Yes", false, "")]
        [InlineData("No", true, "Still running")]
        public void ClosingDeletesTheProgramsFileOnlyWhenAnsweredYes(string answer, bool fileStays, string output)
        {
            // Yes ends the process, so the program runs in a process of its own from a folder that
            // holds a copy of this test's files, the cmd.exe stand-in among them.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // The copy puts the cmd.exe program next to the entry assembly, where the closing
            // code's command line is found.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            string entry = Path.Combine(folder, Path.GetFileName(typeof(ProgramDriver).Assembly.Location));
            // The test assembly's Main is ProgramDriver.Main, and the answer reaches it as
            // args[0].
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + entry + "\" " + answer)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                // With Yes the process ends before printing, so ReadLine gives null, which becomes
                // "".
                Assert.Equal(output, process.StandardOutput.ReadLine() ?? "");
                process.WaitForExit();
            }
            // The file is deleted only after the ping wait, so this polls for up to 50 × 100 ms =
            // 5 s. With No, the file stays and the loop runs the full 5 s.
            for (int i = 0; i < 50 && File.Exists(entry); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(fileStays, File.Exists(entry));
            Directory.Delete(folder, true);
        }
    }
}
