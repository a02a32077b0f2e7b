using SelsaRen.Comply.Crd.Api.Mappings;
using SelsaRen.Comply.Shared.Types;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    /// <summary>
    /// SQL Table column settings
    /// </summary>
    public class ComplyColumn
    {
        /// <summary>
        /// Property info i.e pocco class.
        /// </summary>
        public PropertyInfo Property { get; private set; }

        /// <summary>
        /// Oridinal number that SQL table colums are ordereded. Important for hashing.
        /// </summary>
        public int OridinalNum { get; private set; }
 
        /// <summary>
        /// The name of the column.
        /// </summary>
        public string ColumnName { get; private set; }

        /// <summary>
        /// How maps to SQL column
        /// </summary>
        public SqlDbType SqlType { get; private set; }

        /// <summary>
        /// Size of the column in a table holder
        /// </summary>
        public int Size { get; private set; }

        /// <summary>
        /// Column could be NULL
        /// </summary>
        public bool IsNullable { get; private set; }

        /// <summary>
        /// True in case when column can be skiped.
        /// </summary>
        public bool IsIdentity { get; private set; }

        public ComplyColumn(PropertyInfo property)
        {
            Property = property;

            //Default settings
            Size = 50;
            // Without an explicit Set, a column is NVarChar of size 50, not identity and not
            // nullable.
            SqlType = SqlDbType.NVarChar;
            IsIdentity = false;
            IsNullable = false;
        }

        /// <summary>
        /// The isIdentity default is null, so a call without it keeps the current IsIdentity.
        /// </summary>
        public ComplyColumn Set(string columnName = null,
            SqlDbType? dbType = null,
            int? size = null,
            bool? isIdentity = null,
            int? oridinalNum = null,
            bool? isNullable = null)
        {
            if (columnName != null)
                ColumnName = columnName;

            if (oridinalNum != null)
                OridinalNum = oridinalNum.Value;

            if (dbType != null)
                SqlType = dbType.Value;

            if (size != null)
                Size = size.Value;

            // A null keeps the current identity flag.
            if (isIdentity != null)
                IsIdentity = isIdentity.Value;

            if (isNullable != null)
                IsNullable = isNullable.Value;

            return this;
        }

        /// <summary>
        /// Maps the column as the table map writes it: notNull belongs to the schema scripts,
        /// canBeNull marks the parameter nullable. A not-null int Id is the lookup tables' identity:
        /// the server numbers it and the lookup caches read the number back.
        /// </summary>
        public ComplyColumn Set(string columnName, SqlDbType dataType, int? size = null, bool notNull = false, bool canBeNull = false)
        {
            return Set(columnName, dataType, size, isIdentity: notNull && dataType == SqlDbType.Int && columnName == "Id", isNullable: canBeNull);
        }
    }

    /// <summary>
    /// DependencyLevel is the only member shown, so tables can be ordered through this interface
    /// without knowing T.
    /// </summary>
    public interface IComplyTable
    {
        int DependencyLevel { get; }
    }

    public interface IEntitySet
    {
        /// <summary>
        /// Initializes
        /// </summary>
        void InitializeEntitySet(SqlConnection connection, SqlTransaction transaction, string connectionString);

        IComplyTable ComplyTable { get; }

        /// <summary>
        /// This is set from the outside
        /// </summary>
        ManagerContext ManagerContext { get; set; }
        
        /// <summary>
        /// The transaction and connection are passed separately from InitializeEntitySet, so a save
        /// can run in another transaction.
        /// </summary>
        void Save(SqlTransaction tran, SqlConnection connection);
        
        void CheckDataIntegrity(ProgressDispatcher progressDispatcher);

        /// <summary>
        /// Get count
        /// </summary>
        long GetDataIntegrityCount();
    }
}
