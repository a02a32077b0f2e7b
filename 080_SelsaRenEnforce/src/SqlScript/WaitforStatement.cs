/*
 * WAITFOR statement. WaitforKind reads the word after the keyword to tell DELAY from TIME.
 * TimeValue takes Word(3, ':') of the full text.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class WaitforStatement: Statement
    {
        public WaitforStatement(StatementBuilder builder): base(builder) { }

        public string TimeValue => Stick.Text().Word(3, ':');

        public WaitforKind WaitforKind => LazyLoadedWaitforKind();

        private WaitforKind LazyLoadedWaitforKind()
        {
            // The word is upper-cased, so 'waitfor delay' also gives Delay. Any other word throws
            // NotSupportedException naming it.
            string s = Stick.Text().Word(2).ToUpper();

            switch (s)
            {
                case "DELAY":
                    return WaitforKind.Delay;
                case "TIME":
                    return WaitforKind.Time;
                default:
                    throw new NotSupportedException("Unexpected clause \"" + s + "\"");
            } //switch
        } //LazyLoadedWaitforKind()
	} //class WaitforStatement
} //namespace SelsaRen.Enforce.SqlScript
