/*
 * Generates T-SQL creation scripts from a loaded database model and keeps that model's collections
 * up to date. Each scripting entry point, whether for the whole database, one object class or one
 * named object, writes an optional compatibility-level statement and a change-tracking statement
 * before the object scripts. The string and file overloads wrap the stream overloads, and the
 * encoding defaults to Unicode (UTF-16). The stream overloads set
 * FormatProvider.Options.ScriptEncoding, and that value stays set after they return. During
 * loading, the Add* registration methods place objects into by-id maps, the all-objects list and
 * the per-class collections; most per-class additions depend on the Options.Load flags. AsXml
 * exports the model as an XML snapshot and can rebuild it from one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace SelsaRen.Common.Scripting
{
    public partial class Scripting : IScripting
    {
        /// <summary> 
        /// Scripts passed database objects to the passed path
        /// </summary>
        public void ScriptObjects(IEnumerable<ISqlObject> sqlObjectList, string destinationPath)
        {
            // Each object gets its own file. The return value of Script is ignored here, so a
            // lookup that fails leaves no file and does not stop the loop.
            foreach (ISqlObject so in sqlObjectList)
            {
                ReloadObjectScript(so);
                // The file path comes from the destination root and the object.
                // Path.GetDirectoryName returns null for a root path and an empty string when the
                // path has no folder part, so both cases are guarded before a folder is created.
                string fileName = SqlObjNameHelper.GetObjectFilePath(destinationPath, so);	
                string objectDirectory = System.IO.Path.GetDirectoryName(fileName);
                if (objectDirectory != null) 
                { 
                    if (!string.IsNullOrEmpty(objectDirectory) && !Directory.Exists(objectDirectory))
                    {
                        // CreateDirectory also creates any missing parent folders, so nested paths
                        // need only this one call.
                        Directory.CreateDirectory(objectDirectory);
                    }
                }
                string owner = so.Owner;
                // For classes that ObjectTypeHasSchema reports as unscoped, such as Role or
                // Assembly, the lookup below receives an empty owner instead of the object's own
                // Owner value.
                if (ObjectTypeHasSchema(so.ObjectClass) == false)
                {
                    owner = string.Empty;
                }
                Script(so.ObjectClass, owner, so.Name, fileName);                
            }
        }

        public bool Reload()
        {
            // Errors from an earlier load are cleared even when no loader is set. This overload
            // returns true whatever the loader does.
            m_errors.Clear();
			if (m_loader != null)
			{
				m_loader.Reload();
			}
            return true;
        }

        public bool Reload(SqlObjClass objectClass)
        {
            // Unlike the overload without arguments, this one returns false when there is no
            // loader. Otherwise it passes on the loader's result.
            bool result = false;
            m_errors.Clear();
			if (m_loader != null)
			{
				result = m_loader.Reload(objectClass);
			}
            return result;
        }

        public bool Script(out string script)
        {
            script = string.Empty;
            // The whole script is built in memory and then decoded. The stream overload writes
            // with Encoding.Unicode, and StreamWriter puts a byte-order mark at the start of an
            // empty stream. StreamReader detects that mark, so it decodes the text as UTF-16 and
            // not with its UTF-8 default.
            MemoryStream memStr = new MemoryStream();
            bool retVal = Script(memStr);
            if (retVal == true)
            {
                memStr.Flush();
                // The write leaves the position at the end of the stream, so it has to go back to
                // the start before reading.
                memStr.Seek(0, SeekOrigin.Begin);                
                StreamReader reader = new StreamReader(memStr);
                script = reader.ReadToEnd();
                reader.Close();
            }
            memStr.Close();
            return retVal;
        }

        public bool Script(Stream script)
        {
            return Script(script, System.Text.Encoding.Unicode);
        }

        public bool Script(string destinationFileName)
        {
            return Script(destinationFileName, System.Text.Encoding.Unicode);
        }

        public bool Script(Stream script, Encoding encoding)
        {
            // This value stays on the shared options after the call, so later scripting reads the
            // same encoding unless it sets another.
            FormatProvider.Options.ScriptEncoding = encoding;
            // The writer is flushed but not closed, because closing a StreamWriter also closes the
            // caller's stream.
            StreamWriter writer = new StreamWriter(script, encoding);
            AddDataBaseCompatibility(writer, m_description.Name);
            AddDataBaseOptions(writer, m_description.Name);
            
            // Change data capture is enabled only when the configured ScriptCompatibility value is
            // at least 105 and the description marks CDC as enabled. The statement ends with the
            // provider's batch separator, Go.
            if ((int) (m_formatProvider.Options.ScriptCompatibility) >= 105 && Description.IsCDCEnabled) 
            {
            	writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                	"EXEC sp_cdc_enable_db{0}", m_formatProvider.Go));	
            }

            // The order of these calls is the order of the sections in the script. Schemas, types,
            // rules, defaults and partition schemes come before tables, and tables come before the
            // functions, procedures and views that may refer to them. Keep this order when adding
            // a section.
            ExProperties.ScriptCreate(writer);
            Users.ScriptCreate(writer);
            Roles.ScriptCreate(writer);
            Permissions.ScriptCreate(writer);
            PartitionFunctions.ScriptCreate(writer);
            PartitionSchemes.ScriptCreate(writer);
            Assemblies.ScriptCreate(writer);
            DDLTriggers.ScriptCreate(writer);            
            Schemas.ScriptCreate(writer);
            XmlSchemaCollections.ScriptCreate(writer);
            FulltextStopLists.ScriptCreate(writer);
            SearchPropertyLists.ScriptCreate(writer);
            FulltextCatalogs.ScriptCreate(writer);            
            Credentials.ScriptCreate(writer);
            MessageTypes.ScriptCreate(writer);
            Contracts.ScriptCreate(writer);
            Rules.ScriptCreate(writer);
            Defaults.ScriptCreate(writer);
            DataTypes.ScriptCreate(writer);
            ExternalDataSources.ScriptCreate(writer);
            ExternalFileFormats.ScriptCreate(writer);
            ScriptCreateTables(writer);
            Functions.ScriptCreate(writer);
            Procedures.ScriptCreate(writer);
            Views.ScriptCreate(writer);
            // The Triggers collection gets a section of its own only when IncludeTriggers is off.
            if (!m_formatProvider.Options.IncludeTriggers)
            {
                Triggers.ScriptCreate(writer);
            }
            Queues.ScriptCreate(writer);
            EventNotifications.ScriptCreate(writer);
            Services.ScriptCreate(writer);
            Routes.ScriptCreate(writer);
            RemoteServiceBindings.ScriptCreate(writer);
            Synonyms.ScriptCreate(writer);
            writer.Flush();
            // The caller's stream is flushed as well as the writer, so a file stream holds all the
            // bytes by the time Script returns true.
            script.Flush();
            return true;
        }
        public void ScriptCreateTables(StreamWriter script)
        {
	        // Each table writes part of its script straight to the writer and hands back a second
	        // part in s. The second parts are collected and written after every table. For tables
	        // A and B, the output is A's direct text, then B's direct text, then A's returned text
	        // followed by B's.
	        StringBuilder builder = new StringBuilder();
	        foreach (SqlTable table in tables)
	        {
	            string s;
	            table.ScriptCreate(script, out s);
	            builder.Append(s);
	        }
            script.Write(builder.ToString());
        }

        public bool Script(string destinationFileName, Encoding encoding)
        {
            // FileMode.Create replaces an existing file of that name. The file is written from the
            // start, so the Unicode writer puts its byte-order mark at the head of the file.
            FileStream fileThriter = new FileStream(destinationFileName, FileMode.Create);
            bool retVal = Script(fileThriter, encoding);
            if (retVal == true)
            {
                fileThriter.Flush();
            }
            fileThriter.Close();
            return retVal;
        }

        public bool Script(SqlObjClass objectClass, out string script)
        {
            script = string.Empty;
            MemoryStream memStr = new MemoryStream();
            bool retVal = Script(objectClass, memStr);
            if (retVal == true)
            {
                memStr.Flush();
                memStr.Seek(0, SeekOrigin.Begin);
                // The buffer is turned into text by ScriptFormatProvider.MemoryStreamToString, not
                // by a StreamReader as in the whole-database overload.
                ScriptFormatProvider.MemoryStreamToString(memStr, out script);
            }
            memStr.Close();
            return retVal;
        }

        public bool Script(SqlObjClass objectClass, Stream script)
        {
            return Script(objectClass, script, System.Text.Encoding.Unicode);
        }

        public bool Script(SqlObjClass objectClass, string destinationFileName)
        {
            return Script(objectClass, destinationFileName, System.Text.Encoding.Unicode);
        }

        public bool Script(SqlObjClass objectClass, Stream script, Encoding encoding)
        {
            FormatProvider.Options.ScriptEncoding = encoding;
            MemoryStream memStr = new MemoryStream();
            // This writer is created with the passed encoding, like the one for the whole database,
            // so the bytes copied to the target stream follow the encoding passed in.
            StreamWriter outputWriter = new StreamWriter(memStr, encoding);
            AddDataBaseCompatibility(outputWriter, m_description.Name);
            AddDataBaseOptions(outputWriter, m_description.Name);
            // The class's collection is cast to SqlObjectsCollection. If the mapped collection is
            // of another ObjectsCollection type, the cast throws InvalidCastException.
            bool retVal = ((SqlObjectsCollection)CollectionsByObjectClass[objectClass]).ScriptCreate(outputWriter);
            outputWriter.Flush();
            memStr.Flush();
            // WriteTo copies the whole buffer, whatever its current position, so the stream does
            // not need to be rewound. The target stream is neither flushed nor closed here.
            memStr.WriteTo(script);
            // Closing the writer also closes memStr, which is why the copy has to happen first.
            outputWriter.Close();
            return retVal;
        }

        public bool Script(SqlObjClass objectClass, string destinationFileName, Encoding encoding)
        {
            FileStream fileThriter = new FileStream(destinationFileName, FileMode.Create);
            bool retVal = Script(objectClass, fileThriter, encoding);
            if (retVal == true)
            {
                fileThriter.Flush();
            }
            fileThriter.Close();
            return retVal;
        }

        public bool Script(SqlObjClass objectClass, string objectOwner, string objectName, out string script)
        {
            script = string.Empty;
            MemoryStream memStr = new MemoryStream();
            bool retVal = Script(objectClass, objectOwner, objectName, memStr);
            if (retVal == true)
            {
                memStr.Flush();
                memStr.Seek(0, SeekOrigin.Begin);
                ScriptFormatProvider.MemoryStreamToString(memStr, out script);
            }
            memStr.Close();
            return retVal;
        }

        public bool Script(SqlObjClass objectClass, string objectOwner, string objectName, Stream script)
        {
            return Script(objectClass, objectOwner, objectName, script, System.Text.Encoding.Unicode);
        }

        public bool Script(SqlObjClass objectClass, string objectOwner, string objectName, string destinationFileName)
        {
            return Script(objectClass, objectOwner, objectName, destinationFileName, System.Text.Encoding.Unicode);
        }

        public bool Script(SqlObjClass objectClass, string objectOwner, string objectName, Stream script, Encoding encoding)
        {
            // A failed lookup returns false before ScriptEncoding is changed and before anything
            // is written to the stream.
            SqlObject obj = GetObject(objectClass, objectOwner, objectName) as SqlObject;
            if (obj == null)
            {
                return false;
            }

            FormatProvider.Options.ScriptEncoding = encoding;
            MemoryStream memStr = new MemoryStream();
            StreamWriter outputWriter = new StreamWriter(memStr, encoding);
            AddDataBaseCompatibility(outputWriter, m_description.Name);
            AddDataBaseOptions(outputWriter, m_description.Name);

            // Only this object's own script follows the database header. Nothing the object
            // depends on is added.
            bool retVal = obj.ScriptCreate(outputWriter);
            outputWriter.Flush();
            memStr.Flush();
            memStr.WriteTo(script);
            outputWriter.Close();
            return retVal;
        }

        public bool Script(SqlObjClass objectClass, string objectOwner, string objectName, string destinationFileName, Encoding encoding)
        {
            FileStream fileThriter = new FileStream(destinationFileName, FileMode.Create);
            bool retVal = Script(objectClass, objectOwner, objectName, fileThriter, encoding);
            if (retVal == true)
            {
                fileThriter.Flush();
            }
            fileThriter.Close();
            return retVal;
        }

        public ISqlObject AddObject(SqlObjClass objectClass, string schema, string name, ISqlObject parent)
        {
            ISqlObject res;
            // m_loadingLock serializes this call with other code that takes the same lock. If
            // m_loader is null, the call throws a NullReferenceException inside the lock.
            lock (m_loadingLock)
            {
                res = m_loader.AddObject(objectClass, schema, name, parent);
            }
	        return res; 
        }

        public bool RemoveObject(SqlObjClass objectClass, string schema, string name, ISqlObject parent)
        {
            ISqlObject res = FindObject(objectClass, schema, name, parent); 
            if (res != null)
            {
                // RemoveObjFromCollections removes the object from the collections. For a
                // user-defined type with a table id of zero or more, the matching top-level object
                // is also removed, so a table type does not stay behind after its type is removed.
                RemoveObjFromCollections(res);
                Sql2008Type type = res as Sql2008Type;
                if (type != null)
                {
                    if (type.TypeTableObjectId >= 0)
                    {
                        SqlObject tableTypeObj = GetTopObjectById(type.TypeTableObjectId);
                        if (tableTypeObj != null)
                        {
                            RemoveObjFromCollections(tableTypeObj);
                        }
                    }
                }
            }
            // The result is true exactly when a matching object was found. That holds even when
            // the related table object cannot be found.
            return res != null;
        }

	    internal ISqlObject FindObject(SqlObjClass objectClass, string schema, string name, ISqlObject parent)		
	    {
            ISqlObject res = null;
            // Classes without their own collection are searched in the full Objects list. The scan
            // still checks ObjectClass, so objects of other classes in that list never match.
            IObjectsCollection collection = GetCollectionByObjectClass(objectClass);
	        if (collection == null)
	        {
    	        collection = Objects;
	        }
            // This is null unless the parent is a queue. Only event notifications use it.
            Sql2005Queue queue = parent as Sql2005Queue;
            bool isSchemedObject = IsSchemedObject(objectClass);
                        
            // This is a linear scan that returns the first match. With duplicate names, the result
            // is whichever object was added to the collection first.
            foreach (SqlObject obj in collection)
            {
                if (obj.ObjectClass == objectClass && EqualsString(obj.Name, name))
                {
                    if(isSchemedObject)
                    {
                        // Schema-scoped classes must also match on schema, using the same case
                        // rule as the name. A procedure called dbo.X is therefore not matched by a
                        // request for sales.X.
                        if (!EqualsString(GetSchemaOwnerName(obj), schema))
                        {
                            continue;    
                        }
                    }
                    if (objectClass == SqlObjClass.EventNotification)
                    {
                        // A notification matches in two cases. In the first, it has no parent
                        // (ParentId 0) and no parent was passed. In the second, it has a positive
                        // ParentId and the parent passed is a queue whose SchemaName and Name
                        // equal the notification's ParentSchemaName and ParentName.
                        if (!(obj is Sql2005EventNotification notif) ||
                            (notif.ParentId != 0 || parent != null) &&
                            (notif.ParentId <= 0 ||
                            parent == null || queue == null || 
                            !EqualsString(queue.SchemaName, notif.ParentSchemaName) ||
                            !EqualsString(parent.Name, notif.ParentName)))
                        {
                            continue;
                        }
                        res = obj;
                        break;
                    }
                    else
                    {
                        res = obj;
                        break;
                    }
                }
            }
		    return res;
	    }

	    private static string GetSchemaOwnerName(SqlObject obj)
		{
			// Objects in a schema are compared by their schema name, and all other objects by
			// their owner name.
			if (obj is ISql2005SchemaScopedObject objSchema)
			{
				return objSchema.SchemaName;
			}
			return obj.OwnerName;
		}
		
		private static bool IsSchemedObject(SqlObjClass objectClass)
		{
			// This decides whether FindObject compares schemas. Classes not listed, such as
			// ExternalDataSource, fall through to false, the same as the explicit false list.
			switch (objectClass)
			{
				case SqlObjClass.Table:
				case SqlObjClass.Procedure:
				case SqlObjClass.Trigger:
				case SqlObjClass.View:
				case SqlObjClass.Function:
				case SqlObjClass.Default:
				case SqlObjClass.Rule:
				case SqlObjClass.DataType:
				case SqlObjClass.XmlSchemaCollection:
		        case SqlObjClass.Synonym:
		        case SqlObjClass.Queue:
		        case SqlObjClass.Sequence:
					return true;
				case SqlObjClass.Credential:
				case SqlObjClass.User:
				case SqlObjClass.Role:
				case SqlObjClass.AppRole:
				case SqlObjClass.Schema:
				case SqlObjClass.FulltextCatalog:
				case SqlObjClass.DDLTrigger:
				case SqlObjClass.PartitionFunction:
				case SqlObjClass.PartitionScheme:
				case SqlObjClass.Service:
				case SqlObjClass.Route:
				case SqlObjClass.MessageType:
				case SqlObjClass.Contract:
		        case SqlObjClass.RemoteServiceBinding:
		        case SqlObjClass.Assembly:
		        case SqlObjClass.FileGroup:
		        case SqlObjClass.Certificate:
		        case SqlObjClass.EventNotification:
		        case SqlObjClass.SymmetricKey:
		        case SqlObjClass.AsymmetricKey:
		        case SqlObjClass.FulltextStopList:
				case SqlObjClass.SearchPropertyList:
					return false;
			}
			return false;				
		}

        public static bool ObjectTypeHasSchema(SqlObjClass objectType)
        {
            // This decides whether ScriptObjects passes an owner. The default is true, so a class
            // absent from this list, such as FileGroup, is treated as having a schema, even though
            // IsSchemedObject returns false for it.
            switch (objectType)
            {
                case SqlObjClass.Role:
                case SqlObjClass.AppRole:
                case SqlObjClass.User:
                case SqlObjClass.Schema:
                case SqlObjClass.FulltextCatalog:
                case SqlObjClass.Credential:
                case SqlObjClass.DDLTrigger:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.PartitionScheme:
                case SqlObjClass.Service:
                case SqlObjClass.Route:
                case SqlObjClass.MessageType:
                case SqlObjClass.Contract:
                case SqlObjClass.RemoteServiceBinding:
                case SqlObjClass.Assembly:
                case SqlObjClass.Certificate:
                case SqlObjClass.EventNotification:
                case SqlObjClass.SymmetricKey:
                case SqlObjClass.AsymmetricKey:
                case SqlObjClass.FulltextStopList:
                case SqlObjClass.SearchPropertyList:
                case SqlObjClass.ExternalDataSource:
                case SqlObjClass.ExternalFileFormat:
                    return false;
            }
            return true;
        }

        private bool EqualsString(string string1, string string2)
        {
            // Both comparisons are ordinal, so culture settings never change the result. Only the
            // database's case-insensitivity flag switches on case folding. For example, "Orders"
            // equals "ORDERS" only when IsCaseInsensitive is set.
            if (Description.IsCaseInsensitive)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(string1, string2);
            }
			return StringComparer.Ordinal.Equals(string1, string2);
        }

        private void AddDataBaseCompatibility(TextWriter script, string dataBaseName)
        {
            // The statement is written only when a required compatibility level is configured
            // (nonzero) and the ScriptCompatibility value is at least 105. The required value
            // appears in the statement as an integer.
            if ((int)FormatProvider.Options.RequiredScriptCompatibility != 0 &&
                (int)FormatProvider.Options.ScriptCompatibility >= 105)
            {
                // Placeholder {1} is the provider's line break. It appears after the database name
                // and again after the Go separator.
                script.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "ALTER DATABASE {0}{1} SET COMPATIBILITY_LEVEL = {2}{3}{1}",
                    m_formatProvider.BuildQualifiedName(dataBaseName),
                    m_formatProvider.Cr,
                    (int)FormatProvider.Options.RequiredScriptCompatibility,
                    m_formatProvider.Go));
            }
        }

        private void AddDataBaseOptions(TextWriter script, string dataBaseName)
        {
            // Change tracking is written only when a required compatibility level is set. The
            // configured ScriptCompatibility must also be at least 105 or no higher than
            // MSSQLAZURE11_VERSION.
            if ((int)FormatProvider.Options.RequiredScriptCompatibility != 0)
            {
                if ((int)FormatProvider.Options.ScriptCompatibility >= 105 ||
                    (int)FormatProvider.Options.ScriptCompatibility <= MSSQLAZURE11_VERSION)
                {
                    if (Description.IsChangeTracking)
                    {
                        string autoCleanup = "";
                        // The unit code maps 3 to DAYS, 2 to HOURS and any other value to MINUTES.
                        // A RetentionPeriod of 2 with units 3 gives "CHANGE_RETENTION = 2 DAYS".
                        string retention = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                            "CHANGE_RETENTION = {0} {1}", Description.RetentionPeriod,
                            Description.RetentionPeriodUnits == 3 ? "DAYS" :
                            Description.RetentionPeriodUnits == 2 ? "HOURS" : "MINUTES");
                        // Auto cleanup is turned on only when the value is exactly 1. Any other
                        // value gives OFF.
                        if (Description.IsAutoCleanupOn == 1)
                        {
                            autoCleanup = "AUTO_CLEANUP = ON";
                        }
                        else
                        {
                            autoCleanup = "AUTO_CLEANUP = OFF";
                        }
                        // For example, this can produce "ALTER DATABASE [db]" plus a line break,
                        // then "SET CHANGE_TRACKING = ON (CHANGE_RETENTION = 2 DAYS, AUTO_CLEANUP
                        // = ON)" followed by the Go separator.
                        string changeTracking = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                            "ALTER DATABASE {0}{1} SET CHANGE_TRACKING = ON ({2}, {3}){4}",
                            m_formatProvider.BuildQualifiedName(dataBaseName),
                            m_formatProvider.Cr,
                            retention,
                            autoCleanup,
                            m_formatProvider.Go);
                        script.Write(changeTracking);
                    }
                }
            }
        }

        /// <summary>
        /// The loaded model as XML: the database description (its version and server attributes
        /// read by the snapshot header scan), then one element per object
        /// collection holding each object in its own XML form, wrapped in an Object element that
        /// names its type. Setting it clears the model and rebuilds it from such a document.
        /// </summary>
        public XmlDocument AsXml
        {
            get
            {
                XmlDocument document = new XmlDocument();
                // The navigator's AppendChild writer writes straight into the document. The nodes
                // are committed when the using block disposes the writer, so the document should
                // be returned only after that.
                using (XmlWriter writer = document.CreateNavigator().AppendChild())
                {
                    writer.WriteStartElement("Scripting");
                    writer.WriteStartElement("database");
                    writer.WriteAttributeString("dbname", Description.Name);
                    writer.WriteAttributeString("dbversion", Description.Version.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("serverversion", Description.ServerVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("servername", Description.ServerName);
                    // Each description property chosen by GetDescriptionXmlProperties becomes a
                    // child element, written in invariant culture so the setter can parse it back.
                    // Null values get no element.
                    foreach (System.Reflection.PropertyInfo property in GetDescriptionXmlProperties())
                    {
                        object value = property.GetValue(Description, null);
                        if (value != null)
                            writer.WriteElementString(property.Name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    writer.WriteEndElement();
                    foreach (KeyValuePair<string, ObjectsCollection> pair in GetXmlCollections())
                    {
                        // Empty collections are left out, so the setter simply finds nothing to
                        // load for them.
                        if (pair.Value.Count == 0)
                            continue;
                        writer.WriteStartElement(pair.Key);
                        foreach (object item in pair.Value)
                        {
                            SqlObject obj = item as SqlObject;
                            if (obj == null)
                                continue;
                            writer.WriteStartElement("Object");
                            // The full type name is stored so the setter can create the same
                            // concrete class. The setter looks that type up only in the assembly
                            // that defines SqlObject.
                            writer.WriteAttributeString("type", obj.GetType().FullName);
                            obj.ToXml(writer);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                return document;
            }
            set
            {
                // The root must be named Scripting. The check runs before Free, so a document that
                // fails it leaves the current model as it was.
                if (value == null || value.DocumentElement == null || value.DocumentElement.Name != "Scripting")
                    throw new FormatException("The document is not a scripting snapshot.");
                Free();
                XmlElement description = value.DocumentElement["database"];
                if (description != null)
                {
                    foreach (System.Reflection.PropertyInfo property in GetDescriptionXmlProperties())
                    {
                        XmlNode node = description[property.Name];
                        if (node == null)
                            continue;
                        Type type = property.PropertyType;
                        // Enum values are parsed by name and all other types through
                        // Convert.ChangeType with invariant culture, which mirrors how the getter
                        // wrote them. Text that does not parse throws and stops the load partway
                        // through.
                        property.SetValue(Description, type.IsEnum
                            ? Enum.Parse(type, node.InnerText)
                            : Convert.ChangeType(node.InnerText, type, System.Globalization.CultureInfo.InvariantCulture), null);
                    }
                }
                // This is set before any object reads its XML, so that every FromXml call below
                // runs after it.
                XmlSerializationHelper.SetActiveScripting(this);
                Dictionary<string, ObjectsCollection> collections = GetXmlCollections();
                foreach (XmlNode collectionNode in value.DocumentElement.ChildNodes)
                {
                    ObjectsCollection collection;
                    // Elements are matched to collections by name, using the same keys as
                    // GetXmlCollections. Unknown element names and non-element nodes, such as
                    // comments, are skipped without an error.
                    if (collectionNode.NodeType != XmlNodeType.Element || !collections.TryGetValue(collectionNode.Name, out collection))
                        continue;
                    foreach (XmlNode objectNode in collectionNode.ChildNodes)
                    {
                        XmlElement element = objectNode as XmlElement;
                        // An Object element without a child node holds no serialized object and is
                        // skipped.
                        if (element == null || element.FirstChild == null)
                            continue;
                        Type type = typeof(SqlObject).Assembly.GetType(element.GetAttribute("type"));
                        if (type == null || !typeof(SqlObject).IsAssignableFrom(type))
                            throw new FormatException("Unknown object type " + element.GetAttribute("type"));
                        // Passing true lets CreateInstance use a non-public parameterless
                        // constructor. The formatter is attached before FromXml runs.
                        SqlObject obj = (SqlObject)Activator.CreateInstance(type, true);
                        obj.Formater = FormatProvider;
                        using (XmlReader reader = new XmlNodeReader(element.FirstChild))
                        {
                            // MoveToContent places the reader on the object's first content node
                            // so FromXml starts at its element.
                            reader.MoveToContent();
                            obj.FromXml(reader);
                        }
                        if (collection is SqlObjectsCollection)
                            ((SqlObjectsCollection)collection).Add(obj);
                        else
                            collection.Add(obj.Id, obj);
                        // Every loaded object is also entered into topObjects by id and into
                        // objects by key. The fix-up pass below relies on this to resolve ids.
                        topObjects[obj.Id] = obj;
                        objects[obj.Key] = obj;
                    }
                }
                // the other table of a key and of its reference, and a full-text index's key index, are stored by id only; a
                // reference is keyed by its referencing table, so it enters References once that is known
                foreach (SqlObject obj in topObjects)
                {
                    SqlTable table = obj as SqlTable;
                    if (table != null)
                    {
                        foreach (SqlForeignKey key in table.ForeignKeys)
                            key.RefTable = GetTopObjectById(key.RefTableId);
                        foreach (SqlReference reference in table.ReferencesById)
                        {
                            reference.FKTable = GetTopObjectById(reference.FKTableId);
                            reference.RebuildKey();
                            table.References.Add(reference);
                        }
                    }
                    IFulltextIndexedObject indexed = obj as IFulltextIndexedObject;
                    if (indexed != null && indexed.FulltextIndex != null && obj is IIndexedObject)
                        indexed.FulltextIndex.UniqueIndex = ((IIndexedObject)obj).GetIndexedMemberById(indexed.FulltextIndex.UniqueIndexId);
                }
            }
        }

        private static System.Reflection.PropertyInfo[] GetDescriptionXmlProperties()
        {
            // Only public instance properties that can be both read and written and take no index
            // are included. Their type must be primitive, enum, string or DateTime. Decimal, Guid
            // and nullable types are not primitive, so they are never saved or restored.
            return Array.FindAll(typeof(DbDescription).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 &&
                     (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime)));
        }

        private Dictionary<string, ObjectsCollection> GetXmlCollections()
        {
            Dictionary<string, ObjectsCollection> result = new Dictionary<string, ObjectsCollection>();
            // Several object classes can share one collection. ContainsValue keeps only the first
            // class name found for each collection, so each collection is written once, under that
            // name.
            foreach (KeyValuePair<SqlObjClass, ObjectsCollection> pair in CollectionsByObjectClass)
                if (!result.ContainsValue(pair.Value))
                    result.Add(pair.Key.ToString(), pair.Value);
            // These collections are not reached through CollectionsByObjectClass and are keyed by
            // their caption without spaces; a caption such as "Linked Servers" becomes
            // "LinkedServers". Each key must differ from every name added above, because
            // Dictionary.Add throws on a duplicate key.
            foreach (SqlObjectsCollection collection in new SqlObjectsCollection[] { tableTypeObjects, exProperties, permissions, securityPolicies,
                externalResourcePools, databaseScopedCredentials, alerts, jobs, jobHistories, serverRoles, operators, backupDevices, linkedServers, logins })
                result.Add(collection.Caption.Replace(" ", string.Empty), collection);
            return result;
        }

        /// <summary>
        /// These properties expose the same collection instances that the Add methods fill and that
        /// scripting and FindObject read.
        /// </summary>
        public IObjectsCollection Tables => tables;
        public IObjectsCollection Sequences => sequences;
        public IObjectsCollection Procedures => procedures;
        public IObjectsCollection Views => views;
        public IObjectsCollection Functions => functions;
        public IObjectsCollection Triggers => triggers;
        public IObjectsCollection Rules => rules;
        public IObjectsCollection Defaults => defaults;
        public IObjectsCollection Roles => roles;
        public IObjectsCollection Alerts => alerts;
        public IObjectsCollection Jobs => jobs;
        public IObjectsCollection JobHistories => jobHistories;
        public IObjectsCollection ServerRoles => serverRoles;
        public IObjectsCollection Operators => operators;
        public IObjectsCollection BackupDevicies => backupDevices;
        public IObjectsCollection LinkedServers => linkedServers;
        public IObjectsCollection ServerLogins => logins;
        public IObjectsCollection Users => users;
        public IObjectsCollection DataTypes => dataTypes;
        public IObjectsCollection ExternalDataSources => externalDataSources;
        public IObjectsCollection ExternalFileFormats => externalFileFormats;
        public IObjectsCollection Schemas => schemas;
        public IObjectsCollection ExProperties => exProperties;

        /// <summary>
        /// Registers a top-level object and adds it to the database collections when its class is loaded
        /// </summary>
        /// <param name="obj">Object to be added</param>
        internal void AddTopObject(SqlObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // The object is always registered by id, even when its class is not loaded. Id lookups
            // such as foreign-key targets can then resolve to it, although it is not scripted.
            topObjects.Add(obj.Id, obj);
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[obj.ObjectClass])
            {
                SqlObjectsCollection c;
	            // Table-type objects go into their own collection and not into the collection for
	            // their class, which keeps them out of the class sections in the script.
	            if (obj is Sql2008TableTypeObject)
	            {
		            c = tableTypeObjects;
	            }
	            else
	            {
	                c = GetCollectionByObjectClass(obj.ObjectClass) as SqlObjectsCollection;
	            }
                if (c != null)
                {
                    c.Add(obj);
                }
                objects.Add(obj);
            }
        }
        internal void AddSchema(Sql2005Schema obj)
        {
            schemasById.Add(obj.Id, obj);
            objectsById.Add(obj);
            // Schemas are also loaded when AlwaysLoadUsersAndSchemas is set, even if Load has the
            // Schema class turned off.
            if (FormatProvider.Options.Load[SqlObjClass.Schema] ||
                FormatProvider.Options.AlwaysLoadUsersAndSchemas)
            {
                schemas.Add(obj);
                objects.Add(obj);
            }
        }

        public IObjectsCollection Assemblies => assemblies;
        internal void AddAssembly(Sql2005Assembly obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Assembly])
            {
                // The condition comes down to "not a system object, or LoadSystemObjects is on".
                // Built-in assemblies are therefore kept only when system objects are requested.
                if (!obj.IsSystemObject ||
                    (obj.IsSystemObject && FormatProvider.Options.LoadSystemObjects))
                {
	                objects.Add(obj);
	                assemblies.Add(obj);
                }
            }
        }

        public IObjectsCollection FulltextCatalogs => fulltextCatalogs;
        internal void AddFulltextCatalog(SqlFulltextCatalog obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.FulltextCatalog])
            {
	            fulltextCatalogs.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection XmlSchemaCollections => xmlSchemaCollections;

        internal void AddXmlSchemaCollection(Sql2005XmlSchemaCollection obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.XmlSchemaCollection])
            {
                xmlSchemaCollections.Add(obj);
                objects.Add(obj);
            }
        }

        public IObjectsCollection Synonyms => synonyms;

        internal void AddSynonym(Sql2005Synonym obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Synonym])
            {
                synonyms.Add(obj);
                objects.Add(obj);
                // Synonyms enter topObjects only when their class is loaded, unlike AddTopObject,
                // which registers every object by id.
                topObjects.Add(obj.Id, obj);
            }
        }
        public IObjectsCollection PartitionFunctions => partitionFunctions;

        internal void AddPartitionFunction(Sql2005PartitionFunction obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.PartitionFunction])
            {
                partitionFunctions.Add(obj);
                objects.Add(obj);
            }
        }
        public IObjectsCollection PartitionSchemes => partitionSchemes;

        internal void AddPartitionScheme(Sql2005DataSpace obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.PartitionScheme])
            {
                partitionSchemes.Add(obj);
                objects.Add(obj);
            }
        }

        public IObjectsCollection DDLTriggers => ddlTriggers;

        internal void AddDdlTrigger(Sql2005DDLTrigger obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.DDLTrigger])
            {
                objects.Add(obj);
                ddlTriggers.Add(obj);
            }
        }

        public IObjectsCollection MessageTypes => messageTypes;

        internal void AddMessageType(Sql2005MessageType obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.MessageType])
            {
                // Message types are filtered for system objects in the same way as assemblies.
                if (!obj.IsSystemObject ||
                    (obj.IsSystemObject && FormatProvider.Options.LoadSystemObjects))
                {
	                messageTypes.Add(obj);
	                objects.Add(obj);
                }
            }
        }

        public IObjectsCollection Certificates => certificates;
        internal void AddCertificate(Sql2005Certificate obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Certificate])
            {
	            certificates.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection SymmetricKeys => symmetricKeys;
        internal void AddSymmetricKey(Sql2005SymmetricKey obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.SymmetricKey])
            {
	            symmetricKeys.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection AsymmetricKeys => asymmetricKeys;
        internal void AddAsymmetricKey(Sql2005AsymmetricKey obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.AsymmetricKey])
            {
	            asymmetricKeys.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection Permissions => permissions;
        public IObjectsCollection Contracts => contracts;
        internal void AddContract(Sql2005Contract obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Contract])
            {
                // Contracts are filtered for system objects in the same way as message types.
                if (!obj.IsSystemObject ||
                    (obj.IsSystemObject && FormatProvider.Options.LoadSystemObjects))
                {
	                contracts.Add(obj);
	                objects.Add(obj);
                }

            }
        }

        public IObjectsCollection Credentials => credentials;
        internal void AddCredential(Sql2005Credential obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Credential])
            {
	            credentials.Add(obj);
	            objects.Add(obj);
            }
        }
        
        public IObjectsCollection SecurityPolicies => securityPolicies;
        internal void AddSecurityPolicy(Sql2016SecurityPolicy obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.SecurityPolicy])
            {
	            securityPolicies.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection ExternalResourcePools => externalResourcePools;
        internal void AddExternalResourcePool(Sql2016ExternalResourcePool obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.ExternalResourcePool])
            {
                externalResourcePools.Add(obj);
                objects.Add(obj);
            }
        }

        public IObjectsCollection DatabaseScopedCredentials => databaseScopedCredentials;
        internal void AddDatabaseScopedCredential(Sql2016DatabaseScopedCredential obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.DatabaseScopedCredential])
            {
                databaseScopedCredentials.Add(obj);
                objects.Add(obj);
            }
        }

        public IObjectsCollection EventNotifications => eventNotifications;
        internal void AddEventNotification(Sql2005EventNotification obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.EventNotification])
            {
	            eventNotifications.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection Queues => queues;
        internal void AddQueue(Sql2005Queue obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Queue])
            {
	            queues.Add(obj);
	            objects.Add(obj);
	            // As with synonyms, a queue is added to topObjects only when queues are loaded.
	            topObjects.Add(obj.Id, obj);
            }
        }

        public IObjectsCollection Routes => routes;
        internal void AddRoute(Sql2005Route obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Route])
            {
	            routes.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection Services => services;
        internal void AddService(Sql2005Service obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.Service])
            {
	            services.Add(obj);
	            objects.Add(obj);
            }
        }

        public IObjectsCollection RemoteServiceBindings => remoteServiceBindings;
        internal void AddRemoteServiceBinding(Sql2005RemoteServiceBinding obj)
        {
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.RemoteServiceBinding])
            {
                remoteServiceBindings.Add(obj);
                objects.Add(obj);
            }
        }

        public IObjectsCollection FulltextStopLists => fulltextStopLists;
        internal void AddFulltextStopList(Sql2008FullTextStopList obj)
        {
            // The formatter is assigned here, during registration, before the object is stored.
            obj.Formater = m_formatProvider;
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.FulltextStopList])
            {
                fulltextStopLists.Add(obj);
                objects.Add(obj);
            }
        }
        public IObjectsCollection SearchPropertyLists => searchPropertyLists;
        internal void AddSearchPropertyList(Sql2012SearchPropertyList obj)
        {
            obj.Formater = m_formatProvider;
            objectsById.Add(obj);
            if (FormatProvider.Options.Load[SqlObjClass.SearchPropertyList])
            {
                searchPropertyLists.Add(obj);
                objects.Add(obj);
            }
        }

        internal void AddExternalDataSource(Sql2016ExternalDataSource obj)
        {
            obj.Formater = m_formatProvider;
            // External data sources have a separate by-id map and are not added to objectsById.
            externalDataSourcesById.Add(obj.Id, obj);
            if (FormatProvider.Options.Load[SqlObjClass.ExternalDataSource])
            {
                externalDataSources.Add(obj);
                objects.Add(obj);
            }
        }
        internal void AddExternalFileFormat(Sql2016ExternalFileFormat obj)
        {
            obj.Formater = m_formatProvider;
            // External file formats also have a separate by-id map and are not added to
            // objectsById.
            externalFileFormatsById.Add(obj.Id, obj);
            if (FormatProvider.Options.Load[SqlObjClass.ExternalFileFormat])
            {
                externalFileFormats.Add(obj);
                objects.Add(obj);
            }
        }
        public IObjectsCollection Objects => objects;

        /// <summary>
        /// Returns database objects' collection by passed object class
        /// </summary>
        /// <param name="objectClass">Database object class</param>
        /// <returns>Database objects' collection</returns>
        public IObjectsCollection GetCollectionByObjectClass(SqlObjClass objectClass)
        {
            // Returns null for a class with no collection.
            if (!CollectionsByObjectClass.ContainsKey(objectClass))
            {
                return null;
            }
            return CollectionsByObjectClass[objectClass];
        }

        public ObjectsCollection FileGroups => filegroups;

		public ObjectsCollection Files => files;

		/// <summary>
		/// The path is built on first access and cached in a static field, so all instances share
		/// one value. The folder is not created here.
		/// </summary>
		private static string TempDir {
            get 
            {
                if (s_tempDir == null) 
                {
                    // For example, the result is the local application data folder with SelsaRen
                    // and then Scripting appended as subfolders.
                    s_tempDir = 
		                System.IO.Path.Combine(
		                    System.IO.Path.Combine(
		                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
		                        "SelsaRen"),
		                    "Scripting");
                }
                return s_tempDir; 
            }
        }
    }
}
