/*
 * Lets helper classes for sub-commands use the main CLI's switches, messaging, console output and
 * error handling by forwarding each call to the CommandLineInterface passed in.
 */
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.CommandLine
{
    public class SubCli
    {
        public CommandLineInterface MainCli { get; set; }
        public SubCli(CommandLineInterface mainCli)
        {
            MainCli = mainCli;
        }

        /// <summary>
        /// Reads through to the main CLI on every access instead of keeping a copy, so it returns
        /// whatever collection the main CLI holds at that moment.
        /// </summary>
        public SwitchCollection Switches
        {
            get { return MainCli.Switches; }
        }

        public ReplyMessage<T> SendMessage<T>(T message, int timeoutMiliseconds = 30000) where T : CommMessageBase
        {
            return MainCli.SendMessage(message, timeoutMiliseconds);
        }

        public void WriteLine(string text)
        {
            MainCli.WriteLine(text);
        }

        public void WriteVerboseLine(string text)
        {
            MainCli.WriteVerboseLine(text);
        }

        public void ThrowCliException(int errorCode, string format, params object[] arguments)
        {
            MainCli.ThrowCliException(errorCode, format, arguments);
        }
    }


}
