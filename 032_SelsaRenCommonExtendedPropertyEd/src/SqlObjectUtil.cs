/*
 * Converts between three ways of naming a database object kind: the ObjectType enum, free-text
 * type names and the scripting layer's SqlObjClass. It also gives each kind an icon, a display
 * label and a plural label. CreateObjectTypeImagesCollection fills an image list in a fixed order,
 * and GetObjectTypeImageIndex returns positions in that same order, so the two methods must be
 * edited together. Name parsing throws on text it does not recognise, while image lookups fall
 * back to null or to the last index. GetOwner combines the class conversion with IsSchemaScoped to
 * decide whether an object's owner is reported.
 */
using System;
using System.Drawing;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using Image = System.Drawing.Image;

namespace SelsaRen.Common.ExtendedPropertyEditor
{
    /// <summary>
    /// Holds no state: every member is static and works only from its arguments and the Icons
    /// images, so calls can come in any order.
    /// </summary>
    public static class SqlObjectUtil
    {
        /// <summary>
        /// Appends one image per listed kind to the caller's collection and returns that same
        /// collection, so the result can be assigned inline. The append order defines the image
        /// indexes: Default is expected at 0 and Unknown at 38 after 39 additions, matching
        /// GetObjectTypeImageIndex, which only holds if the collection starts empty.
        /// </summary>
        public static ImageCollection CreateObjectTypeImagesCollection(ImageCollection images)
        {
            // The order below is a contract: moving or inserting a line changes which icon every
            // later index shows. Database, Key, SqlServer and Permission get no slot here.
            images.AddImage(GetObjectTypeImage(ObjectType.Default));
            images.AddImage(GetObjectTypeImage(ObjectType.Role));
            images.AddImage(GetObjectTypeImage(ObjectType.Rule));
            images.AddImage(GetObjectTypeImage(ObjectType.Procedure));
            images.AddImage(GetObjectTypeImage(ObjectType.Table));
            images.AddImage(GetObjectTypeImage(ObjectType.View));
            images.AddImage(GetObjectTypeImage(ObjectType.User));
            images.AddImage(GetObjectTypeImage(ObjectType.Datatype));
            images.AddImage(GetObjectTypeImage(ObjectType.Function));
            images.AddImage(GetObjectTypeImage(ObjectType.Assembly));
            images.AddImage(GetObjectTypeImage(ObjectType.Contract));
            images.AddImage(GetObjectTypeImage(ObjectType.DDLTrigger));
            images.AddImage(GetObjectTypeImage(ObjectType.FullTextCatalog));
            images.AddImage(GetObjectTypeImage(ObjectType.MessageType));
            images.AddImage(GetObjectTypeImage(ObjectType.PartitionFunction));
            images.AddImage(GetObjectTypeImage(ObjectType.PartitionScheme));
            images.AddImage(GetObjectTypeImage(ObjectType.Queue));
            images.AddImage(GetObjectTypeImage(ObjectType.Route));
            images.AddImage(GetObjectTypeImage(ObjectType.Schema));
            images.AddImage(GetObjectTypeImage(ObjectType.Service));
            images.AddImage(GetObjectTypeImage(ObjectType.Synonym));
            images.AddImage(GetObjectTypeImage(ObjectType.EventNotification));
            images.AddImage(GetObjectTypeImage(ObjectType.RemoteServiceBinding));
            images.AddImage(GetObjectTypeImage(ObjectType.XMLSchemaCollection));
            images.AddImage(GetObjectTypeImage(ObjectType.Trigger));
            images.AddImage(GetObjectTypeImage(ObjectType.Certificate));
            images.AddImage(GetObjectTypeImage(ObjectType.AsymmetricKey));
            images.AddImage(GetObjectTypeImage(ObjectType.SymmetricKey));
            images.AddImage(GetObjectTypeImage(ObjectType.Alert));
            images.AddImage(GetObjectTypeImage(ObjectType.BackupDevice));
            images.AddImage(GetObjectTypeImage(ObjectType.Credential));
            images.AddImage(GetObjectTypeImage(ObjectType.Job));
            images.AddImage(GetObjectTypeImage(ObjectType.LinkedServer));
            images.AddImage(GetObjectTypeImage(ObjectType.Login));
            images.AddImage(GetObjectTypeImage(ObjectType.Operator));
            images.AddImage(GetObjectTypeImage(ObjectType.ServerRole));
            images.AddImage(GetObjectTypeImage(ObjectType.Index));
            images.AddImage(GetObjectTypeImage(ObjectType.Sequence));
            // Unknown has no case in GetObjectTypeImage, so the value passed for this last slot is
            // the null from its default branch.
            images.AddImage(GetObjectTypeImage(ObjectType.Unknown));

            return images;
        }

