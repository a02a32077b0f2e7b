/*
 * Shows a local report from an embedded .rdlc resource in a ReportViewer that fills this user
 * control, and adds COM registration hooks. When the assembly is registered for COM,
 * RegisterAxControl writes a Control subkey and a CodeBase value under the class's CLSID key.
 * UnregisterAxControl deletes the Control subkey again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Reflection;

namespace SelsaRen.Debug.Ssms.Controls
{
    public class ReportControl : UserControl
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it; the
        /// viewer is released through the Controls collection by base.Dispose.
        /// </summary>
        private IContainer components;
        private ReportViewer reportViewer1;

        public ReportControl()
        {
            InitializeComponent();        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The viewer starts at the control's own 662x334 size and is docked Fill, so it follows
        /// later resizes. The report is looked up by this exact manifest resource name.
        /// </summary>
        private void InitializeComponent()
        {
            this.reportViewer1 = new ReportViewer();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = DockStyle.Fill;
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "SsmsExample.Controls.Report1.rdlc";
            this.reportViewer1.Location = new Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new Size(662, 334);
            this.reportViewer1.TabIndex = 0;
            // 
            // ReportControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.reportViewer1);
            this.Name = "ReportControl";
            this.Size = new Size(662, 334);
            this.ResumeLayout(false);
        }

        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void RegisterAxControl(Type cls)
        {
            // This function takes care of the tasks required for this control
            // to be insertable into the AutoDocument.

            try
            {
                // The "B" format wraps the GUID in braces, so a class GUID gives a key such as
                // CLSID\{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
                string key = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));
                Console.WriteLine("RegisterClass: {0}, sKey = {1}", cls.FullName, key);

                // The CLSID key must already exist: a missing key makes OpenSubKey return null,
                // and the next call throws into the catch, which logs and rethrows so registration
                // fails.
                RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(key, true);

                // Create entries required for a Forms control.
                RegistryKey ctrl = regkey.CreateSubKey("Control");
                ctrl.Close();

                // Update the Inproc Server location since a Forms control resides
                // in a different  assembly than the one housing System.Windows.Forms.
                RegistryKey inproc = regkey.OpenSubKey("InprocServer32", true);
                // CodeBase is the loaded assembly's location as a file URI string.
                inproc.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);

                inproc.Close();
                regkey.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        public static void UnregisterAxControl(Type cls)
        {
            // This function takes care of the tasks required for this control
            // to be insertable into the AutoDocument.

            try
            {
                string key = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));
                Console.WriteLine("UnregisterClass: {0}, sKey = {1}", cls.FullName, key);

                RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(key, true);

                regkey.DeleteSubKey("Control", false);

                RegistryKey inproc = regkey.OpenSubKey("InprocServer32", true);
                regkey.DeleteSubKey("CodeBase", false);

                regkey.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }
    }
}
