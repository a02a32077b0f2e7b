/*
 * Label statement; Name is its text with every colon removed, so 'Retry:' gives 'Retry' for GOTO
 * lookups.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class LabelStatement: Statement
    {
        public LabelStatement(StatementBuilder builder): base(builder) { }

        public string Name => Stick.Text().Replace(":", "");
    } //class LabelStatement
} //namespace SelsaRen.Enforce.SqlScript
