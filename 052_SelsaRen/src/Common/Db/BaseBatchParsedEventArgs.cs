using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// One batch split off a script, with the script line the parser had reached.
    /// </summary>
    public class BaseBatchParsedEventArgs : EventArgs
    {
        public BaseBatchParsedEventArgs(int line, string batchText)
        {
            Line = line;
            BatchText = batchText;
        }

        public string BatchText { get; }

        public int Line { get; }
    }
}
