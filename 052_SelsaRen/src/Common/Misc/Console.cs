using System;
using System.IO;

namespace SelsaRen.Common.Misc
{
    public class Console
    {
        #region Constructor

        /// <summary>
        /// Private so the type is used only through its static members.
        /// </summary>
        private Console()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the standard error output stream.
        /// </summary>
        public static TextWriter Error
        {
            // Returns the live System.Console writer, so a SetError call is seen here too.
            get { return System.Console.Error; }
        }

        /// <summary>
        /// Gets the standard input stream.
        /// </summary>
        public static TextReader In
        {
            get { return System.Console.In; }
        }

        /// <summary>
        /// Gets the standard output stream.
        /// </summary>
        public static TextWriter Out
        {
            get { return System.Console.Out; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Acquires the standard error stream.
        /// </summary>
        /// <returns>The standard error stream.</returns>
        public static Stream OpenStandardError()
        {
            // Raw stream, not flushed by this class's write methods.
            return System.Console.OpenStandardError();
        }

        /// <summary>
        /// Acquires the standard error stream, which is set to a specified buffer size.
        /// </summary>
        /// <param name="bufferSize">The internal stream buffer size.</param>
        /// <returns>The standard error stream.</returns>
        public static Stream OpenStandardError(int bufferSize)
        {
            return System.Console.OpenStandardError(bufferSize);
        }

        /// <summary>
        /// Acquires the standard input stream.
        /// </summary>
        /// <returns>The standard input stream.</returns>
        public static Stream OpenStandardInput()
        {
            return System.Console.OpenStandardInput();
        }

        /// <summary>
        /// Acquires the standard input stream, which is set to a specified buffer size.
        /// </summary>
        /// <param name="bufferSize">The internal stream buffer size.</param>
        /// <returns>The standard input stream.</returns>
        public static Stream OpenStandardInput(int bufferSize)
        {
            return System.Console.OpenStandardInput(bufferSize);
        }

        /// <summary>
        /// Acquires the standard output stream.
        /// </summary>
        /// <returns>The standard output stream.</returns>
        public static Stream OpenStandardOutput()
        {
            return System.Console.OpenStandardOutput();
        }

        /// <summary>
        /// Acquires the standard output stream, which is set to a specified buffer size.
        /// </summary>
        /// <param name="bufferSize">The internal stream buffer size.</param>
        /// <returns>The standard output stream.</returns>
        public static Stream OpenStandardOutput(int bufferSize)
        {
            return System.Console.OpenStandardOutput(bufferSize);
        }

        /// <summary>
        /// Reads the next character from the standard input stream.
        /// </summary>
        /// <returns>The next character from the input stream, or negative one (-1) if there are no more characters to read.</returns>
        public static int Read()
        {
            return System.Console.Read();
        }

        /// <summary>
        /// Reads the next line of characters from the standard input stream.
        /// </summary>
        /// <returns>The next line of characters from the input stream, or null if no more lines are available.</returns>
        public static string ReadLine()
        {
            return System.Console.ReadLine();
        }

        /// <summary>
        /// Sets the Error property to the specified TextWriter.
        /// </summary>
        /// <param name="newError">A stream that is the new standard error output.</param>
        public static void SetError(TextWriter newError)
        {
            // Replaces the writer for all of System.Console, not just this wrapper.
            System.Console.SetError(newError);
        }

        /// <summary>
        /// Sets the In property to the specified TextReader.
        /// </summary>
        /// <param name="newIn">A stream that is the new standard input.</param>
        public static void SetIn(TextReader newIn)
        {
            System.Console.SetIn(newIn);
        }

        /// <summary>
        /// Sets the Out property to the specified TextWriter.
        /// </summary>
        /// <param name="newOut">A stream that is the new standard output.</param>
        public static void SetOut(TextWriter newOut)
        {
            // Replaces the writer for all of System.Console; later writes here go to the new
            // writer.
            System.Console.SetOut(newOut);
        }

        /// <summary>
        /// Writes the text representation of the specified Boolean value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(bool value)
        {
            // Every write below is followed by flushes of Out and Error; dropping them would let
            // text sit in buffers and appear late or out of order between streams.
            System.Console.Write(value);
            System.Console.Out.Flush();
            // Error is flushed too even though only Out was written, so any earlier error text is
            // pushed out alongside.
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified Unicode character value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(char value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Write the specified array of Unicode characters to the standard output stream.
        /// </summary>
        /// <param name="value">A Unicode character array.</param>
        public static void Write(char[] value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified Decimal value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(decimal value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified double-precision floating-point value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(double value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified 32-bit signed integer value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(int value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified 64-bit signed integer value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(long value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified object to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write, or null.</param>
        public static void Write(object value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

         /// <summary>
         /// Writes the text representation of the specified single-precision floating-point value to the standard output stream.
         /// </summary>
         /// <param name="value">The value to write.</param>
         public static void Write(float value)
         {
             System.Console.Write(value);
             System.Console.Out.Flush();
             System.Console.Error.Flush();
         }

        /// <summary>
        /// Writes the specified string value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(string value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified 32-bit unsigned integer value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(uint value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified 64-bit unsigned integer value to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void Write(ulong value)
        {
            System.Console.Write(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified object to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg0">An object to write using format.</param>
        public static void Write(string format, object arg0)
        {
            // Composite formatting throws FormatException if the format references an index beyond
            // the given arguments.
            System.Console.Write(format, arg0);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified array of objects to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg">An array of objects to write using format.</param>
        public static void Write(string format, params object[] arg)
        {
            // With params, a null array is passed on to System.Console as is.
            System.Console.Write(format, arg);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified subarray of Unicode characters to the standard output stream.
        /// </summary>
        /// <param name="buffer">An array of Unicode characters.</param>
        /// <param name="index">The starting position in buffer.</param>
        /// <param name="count">The number of characters to write.</param>
        public static void Write(char[] buffer, int index, int count)
        {
            // Throws if index plus count runs past the end of buffer.
            System.Console.Write(buffer, index, count);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified objects to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg0">The first object to write using format.</param>
        /// <param name="arg1">The second object to write using format.</param>
        public static void Write(string format, object arg0, object arg1)
        {
            System.Console.Write(format, arg0, arg1);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified objects to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg0">The first object to write using format.</param>
        /// <param name="arg1">The second object to write using format.</param>
        /// <param name="arg2">The third object to write using format.</param>
        public static void Write(string format, object arg0, object arg1, object arg2)
        {
            System.Console.Write(format, arg0, arg1, arg2);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the current line terminator to the standard output stream.
        /// </summary>
        public static void WriteLine()
        {
            // Writes only Environment.NewLine, then flushes both streams.
            System.Console.WriteLine();
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(bool value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(char value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(char[] value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(decimal value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(double value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(int value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(long value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(object value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(float value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(string value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(uint value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified data, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">The value to write.</param>
        public static void WriteLine(ulong value)
        {
            System.Console.WriteLine(value);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified object, followed by the current line terminator, to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg0">An object to write using format.</param>
        public static void WriteLine(string format, object arg0)
        {
            System.Console.WriteLine(format, arg0);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified array of objects, followed by the current line terminator, to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg">An array of objects to write using format.</param>
        public static void WriteLine(string format, params object[] arg)
        {
            // A single string[] passed here binds as the whole args array, not as one argument.
            System.Console.WriteLine(format, arg);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the specified subarray of Unicode characters, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="buffer">An array of Unicode characters.</param>
        /// <param name="index">The starting position in buffer.</param>
        /// <param name="count">The number of characters to write.</param>
        public static void WriteLine(char[] buffer, int index, int count)
        {
            // Same bounds rule as the Write overload: index plus count must fit inside buffer.
            System.Console.WriteLine(buffer, index, count);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified objects, followed by the current line terminator, to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg0">The first object to write using format.</param>
        /// <param name="arg1">The second object to write using format.</param>
        public static void WriteLine(string format, object arg0, object arg1)
        {
            System.Console.WriteLine(format, arg0, arg1);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        /// <summary>
        /// Writes the text representation of the specified objects, followed by the current line terminator, to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">A composite format string.</param>
        /// <param name="arg0">The first object to write using format.</param>
        /// <param name="arg1">The second object to write using format.</param>
        /// <param name="arg2">The third object to write using format.</param>
        public static void WriteLine(string format, object arg0, object arg1, object arg2)
        {
            System.Console.WriteLine(format, arg0, arg1, arg2);
            System.Console.Out.Flush();
            System.Console.Error.Flush();
        }

        #endregion
    }
}
