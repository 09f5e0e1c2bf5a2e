/*
 * Checks DTXRegistry's registry getters and its two verify helpers. Each case writes values under
 * HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER and reads them back through a getter named by a string.
 * Dispose clears those keys through HostInstall.ClearRegistry, so every case starts with no values
 * set. The machine-wide getters are expected to read only the Wow6432Node key, and the path-like
 * getters to return upper-cased values.
 */
using System;
using System.IO;
using DTXRegistry_NameSpace;
using Microsoft.Win32;
using Xunit;

namespace QuickSnapshot.Tests
{
    public class DTXRegistryTests : IDisposable
    {
        private const string PlainKey = @"HKEY_LOCAL_MACHINE\Software\Dentrix Dental Systems, Inc.\Dentrix\General";
        private const string UserKey = @"HKEY_CURRENT_USER\Software\Dentrix Dental Systems, Inc.\Dentrix\General";

        /// <summary>
        /// xUnit builds a new instance for each case and disposes it afterwards, so the registry is
        /// cleared after every InlineData row.
        /// </summary>
        public void Dispose()
        {
            HostInstall.ClearRegistry();
        }

        /// <summary>
        /// Calls the public static getter with that name, without parameters. A misspelt name makes
        /// GetMethod return null, so the case fails with a NullReferenceException rather than with
        /// a wrong value.
        /// </summary>
        private static string Lookup(string getter)
        {
            return (string)typeof(DTXRegistry).GetMethod(getter).Invoke(null, null);
        }

        [Theory]
        [InlineData("GetLMInstalledVersion", "Installed Version", false)]
        [InlineData("GetLMInstallType", "Install Type", false)]
        [InlineData("GetLMNodeType", "NodeType", false)]
        [InlineData("GetLMCommonPath", "CommonPath", true)]
        [InlineData("GetLMDocPath", "DocPath", true)]
        [InlineData("GetLMDxPortPath", "DxPort", true)]
        [InlineData("GetLMECSPath", "ECSPath", true)]
        [InlineData("GetLMEXEPath", "EXEPath", true)]
        [InlineData("GetLMHdwrFilePath", "HdwrFilePath", true)]
        [InlineData("GetLMDBPath", "Path", true)]
        [InlineData("GetLMServerMachineName", "ServerMachineName", true)]
        public void MachineLookupsReadTheWow6432NodeKeyOnA64BitSystem(string getter, string valueName, bool upperCased)
        {
            // This process is 64-bit, and the 32-bit product's values are only under Wow6432Node.
            Registry.SetValue(PlainKey, valueName, "Plain value");
            // A value only under the plain key still gives "UNDETECTED", so the getter does not
            // fall back to that key.
            Assert.Equal("UNDETECTED", Lookup(getter));
            Registry.SetValue(HostInstall.Key, valueName, "Wow value");
            // For paths and machine names, "Wow value" comes back as "WOW VALUE". The version,
            // install type and node type come back exactly as stored.
            Assert.Equal(upperCased ? "WOW VALUE" : "Wow value", Lookup(getter));
        }

        [Theory]
        [InlineData("GetCUNodeType", "NodeType", "Undetected", false)]
        [InlineData("GetCUCommonPath", "CommonPath", "UNDETECTED", true)]
        [InlineData("GetCUDocPath", "DocPath", "UNDETECTED", true)]
        [InlineData("GetCUDxPortPath", "DXPort", "UNDETECTED", true)]
        [InlineData("GetCUEXEPath", "EXEPath", "UNDETECTED", true)]
        [InlineData("GetCUDBPath", "Path", "UNDETECTED", true)]
        [InlineData("GetCUServerMachineName", "ServerMachineName", "UNDETECTED", true)]
        public void UserLookupsReadTheCurrentUsersKey(string getter, string valueName, string fallback, bool upperCased)
        {
            // With no value set, the getter returns its fallback. Only GetCUNodeType's fallback is
            // in mixed case.
            Assert.Equal(fallback, Lookup(getter));
            Registry.SetValue(UserKey, valueName, "User value");
            Assert.Equal(upperCased ? "USER VALUE" : "User value", Lookup(getter));
        }

        [Fact]
        public void VerifyPathAcceptsOnlyAFolderAndVerifyComputerOnlyAnAnsweringName()
        {
            string file = Path.GetTempFileName();
            // The temp folder passes, while an existing file and a path that does not exist both
            // fail.
            Assert.True(DTXRegistry.VerifyPath(Path.GetTempPath()));
            Assert.False(DTXRegistry.VerifyPath(file));
            Assert.False(DTXRegistry.VerifyPath(file + ".missing"));
            Assert.True(DTXRegistry.VerifyComputer("localhost"));
            // A null name is expected to give false rather than to throw.
            Assert.False(DTXRegistry.VerifyComputer(null));
            File.Delete(file);
        }
    }
}
