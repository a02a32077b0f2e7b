using System.IO;

namespace SelsaRen.Common.SsisLoader.Logging
{
    /// <summary>
    /// Writes the comparison engine's exceptions to a text writer, one formatted message each.
    /// </summary>
    public class Logger
    {
        private readonly TextWriter writer;
        private readonly MessageFormatter formatter = new DefaultFileFormatter();

        public Logger(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Write(SsisPackageComparisonEngineException exception)
        {
            writer.WriteLine(formatter.Format(exception));
            writer.Flush();
        }
    }
}
