// The SQL object images the autocomplete forms show; the images are missing, so each is a blank placeholder of its size.
using System.Drawing;

namespace SelsaRen.Common.Formatting.UI.Properties
{
    internal class SqlIcons
    {
        internal static Bitmap Database_16 => new Bitmap(16, 16);

        internal static Bitmap Column_16 => new Bitmap(16, 16);

        internal static Bitmap Function_32 => new Bitmap(32, 32);

        internal static Bitmap Parameter_pocedure_16 => new Bitmap(16, 16);

        internal static Bitmap Primary_key_16 => new Bitmap(16, 16);

        internal static Bitmap Primary_key_clustered_16 => new Bitmap(16, 16);

        internal static Bitmap Procedure_32 => new Bitmap(32, 32);

        internal static Bitmap Table_32 => new Bitmap(32, 32);

        internal static Bitmap View_32 => new Bitmap(32, 32);
    

        internal static Bitmap Application_role_16 => new Bitmap(16, 16);

        internal static Bitmap Assembly_16 => new Bitmap(16, 16);

        internal static Bitmap Asymmetric_key_16 => new Bitmap(16, 16);

        internal static Bitmap Certificate_16 => new Bitmap(16, 16);

        internal static Bitmap Contract_16 => new Bitmap(16, 16);

        internal static Bitmap Credential_16 => new Bitmap(16, 16);

        internal static Bitmap Datatype_16 => new Bitmap(16, 16);

        internal static Bitmap Ddl_trigger_16 => new Bitmap(16, 16);

        internal static Bitmap Default_16 => new Bitmap(16, 16);

        internal static Bitmap Event_notification_16 => new Bitmap(16, 16);

        internal static Bitmap Filegroup_16 => new Bitmap(16, 16);

        internal static Bitmap Foreign_key_16 => new Bitmap(16, 16);

        internal static Bitmap Fulltext_catalog_16 => new Bitmap(16, 16);

        internal static Bitmap Fulltext_stoplist_16 => new Bitmap(16, 16);

        internal static Bitmap Function_16 => new Bitmap(16, 16);

        internal static Bitmap Index_16 => new Bitmap(16, 16);

        internal static Bitmap Job_16 => new Bitmap(16, 16);

        internal static Bitmap Linked_server_16 => new Bitmap(16, 16);

        internal static Bitmap Login_16 => new Bitmap(16, 16);

        internal static Bitmap Message_type_16 => new Bitmap(16, 16);

        internal static Bitmap Operator_16 => new Bitmap(16, 16);

        internal static Bitmap Parameter_16 => new Bitmap(16, 16);

        internal static Bitmap Partition_function_16 => new Bitmap(16, 16);

        internal static Bitmap Partition_schemas_16 => new Bitmap(16, 16);

        internal static Bitmap Procedure_16 => new Bitmap(16, 16);

        internal static Bitmap Queue_16 => new Bitmap(16, 16);

        internal static Bitmap Remote_service_binding_16 => new Bitmap(16, 16);

        internal static Bitmap Role_16 => new Bitmap(16, 16);

        internal static Bitmap Route_16 => new Bitmap(16, 16);

        internal static Bitmap Rule_16 => new Bitmap(16, 16);

        internal static Bitmap Schema_16 => new Bitmap(16, 16);

        internal static Bitmap Search_property_list_16 => new Bitmap(16, 16);

        internal static Bitmap Sequence_16 => new Bitmap(16, 16);

        internal static Bitmap Server_role_16 => new Bitmap(16, 16);

        internal static Bitmap Service_16 => new Bitmap(16, 16);

        internal static Bitmap Statistics_16 => new Bitmap(16, 16);

        internal static Bitmap Symmetric_key_16 => new Bitmap(16, 16);

        internal static Bitmap Synonym_16 => new Bitmap(16, 16);

        internal static Bitmap Table_16 => new Bitmap(16, 16);

        internal static Bitmap Trigger_16 => new Bitmap(16, 16);

        internal static Bitmap User_16 => new Bitmap(16, 16);

        internal static Bitmap View_16 => new Bitmap(16, 16);

        internal static Bitmap XML_schema_collection_16 => new Bitmap(16, 16);
    }
}
