using System;
using System.IO;
using Microsoft.Win32;

namespace QuickSnapshot.Tests
{
    /// <summary>
    /// A stand-in install of the host program in a new temporary folder, which becomes the current
    /// folder: HOST/snapshot.exe (the stand-in), HOST/DOC/Exports/ and HOST/DATA/ with a sample
    /// file, and the machine-wide values that point at them. DTXRegistry upper-cases the paths it
    /// returns, so they are relative and upper case. Disposing removes the folder and the values.
    /// </summary>
    public class HostInstall : IDisposable
    {
        // DTXRegistry reads the Wow6432Node key on a 64-bit system, as this one is.
        public const string SubKey = @"Software\Wow6432Node\Dentrix Dental Systems, Inc.\Dentrix\General";
        public const string Key = @"HKEY_LOCAL_MACHINE\" + SubKey;
        public const string Log = "HOST/DOC/Exports/dsf.log";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string previousFolder = Directory.GetCurrentDirectory();

        public HostInstall(string version)
        {
            Directory.CreateDirectory(Path.Combine(folder, "HOST/DOC/Exports"));
            Directory.CreateDirectory(Path.Combine(folder, "HOST/DATA"));
            File.WriteAllText(Path.Combine(folder, "HOST/DATA/SAMPLE.DAT"), "Sample record");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snapshot.exe"), Path.Combine(folder, "HOST/snapshot.exe"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SubKey))
            {
                key.SetValue("EXEPath", "HOST/");
                key.SetValue("DocPath", "HOST/DOC");
                key.SetValue("Path", "HOST/DATA");
                if (version != null)
                {
                    key.SetValue("Installed Version", version);
                }
                // Mono writes the store a few seconds later unless flushed; snapshot.exe reads it.
                key.Flush();
            }
            Directory.SetCurrentDirectory(folder);
        }

        public static void ClearRegistry()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Dentrix Dental Systems, Inc.", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Wow6432Node", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Dentrix Dental Systems, Inc.", false);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(folder, true);
            ClearRegistry();
        }
    }
}
