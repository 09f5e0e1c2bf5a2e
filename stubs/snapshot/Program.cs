// Stand-in for the host program's snapshot tool (snapshot.exe), which can't be had here. It reads
// the host's values through DTXRegistry, packs the database folder into one snapshot file in the
// Exports folder, printing each file's name, and writes to the host's log the lines that
// QuickSnapshot looks for.
using System;
using System.IO;
using System.IO.Compression;
using DTXRegistry_NameSpace;

namespace SnapshotStandIn
{
    static class Program
    {
        static int Main()
        {
            string docPath = DTXRegistry.GetLMDocPath();
            string dbPath = DTXRegistry.GetLMDBPath();
            string exportsPath = Path.Combine(docPath, "Exports");
            // The same path that Form1.CheckDtxLog reads.
            string logPath = Path.Combine(docPath, @"Exports\dsf.log");
            Directory.CreateDirectory(exportsPath);
            WriteLog(logPath, "Snapshot started");
            if (!Directory.Exists(dbPath))
            {
                WriteLog(logPath, "Error: the database folder " + dbPath + " was not found.");
                return 1;
            }
            foreach (string file in Directory.GetFiles(dbPath, "*", SearchOption.AllDirectories))
            {
                Console.WriteLine("Adding " + file);
            }
            ZipFile.CreateFromDirectory(dbPath, Path.Combine(exportsPath, "Snapshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".zip"));
            int version = 0;
            // Major versions above 14 report the server-based success line, as Form1 expects.
            if (Int32.TryParse(DTXRegistry.GetLMInstalledVersion().Split('.')[0], out version) && version > 14)
            {
                WriteLog(logPath, "Server: Successfully created a snapshot file.");
            }
            else
            {
                WriteLog(logPath, "Completed Snapshot Create/Restore process");
            }
            return 0;
        }
        private static void WriteLog(string logPath, string message)
        {
            File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
