/*
 * Pairs a SQL expression string with the SqlParameter list sent with it.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;


namespace SelsaRen.Comply.Crd.Api.FluentApi {
    public class SqlQuery {
        #region Properties

        public string Expression { get; set; }

        public List<SqlParameter> Parameters { get; set; }

        #endregion // Properties
    }
}
