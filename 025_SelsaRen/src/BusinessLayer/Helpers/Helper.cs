/*
 * Assorted conversions: enum values to integers, wait categories to display labels, and SQL handle
 * bytes to hex strings and short hash labels. It also opens a LocalMachine registry subkey in the
 * 64-bit view, either locally or on a remote machine under an Impersonator.
 */
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Security.Principal;

namespace SelsaRen.BusinessLayer.Helpers
{
    public static class Helper
    {
        public static int? GetIntValue(this Enum enumValue)
        {
            return Convert.ToInt32(enumValue);
        }

        public static string ConvertCategoryEnumToString(WaitCategory waitCategory)
        {
            switch (waitCategory)
            {
                case WaitCategory.OtherDiskIO:
                    return "Other disk IO";
                case WaitCategory.Network:
                    return "Network IO";
                case WaitCategory.WorkerThread:
                    return "Worker thread";
                case WaitCategory.BufferLatch:
                    return "Buffer latch";
                case WaitCategory.BufferIO:
                    return "Buffer IO";
                case WaitCategory.SqlCLR:
                    return "SQL CLR";
                case WaitCategory.Broker:
                    return "Service broker";
                case WaitCategory.LogDiskIO:
                    return "Transaction log IO";
                case WaitCategory.UserWait:
                    return "User wait";
                case WaitCategory.FullTextSearch:
                    return "Full text search";
                default:
                    // Categories without a case fall back to the enum member name.
                    return waitCategory.ToString();
            }
        }
        public static string SQLHandleToString(this byte[] handle, bool uistyle = true)
        {
            // BitConverter produces "AB-01-FF"; the UI style turns that into "0xAB01FF".
            var result = BitConverter.ToString(handle);
            return !uistyle ? result : "0x" + result.Replace("-", "");
        }

        public static string CalculateHashCode(string handle)
        {
            return string.Format("Q#{0}", Math.Abs(handle.GetHashCode()));
        }

        /// <summary>
        /// The bytes are hashed through their UI-style hex text, so this matches calling the string
        /// overload on that text.
        /// </summary>
        public static string CalculateHashCode(this byte[] handle)
        {
            return CalculateHashCode(SQLHandleToString(handle));
        }

        /// <summary>
        /// Returns null when any attempt throws, and also when OpenSubKey finds no such subkey. The
        /// remote key is opened while the Impersonator is active, and the Impersonator is disposed
        /// after the key is returned.
        /// </summary>
        public static RegistryKey OpenRegistryKey(string path, bool isRemote, string username, string machineName, string password)
        {
            try
            {
                if (!isRemote)
                {
                    return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(path);
                }

                using (var impersonator = new Impersonator(username, machineName, password))
                {
                    return RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, machineName, RegistryView.Registry64).OpenSubKey(path);
                }
            }
            catch
            {
                //check if username is qualified with the machine name
                if (isRemote && username.Contains(machineName))
                {
                    try
                    {
                        using (var impersonator = new Impersonator(username.Replace(machineName + "\\", string.Empty), machineName, password))
                        {
                            return RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, machineName, RegistryView.Registry64).OpenSubKey(path);
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
                return null;
            }
        }
    }
}
