using System;
using SelsaRen.Common.TableauAPI.RESTHelpers;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Column data model
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Get or set Column Type
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Get or set Column Name 
        /// </summary>
        public string Name { get; set; }
    }
}
