using System.Collections.Generic;
using System.Data;

namespace SelsaRen.Monitoring.Dapper
{
    /// <summary>
    /// The monitor's Dapper entry points; the mapping itself is Dapper's.
    /// </summary>
    public static class SqlMapper
    {
        public static int Execute(this IDbConnection cnn, string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            return global::Dapper.SqlMapper.Execute(cnn, sql, param, transaction, commandTimeout, commandType);
        }

        public static IEnumerable<T> Query<T>(this IDbConnection cnn, string sql, object param = null, IDbTransaction transaction = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return global::Dapper.SqlMapper.Query<T>(cnn, sql, param, transaction, buffered, commandTimeout, commandType);
        }

        public static IEnumerable<dynamic> Query(this IDbConnection cnn, string sql, object param = null, IDbTransaction transaction = null, bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            return global::Dapper.SqlMapper.Query(cnn, sql, param, transaction, buffered, commandTimeout, commandType);
        }
    }

    public class DynamicParameters : global::Dapper.DynamicParameters
    {
        public DynamicParameters()
        {
        }

        public DynamicParameters(object template) : base(template)
        {
        }
    }
}
