/*
 * Provides a window that runs the product's snapshot tool silently and reports whether the tool's
 * log shows a finished run. On load, the single button is enabled only if snapshot.exe exists in
 * the EXEPath that DTXRegistry reports. The click handler runs that tool and waits for it to exit.
 * CheckDtxLog then chooses the success text by major version, and GetSnapshotInfo searches only
 * the log lines written after the newest start marker. On close, the user can choose to have a
 * hidden command shell delete the executable.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Reflection;
using DTXRegistry_NameSpace;


namespace QuickSnapshot
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            // The notice is shown before InitializeComponent, so it appears before the window is
            // created.
            MessageBox.Show("This tool does not need to be ran before doing an upgrade or install.");
            InitializeComponent();
        }
        private void WriteToolVersion()
        {
            tSStatus01.Text = "Version: " + this.ProductVersion;
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            WriteToolVersion();
            // The UNDETECTED test short-circuits, so File.Exists never checks the fallback joined
            // with snapshot.exe. Otherwise the button stays disabled, as the designer left it.
            if(DTXRegistry.GetLMEXEPath() != "UNDETECTED" && File.Exists(DTXRegistry.GetLMEXEPath() + "snapshot.exe"))
            {
                //Dentrix Snapshot
                btnDTXSnapshot.Enabled = true;
                btnDTXSnapshot.Text = "Run &Dentrix Snapshot";
            }  
        }
        private void btnDTXSnapshot_Click(object sender, EventArgs e)
        {
            Process p = new Process();
            p.StartInfo.FileName = DTXRegistry.GetLMEXEPath() + "snapshot.exe";
            p.StartInfo.Arguments = "/mode:silent /reason:QuickSnapshot,QSU /excludeimages";
            p.StartInfo.UseShellExecute = false;
            // Output is redirected and read to its end before WaitForExit, so a tool that writes a
            // lot to stdout cannot fill the pipe buffer and block.
            p.StartInfo.RedirectStandardOutput = true;
            // From here on everything runs on the UI thread, so the window stays unresponsive
            // until the tool exits.
            p.Start();
            
                tSStatus01.Text = "Running Dentrix Snapshot. Please wait...";     
                this.Enabled = false;
                this.TopMost = false;             
            // The output is read only to drain the pipe; its text is discarded.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Dispose();
                WriteToolVersion();                     
                
                if(CheckDtxLog() == false)
                {
                    MessageBox.Show("Snapshot appears to have failed. Log does not report a successful Finish. Verify Log before continuing", "Error");
                }
                else 
                {
                    MessageBox.Show("Snapshot completed successfully.", "Success");
                }
                
                // TopMost ends up true even though the designer leaves it false, so after one run
                // the window stays above other windows.
                this.TopMost = true;
                this.Enabled = true;
            System.Windows.Forms.Application.OpenForms[this.Name].Focus();
        }
        private bool CheckDtxLog()
        {
            try
            {
                string[] versionArray = DTXRegistry.GetLMInstalledVersion().Split('.');  //splits verstion to an array
                int version = 0;
                // Only the part before the first dot counts. For 16.2, the major version 16 is
                // above 14, so the server success text is sought. For 14.9, or an unparsable value
                // such as UNDETECTED, the local branch is taken. Both branches read the same log.
                if(Int32.TryParse(versionArray[0], out version) && !(version <= 14))
                {
                    //InstalledVersion is above 14.9                        
                        return GetSnapshotInfo(true, Path.Combine(DTXRegistry.GetLMDocPath(), @"Exports\dsf.log"));                                               
                }
                else
                {
                    //Local Snapshot
                    return GetSnapshotInfo(false, Path.Combine(DTXRegistry.GetLMDocPath(), @"Exports\dsf.log"));
                }
            }
            catch
            {
                return false;
            }
        }
        
        private static bool GetSnapshotInfo(bool serverBasedSnapshot, string path)
        {
            try
            {
        // After reversing, index 0 is the last line, so count ends as the number of lines written
        // after the newest start marker. For example, the lines A, Snapshot started, B, success
        // become success, B, start, A after reversing, which gives count 2, so only those two
        // later lines are searched.
        var lines = File.ReadAllLines(path).Reverse().ToList();
        int count = 0;
        bool logFileTrimmed = false;

        if (lines.Count == 0)
            return false;

        foreach (var line in lines)
        {
            if (line.ToUpper().Contains("Snapshot started".ToUpper()))
            {
                logFileTrimmed = true;
                break;
            }
            count++;
        }

        // A log with no start marker counts as a failure. Matching ignores case because both sides
        // are passed through ToUpper.
        if (logFileTrimmed == true)
        {
            for (int i = 0; i < count; i++)
            {
                if (serverBasedSnapshot == true)
                {
                    if (lines[i].ToUpper().Contains("Server: Successfully created a snapshot file.".ToUpper()))
                    {
                        return true;
                    }
                }
                else
                {
                    if (lines[i].ToUpper().Contains("Completed Snapshot Create/Restore process".ToUpper()))
                        return true;
                }
            }
        }
        else
        {
            return false;
        }
            }
            catch
            {
                return false;
            }
            return false;
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {                
           if(MessageBox.Show("Self-delete the Utility?",this.Text + " is closing...", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            // The single ping with a 1000 ms wait delays the Del, giving
                            // Environment.Exit time to end this process so that its executable is
                            // no longer locked. If Start throws, the empty catch skips Exit and
                            // nothing is deleted.
                            Process.Start(new ProcessStartInfo("cmd.exe", "/C ping 1.1.1.1 -n 1 -w 1000 > Nul & Del \"" + Assembly.GetEntryAssembly().Location + "\"")
                            {
                                WindowStyle = ProcessWindowStyle.Hidden
                            }).Dispose();
                            Environment.Exit(0);
                        }
                        catch
                        {
                        }
                    }
            
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
