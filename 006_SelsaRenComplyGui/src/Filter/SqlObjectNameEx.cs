/*
 * Extends the SQL object name with a small icon chosen by object type. The constructors fill the
 * four inherited name fields, either from arguments or from an existing name. The Image property
 * maps ObjectType to an image resource through a switch and converts that resource to a WPF
 * bitmap. ToBase builds a plain SqlObjectName back from the schema, name and type.
 */
using System.Drawing;
using System.Windows.Media.Imaging;

using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Filter
{
    public class SqlObjectNameEx : SqlObjectName
    {
        /// <summary>
        /// All parameters are optional, so new SqlObjectNameEx() yields a Table with a null schema,
        /// name and database.
        /// </summary>
        public SqlObjectNameEx(string schemaName = null, string name = null, SqlObjectType objectType = SqlObjectType.Table, string databaseName = null)
        {
            this.Schema = schemaName;
            this.Name = name;
            this.ObjectType = objectType;
            this.DatabaseName = databaseName;
        }

        /// <summary>
        /// Copies the four name fields one by one from an existing name; a null copy throws
        /// NullReferenceException on the first read.
        /// </summary>
        public SqlObjectNameEx(SqlObjectName copy)
        {
            this.Schema = copy.Schema;
            this.Name = copy.Name;
            this.ObjectType = copy.ObjectType;
            this.DatabaseName = copy.DatabaseName;
        }

        /// <summary>
        /// Computed anew on every read from the current ObjectType: GeObjectImage looks up the
        /// resource image and ConvertToBitmap converts it. Nothing is cached, so changing
        /// ObjectType changes the next result.
        /// </summary>
        public BitmapImage Image
        {
            get
            {
                return GeObjectImage(this.ObjectType).ConvertToBitmap();
            }
        }

        /// <summary>
        /// Groups related types onto one shared icon; for example, ClrFunction and ScalarFunction
        /// both return Object_Function_Small. Any type without a case falls to default and gets the
        /// Record image.
        /// </summary>
        private static Image GeObjectImage(SqlObjectType objectType)
        {
            switch (objectType)
            {
                case SqlObjectType.Function:
                case SqlObjectType.InlineTableValuedFunction:
                case SqlObjectType.CLRAggregateFunction:
                case SqlObjectType.ClrFunction:
                case SqlObjectType.ScalarFunction:
                case SqlObjectType.TableValuedFunction:
                    return ImageResources.Object_Function_Small;
                case SqlObjectType.StoredProcedure:
                case SqlObjectType.SimpleProcedure:
                case SqlObjectType.ExtendedStoredProcedure:
                case SqlObjectType.CLRStoredProcedure:
                    return ImageResources.Object_Procedure_Small;
                case SqlObjectType.TriggerServer:
                case SqlObjectType.Trigger:
                case SqlObjectType.TriggerDll:
                case SqlObjectType.ForeignServerTrigger:
                    return ImageResources.Object_Trigger_Small;
                case SqlObjectType.Table:
                case SqlObjectType.ExternalTable:
                case SqlObjectType.FactTable:
                    return ImageResources.Object_Table_Small;
                case SqlObjectType.View:
                    return ImageResources.Object_View_Small;
                case SqlObjectType.Sequence:
                    return ImageResources.Sequence_Small;
                case SqlObjectType.CheckConstraint:
                case SqlObjectType.CheckOnView:
                    return ImageResources.Check_Constraint_Small;
                case SqlObjectType.Default:
                    return ImageResources.Object_Default_Small;
                case SqlObjectType.ForeignKeyConstraint:
                    return ImageResources.Object_FK_Small;
                case SqlObjectType.Index:
                    return ImageResources.Index_Small;
                case SqlObjectType.PrimaryKeyConstraint:
                    return ImageResources.PK_Small;
                case SqlObjectType.Rule:
                    return ImageResources.Object_Rule_Small;
                case SqlObjectType.Statistics:
                    return ImageResources.Objectstats_Small;
                case SqlObjectType.Type:
                    return ImageResources.Datatype_Small;
                case SqlObjectType.Schema:
                    return ImageResources.Schema_Small;
                // Database and the cases below it return resources without the Small suffix,
                // unlike the object types above.
                case SqlObjectType.Database:
                    return ImageResources.Database;
                case SqlObjectType.Role:
                case SqlObjectType.SQLLogin:
                case SqlObjectType.User:
                case SqlObjectType.ApplicationRole:
                case SqlObjectType.ServerRole:
                    return ImageResources.Object_User;
                case SqlObjectType.DDLEvent:
                    return ImageResources.Window;
                default:
                    return ImageResources.Record;
            }
        }

        /// <summary>
        /// Builds a plain SqlObjectName from the schema, name and type only; DatabaseName is not
        /// passed to the new object.
        /// </summary>
        internal SqlObjectName ToBase()
        {
            return new SqlObjectName(Schema, Name, ObjectType);
        }
    }
}
