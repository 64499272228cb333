/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE in the 64-bit registry view, so a 32-bit
 * process sees the same keys as a 64-bit one. GetValue reports errors by throwing, and SetValue
 * reports them by returning false.
 */
using System;
using System.Security;
using System.IO;
using Microsoft.Win32;

namespace WebMon.Upgrade.Common.Utils
{
    public class RegistryHelper
    {   
        public string GetValue(string path, string keyName)
        {
            var value = string.Empty;

            // A blank path or value name returns an empty string without touching the registry.
            if (!string.IsNullOrWhiteSpace(path) && !string.IsNullOrWhiteSpace(keyName))
            {
                try
                {
                    using (var hk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    {
                        using (var key = hk.OpenSubKey(path))
                        if (key != null)
                        {
                            // Any kind of value is turned into text, so a DWORD 1234 becomes
                            // "1234". A missing subkey or value also gives an empty string, so an
                            // empty result cannot tell an absent value from an empty one.
                            object obj = key.GetValue(keyName);
                            if (obj != null)
                            {
                                value = obj.ToString();
                            }
                        }
                    }
                }
                catch (SecurityException se)
                {
                    Logger.Write("Failed to read value from registry: {0}", se);
                    // Access and I/O failures are logged and then rethrown. Other exception types
                    // pass through without being logged.
                    throw;
                }
                catch (IOException ioe)
                {
                    Logger.Write("Failed to read value from registry: {0}", ioe);
                    throw;
                }
                catch (UnauthorizedAccessException uae)
                {
                    Logger.Write("Failed to read value from registry: {0}", uae);
                    throw;
                }
            }

            return value;
        }

        public bool SetValue(string subKey, string keyName, string value)
        {
            var ret = false;
            if (!string.IsNullOrWhiteSpace(subKey) && !string.IsNullOrWhiteSpace(keyName) && !string.IsNullOrWhiteSpace(value))
            {
                try
                {
                    using (var hk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    {
                        // The subkey is opened for writing and must already exist. A missing
                        // subkey makes the method return false instead of creating it.
                        using (var key = hk.OpenSubKey(subKey, true))
                        if (key != null)
                        {
                            // Passing a string stores a string value, replacing any existing value
                            // of that name whatever its kind.
                            key.SetValue(keyName, value);
                            ret = true;
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Every failure is logged and swallowed, and the result stays false.
                    Logger.Write("Failed to write value to registry: {0}", ex); 
                }
            }
            return ret;
        }
    }
}
