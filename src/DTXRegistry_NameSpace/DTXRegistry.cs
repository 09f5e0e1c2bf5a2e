/*
 * Reads the product's install settings from the registry, and checks whether a folder exists or a
 * host answers a ping. Each LM getter uses Get64OSArchitecture to choose the General key under
 * Software\Wow6432Node or directly under Software in HKEY_LOCAL_MACHINE, reads one named value,
 * and turns any failure into UNDETECTED. The CU getters read the same key under HKEY_CURRENT_USER
 * on every OS and fall back to Undetected. Path and machine-name getters uppercase their result,
 * so callers can compare against the uppercase fallback. The class holds no state and caches
 * nothing: every call reads the registry again.
 */
using System;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.IO;

namespace DTXRegistry_NameSpace
{
    /// <summary>
    /// Class to grab the locations from the registry
    /// </summary>
    public class DTXRegistry
    {
        //  HKEY_LOCAL_MACHINE questions
        public static bool Get64OSArchitecture()
        {
            // True on 64-bit Windows whatever this process's bitness, so lookups read the
            // Wow6432Node keys where the 32-bit product keeps them.
            if (Environment.Is64BitOperatingSystem)
            {
                return true; //64-bit
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns Installed Version as stored, without uppercasing. Registry.GetValue returns null
        /// when the key is missing, and returns the null default when the value is absent. Calling
        /// ToString on that null throws, so the catch maps a missing key, a missing value and an
        /// access error all to UNDETECTED. CheckDtxLog splits this result on dots.
        /// </summary>
        public static string GetLMInstalledVersion()
        {
            // Only the key path differs between the two branches; the value name and the fallback
            // are the same.
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    return Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Installed Version", null).ToString();
                }
                catch
                {
                    return "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    return Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Installed Version", null).ToString();
                }
                catch
                {
                    return "UNDETECTED";
                }
            }
        }
        /// <summary>
        /// Reads the value named Install Type, whose name contains a space, and returns it in its
        /// stored case or as UNDETECTED.
        /// </summary>
        public static string GetLMInstallType()
        {
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    return Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Install Type", null).ToString();
                }
                catch
                {
                    return "UNDETECTED";
                }
            }
            else
            {
                try
                {
                    return Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Install Type", null).ToString();
                }
                catch
                {
                    return "UNDETECTED";
                }
            }
        }
        /// <summary>
        /// Returns NodeType in its stored case. GetCUNodeType, its HKEY_CURRENT_USER counterpart,
        /// falls back to the mixed-case Undetected, so one fallback string does not cover both
        /// getters.
        /// </summary>
        public static string GetLMNodeType()
        {
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    return Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "NodeType", null).ToString();
                }
                catch
                {
                    return "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    return Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "NodeType", null).ToString();
                }
                catch
                {
                    return "UNDETECTED";
                }
            }
        }
        /// <summary>
        /// _value starts empty but is overwritten in every branch before ToUpper runs. A null from
        /// GetValue throws inside the try and is replaced by UNDETECTED, so ToUpper never sees
        /// null.
        /// </summary>
        public static string GetLMCommonPath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "CommonPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "CommonPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            // Uppercasing gives a real path and the fallback the same case. Windows paths are
            // normally case-insensitive, so an uppercased path still names the same folder.
            return _value.ToUpper();
        }
        /// <summary>
        /// CheckDtxLog joins this result with Exports\dsf.log through Path.Combine to locate the
        /// snapshot log.
        /// </summary>
        public static string GetLMDocPath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "DocPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "DocPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Reads the value named DxPort. GetCUDxPortPath asks for DXPort instead, and registry
        /// value names match regardless of case, so both read a value of the same name.
        /// </summary>
        public static string GetLMDxPortPath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "DxPort", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "DxPort", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Reads ECSPath and, like the other path getters, returns it uppercased or as UNDETECTED.
        /// </summary>
        public static string GetLMECSPath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "ECSPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "ECSPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Form1 appends snapshot.exe to this result with no separator. The stored EXEPath must
        /// therefore end in a backslash for the joined text to name a file inside that folder.
        /// Form1 compares the result with UNDETECTED before using it.
        /// </summary>
        public static string GetLMEXEPath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "EXEPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "EXEPath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Reads HdwrFilePath; the result is uppercased, with UNDETECTED on any failure.
        /// </summary>
        public static string GetLMHdwrFilePath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "HdwrFilePath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "HdwrFilePath", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// The value read is named plain Path, which this getter returns as the database location.
        /// </summary>
        public static string GetLMDBPath()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Path", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Path", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Returns the server name uppercased. Host-name resolution ignores case, so the uppercase
        /// form can still be passed to VerifyComputer.
        /// </summary>
        public static string GetLMServerMachineName()
        {
            string _value = "";
            if (Get64OSArchitecture() == true)
            {
                //64Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "ServerMachineName", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            else
            {
                //32Bit
                try
                {
                    _value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "ServerMachineName", null).ToString();
                }
                catch
                {
                    _value = "UNDETECTED";
                }
            }
            return _value.ToUpper();
        }

        //  HKEY_CURRENT_USER questions
        public static string GetCUNodeType()
        {
            // The CU getters read a single key path with no Wow6432Node branch, and their fallback
            // is Undetected. This getter alone skips ToUpper, so its fallback stays mixed case,
            // while the other CU getters return UNDETECTED after uppercasing.
            try
            {
                return Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "NodeType", null).ToString();
            }
            catch
            {
                return "Undetected";
            }
        }
        public static string GetCUCommonPath()
        {
            // No initial value is needed because both the try and the catch assign _value before
            // ToUpper.
            string _value;
            try
            {
                _value =  Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "CommonPath", null).ToString();
            }
            catch
            {
                _value = "Undetected";
            }
            return _value.ToUpper();
        }
        public static string GetCUDocPath()
        {
            string _value;
            try
            {
                _value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "DocPath", null).ToString();
            }
            catch
            {
                _value = "Undetected";
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Asks for DXPort in the current user's General key; because of the ToUpper, a failure
        /// yields UNDETECTED.
        /// </summary>
        public static string GetCUDxPortPath()
        {
            string _value;
            try
            {
                _value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "DXPort", null).ToString();
            }
            catch
            {
                _value = "Undetected";
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Mirrors GetLMEXEPath for the current user, with no architecture switch.
        /// </summary>
        public static string GetCUEXEPath()
        {
            string _value;
            try
            {
                _value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "EXEPath", null).ToString();
            }
            catch
            {
                _value = "Undetected";
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Reads the current user's value named Path.
        /// </summary>
        public static string GetCUDBPath()
        {
            string _value;
            try
            {
                _value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "Path", null).ToString();
            }
            catch
            {
                _value = "Undetected";
            }
            return _value.ToUpper();
        }
        /// <summary>
        /// Reads the current user's ServerMachineName, uppercased, or UNDETECTED after uppercasing
        /// the fallback.
        /// </summary>
        public static string GetCUServerMachineName()
        {
            string _value;
            try
            {
                _value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Dentrix Dental Systems, Inc.\\Dentrix\\General", "ServerMachineName", null).ToString();
            }
            catch
            {
                _value = "Undetected";
            }
            return _value.ToUpper();
        }

        //  general functions to verify existance
        public static bool VerifyPath(String myPath)
        {
            // Directory.Exists returns false instead of throwing for null, empty or malformed
            // input, and when the caller lacks permission. A false result therefore means only
            // that the folder was not confirmed. A path to an existing file also gives false.
            if(Directory.Exists(myPath))
            {
                //we know the path is there
                return true;
            }
            return false;
        }
        public static bool VerifyComputer(String myComputerName)
        {
            // The Ping is created outside the try so that the finally can dispose it on every exit
            // path.
            Ping myPing = new Ping();
            try
            {
                // Send blocks until a reply arrives or its default timeout ends. An unresolvable
                // name or an invalid argument throws, and the catch turns that into false. A reply
                // with any status other than Success, such as TimedOut, skips the early return and
                // reaches the final false.
                PingReply reply = myPing.Send(myComputerName);
                //computer Name is active
                if (reply.Status == IPStatus.Success)
                    return true;
            }
            catch
            {
                //computer Name is not active or does not respond to pings
                return false;
            }
            finally
            {
                // The finally runs after the return in the try or the catch as well, so the Ping
                // is released either way.
                myPing.Dispose();
            }
            return false; //fall through condition
        }

    }
}
