using System;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.Gui.Forms;
using SelsaRen.Trigger.Helpers;
using SelsaRen.Trigger.SharedUI;
using SelsaRen.Trigger.Utility.CLI;

namespace SelsaRen.Trigger.StartApp
{
    /// <summary>
    /// Reads the command line, checks the licence and runs the main form
    /// </summary>
    internal class Startup
    {
        private const int SwitchProject = 1;
        private const int SwitchHelp = 2;
        private const int GroupMainForm = 1;
        private const int GroupHelp = 2;

        /// <summary>
        /// 0: ran (or help shown); -1: bad command line; 1: the licence does not let the program run
        /// </summary>
        public int return_code;

        public Startup(string[] args)
        {
            return_code = Run(args);
        }

        private static int Run(string[] args)
        {
            string projectFile = null;
            try
            {
                SwitchManager.AddSwitch(new SwitchItem(SwitchProject, "project", "pr", "Opens the project file (*.axap) in the main window.", true));
                SwitchManager.AddSwitch(new SwitchItem(SwitchHelp, "help", "?", "Shows this help.", false));
                SwitchManager.AddGroup(new SwitchGroup(GroupMainForm, "Main window:", SwitchProject));
                SwitchManager.AddGroup(new SwitchGroup(GroupHelp, "Help:", SwitchHelp));
                SwitchManager.AddCheckGroup(GroupMainForm);
                SwitchManager.AddCheckGroup(GroupHelp);

                if (args.Length > 0)
                {
                    SwitchManager.ParseCommandLine(args);
                    if (SwitchManager.CheckGroups().Code == GroupHelp)
                    {
                        Console.WriteLine(SwitchManager.HelpString());
                        return 0;
                    }
                    bool defined;
                    projectFile = SwitchManager.GetSwitchArgument(SwitchProject, null, out defined);
                }
            }
            catch (Exception ex)
            {
                if (!(ex is ArgumentException) && !(ex is ApplicationException))
                    throw;
                Logger.Error(ex.Message);
                Console.Error.WriteLine(ex.Message);
                Console.WriteLine(SwitchManager.HelpString());
                return -1;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            TriggerCommon.RunMode = true;

            MainForm mainForm = new MainForm(ProjectHelper.OpenProject(projectFile));
            if (!ActivationUI.ShowTrialNotice(mainForm, ActivationHelper.Manager))
            {
                Logger.Info("The licence does not let {0} run", TriggerCommon.PRODUCT_NAME);
                return 1;
            }
            Application.Run(mainForm);
            return 0;
        }
    }
}
