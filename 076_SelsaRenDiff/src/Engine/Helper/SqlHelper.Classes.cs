using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Helper
{
    public static partial class SqlHelper
    {
        /// <summary>
        /// The database object classes each server version adds to the ones before it.
        /// </summary>
        public static readonly SqlObjClass[] SQL2000Classes =
        {
            SqlObjClass.Table, SqlObjClass.View, SqlObjClass.Procedure, SqlObjClass.Function, SqlObjClass.Trigger,
            SqlObjClass.Rule, SqlObjClass.Default, SqlObjClass.DataType, SqlObjClass.User, SqlObjClass.Role, SqlObjClass.AppRole
        };

        public static readonly SqlObjClass[] SQL2005Classes =
        {
            SqlObjClass.Schema, SqlObjClass.XmlSchemaCollection, SqlObjClass.FulltextCatalog, SqlObjClass.Synonym, SqlObjClass.DDLTrigger,
            SqlObjClass.PartitionFunction, SqlObjClass.PartitionScheme, SqlObjClass.Service, SqlObjClass.Route, SqlObjClass.Queue,
            SqlObjClass.MessageType, SqlObjClass.Contract, SqlObjClass.Assembly, SqlObjClass.Certificate, SqlObjClass.EventNotification,
            SqlObjClass.RemoteServiceBinding, SqlObjClass.SymmetricKey, SqlObjClass.AsymmetricKey
        };

        public static readonly SqlObjClass[] SQL2008Classes = { SqlObjClass.FulltextStopList };

        public static readonly SqlObjClass[] SQL2012Classes = { SqlObjClass.Sequence, SqlObjClass.SearchPropertyList };

        public static readonly SqlObjClass[] SQL2016Classes =
        {
            SqlObjClass.SecurityPolicy, SqlObjClass.ExternalDataSource, SqlObjClass.ExternalFileFormat, SqlObjClass.DatabaseScopedCredential
        };
    }
}
