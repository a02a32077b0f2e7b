/*
 * A WinForms user control with no child controls of its own, which regasm can expose as a COM
 * ActiveX control. The two static methods run during COM registration and unregistration. They
 * open the class's CLSID key under HKEY_CLASSES_ROOT, then add or remove the Control subkey that
 * marks the class as a control. They also add or remove a CodeBase value under InprocServer32 so
 * the runtime can find the assembly file.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Drawing;

namespace TempServiceBrokerTester
{
    public class ucBrokerViewer : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer container is released only on an explicit Dispose, when disposing is true;
        /// the base call always runs so the control's own resources are released as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the name, a 602 by 324 size and font-based autoscaling on a 6 by 13 baseline;
        /// layout is suspended during the changes and resumed without forcing an immediate layout
        /// pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucBrokerViewer";
            this.Size = new System.Drawing.Size(602, 324);
            this.ResumeLayout(false);
        }

        public ucBrokerViewer()
        {
            InitializeComponent();
        }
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
                // The B format wraps the GUID in braces, which is how CLSID subkeys are named.
                string sKey = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));

                Console.WriteLine("RegisterClass: {0}, sKey = {1}", cls.FullName, sKey);

                // Opened writable because a subkey and a value are added below it.
                RegistryKey k = Registry.ClassesRoot.OpenSubKey(sKey, /* rw */ true);

                RegistryKey subkey = k.CreateSubKey("Control");
                subkey.Close();

                // CodeBase holds the assembly location as a URI, so the COM runtime can load the
                // assembly from its file when it is not in the global assembly cache.
                RegistryKey inprocServer = k.OpenSubKey("InprocServer32", true);
                inprocServer.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
                inprocServer.Close();

                k.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // Rethrowing after logging lets regasm report the registration as failed.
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

                // Passing false means no exception if the Control subkey is already absent; the
                // same holds for the CodeBase value below.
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

        public void ShowBroker(string server, string database, string service, string queue, string contract, string message)
        {

        }
    }
}
