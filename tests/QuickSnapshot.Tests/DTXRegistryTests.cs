using System;
using System.IO;
using DTXRegistry_NameSpace;
using Microsoft.Win32;
using Xunit;

namespace QuickSnapshot.Tests
{
    public class DTXRegistryTests : IDisposable
    {
        private const string WowKey = @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Dentrix Dental Systems, Inc.\Dentrix\General";
        private const string UserKey = @"HKEY_CURRENT_USER\Software\Dentrix Dental Systems, Inc.\Dentrix\General";

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITEW6432", null);
            HostInstall.ClearRegistry();
        }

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
        public void MachineLookupsReadThePlainKeyOrTheWow6432NodeKey(string getter, string valueName, bool upperCased)
        {
            Assert.Equal("UNDETECTED", Lookup(getter));
            Registry.SetValue(HostInstall.Key, valueName, "Plain value");
            Assert.Equal(upperCased ? "PLAIN VALUE" : "Plain value", Lookup(getter));
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITEW6432", "AMD64");
            Assert.Equal("UNDETECTED", Lookup(getter));
            Registry.SetValue(WowKey, valueName, "Wow value");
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
            Assert.Equal(fallback, Lookup(getter));
            Registry.SetValue(UserKey, valueName, "User value");
            Assert.Equal(upperCased ? "USER VALUE" : "User value", Lookup(getter));
        }

        [Fact]
        public void VerifyPathAcceptsOnlyAFolderAndVerifyComputerOnlyAnAnsweringName()
        {
            string file = Path.GetTempFileName();
            Assert.True(DTXRegistry.VerifyPath(Path.GetTempPath()));
            Assert.False(DTXRegistry.VerifyPath(file));
            Assert.False(DTXRegistry.VerifyPath(file + ".missing"));
            Assert.True(DTXRegistry.VerifyComputer("localhost"));
            Assert.False(DTXRegistry.VerifyComputer(null));
            File.Delete(file);
        }
    }
}
