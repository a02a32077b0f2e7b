/*
 * Hosts an axDebugger control that fills this user control, registers the control for COM, and
 * passes debug sessions to the debugger. ShowUiDebugger builds a DebugConnectionInfo from the
 * server and database, using either Windows authentication or the context's user name and
 * password. It passes that connection info, the procedure details and the parameters to the
 * debugger's Initialize. FinishDebugging ends the session later. The registration hooks write and
 * remove the same registry entries as ReportControl's hooks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Data.SqlClient;
using SelsaRen.Debug.Ssms.SsmsLibrary;
using SelsaRen.Debug.Interfaces;


namespace SelsaRen.Debug.Ssms
{
    public class ucDebugger : UserControl
    {
        /// <summary>
        /// This is created in the constructor rather than in InitializeComponent, and every method
        /// below dereferences it.
        /// </summary>
        private SelsaRen.Debug.Controls.axDebugger debugger;
        /// <summary>
        /// InitializeComponent creates this container empty. The debugger is not added to it;
        /// base.Dispose disposes the debugger as a child control.
        /// </summary>
        private IContainer components;

       

        public ucDebugger()
        {
            // A failure here is reported through Utils.DisplayExceptionReporter instead of
            // escaping the constructor. If the axDebugger constructor throws, the control still
            // exists but debugger stays null.
            try
            {
                InitializeComponent();
                debugger = new SelsaRen.Debug.Controls.axDebugger();
                debugger.Dock = DockStyle.Fill;
                this.Controls.Add(debugger); 
              

            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        //dll registration
        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void RegisterAxControl(Type cls)
        {
            // This function takes care of the tasks required for this control
            // to be insertable into the AutoDocument.

            try
            {
                string key = string.Format(@"CLSID\{0}", cls.GUID.ToString("B"));
                Console.WriteLine("RegisterClass: {0}, sKey = {1}", cls.FullName, key);

                // The same precondition as in ReportControl applies: a missing CLSID key yields
                // null, and the resulting exception is logged and rethrown.
                RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(key, true);

                // Create entries required for a Forms control.
                RegistryKey ctrl = regkey.CreateSubKey("Control");
                ctrl.Close();

                // Update the Inproc Server location since a Forms control resides
                // in a different  assembly than the one housing System.Windows.Forms.
                RegistryKey inproc = regkey.OpenSubKey("InprocServer32", true);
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

                // Passing false makes deleting an absent Control subkey a no-op, so running
                // unregistration twice does not throw at this call.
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

        internal void ShowUiDebugger(DataTable parameters, SsmsNodeContext context,
         string server, string database, string schema, string procedure, string startupSqlCode, DebugObjectType debugType)
        {

            DebugConnectionInfo info = null;

            // Integrated security picks the two-argument constructor, which takes no credentials.
            if (context.IntegratedSecurity)
            {
                info = new DebugConnectionInfo(server, database);
            }
            else
            {
                info = new DebugConnectionInfo(server, database, context.UserName, context.Password);
            }

            // A false result only shows a message box; nothing is thrown and the method returns
            // normally.
            if (!debugger.Initialize(info, false, schema, procedure, parameters, startupSqlCode, debugType))
            {
                MessageBox.Show("Debug cannot be initialized because of crticial error.");
            }
        }

        public void FinishDebugging(bool silentInfo)
        {
            // SilentFinish is set before FinishDebug so the finish call runs in the requested
            // mode; FinishDebug always receives true here.
            debugger.SilentFinish = silentInfo;
            debugger.FinishDebug(true);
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
        /// This runs before the constructor adds the debugger, so the debugger becomes the last
        /// child control added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