        /// <summary>
        /// Turns free text into an ObjectType after lower-casing and trimming, so " Partition
        /// Function " and "partitionfunction" both give PartitionFunction. Several multi-word kinds
        /// accept both joined and spaced spellings, but asymmetrickey, symmetrickey, backupdevice,
        /// linkedserver, serverrole and sqlserver match only when joined. Text that matches no case
        /// throws a plain Exception, and a null argument fails at the ToLower call.
        /// </summary>
        public static ObjectType GetObjectTypeByName(string type)
        {
            // Because the text is normalised once here, every case label below has to be written
            // in lower case to match at all.
            type = type.ToLower().Trim();
            switch (type)
            {
                case "database": return ObjectType.Database;
                case "login": return ObjectType.Login;
                case "credential": return ObjectType.Credential;
                case "trigger": return ObjectType.Trigger;
                case "procedure": return ObjectType.Procedure;
                case "datatype": return ObjectType.Datatype;
                case "function": return ObjectType.Function;
                case "rule": return ObjectType.Rule;
                case "role": return ObjectType.Role;
                case "view": return ObjectType.View;
                case "assembly": return ObjectType.Assembly;
                case "synonym": return ObjectType.Synonym;
                case "partitionfunction": return ObjectType.PartitionFunction;
                case "partitionscheme": return ObjectType.PartitionScheme;
                case "fulltextcatalog": return ObjectType.FullTextCatalog;
                // Spaced variant of the entry above; the other spaced spellings are grouped near
                // the end of the switch.
                case "fulltext catalog": return ObjectType.FullTextCatalog;
                case "schema": return ObjectType.Schema;
                case "xmlschemacollection": return ObjectType.XMLSchemaCollection;
                case "ddltrigger": return ObjectType.DDLTrigger;
                case "messagetype": return ObjectType.MessageType;
                case "contract": return ObjectType.Contract;
                case "queue": return ObjectType.Queue;
                case "service": return ObjectType.Service;
                case "route": return ObjectType.Route;
                case "remoteservicebinding": return ObjectType.RemoteServiceBinding;
                case "eventnotification": return ObjectType.EventNotification;
                case "table": return ObjectType.Table;
                case "user": return ObjectType.User;
                case "default": return ObjectType.Default;
                case "certificate": return ObjectType.Certificate;
                case "asymmetrickey": return ObjectType.AsymmetricKey;
                case "symmetrickey": return ObjectType.SymmetricKey;
                case "index": return ObjectType.Index;
                case "key": return ObjectType.Key;
                case "sqlserver": return ObjectType.SqlServer;
                case "job": return ObjectType.Job;
                case "alert": return ObjectType.Alert;
                case "operator": return ObjectType.Operator;
                case "backupdevice": return ObjectType.BackupDevice;
                case "linkedserver": return ObjectType.LinkedServer;
                case "serverrole": return ObjectType.ServerRole;
                case "permission": return ObjectType.Permission;
                case "message type": return ObjectType.MessageType;
                case "partition function": return ObjectType.PartitionFunction;
                case "partition scheme": return ObjectType.PartitionScheme;
                case "xml schema collection": return ObjectType.XMLSchemaCollection;
                case "remote service binding": return ObjectType.RemoteServiceBinding;
                case "event notification": return ObjectType.EventNotification;
                case "ddl trigger": return ObjectType.DDLTrigger;
                case "sequence": return ObjectType.Sequence;
                case "unknown": return ObjectType.Unknown;
                default:
                    // The message quotes the normalised text, so an input of "Foo " is reported as
                    // 'foo'.
                    throw new Exception("Object type '" + type + "' is unknown");
            }
        }

