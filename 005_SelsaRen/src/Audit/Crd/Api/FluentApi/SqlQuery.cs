using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelsaRen.Audit.Crd.Api.FluentApi
{
    /// <summary>
    /// Query expression and parameters defined as SqlParameter
    /// </summary>
    public class SqlQuery
    {
        /// <summary>
        /// SQL text that refers to the parameters by name.
        /// </summary>
        public string Expression { get; set; }
        public List<SqlParameter> Parameters { get; set; }
    }
}
