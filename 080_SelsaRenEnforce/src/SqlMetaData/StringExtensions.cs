using System;

namespace SelsaRen.Enforce.SqlMetaData
{
    /// <summary>
    /// String, collection and parse-tree helpers of the rule engine and the SQL script model.
    /// </summary>
    public static class StringExtensions
    {
    }
}
