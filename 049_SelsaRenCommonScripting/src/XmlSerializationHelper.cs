using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Data.SqlTypes;
using System.Collections;
using System.Globalization;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Utility class that helps with xml serialization and deserialzation
    /// </summary>
    public abstract class XmlSerializationHelper
    {
        #region Xml_serialization_helper_fields

        //this the active scripting object
        private static Scripting scripting;

        // cache
        private static readonly Type xmlSerializableAttributeAttributeType = typeof(XmlSerializableAttributeAttribute);
        private static readonly Type xmlSerializableMemberAttributeType = typeof(XmlSerializableMemberAttribute);
        private static readonly Type xmlSerializableListAttributeType = typeof(XmlSerializableListAttribute);
        private static readonly Type xmlSerializableByteArrayAttributeType = typeof(XmlSerializableByteArrayAttribute);
        /// <summary>
        /// Lists of reflected members per type, keyed by the type. Access is not synchronized.
        /// </summary>
        private static readonly Dictionary<Type, List<CacheItem>> cache = new Dictionary<Type, List<CacheItem>>();

        #endregion Xml_serialization_helper_fields

        #region CacheItem
        /// <summary>
        /// One serializable property or non-public field plus the attribute that marked it. Sorting
        /// is by element name, and a null name sorts first.
        /// </summary>
        private class CacheItem : IComparable<CacheItem>
        {
            private readonly string elementName;
            private readonly PropertyInfo property;
            private readonly FieldInfo field;
            private readonly Attribute attribute;

            public CacheItem(PropertyInfo property, Attribute attribute)
            {
                this.property = property;
                this.attribute = attribute;
                // Member attributes with no explicit name leave this null, because the name comes
                // from the value at run time. GetAttribute works it out again for each read.
                elementName = GetXmlElementName(this, attribute, null);
            }

            public CacheItem(FieldInfo field, Attribute attribute)
            {
                this.field = field;
                this.attribute = attribute;
                this.elementName = GetXmlElementName(this, attribute, null);
            }

            public Attribute Attribute
            {
                get { return attribute; }
            }

            public string ElementName
            {
                get { return elementName; }
            }

            internal string Name
            {
                get
                {
                    if (property != null)
                        return property.Name;
                    else if (field != null)
                        return field.Name;

                    return string.Empty;
                }
            }

            internal Type PropertyType
            {
                get
                {
                    if (property != null)
                        return property.PropertyType;
                    else if (field != null)
                        return field.FieldType;
                    return null;
                }
            }

            internal bool CanWrite
            {
                get
                {
                    if (property != null)
                        return property.CanWrite;
                    else if (field != null)
                        return true;
                    return false;
                }
            }

            internal object GetValue(object obj, object[] index)
            {
                if (property != null)
                    return property.GetValue(obj, index);
                else if (field != null)
                    return field.GetValue(obj);

                return null;
            }

            internal void SetValue(object obj, object value, object[] index)
            {
                if (property != null)
                {
                    // Enum values round-trip as their names, so they are parsed back here, for
                    // fields as well.
                    if (property.PropertyType.IsEnum)
                        value = Enum.Parse(property.PropertyType, value.ToString());

                    property.SetValue(obj, value, index);
                }
                if (field != null)
                {
                    if (field.FieldType.IsEnum && value != null)
                        value = Enum.Parse(field.FieldType, value.ToString());
                    field.SetValue(obj, value);
                }
            }

            #region IComparable<CacheItem> Members

            public int CompareTo(CacheItem other)
            {
                string first = elementName;
                string second = other.elementName;

                if (first == null)
                {
                    if (second == null)
                        return 0;
                    else
                        return -1;
                }

                if (second == null)
                    return 1;

                return first.CompareTo(second);
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Static and shared by every caller, so file group lookups during a load go to whichever
        /// scripting object was set last.
        /// </summary>
        internal static void SetActiveScripting(Scripting activeScripting)
        {
            scripting = activeScripting;
        }

        /// <summary>
        /// Encodes the value that my be written to xml
        /// </summary>
        /// <param name="value"></param>
        public static string XmlEncode(string value)
        {
            string result = value;
            if (result == null)
                result = string.Empty;
            else
            {
                // The ampersand must be replaced first, or the entities added by the later
                // replacements would be escaped a second time.
                result = result.Replace("&", "&amp;");
                result = result.Replace("<", "&lt;");
                result = result.Replace(">", "&gt;");
                result = result.Replace("'", "&apos;");
                result = result.Replace("\"", "&quot;");
            }

            return result;
        }

        /// <summary>
        /// Encodes the value's string representation with XmlEncode(string) method
        /// This method is useful for other types that do not provide streaming writing
        /// to output stream
        /// </summary>
        /// <param name="value"></param>
        public static string XmlEncode(object value)
        {
            return XmlEncode(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A null object writes nothing. Scalar attributes are written in a first pass because
        /// XmlWriter only accepts attributes before any child element is started.
        /// </summary>
        public static void ObjectToXml(XmlWriter xmlWriter, object obj, string createElementName)
        {
            if (obj == null)
                return;

            Type objType = obj.GetType();

            // there is no need for try-catch block here, because this method is called
            // from within another try-catch block

            //writing the element name of the object to xml
            xmlWriter.WriteStartElement(string.IsNullOrEmpty(createElementName) ? objType.Name : createElementName);

            //write all properties that are marked as XmlSerializeAttributeAttribute
            //these are the properties that has value of some kind (int, string, bool ...)
            //write them as attributes of the node (name="value")
            foreach (CacheItem item in GetAttributes(objType))
            {
                Attribute attribute = item.Attribute;

                if (attribute.GetType() == xmlSerializableAttributeAttributeType)
                {
                    XmlSerializableAttributeAttribute attr = attribute as XmlSerializableAttributeAttribute;
                    object value = item.GetValue(obj, null);
                    if (value != null)
                    {
                        string name = attr.IsXmlAttributeNameDefined ? attr.XmlAttributeName : item.Name;
                        // Every attribute value is base64 of UTF-8 text, so readers must decode it
                        // with GetDecodedValue.
                        xmlWriter.WriteAttributeString(name, GetEncodedValue(value));
                    }
                }
            }

             // write all properties that are marked with XmlSerializableMemberAttribubte
            //these are the properties that are other objects which inherit from XmlObject
            foreach (CacheItem item in GetAttributes(objType))
            {
                Attribute attribute = item.Attribute;

                if (attribute.GetType() == xmlSerializableMemberAttributeType)
                {
                    IXmlSerializable member = item.GetValue(obj, null) as IXmlSerializable;
                    if (member != null)
                    {
                        XmlSerializableMemberAttribute attr = attribute as XmlSerializableMemberAttribute;
                        string name = attr.IsXmlElementNameDefined ? attr.XmlElementName : member.XmlElementName;
                        member.ToXml(xmlWriter,name);
                    }
                }
                else if (attribute.GetType() == xmlSerializableListAttributeType)
                {
                    IList member = item.GetValue(obj, null) as IList;
                    if (member != null)
                    {
                        XmlSerializableListAttribute attr = attribute as XmlSerializableListAttribute;
                        string name = attr.IsXmlElementNameDefined ? attr.XmlElementName : item.Name;

                        xmlWriter.WriteStartElement(name);
                        foreach (object o in member)
                        {
                            //write list elements
                            xmlWriter.WriteStartElement("ListElement");
                            xmlWriter.WriteAttributeString("Value", GetEncodedValue(o));
                            xmlWriter.WriteEndElement(); // end element
                        }
                        xmlWriter.WriteEndElement(); // end element
                    }
                }
                else if (attribute.GetType() == xmlSerializableByteArrayAttributeType)
                {
                    //handle the binary content
                    IList member = item.GetValue(obj, null) as IList;
                    if (member != null)
                    {
                        XmlSerializableByteArrayAttribute attr = attribute as XmlSerializableByteArrayAttribute;
                        string name = attr.IsXmlElementNameDefined ? attr.XmlElementName : item.Name;

                        xmlWriter.WriteStartElement(name);
                        // Two hex digits per byte, so for example bytes {0x0A, 0xFF} become
                        // "0AFF". The capacity here is only the byte count, so the builder may
                        // grow once.
                        StringBuilder builder = new StringBuilder(member.Count);
                        foreach (byte o in member)
                        {
                            builder.Append(o.ToString("X2"));
                        }
                        // The hex text is base64-encoded inside the CDATA section, and
                        // LoadFromXmlByteArray reverses both steps.
                        xmlWriter.WriteCData(GetEncodedValue(builder.ToString()));
                        xmlWriter.WriteEndElement(); // end element
                    }
                }
            }
            xmlWriter.WriteEndElement(); //end entry object
        }

        /// <summary>
        /// Returns the object from the proper type of the string representation of the object
        /// </summary>
        /// <param name="objectType">
        /// a type that value has to be parsed to, the type has to have type decoded (with GetDecoded method) 
        /// </param>
        /// <param name="value">a string representation of the value</param>
        /// <returns>a value of the specified type filed with proper data</returns>
        ///<exception cref="ArgumentException"><c>ArgumentException</c>
        /// <c>FormatException</c>
        /// <c>NotSupportedException</c>
        /// <c>OverflowException</c>
        /// <c>ApplicationException</c>
        public static object GetAppropriateValue(Type objectType, string value)
        {
            try
            {
                if (objectType == typeof(int))
                {
                    return int.Parse(value);
                }
                else if (objectType == typeof(short))
                {
                    return short.Parse(value);
                }
                else if (objectType == typeof(long))
                {
                    return long.Parse(value);
                }
                else if (objectType == typeof(ulong))
                {
                    return ulong.Parse(value);
                }
                else if (objectType == typeof(string))
                {
                    return value;
                }
                else if (objectType == typeof(byte))
                {
                    return byte.Parse(value);
                }
                else if (objectType == typeof(DateTime))
                {
                    // converting from a literal string to a DateTime is not clear cut,
                    // particularly if there may be ambiguity arising from regional and
                    // culture settings

                    // it appears that UTC is being returned as the property value from the DB
                    // so use the ISO format
                    DateTime dateTime;
                    // Same pattern that GetEncodedValue writes, so values this code serialized
                    // parse here first and do not depend on culture.
                    bool couldParse = DateTime.TryParseExact(value, "MM/dd/yyyy HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime);
                    if (couldParse)
                        return dateTime;

                    //first try to parse using invariant culture
                    try
                    {
                        dateTime = DateTime.Parse(value, CultureInfo.InvariantCulture);
                        couldParse = true;
                    }
                    catch (ArgumentException) { couldParse = false; }
                    catch (FormatException) { couldParse = false; }
                    catch (OverflowException) { couldParse = false; }
                    catch (NotSupportedException) { couldParse = false; }
                    if (couldParse)
                        return dateTime;

                    //if the invariant culture fails, try all of the other culture formats that we can support
                    CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
                    foreach (CultureInfo culture in cultures)
                    {
                        couldParse = true;
                        try
                        {
                            dateTime = DateTime.Parse(value, culture);
                        }
                        catch (ArgumentException) { couldParse = false; }
                        catch (FormatException) { couldParse = false; }
                        catch (NotSupportedException) { couldParse = false; }
                        catch (OverflowException) { couldParse = false; }
                        if (couldParse)
                            break;
                    }

                    if (!couldParse)
                        throw new ApplicationException(Properties.Resources.CANTCONVERTDATETIME);
                 
                    return dateTime;
                }
                else if (objectType == typeof(double))
                {
                    return double.Parse(value, CultureInfo.InvariantCulture);
                }
                else if (objectType == typeof(decimal))
                {
                    return decimal.Parse(value, CultureInfo.InvariantCulture);
                }
                else if (objectType == typeof(bool))
                {
                    return bool.Parse(value);
                }
                else if (objectType == typeof(byte[]))
                {
                    // This returns a char[], not a byte[]. Byte data normally goes through
                    // Hex2Byte or a list of bytes instead.
                    return value.ToCharArray();
                }
                else if (objectType == typeof(Guid))
                {
                    return new Guid(value);
                }
                else if (objectType == typeof(DBNull))
                {
                    return DBNull.Value;
                }
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (FormatException)
            {
                throw;
            }
            catch (NotSupportedException)
            {
                throw;
            }
            catch (OverflowException)
            {
                throw;
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ApplicationException("Internal error", e);
            }

            // default
            return value;
        }

        /// <summary>
        /// Encodes the specified object. The object has to have the ToString() method invoked. Additional converter will use the <c>InvariantCulture</c>  to convert the object to string representation (for example double.ToString).
        /// </summary>
        /// <param name="obj">An object that represents a value type to be encoded. The obj.ToString() has to establish the value that represents the actual value of the object</param>
        public static string GetEncodedValue(object obj)
        {
            // Strings skip Convert.ToString, and a null string would throw inside GetBytes.
            // Callers only pass non-null values.
            if (obj is string)
                return ToBase64String((string)obj);

            string valueAsString;

            if (obj is DateTime)
                valueAsString = ((DateTime)obj).ToString("MM/dd/yyyy HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo);
            else
                valueAsString = Convert.ToString(obj, CultureInfo.InvariantCulture);

            return ToBase64String(valueAsString);
        }

        /// <summary>
        /// Returns the value of the given and encoded property
        /// </summary>
        /// <param name="objectType">
        /// A type that has value as value of the property, it is used for deconversion to Boolean, Int32... String is default
        /// </param>
        /// <param name="stringToDecode"></param>
        public static object GetDecodedValue(Type objectType, string stringToDecode)
        {
            return GetAppropriateValue(objectType,FromBase64String(stringToDecode));
        }

        /// <summary>
        /// Converts the value into a base 64 encoded string
        /// </summary>
        /// <param name="stringToConvert">value to convert into a base 64 encoded string representation</param>
        /// <returns>returns the base64 encoded string representation</returns>
        public static string ToBase64String(string stringToConvert)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(stringToConvert));
        }

        /// <summary>
        /// Converts the string to the value
        /// </summary>
        /// <param name="stringToConvert">base 64 encoded string</param>
        public static string FromBase64String(string stringToConvert)
        {
            // Throws FormatException on invalid base64. A null argument throws as well, which
            // affects the public GetAttribute below.
            return Encoding.UTF8.GetString(Convert.FromBase64String(stringToConvert));
        }

        /// <summary>
        /// Some classes have attributes that changes object types
        /// </summary>
        /// <param name="obj">sql object that is created</param>
        /// <param name="reader">xml reader that has postion at the xmlElementName start element</param>
        private static void ProcessSpecialAttributes(object obj, XmlReader reader) {
            if (scripting == null)
                return;
            String attribute;

            //determine the compatibility level that has to be used to add file group in the
            //collection of file groups in the active scripting, the collection is a dictionary, no dublicates
            //are allowed, the Disco this will be applied to, is fileGroup, no need to check for VersionFlag
            ScriptCompatibilityLevel fileGroupCompatibilityLevel = (scripting.Description.ServerVersion < 90 ? ScriptCompatibilityLevel.Sql2000 : ScriptCompatibilityLevel.Sql2005);

            if (obj is SqlTable) {
                //check if the fileGroupId exists
                if (reader.GetAttribute("FileGroupId") == null) { //it does not exists read the filegroup name
                    attribute = reader.GetAttribute("FileGroup");
                    if (attribute != null)
                        ((SqlTable)obj).FileGroupId = scripting.AddFileGroupIfNotExists(attribute, fileGroupCompatibilityLevel);

                    attribute = reader.GetAttribute("FileGroupImage");
                    if (attribute != null)
                        ((SqlTable)obj).FileGroupImageId = scripting.AddFileGroupIfNotExists(attribute, fileGroupCompatibilityLevel);
                }
            } else if (obj is SqlPrimaryKey) {
                if (reader.GetAttribute("FileGroupId") == null) {
                    attribute = reader.GetAttribute("FileGroup");
                    if (attribute != null)
                        ((SqlPrimaryKey)obj).FileGroupId = scripting.AddFileGroupIfNotExists(attribute, fileGroupCompatibilityLevel);
                }
            } else if (obj is SqlIndex) {
                if (reader.GetAttribute("FileGroupId") == null) {
                    attribute = reader.GetAttribute("FileGroup");
                    if (attribute != null)
                        ((SqlIndex)obj).FileGroupId = scripting.AddFileGroupIfNotExists(attribute, fileGroupCompatibilityLevel);
                }
            } else if (obj is SqlUnique) {
                if (reader.GetAttribute("FileGroupId") == null) {
                    attribute = reader.GetAttribute("FileGroup");
                    if (attribute != null)
                        ((SqlUnique)obj).FileGroupId = scripting.AddFileGroupIfNotExists(attribute, fileGroupCompatibilityLevel);
                }
            }
        }

        private static void ProcessFileGroupsOfPartitionScheme(Sql2005PartitionScheme obj, XmlReader reader) {
            if (scripting == null)
                return;

            if (reader.IsEmptyElement){
                reader.Read();
                return;
            }

            // The reader sits on the FileGroups start element. Each child one level deeper is
            // skipped in turn until the end tag brings the depth back.
            int Root = reader.Depth;

            reader.ReadStartElement();
            while (Root <= reader.Depth - 1) {
                string fileGroup = reader.GetAttribute("Value");
                if (fileGroup != null) {
                    obj.FileGroupIds.Add(scripting.AddFileGroupIfNotExists(fileGroup, ScriptCompatibilityLevel.Sql2005));
                }

                reader.Skip();
            }
            reader.ReadEndElement();
        }

        public static void ObjectFromXml(object obj, XmlReader reader)
        {
            if (obj == null)
                return;
            try
            {
                // Depth of this object's own element. Children are exactly one level deeper, and
                // the loop ends when ReadStartElement/Skip returns the reader to this depth at the
                // end tag.
                int root = reader.Depth;

                // read attributes of the object
                if (reader.HasAttributes)
                {
                    foreach (CacheItem item in GetAttributes(obj.GetType()))
                    {
                        if (item.Attribute.GetType() == xmlSerializableAttributeAttributeType)
                        {
                            LoadFromXmlAttribute(obj, item, reader, item.ElementName);
                        }
                    }

                    // Runs after the attributes are loaded, so names resolved into file group ids
                    // here override any id set by the generic pass.
                    ProcessSpecialAttributes(obj, reader);
                }

                // exit here there is no child elements
                if (reader.IsEmptyElement)
                {
                    // The reader must be moved past an empty element here, since ReadEndElement
                    // would fail without a matching end tag.
                    reader.Read();
                    return;
                }

                // skip over the start element
                reader.ReadStartElement();

                //read all other elements (that are XmlSerializableAttributes only)
                while (root <= reader.Depth - 1)
                {
                    CacheItem item;
                    Attribute attribute;

                    // Unknown child elements are skipped, except for the partition-scheme
                    // FileGroups list, which has no attribute mapping.
                    GetAttribute(obj.GetType(), obj, reader.Name, out item, out attribute);

                    if ((item != null) && (attribute != null))
                    {
                        if ((attribute.GetType() == xmlSerializableMemberAttributeType))
                            LoadFromXmlMember(obj, item, reader);
                        else if ((attribute.GetType() == xmlSerializableListAttributeType))
                            LoadFromXmlList(obj, item, attribute, reader);
                        else if ((attribute.GetType() == xmlSerializableByteArrayAttributeType))
                            LoadFromXmlByteArray(obj, item, reader);
                        else
                            reader.Skip();

                    }
                    else {
                        if (reader.Name == "FileGroups" && obj is Sql2005PartitionScheme) {
                            ProcessFileGroupsOfPartitionScheme((Sql2005PartitionScheme)obj, reader);
                        } else {
                            reader.Skip();
                        }
                    }
                }
                reader.ReadEndElement();
            }
            catch (Exception ex)
            {
                // Every failure is wrapped in a SnapshotException, including ones from nested
                // member loads, so inner errors arrive wrapped at each level.
                if (ex.GetType() == typeof(OutOfMemoryException))
                    throw new SnapshotException(ex.Message, ex);
                else
                    throw new SnapshotException(ex);
            }
        }

        private static List<CacheItem> GetAttributes(Type type)
        {
            List<CacheItem> attributeList;

            // Filled the first time a type is seen and then reused. The list order follows
            // reflection order and is not sorted.
            if (!cache.TryGetValue(type, out attributeList))
            {
                attributeList = new List<CacheItem>();

                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    foreach (Attribute a in p.GetCustomAttributes(true))
                        if (a.GetType() == xmlSerializableAttributeAttributeType ||
                            a.GetType() == xmlSerializableMemberAttributeType ||
                            a.GetType() == xmlSerializableListAttributeType ||
                            a.GetType() == xmlSerializableByteArrayAttributeType)
                        {
                            CacheItem item = new CacheItem(p, a);
                            attributeList.Add(item);
                        }
                }

                // Only non-public fields are read, and only those marked as plain attributes.
                // Lists and members on fields are not picked up.
                foreach (FieldInfo f in GetFields(type, BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    foreach (Attribute a in f.GetCustomAttributes(true))
                        if (a.GetType() == xmlSerializableAttributeAttributeType)
                        {
                            CacheItem item = new CacheItem(f, a);
                            attributeList.Add(item);
                        }
                }

                cache.Add(type, attributeList);
            }

            return attributeList;
        }

        /// <summary>
        /// FieldInfo[] FieldInfo.GetFields(BindingFlags bindingAttr) returned empty array. 
        /// Tested on non public fields in: Oracle Table
        /// </summary>
        /// <param name="type"></param>
        /// <param name="bindingAttr"></param>
        private static List<FieldInfo> GetFields(Type type, BindingFlags bindingAttr) {
            List<FieldInfo> list = new List<FieldInfo>();
            // GetFields with NonPublic does not return private fields declared on base types, so
            // the hierarchy is walked by hand, stopping before SqlObject.
            while (type != null && type != typeof(SqlObject)) {
                foreach (FieldInfo f in type.GetFields(bindingAttr)) {
                    if (!list.Exists(delegate(FieldInfo x) { return x.DeclaringType == f.DeclaringType && x.Name == f.Name; }))
                        list.Add(f);
                }
                type = type.BaseType;
            }

            return list;
        }

        /// <summary>
        /// Gets the xmlElemenet for the given item, the attribute, and the owner instance
        /// </summary>
        /// <param name="item">Cacheitem that represents the field</param>
        /// <param name="attribute">attribute of the object (XMLSerializableAttribute, XMLSerializableMemberAttribute, XMLSerializableListAttribut, XMLSerializableByteArrayAttribute</param>
        /// <param name="obj">The object thar represents owner instance (can be null)</param>
        private static string GetXmlElementName(CacheItem item, Attribute attribute, object obj)
        {
            String name = null;
            // These two names are fixed regardless of the attribute. Affinity is written as
            // ExternalResourcePoolAffinity.
            if (item.Name == "FulltextIndex")
                return item.Name;

            if (item.Name == "Affinity") {
                return "ExternalResourcePoolAffinity";
            }

            if (attribute.GetType() == xmlSerializableAttributeAttributeType)
            {
                XmlSerializableAttributeAttribute a = attribute as XmlSerializableAttributeAttribute;
                name = a.IsXmlAttributeNameDefined ? a.XmlAttributeName : item.Name;
            }
            else if (attribute.GetType() == xmlSerializableMemberAttributeType)
            {
                if (obj != null)
                {
                    // For a member attribute with no explicit name, the element name is the
                    // current value's XmlElementName. A null owner or a null value gives a null
                    // name.
                    IXmlSerializable member = item.GetValue(obj, null) as IXmlSerializable;
                    if (member != null)
                    {
                        XmlSerializableMemberAttribute a = attribute as XmlSerializableMemberAttribute;
                        name = a.IsXmlElementNameDefined ? a.XmlElementName : member.XmlElementName;
                    }
                }
            }
            else if (attribute.GetType() == xmlSerializableListAttributeType)
            {
                XmlSerializableListAttribute a = attribute as XmlSerializableListAttribute;
                name = a.IsXmlElementNameDefined ? a.XmlElementName : item.Name;
            }
            else if (attribute.GetType() == xmlSerializableByteArrayAttributeType)
            {
                XmlSerializableByteArrayAttribute a = attribute as XmlSerializableByteArrayAttribute;
                name = a.IsXmlElementNameDefined ? a.XmlElementName : item.Name;
            }

            return name;
        }

        private static IXmlSerializable SetFulltextIndex(CacheItem item, object obj) {
            SqlFulltextIndex FulltextIndex = null;
            SqlObject sqlObject = obj as SqlObject;
            // The most specific interface is checked first, because later-version objects may also
            // implement the earlier interfaces.
            if (obj is ISql2012Object) {
                FulltextIndex = new Sql2012FulltextIndex();
            } else if (obj is ISql2008Object) {
                FulltextIndex = new Sql2008FulltextIndex();
            } else if (obj is ISql2005Object) {
                FulltextIndex = new Sql2005FulltextIndex();
            } else if (obj is ISqlObject) {
                FulltextIndex = new SqlFulltextIndex();
            }

            if (FulltextIndex != null) {
                // An object that implements ISqlObject but is not a SqlObject would throw a null
                // reference here.
                FulltextIndex.Formater = sqlObject.Formater;
                FulltextIndex.Parent = sqlObject;
            }

            // Sets the property even when no index type matched, in which case it becomes null.
            item.SetValue(obj, FulltextIndex, null);

            return FulltextIndex;
        }

        /// <summary>
        /// Gets the attribute for xml element name from the given type and the given instance
        /// </summary>
        /// <param name="type">a type of the object that instance is owner of the specified property</param>
        /// <param name="obj">Instance that has the property</param>
        /// <param name="name">Xml element name (the actual potential value of the property)</param>
        /// <param name="item">out (returned) item</param>
        /// <param name="attribute">out (returned) attribute</param>
        private static void GetAttribute(Type type, object obj, string name, out CacheItem item, out Attribute attribute)
        {
            item = null;
            attribute = null;

            List<CacheItem> cacheItems = GetAttributes(type);
            if (cacheItems != null)
            {
                int index = -1;
                // Returns the first match in list order. Items with no cached name are resolved
                // against the live value on each call.
                for (int i = 0; i < cacheItems.Count; i++) {
                    if (cacheItems[i].ElementName != null) {
                        if (cacheItems[i].ElementName != name)
                            continue;

                        index = i;
                        break;
                    } else {
                        if (GetXmlElementName(cacheItems[i], cacheItems[i].Attribute, obj) == name) {
                            index = i;
                            break;
                        }
                    }
                }
            
                if (index >= 0)
                {
                    item = cacheItems[index];
                    attribute = cacheItems[index].Attribute;
                }
            }
        }

        /// <summary>
        /// Loads the byte[] stream from xml with the given item and reader
        /// </summary>
        /// <param name="obj">Instance that has the property</param>
        /// <param name="item">Item that represents the field in CDATA</param>
        /// <param name="reader">Reader</param>
        private static void LoadFromXmlByteArray(object obj, CacheItem item, XmlReader reader) 
        {
            if (!reader.IsEmptyElement)
            {
                // Depth of the child nodes, meaning CDATA or ListElement entries, once the start
                // tag is consumed.
                int root = reader.Depth + 1;

                reader.ReadStartElement();

                if (reader.NodeType == XmlNodeType.CDATA)
                {
                    // Current format is CDATA holding base64 of hex text. Any other content is
                    // read as a list of base64 byte values.
                    item.SetValue(obj, Hex2Byte((string)GetDecodedValue(typeof(string), reader.Value)), null);
                    reader.Read();
                }
                else
                {
                    // A new attribute is created only to carry the byte element type for decoding.
                    ArrayList list = LoadFromXmlListBody(reader, root, new XmlSerializableListAttribute(typeof(byte)));
                    SetArrayProperty(item, obj, list);
                }
                reader.ReadEndElement();
            }
            else
                reader.Read();
        }

        /// <summary>
        /// Loads the list from reader with the given item and attribute
        /// </summary>
        /// <param name="obj">Instance that has the property</param>
        /// <param name="item">Item that represents the list</param>
        /// <param name="attribute">
        /// A reference to the specified XmlSerializableListAttribute that is attribute of the given item
        /// </param>
        /// <param name="reader">Reader</param>
        private static void LoadFromXmlList(object obj, CacheItem item, Attribute attribute, XmlReader reader) {
            ArrayList list = new ArrayList();
            XmlSerializableListAttribute listAttribute = attribute as XmlSerializableListAttribute;
            if (!reader.IsEmptyElement) {
                int root = reader.Depth + 1;

                reader.ReadStartElement();
                list = LoadFromXmlListBody(reader, root, listAttribute);
                reader.ReadEndElement();
            } else
                reader.Read();

            // An empty element still reaches here with an empty list, so a null property still
            // gets an empty instance.
            SetArrayProperty(item, obj, list);
        }

        private static void SetArrayProperty(CacheItem item, object obj, ArrayList list) {
            object value = item.GetValue(obj, null);
            if (value == null && item.CanWrite) {
                // An (int) constructor is tried first so arrays get their exact length. Otherwise
                // a parameterless constructor is used, as for ArrayList.
                Type[] types = new Type[] { typeof(Int32) };
                ConstructorInfo constructor = item.PropertyType.GetConstructor(types);
                if (constructor != null) {
                    object[] parameters = new object[] { list.Count };
                    object o = constructor.Invoke(parameters);
                    item.SetValue(obj, o, null);
                    value = item.GetValue(obj, null);
                } else {
                    constructor = item.PropertyType.GetConstructor(Type.EmptyTypes);
                    if (constructor != null) {
                        object o = constructor.Invoke(null);
                        item.SetValue(obj, o, null);
                        value = item.GetValue(obj, null);
                    }
                }
            }

            if (value != null) {
                //Array of Elements Column[] or CheckConstantNessCol[]
                IList v = value as IList;
                if (v != null) {
                    int i = 0;
                    foreach (object o in list) {
                        // An existing array is overwritten from index 0 and is not resized. A list
                        // shorter than the array leaves the tail untouched, and a longer one
                        // throws.
                        if (item.PropertyType.IsArray)//eg., Columns[],
                            v[i++] = o;
                        else //eg., ArrayList
                            v.Add(o);
                    }
                }
            }
        }

        private static ArrayList LoadFromXmlListBody(XmlReader reader, int depth, XmlSerializableListAttribute theAttribute)
        {
            ArrayList list = new ArrayList();

            // Stops at the first node at another depth, which is the parent's end tag. Nodes
            // without a Value are passed over.
            while (depth == reader.Depth)
            {
                if ((reader.Name == "ListElement") && (reader.GetAttribute("Value") != null))
                {
                    list.Add(GetDecodedValue(theAttribute.ListElementType, reader.GetAttribute("Value")));
                }
                reader.Read();
            }
            return list;
        }

        /// <summary>
        /// Loads the member from reader with the given item
        /// </summary>
        /// <param name="obj">Instance that has the property</param>
        /// <param name="item">Item that represents the member</param>
        /// <param name="reader">Reader</param>
        private static void LoadFromXmlMember(object obj, CacheItem item, XmlReader reader)
        {
            object member = item.GetValue(obj, null);

            // A missing full-text index is created to match the owner's version before loading.
            if (member == null && item.Name == "FulltextIndex")
                member = SetFulltextIndex(item, obj);

            object memberToUseInCurrentContext = member;
            /* Why this is done, and why it is only done for xmlSerializable Members? NB[1]
             * Sql2005Scripting::Database is not a subOBj, while its Schemas collection is a subObj,
             * and the Schema item of this generic collection is a subObj.
             * As the item is added to the collection, its Formatter is set. 
             * Yup! This collection will and should act as an event forwarder.
             * However, a Sql2005Scripting::Schema cos a Sql2005Scripting::Database which is not a subObj
             * and a Sql2005SqlObject will take on the formatter of quotes.bracket(1:1) since
             * SQLObject(tier1) obj and its ISubObject or Obj implemantions are not coded uniformly.
             * So the below stuff is necessary.
             */
            if (member == null && item.CanWrite) {
                ConstructorInfo constructor = item.PropertyType.GetConstructor(Type.EmptyTypes);
                if (constructor != null) {
                    object o = constructor.Invoke(null);
                    memberToUseInCurrentContext = o;
                }
            }

            IXmlSerializable xmlSerializable = memberToUseInCurrentContext as IXmlSerializable;
            if (xmlSerializable == null)
                return;

            if (obj is ISqlObject)
            {
                if (xmlSerializable is ISqlSubObject)
                {
                    ((ISqlSubObject)xmlSerializable).Formater = ((ISqlObject)obj).Formater;
                }
                else if (xmlSerializable is ISqlObject)
                {
                    ((ISqlObject)xmlSerializable).Formater = ((ISqlObject)obj).Formater;
                }
            }
            else {
                //bug fix
                //found it in XMLtoSQLInstance.Database.Schemas=may not solve all similar issues
                if (obj is ISqlSubObject) {
                    if (xmlSerializable is ISqlSubObject) {
                        ((ISqlSubObject)xmlSerializable).Formater = ((ISqlSubObject)obj).Formater;
                    } else if (xmlSerializable is ISqlObject) {
                        ((ISqlObject)xmlSerializable).Formater = ((ISqlSubObject)obj).Formater;
                    }
                }
            }

            xmlSerializable.FromXml(reader);

            if (member == null && item.CanWrite)
                item.SetValue(obj, memberToUseInCurrentContext, null);			
        }

        /// <summary>
        /// Loads the attribute from reader with the given item and the name
        /// </summary>
        /// <param name="obj">Instance that has the property</param>
        /// <param name="item">Item that represents the attribute</param>
        /// <param name="reader">Reader</param>
        /// <param name="name">Potential name of the attribute</param>
        private static void LoadFromXmlAttribute(object obj, CacheItem item, XmlReader reader, string name)
        {
            string attribute = reader.GetAttribute(name);
            if (attribute != null)
            {
                item.SetValue(obj, GetDecodedValue(item.PropertyType, attribute), null);
            }
        }

        /// <summary>
        /// Converts the hex digit to its value
        /// </summary>
        /// <param name="ch"></param>
        private static byte Hex2Byte(char ch)
        {
            if (ch >= 'a' && ch <= 'f')
            {
                return (byte)((uint)ch - (uint)'a' + 10);
            }

            if (ch >= 'A' && ch <= 'F')
            {
                return (byte)((uint)ch - (uint)'A' + 10);
            }

            if (ch >= '0' && ch <= '9')
            {
                return (byte)((uint)ch - (uint)'0');
            }

            // Characters that are not hex digits quietly count as 0.
            return (0);
        }

        /// <summary>
        /// Converts the two digits to byte (for example hexDigit 62 is converted to 98)
        /// </summary>
        /// <param name="ch1">hex digit</param>
        /// <param name="ch2">and another hex digit</param>
        private static byte Hex2Byte(char ch1, char ch2)
        {
            byte b1 = Hex2Byte(ch1);
            byte b2 = Hex2Byte(ch2);

            // The high nibble is shifted into the upper four bits, so for example '6','2' gives
            // 6<<4 + 2 = 98.
            return ((byte)(((byte)(b1 << 4)) + (byte)b2));
        }

        /// <summary>
        /// Converts the given string to array of bytes
        /// </summary>
        /// <param name="str">hex string</param>
        private static byte[] Hex2Byte(string str)
        {
            // An optional 0x prefix is removed. An odd-length string would read past the end and
            // throw.
            if (str.StartsWith("0x"))
                return Hex2Byte(str.Remove(0, 2));

            byte[] bytes = new byte[str.Length / 2];
            int j = 0, i = 0;
            while (i < str.Length)
            {
                char ch1 = str[i++];
                char ch2 = str[i++];

                bytes[j++] = Hex2Byte(ch1, ch2);
            }

            return (bytes);
        }

        /// <summary>
        /// Base64 decodes the value of the attible so it can be used in a boolean parse operation
        /// </summary>
        public static string GetAttribute(XmlReader xmlReader, string attributeName)
        {
            // The attribute must be present, since a missing one reaches Convert.FromBase64String
            // as null and throws.
            return FromBase64String(xmlReader.GetAttribute(attributeName));
        }
    }
}
