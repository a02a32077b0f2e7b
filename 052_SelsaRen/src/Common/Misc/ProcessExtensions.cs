/*
 * Finds a process's parent by querying WMI's Win32_Process for its ParentProcessId and then
 * opening that process.
 */
using System.Diagnostics;
using System.Management;
using System.Linq;

namespace SelsaRen.Common.Misc
{
    public static class ProcessExtensions
    {
        public static Process GetParent(this Process process)
        {
            try
            {
                using (var query = new ManagementObjectSearcher(
                    string.Format("SELECT * FROM Win32_Process WHERE ProcessId={0}", process.Id)))
                {
                    // The WMI value arrives as uint and is cast to int. FirstOrDefault gives null
                    // when no row matches.
                    return query.Get()
                        .OfType<ManagementObject>()
                        .Select(p => Process.GetProcessById((int)(uint)p["ParentProcessId"]))
                        .FirstOrDefault();
                }
            }
            catch 
            { 
                // Any failure yields null, including GetProcessById throwing because the parent
                // has exited.
                return null; 
            }
        }
    }
}
