using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Classes
{
    /// <summary>
    /// List of strings (file paths, lock owners, connection parameters)
    /// </summary>
    public class StringList : List<string>
    {
    }
}
