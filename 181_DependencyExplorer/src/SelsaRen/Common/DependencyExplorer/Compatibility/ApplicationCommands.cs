/*
 * Exposes sixteen common application commands, from SelectAll to Redo, as static properties that
 * forward to the matching members of yWorks.Controls.Input.Commands, so callers can refer to them
 * through ApplicationCommands.
 */
namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class ApplicationCommands
    {
        /// <summary>
        /// Each property is expression-bodied, so it reads the yWorks command on every access
        /// instead of keeping its own field; the class holds no state and needs no setup order.
        /// </summary>
        public static yWorks.Controls.ICommand SelectAll => yWorks.Controls.Input.Commands.SelectAll;
        public static yWorks.Controls.ICommand Close => yWorks.Controls.Input.Commands.Close;
        public static yWorks.Controls.ICommand Help => yWorks.Controls.Input.Commands.Help;
        public static yWorks.Controls.ICommand Properties => yWorks.Controls.Input.Commands.Properties;
        public static yWorks.Controls.ICommand Delete => yWorks.Controls.Input.Commands.Delete;
        public static yWorks.Controls.ICommand Print => yWorks.Controls.Input.Commands.Print;
        public static yWorks.Controls.ICommand New => yWorks.Controls.Input.Commands.New;
        public static yWorks.Controls.ICommand PrintPreview => yWorks.Controls.Input.Commands.PrintPreview;
        public static yWorks.Controls.ICommand Open => yWorks.Controls.Input.Commands.Open;
        public static yWorks.Controls.ICommand Save => yWorks.Controls.Input.Commands.Save;
        public static yWorks.Controls.ICommand SaveAs => yWorks.Controls.Input.Commands.SaveAs;
        public static yWorks.Controls.ICommand Cut => yWorks.Controls.Input.Commands.Cut;
        public static yWorks.Controls.ICommand Copy => yWorks.Controls.Input.Commands.Copy;
        public static yWorks.Controls.ICommand Paste => yWorks.Controls.Input.Commands.Paste;
        /// <summary>
        /// Undo and Redo are routed the same way as the file commands; what each command does when
        /// executed is left entirely to yWorks.
        /// </summary>
        public static yWorks.Controls.ICommand Undo => yWorks.Controls.Input.Commands.Undo;
        public static yWorks.Controls.ICommand Redo => yWorks.Controls.Input.Commands.Redo;
    }
}
