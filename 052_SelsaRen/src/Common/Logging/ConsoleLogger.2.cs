/*
 * Static helpers that print each message to the console and then pass the same format and
 * arguments to Logger at the matching level; Exception prints the exception with an "Exception: "
 * prefix before handing it on.
 */
using System;

namespace SelsaRen.Common.Logging
{
    public class ConsoleLogger
    {
        public static void Error(string format, params object[] arguments)
        {
            // Console.WriteLine formats here, so a format string that names more placeholders than
            // there are arguments throws FormatException before Logger is called.
            Console.WriteLine(format, arguments);
            Logger.Error(format, arguments);
        }
        public static void Exception(Exception ex)
        {
            Console.WriteLine("Exception: {0}", ex);
            Logger.Exception(ex);
        }
        public static void Fatal(string format, params object[] arguments)
        {
            Console.WriteLine(format, arguments);
            Logger.Fatal(format, arguments);
        }
        public static void Info(string format, params object[] arguments)
        {
            Console.WriteLine(format, arguments);
            Logger.Info(format, arguments);
        }
        public static void Warning(string format, params object[] arguments)
        {
            Console.WriteLine(format, arguments);
            Logger.Warning(format, arguments);
        }
    }
}
