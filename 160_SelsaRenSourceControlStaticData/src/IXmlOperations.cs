using System.Collections.Generic;

namespace SelsaRen.SourceControl.StaticData
{
    public interface IXmlOperations
    {
        /// <summary>
        /// Deserializes list of dictionaries of columns and content  
        /// </summary>
        /// <returns>List of dictionaries of columns and content </returns>
        IList<Dictionary<string, object[]>> Deserialize();

        /// <summary>
        /// Provides file operations methods
        /// </summary>
        IFileOperations FileOperations { get; }
    }
}
