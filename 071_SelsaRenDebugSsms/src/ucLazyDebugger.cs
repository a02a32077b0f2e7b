/*
 * A WinForms user control, registrable as a COM ActiveX control, that fills itself with a single
 * LazyDebugReport and passes debug results to it. The constructor builds the report and docks it
 * to fill the control. ShowProfilerResults then hands the server, database, schema, procedure and
 * list of DebugStep items straight to the report's InitReport. The static registration methods run
 * under regasm to add or remove the Control subkey and the CodeBase value under the class's CLSID
 * key.
 */
using System;
using SelsaRen.Debug.Controls;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing;
using Microsoft.Win32;
using SelsaRen.Debug.Routines;

namespace SelsaRen.Debug.Ssms
{
    public class ucLazyDebugger : UserControl
    {
        /// <summary>
        /// Created once in the constructor and reused by every ShowProfilerResults call.
        /// </summary>
        private LazyDebugReport lazyReport = null;
        private System.ComponentModel.IContainer components = null;

        public ucLazyDebugger()
        {
            try
            {
                InitializeComponent();

                lazyReport = new LazyDebugReport();
                lazyReport.Dock = DockStyle.Fill;
                this.Controls.Add(lazyReport);
            }
            catch (Exception ex)
            {
                // Any failure during construction is shown through Utils.DisplayExceptionReporter
                // instead of propagating, so the constructor still returns a control.
                Utils.DisplayExceptionReporter(ex);
            }
        }

        #region public

        /// <summary>
        /// Internal, so only code in this assembly can fill the report.
        /// </summary>
        internal void ShowProfilerResults (string server, string database, string schema, string procedure,
                        bool showOnly, List<DebugStep> steps)
        {
            // The flag is inverted on the way: showOnly true reaches InitReport as false, and
            // showOnly false reaches it as true.
            lazyReport.InitReport(server, database, schema, procedure, !showOnly, steps);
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
                string sKey = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));

                Console.WriteLine("RegisterClass: {0}, sKey = {1}", cls.FullName, sKey);

                // Writable access is needed to add the Control subkey and to set CodeBase under
                // InprocServer32.
                RegistryKey k = Registry.ClassesRoot.OpenSubKey(sKey, /* rw */ true);

                RegistryKey subkey = k.CreateSubKey("Control");
                subkey.Close();

                RegistryKey inprocServer = k.OpenSubKey("InprocServer32", true);
                inprocServer.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
                inprocServer.Close();

                k.Close();
            }
            catch (Exception e)
            {
                // Writes the error for the regasm console, then rethrows so the registration is
                // reported as failed.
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

                // Passing false suppresses the exception when the Control subkey does not exist;
                // InprocServer32 is touched only if it opens.
                k.DeleteSubKey("Control", false);

                RegistryKey inProcServer = k.OpenSubKey("InprocServer32", true);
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

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when this runs from a
            // finalizer with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a 417 by 303 size and font autoscaling; the report child is added after this call
        /// in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucLazyDebugger";
            this.Size = new System.Drawing.Size(417, 303);
            this.ResumeLayout(false);
        }
    }
}
