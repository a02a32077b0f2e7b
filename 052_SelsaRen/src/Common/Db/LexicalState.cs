namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A lexical context of a script with the tokens that open and close it.
    /// </summary>
    public struct LexicalState
    {
        public readonly LexicalContext Context;
        public readonly string StartToken;
        public readonly string EndToken;

        public LexicalState(LexicalContext context, string startToken, string endToken)
        {
            Context = context;
            StartToken = startToken;
            EndToken = endToken;
        }
    }
}
