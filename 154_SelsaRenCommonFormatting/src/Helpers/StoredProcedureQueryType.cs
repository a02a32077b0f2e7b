namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Way of asking the server for the columns of a table's result set
    /// </summary>
    public enum StoredProcedureQueryType
    {
        Describe,
        SetFMTONDescribe,
        Parse
    }
}
