namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Comparisons available for conditions; each comment gives a short form.
    /// </summary>
    public enum ComparisonType
    {
        LessThan, // Lt
        EqualTo, // Eq
        NotEqualTo, // Ne
        GreaterThan // Gt
    }
}
