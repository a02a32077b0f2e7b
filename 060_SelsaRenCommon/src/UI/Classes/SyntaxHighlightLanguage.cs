namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The language an editor colours its text for. Default asks the editor connection for its language.
    /// </summary>
    public enum SyntaxHighlightLanguage
    {
        Default,
        Sql,
        MsSql,
        MySql,
        SQL = Sql
    }
}
