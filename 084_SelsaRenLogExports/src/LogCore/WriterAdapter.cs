using System.IO;
using SelsaRen.Engine;

namespace SelsaRen.LogCore
{
    /// <summary>
    /// Writes operations as text through a formatter that turns field values into the text of
    /// the output's format.
    /// </summary>
    public class WriterAdapter
    {
        public WriterAdapter(TextWriter writer, Formatter formatter)
        {
            Writer = writer;
            ValueFormatter = formatter;
        }

        public TextWriter Writer { get; }

        public Formatter ValueFormatter { get; }

        /// <summary>
        /// Turns a field's value into output text.
        /// </summary>
        public abstract class Formatter
        {
            /// <summary>
            /// The most bytes of one value the output holds.
            /// </summary>
            public abstract ulong ValueSizeOutputLimit { get; }

            public abstract string FormatToRaw(Field value);

            /// <summary>
            /// What is written before the bytes of a blob of the type (0x for binary types).
            /// </summary>
            public abstract string GetRawBlobPrefix(DatabaseFieldType type, int xtype);
        }
    }
}
