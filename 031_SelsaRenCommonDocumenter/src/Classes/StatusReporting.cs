/*
 * Tracks a documenting run's progress on two levels, overall steps and partial steps within the
 * current one, and forwards it to the shared static Progress display when one is set. Outside GUI
 * mode it also writes changed status text to the console. The instance methods share one lock and
 * throw UserBrokenProcessException once StopProcess is set, so setting that flag aborts the worker
 * at its next progress call. The intended order is StartStep, then NextOverall per step, with
 * InitPartial and NextPartial inside each step. The static helpers route errors, messages and
 * questions to the console, a message box or Progress, depending on GuiMode and whether Progress
 * exists.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Forms;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Shared;


namespace SelsaRen.Common.Documenter.Classes
{
    public class StatusReporting
    {
        #region  Fields
        private readonly object m_statusUpdateLock = new object();
        /// <summary>
        /// Last text written to the console, kept so the same status line is not printed twice in a
        /// row.
        /// </summary>
        string m_prvMessage = string.Empty;
        /// <summary>
        /// Volatile because StopProcess is read and written through its property without taking the
        /// lock.
        /// </summary>
        volatile bool m_stopped;
        #endregion

        #region Properties
        public int CurrentOverall { get; set; }

        public int CurrentPartial { get; set; }

        public string Overall { get; set; }

        public string Partial { get; set; }

        public static DocProgress Progress { get; set; }

        public int StepsOverall { get; set; }

        public int StepsPartial { get; set; }

        public bool StopProcess
        {
            get { return m_stopped; }
            set { m_stopped = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Any exception thrown by Progress.FinishStep is caught and ignored, so ending a step
        /// never fails the caller.
        /// </summary>
        public static void FinishStep()
        {
            if (Progress == null) return;
            try
            {
                Progress.FinishStep();
            }
            catch
            {

            }
        }

        public void InitPartial(int count)
        {
            lock (m_statusUpdateLock)
            {
                if (StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                CurrentPartial = 0;
                // A zero or negative count falls back to 100, which also keeps the division in
                // NextPartial away from zero.
                StepsPartial = (count > 0) ? count : 100;
            }
        }

        public void NextOverall(string name)
        {
            lock (m_statusUpdateLock)
            {
                if (StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                CurrentOverall++;
                // Clamped so extra NextOverall calls cannot push the bar past the maximum that
                // StartStep gave Progress.
                if (CurrentOverall > StepsOverall)
                {
                    CurrentOverall = StepsOverall;
                }
                Overall = name;
                Partial = string.Empty;
                // Partial counters are reset to the 100-step default until InitPartial sets a real
                // count for this overall step.
                StepsPartial = 100;
                CurrentPartial = 0;
                if (!DocCommon.GuiMode && (m_prvMessage != name))
                {
                    DocCommon.AppConsole.WriteVerboseLine(name);
                    m_prvMessage = name;
                }
                if (Progress == null)
                    return;
                if (name.Length == 0)
                {
                    // An empty name moves the bar without replacing the text the display is
                    // showing.
                    Progress.SetStepProgress(CurrentOverall * 100);
                }
                else
                {
                    Progress.SetStepProgress(name, CurrentOverall * 100);
                }
            }
        }

        public void NextPartial(bool wholeString, string name)
        {
            lock (m_statusUpdateLock)
            {
                if (StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                CurrentPartial++;
                if (CurrentPartial > StepsPartial)
                {
                    CurrentPartial = StepsPartial;
                }
                if (wholeString)
                {
                    Partial = name;
                }
                else
                {
                    // When wholeString is false, the name is wrapped, so "Orders" becomes
                    // "Documenting Orders...".
                    Partial = string.Format(CultureInfo.CurrentCulture, "Documenting {0}...", name);
                }
                if (!DocCommon.GuiMode)
                {
                    if (Partial != m_prvMessage)
                    {
                        DocCommon.AppConsole.WriteVerboseLine(Partial);
                        m_prvMessage = Partial;
                    }
                }
                if (Progress == null)
                    return;
                // Float arithmetic keeps the fraction before truncation. With CurrentOverall 2,
                // CurrentPartial 3 and StepsPartial 4, global is 75 and step is 275, on the scale
                // of StepsOverall * 100 set in StartStep.
                int global = (int)(100f * CurrentPartial / StepsPartial);
                int step = (CurrentOverall * 100) + global;

                if (Partial.Length == 0)
                {
                    Progress.SetStepProgress(step);
                }
                else
                {
                    Progress.SetStepProgress(Partial, step);
                }
            }
        }

        /// <summary>
        /// The parent form is used only for the message box shown when GUI mode has no Progress.
        /// Console output is written without a trailing newline.
        /// </summary>
        public static void ReportError(string errorHeader, string errorDetails, Form parent = null)
        {
            if (!DocCommon.GuiMode)
            {
                System.Console.Out.Write("Error. " + errorDetails);
                System.Console.Out.Flush();
                return;
            }
            if (Progress == null)
            {
                MetroMessage.Warning(parent, errorDetails, MessageBoxButtons.OK);
                return;
            }
            Progress.ReportError(errorHeader, errorDetails);
        }

        /// <summary>
        /// In console mode both message types are printed with the same "Error. " prefix. In GUI
        /// mode, plain messages, and any type when Progress is null, go to a desktop message box,
        /// while warnings with Progress go to its error report.
        /// </summary>
        public static void ShowMessage(string text, MessageType type)
        {
            if (!DocCommon.GuiMode)
            {
                if (type == MessageType.Warning)
                {
                    System.Console.Out.Write("Error. " + text);
                    System.Console.Out.Flush();
                }
                else
                {
                    System.Console.Out.Write("Error. " + text);
                    System.Console.Out.Flush();
                }
                return;
            }
            if (type == MessageType.Message || Progress == null)
            {
                MessageBoxIcon mbox = (type == MessageType.Message) ? MessageBoxIcon.Information : MessageBoxIcon.Warning;
                MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, mbox, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            else
            {
                Progress.ReportError("An Error has occurred.", text);
            }
        }

        /// <summary>
        /// Shows GuiStrings.PathTooLong in one of three ways: a modal ExtendedMessageBox when in
        /// GUI mode without Progress, an error report through Progress in GUI mode, or plain
        /// console output otherwise.
        /// </summary>
        public static void ShowPathTooLongException()
        {
            if (DocCommon.GuiMode)
            {
                if (Progress == null)
                {
                    using (var messageBox = new ExtendedMessageBox())
                    {
                        messageBox.Links.Clear();
                        StringBuilder sb = new StringBuilder();
                        sb.Append(GuiStrings.PathTooLong);
                        messageBox.Message = sb.ToString();
                        messageBox.SetMessageIcon(MessageBoxIcon.Exclamation);
                        messageBox.ShowDialog();
                    }
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(GuiStrings.PathTooLong);
                    ReportError("Error path too long:", sb.ToString());
                    
                }
            }
            else
            {
                string msg = GuiStrings.PathTooLong;
                System.Console.Out.Write(msg);
                System.Console.Out.Flush();
            }
        }

        /// <summary>
        /// Returns whether to go on. In console mode it prints the warning and always returns true,
        /// so no input is needed.
        /// </summary>
        public static bool ShowQuestionOrCliWarning(string warningText)
        {
            if (!DocCommon.GuiMode)
            {
                System.Console.Out.Write("Warning: " + warningText);
                System.Console.Out.Flush();
                return true;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(warningText);
            sb.AppendLine();
            sb.Append(GuiStrings.DoYouWantToContinue);

            String text = sb.ToString();

            DialogResult result = MetroMessage.Warning(null, text, MessageBoxButtons.YesNo);
            // A refusal is also reported to Progress under the TooManyPackagesSelected header
            // before false is returned.
            if (result != DialogResult.Yes && Progress != null)
            {
                Progress.ReportError(GuiStrings.TooManyPackagesSelected, string.Empty);
            }
            return (result == DialogResult.Yes);
        }

        public void StartStep(string stepInfo)
        {
            // Uses zero overall steps and shows the waiting control.
            StartStep(stepInfo, 0, true);
        }

        public void StartStep(string stepInfo, int maxSteps, bool useWaitingControl)
        {
            // With no Progress set, the counters are left untouched, including StepsOverall.
            if (Progress == null) return;
            CurrentOverall = 0;
            StepsOverall = maxSteps;
            StepsPartial = 100;
            Partial = string.Empty;
            Overall = string.Empty;
            // The display's maximum is maxSteps * 100, which leaves 100 units per overall step for
            // partial progress.
            Progress.StartStep(stepInfo, StepsOverall * 100, useWaitingControl);
        }
        #endregion

    }
}