        /// <summary>
        /// Converts a scripting-layer class into the ObjectType used for icons and labels. The
        /// mapping is not one-to-one: Role and AppRole both give ObjectType.Role, so converting
        /// back with GetScriptingClassByObjectType turns an AppRole into SqlObjClass.Role. Any
        /// class without a case throws, and so does GetOwner for objects of such a class.
        /// </summary>
        public static ObjectType GetObjectTypeByScriptingClass(SqlObjClass type)
        {
            switch (type)
            {
                case SqlObjClass.Trigger: return ObjectType.Trigger;
                case SqlObjClass.Procedure: return ObjectType.Procedure;
                case SqlObjClass.DataType: return ObjectType.Datatype;
                case SqlObjClass.Function: return ObjectType.Function;
                case SqlObjClass.Rule: return ObjectType.Rule;
                case SqlObjClass.Role: return ObjectType.Role;
                // AppRole folds into Role, so both kinds show the same label and icon.
                case SqlObjClass.AppRole: return ObjectType.Role;

                case SqlObjClass.View: return ObjectType.View;

                case SqlObjClass.Table: return ObjectType.Table;

                case SqlObjClass.User: return ObjectType.User;
                case SqlObjClass.Default: return ObjectType.Default;
                case SqlObjClass.Assembly: return ObjectType.Assembly;
                case SqlObjClass.Synonym: return ObjectType.Synonym;
                case SqlObjClass.PartitionFunction: return ObjectType.PartitionFunction;
                case SqlObjClass.PartitionScheme: return ObjectType.PartitionScheme;
                case SqlObjClass.FulltextCatalog: return ObjectType.FullTextCatalog;
                case SqlObjClass.XmlSchemaCollection: return ObjectType.XMLSchemaCollection;
                case SqlObjClass.Schema: return ObjectType.Schema;
                case SqlObjClass.DDLTrigger: return ObjectType.DDLTrigger;
                case SqlObjClass.MessageType: return ObjectType.MessageType;
                case SqlObjClass.Contract: return ObjectType.Contract;
                case SqlObjClass.Queue: return ObjectType.Queue;
                case SqlObjClass.Service: return ObjectType.Service;
                case SqlObjClass.Route: return ObjectType.Route;
                case SqlObjClass.EventNotification: return ObjectType.EventNotification;
                case SqlObjClass.RemoteServiceBinding: return ObjectType.RemoteServiceBinding;

                case SqlObjClass.Certificate: return ObjectType.Certificate;
                case SqlObjClass.AsymmetricKey: return ObjectType.AsymmetricKey;
                case SqlObjClass.SymmetricKey: return ObjectType.SymmetricKey;
                case SqlObjClass.Sequence: return ObjectType.Sequence;
                // Unknown converts to ObjectType.Unknown here, but GetScriptingClassByObjectType
                // has no case for ObjectType.Unknown and throws on it.
                case SqlObjClass.Unknown: return ObjectType.Unknown;
                default:
                    throw new Exception("Object type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Returns the icon for a kind, or null for a kind without a case, such as Database, Key,
        /// SqlServer, Permission and Unknown. Login, LinkedServer and ServerRole share the same
        /// Server_1 icon, so they cannot be told apart by image.
        /// </summary>
        public static Image GetObjectTypeImage(ObjectType type)
        {
            switch (type)
            {
                case ObjectType.Default:
                    return Icons.Key_Holder.Grid();
                case ObjectType.Role:
                    return Icons.User_Group_Business_Man.Grid();
                case ObjectType.Rule:
                    return Icons.Shapes.Grid();
                case ObjectType.Procedure:
                    return Icons.Object_Epson.Grid();
                case ObjectType.Table:
                    return Icons.View_Details_Pane.Grid();
                case ObjectType.View:
                    return Icons.List_Studio.Grid();
                case ObjectType.User:
                    return Icons.User_Business_Software.Grid();
                case ObjectType.Datatype:
                    return Icons.Data_Recovery.Grid();
                case ObjectType.Function:
                    return Icons.Line_Chart.Grid();
                case ObjectType.Assembly:
                    return Icons.Assembly.Grid();
                case ObjectType.Contract:
                    return Icons.Contract.Grid();
                case ObjectType.DDLTrigger:
                    return Icons.Database_Trigger.Grid();
                case ObjectType.FullTextCatalog:
                    return Icons.Interactive_Alert.Grid();
                case ObjectType.MessageType:
                    return Icons.Message.Grid();
                case ObjectType.PartitionFunction:
                    return Icons.Member_Offers___Automatic.Grid();
                case ObjectType.PartitionScheme:
                    return Icons.Member_Offers___Free_Signup___blue.Grid();
                case ObjectType.Queue:
                    return Icons.Boxes.Grid();
                case ObjectType.Route:
                    return Icons.Signpost.Grid();
                case ObjectType.Schema:
                    return Icons.Table.Grid();
                case ObjectType.Service:
                    return Icons.Setting_Tools.Grid();
                case ObjectType.Synonym:
                    return Icons.Text_Justify.Grid();
                case ObjectType.EventNotification:
                    return Icons.Flag_Blue.Grid();
                case ObjectType.RemoteServiceBinding:
                    return Icons.Transit_Connection_Variant.Grid();
                case ObjectType.XMLSchemaCollection:
                    return Icons.XML_Document.Grid();
                case ObjectType.Trigger:
                    return Icons.Utilities_Terminal.Grid();
                case ObjectType.Certificate:
                    return Icons.Certificate.Grid();
                case ObjectType.AsymmetricKey:
                    return Icons.Key.Grid();
                case ObjectType.SymmetricKey:
                    return Icons.Lock.Grid();
                case ObjectType.Alert:
                    return Icons.Alert.Grid();
                case ObjectType.BackupDevice:
                    return Icons.Dvd.Grid();
                case ObjectType.Credential:
                    return Icons.Password_2.Grid();
                case ObjectType.Job:
                    return Icons.Schedule.Grid();
                case ObjectType.LinkedServer:
                    return Icons.Server_1.Grid();
                case ObjectType.Login:
                    return Icons.Server_1.Grid();
                case ObjectType.Operator:
                    return Icons.Operator_3.Grid();
                case ObjectType.ServerRole:
                    return Icons.Server_1.Grid();
                case ObjectType.Index:
                    return Icons.Index_Open.Grid();
                case ObjectType.Sequence:
                    return Icons.See_Property.Grid();
                // Callers must be ready for null; CreateObjectTypeImagesCollection passes this
                // result straight to AddImage for Unknown.
                default: return null;
            }
        }

        /// <summary>
        /// Maps a type name to its position in the list built by CreateObjectTypeImagesCollection;
        /// each number equals the order of the matching AddImage call. The name is parsed by
        /// GetObjectTypeByName first, so unrecognised text throws rather than reaching the
        /// fallback. Parsed kinds that have no image slot, such as "database", "key", "sqlserver"
        /// or "permission", reach the default branch and share Unknown's index 38. Example:
        /// "Message Type" normalises to "message type", parses to MessageType and returns 13, the
        /// fourteenth image added.
        /// </summary>
        public static int GetObjectTypeImageIndex(string type)
        {
            switch (GetObjectTypeByName(type))
            {
                case ObjectType.Default: return 0;
                case ObjectType.Role: return 1;
                case ObjectType.Rule: return 2;
                case ObjectType.Procedure: return 3;
                case ObjectType.Table: return 4;
                case ObjectType.View: return 5;
                case ObjectType.User: return 6;
                case ObjectType.Datatype: return 7;
                case ObjectType.Function: return 8;
                case ObjectType.Assembly: return 9;
                case ObjectType.Contract: return 10;
                case ObjectType.DDLTrigger: return 11;
                case ObjectType.FullTextCatalog: return 12;
                case ObjectType.MessageType: return 13;
                case ObjectType.PartitionFunction: return 14;
                case ObjectType.PartitionScheme: return 15;
                case ObjectType.Queue: return 16;
                case ObjectType.Route: return 17;
                case ObjectType.Schema: return 18;
                case ObjectType.Service: return 19;
                case ObjectType.Synonym: return 20;
                case ObjectType.EventNotification: return 21;
                case ObjectType.RemoteServiceBinding: return 22;
                case ObjectType.XMLSchemaCollection: return 23;
                case ObjectType.Trigger: return 24;
                case ObjectType.Certificate: return 25;
                case ObjectType.AsymmetricKey: return 26;
                case ObjectType.SymmetricKey: return 27;
                case ObjectType.Alert: return 28;
                case ObjectType.BackupDevice: return 29;
                case ObjectType.Credential: return 30;
                case ObjectType.Job: return 31;
                case ObjectType.LinkedServer: return 32;
                case ObjectType.Login: return 33;
                case ObjectType.Operator: return 34;
                case ObjectType.ServerRole: return 35;
                case ObjectType.Index: return 36;
                case ObjectType.Sequence: return 37;
                case ObjectType.Unknown: return 38;
                // Reached by parsed kinds with no listed index, which gives them the same icon
                // slot as Unknown.
                default:
                    return 38;
            }
        }

        /// <summary>
        /// Produces the display label, with only the first word capitalised apart from the SQL, DDL
        /// and XML acronyms. Lower-cased labels do not always parse back through
        /// GetObjectTypeByName: "Partition function" does, but "SQL server" and "Linked server" do
        /// not, because the parser knows only their joined spellings. Kinds without a case throw.
        /// </summary>
        public static string GetObjectTypeString(ObjectType type)
        {
            switch (type)
            {
                case ObjectType.Database: return "Database";
                case ObjectType.Login: return "Login";
                case ObjectType.Credential: return "Credential";
                case ObjectType.Trigger: return "Trigger";
                case ObjectType.Procedure: return "Procedure";
                case ObjectType.Datatype: return "Datatype";
                case ObjectType.Function: return "Function";
                case ObjectType.Rule: return "Rule";
                case ObjectType.Role: return "Role";
                case ObjectType.View: return "View";
                case ObjectType.Assembly: return "Assembly";
                case ObjectType.Synonym: return "Synonym";
                case ObjectType.PartitionFunction: return "Partition function";
                case ObjectType.PartitionScheme: return "Partition scheme";
                case ObjectType.FullTextCatalog: return "Fulltext catalog";
                case ObjectType.Schema: return "Schema";
                case ObjectType.XMLSchemaCollection: return "XML schema collection";
                case ObjectType.DDLTrigger: return "DDL trigger";
                case ObjectType.MessageType: return "Message type";
                case ObjectType.Contract: return "Contract";
                case ObjectType.Queue: return "Queue";
                case ObjectType.Service: return "Service";
                case ObjectType.Route: return "Route";
                case ObjectType.RemoteServiceBinding: return "Remote service binding";
                case ObjectType.EventNotification: return "Event notification";
                case ObjectType.Certificate: return "Certificate";
                case ObjectType.AsymmetricKey: return "Asymmetric key";
                case ObjectType.SymmetricKey: return "Symmetric key";
                case ObjectType.Table: return "Table";
                case ObjectType.User: return "User";
                case ObjectType.Default: return "Default";
                case ObjectType.Index: return "Index";
                case ObjectType.Key: return "Key";
                case ObjectType.SqlServer: return "SQL server";
                case ObjectType.Job: return "Job";
                case ObjectType.Alert: return "Alert";
                case ObjectType.Operator: return "Operator";
                case ObjectType.BackupDevice: return "Backup device";
                case ObjectType.LinkedServer: return "Linked server";
                case ObjectType.ServerRole: return "Server role";
                case ObjectType.Permission: return "Permission";
                case ObjectType.Sequence: return "Sequence";
                case ObjectType.Unknown: return "Unknown";
                default:
                    throw new Exception("Object type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Pluralises the label with three rules. "Assembly" drops its final y and takes "ies" to
        /// give "Assemblies", "Index" takes "es" to give "Indexes", and every other label takes
        /// "s", so "Partition function" becomes "Partition functions" and "Key" becomes "Keys".
        /// Kinds that GetObjectTypeString rejects throw before any rule is applied.
        /// </summary>
        public static string GetObjectTypeStringPlural(ObjectType type)
        {
            var objType = GetObjectTypeString(type);
            // Compared in lower case and against the whole label, so only the Assembly and Index
            // labels get the special endings.
            if (objType.ToLower() == "assembly")
                objType = objType.Substring(0, objType.Length - 1) + "ies";
            else if (objType.ToLower() == "index")
                objType += "es";
            else
                objType += "s";

            return objType;
        }

        /// <summary>
        /// Returns the object's Owner only when its kind is schema-scoped, and an empty string
        /// otherwise. The kind comes from obj.ObjectClass through GetObjectTypeByScriptingClass, so
        /// an object whose class has no mapping throws before Owner is read. Example: a Table
        /// object returns its Owner, while a Certificate object returns "" whatever its Owner
        /// holds.
        /// </summary>
        public static string GetOwner(ISqlObject obj)
        {
            if (IsSchemaScoped(GetObjectTypeByScriptingClass(obj.ObjectClass)))
                return obj.Owner;

            return string.Empty;
        }

        /// <summary>
        /// Reverse of GetObjectTypeByScriptingClass for the kinds the scripting layer has a class
        /// for. Kinds with no case here, such as Login, Job, Index, Database and Unknown, throw.
        /// Role always maps to SqlObjClass.Role, never to AppRole.
        /// </summary>
        public static SqlObjClass GetScriptingClassByObjectType(ObjectType type)
        {
            switch (type)
            {
                case ObjectType.Trigger: return SqlObjClass.Trigger;
                case ObjectType.Procedure: return SqlObjClass.Procedure;
                case ObjectType.Datatype: return SqlObjClass.DataType;
                case ObjectType.Function: return SqlObjClass.Function;
                case ObjectType.Rule: return SqlObjClass.Rule;
                case ObjectType.Role: return SqlObjClass.Role;
                case ObjectType.View: return SqlObjClass.View;
                case ObjectType.Table: return SqlObjClass.Table;
                case ObjectType.User: return SqlObjClass.User;
                case ObjectType.Default: return SqlObjClass.Default;
                case ObjectType.Assembly: return SqlObjClass.Assembly;
                case ObjectType.Synonym: return SqlObjClass.Synonym;
                case ObjectType.PartitionFunction: return SqlObjClass.PartitionFunction;
                case ObjectType.PartitionScheme: return SqlObjClass.PartitionScheme;
                case ObjectType.FullTextCatalog: return SqlObjClass.FulltextCatalog;
                case ObjectType.XMLSchemaCollection: return SqlObjClass.XmlSchemaCollection;
                case ObjectType.Schema: return SqlObjClass.Schema;
                case ObjectType.DDLTrigger: return SqlObjClass.DDLTrigger;
                case ObjectType.MessageType: return SqlObjClass.MessageType;
                case ObjectType.Contract: return SqlObjClass.Contract;
                case ObjectType.Queue: return SqlObjClass.Queue;
                case ObjectType.Service: return SqlObjClass.Service;
                case ObjectType.Route: return SqlObjClass.Route;
                case ObjectType.EventNotification: return SqlObjClass.EventNotification;
                case ObjectType.RemoteServiceBinding: return SqlObjClass.RemoteServiceBinding;
                case ObjectType.Certificate: return SqlObjClass.Certificate;
                case ObjectType.AsymmetricKey: return SqlObjClass.AsymmetricKey;
                case ObjectType.SymmetricKey: return SqlObjClass.SymmetricKey;
                case ObjectType.Sequence: return SqlObjClass.Sequence;
                default:
                    throw new Exception("Object type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Returns false for the listed kinds and true for every other value, including Database,
        /// Login, Job and Unknown. The switch has no default, so anything not listed falls past it
        /// to the true return. A kind that is not added to this list therefore counts as
        /// schema-scoped, and GetOwner will report its Owner.
        /// </summary>
        public static bool IsSchemaScoped(ObjectType ot)
        {
            switch (ot)
            {
                case ObjectType.FullTextCatalog:
                case ObjectType.Role:
                case ObjectType.User:
                case ObjectType.Assembly:
                case ObjectType.AsymmetricKey:
                case ObjectType.Certificate:
                case ObjectType.Contract:
                case ObjectType.DDLTrigger:
                case ObjectType.EventNotification:
                case ObjectType.MessageType:
                case ObjectType.PartitionFunction:
                case ObjectType.PartitionScheme:
                case ObjectType.RemoteServiceBinding:
                case ObjectType.Route:
                case ObjectType.Schema:
                case ObjectType.Service:
                case ObjectType.SymmetricKey:
                case ObjectType.Credential:
                    return false;
            }

            // Reached by every kind not listed above, for example Table, View, Procedure and
            // Function.
            return true;
        }
    }
}
