/*
 * A WinForms user control, registrable as a COM ActiveX control, that hosts one ProfileDisplay
 * filling its whole area and forwards profiling results into it. The constructor creates and docks
 * the display. ShowProfilerResults joins schema and procedure into one qualified name and passes
 * it, with the server, database, script dictionary and step list, to InitDisplay. The static
 * methods run under regasm to add or remove the Control subkey and the CodeBase value under the
 * class's CLSID key.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Debug.Controls;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using SelsaRen.Debug.Routines;

namespace SelsaRen.Debug.Ssms
{
    public class ucProfiler : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Assigned in the constructor and used by ShowProfilerResults for every call.
        /// </summary>
        ProfileDisplay profiler = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a 489 by 390 size and font autoscaling on a 6 by 13 baseline, suspending layout
        /// during the changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucProfiler";
            this.Size = new System.Drawing.Size(489, 390);
            this.ResumeLayout(false);
        }
        
        public ucProfiler()
        {
            try
            {
                InitializeComponent();
                // The null argument is typed as Form, so the call binds to the constructor
                // overload that takes a Form.
                profiler = new ProfileDisplay((Form)null);
                profiler.Dock = DockStyle.Fill;
                this.Controls.Add(profiler);
            }
            catch (Exception ex)
            {
                // Errors are shown through Utils.DisplayExceptionReporter rather than thrown, so
                // creating the control still completes.
                Utils.DisplayExceptionReporter(ex);
            }
        }

        #region public

        internal void ShowProfilerResults(string server, string database, string schema, string procedure, 
                                            Dictionary<string, string> scripts, List<DebugStep> steps)
        {
            // Example: schema dbo and procedure GetOrders become dbo.GetOrders; scripts and steps
            // are passed through unchanged.
            profiler.InitDisplay(server, database, schema + "." + procedure, scripts, steps);
        }

        #endregion public

        #region winform control registration for Com Interop and regasm
        /// <summary>
        /// Called when a control is registered for COM interop
        /// </summary>
        /// <param name="cls">Type to register</param>
        [ComRegisterFunction()]
        public static void RegisterAxControl(Type cls)
        {
            try
            {
                // The B format puts braces around the GUID, the form that CLSID subkeys use.
                string sKey = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));

                Console.WriteLine("RegisterClass: {0}, sKey = {1}", cls.FullName, sKey);

                RegistryKey k = Registry.ClassesRoot.OpenSubKey(sKey, /* rw */ true);

                RegistryKey subkey = k.CreateSubKey("Control");
                subkey.Close();

                RegistryKey inprocServer = k.OpenSubKey("InprocServer32", true);
                // CodeBase is the assembly location as a URI; GetExecutingAssembly returns this
                // assembly, which also holds the registered type.
                inprocServer.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
                inprocServer.Close();

                k.Close();
            }
            catch (Exception e)
            {
                // Logged for the regasm console, then rethrown so the tool sees the failure.
                Console.WriteLine(e.ToString());
                throw;
            }
        }

        ///<summary>
        /// Called when a control is unregistered for COM interop
        ///</summary>
        /// <param name="cls">Type to Unregister</param>
        [ComUnregisterFunction]
        public static void UnregisterAxControl(Type cls)
        {
            try
            {
                string sKey = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));

                Console.WriteLine("UnregisterClass: {0}, sKey = {1}", cls.FullName, sKey);

                RegistryKey k = Registry.ClassesRoot.OpenSubKey(sKey, true);

                // Passing false avoids an exception if the Control subkey was never created.
                k.DeleteSubKey("Control", false);

                RegistryKey inProcServer = k.OpenSubKey("InprocServer32", true);
                // InprocServer32 may be absent, so CodeBase is removed only when the key opens,
                // again without an error if the value is missing.
                if (inProcServer != null)
                {
                    inProcServer.DeleteValue("CodeBase", false);
                    inProcServer.Close();
                }

                k.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                throw;
            }
        }

        #endregion
    }
}
