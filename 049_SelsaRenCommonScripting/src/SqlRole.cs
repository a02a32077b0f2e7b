/*
 * Turns metadata for database roles, rules, column lists and module bodies into T-SQL script text
 * written to a StreamWriter. A role keeps its members in a sorted dictionary, and that dictionary
 * drives the sp_addrolemember and sp_droprolemember output. RoleMembers is the XML-serializable
 * list: AddMember keeps it in step with the dictionary, and ApplySnapshot copies it back.
 * ColumnsCollection keeps columns in a sorted list keyed by name and renders them as
 * comma-separated definitions, names or bracketed names; it reads itself from XML through a
 * handler the caller supplies. SqlBody writes a module's text after passing it through OptedBody,
 * which handles owners, WITH ENCRYPTION, comments, Azure-incompatible options and blanks in a
 * fixed order; ScriptAlter also turns the first uncommented CREATE into ALTER.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Scripting
{
    public class SqlRole : SqlObject
    {
        /// <summary>
        /// Key and value are both the member name, so a name can appear only once. Members are
        /// enumerated in key order, which makes the scripted member statements come out sorted.
        /// Every scripting method reads this dictionary, not RoleMembers.
        /// </summary>
        private readonly SortedDictionary<string, string> m_members = new SortedDictionary<string, string>();

        /// <summary>
        /// Reachable only through the obsolete MembersList property.
        /// </summary>
        private readonly ArrayList m_membersList = new ArrayList();
        /// <summary>
        /// Serialized list of member names. ApplySnapshot copies it into m_members, and
        /// ClearMembers empties both collections together.
        /// </summary>
        private readonly ArrayList m_roleMembers = new ArrayList();
        private string m_ownerName = string.Empty;
        private string m_owningPrincipalName = string.Empty;

        /// <summary>
        /// IsSystemRole treats Id as a half-open range: MIN_SYSTEM_ROLE_ID is included and
        /// MAX_SYSTEM_ROLE_ID is not.
        /// </summary>
        private const int MIN_SYSTEM_ROLE_ID = 16384;
        private const int MAX_SYSTEM_ROLE_ID = 16400;
        private const string PUBLIC_ROLE_NAME = "public";

        /// <summary>
        /// Takes two format arguments that must already be quoted literals, because each
        /// placeholder is prefixed with N. The cursor walks the member rows that dbo.sysmembers
        /// lists for the role and drops each one with sp_droprolemember.
        /// </summary>
        public const string DROP_ROLE_MEMBERS =
            "DECLARE @member sysname \r\n" +
            "DECLARE CRMB CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n" +
            "	SELECT USER_NAME(memberuid) FROM dbo.sysmembers WHERE groupuid=USER_ID(N{0}) \r\n" +
            "\r\n" +
            "OPEN CRMB \r\n" +
            "FETCH CRMB INTO @member \r\n" +
            "WHILE @@FETCH_STATUS=0 \r\n" +
            "BEGIN \r\n" +
            "	EXEC sp_droprolemember N{1}, @member \r\n" +
            "	FETCH CRMB INTO @member \r\n" +
            "END \r\n" +
            "\r\n" +
            "CLOSE CRMB DEALLOCATE CRMB \r\n" +
            "\r\n" ;

        internal SqlRole()
        {
            objectClass = SqlObjClass.Role;
            InitOrder();
        }

        public override string ExistsStatement
        {
            // The N prefix makes the quoted name a Unicode literal. The issqlrole = 1 filter keeps
            // a user with the same name from counting as the role.
            get { return string.Format("EXISTS(SELECT * FROM dbo.sysusers WHERE [name] = N{0} AND issqlrole = 1)", Formater.SqlQuoted(Name)); }
        }

        /// <summary>
        /// Returns the live dictionary itself. Entries added here bypass AddMember, so they never
        /// reach RoleMembers and are not serialized.
        /// </summary>
        public IDictionary<string, string> Members
        {
            get { return m_members; }
        }

        [Obsolete("MembersList is obsolete. Use Members instead.")]
        public ArrayList MembersList
        {
            get { return m_membersList; }
        }

        [XmlSerializableList(typeof(string))]
        public ArrayList RoleMembers
        {
            get { return m_roleMembers; }
        }

        /// <summary>
        /// Gets or sets the Role owner
        /// </summary>
        [XmlSerializable]
        public string OwnerName1
        {
            get { return m_ownerName; }
            set { m_ownerName = value; }
        }

         /// <summary>
     /// Gets or sets the Role owner
     /// </summary>
     [XmlSerializable]
     public string OwningPrincipalName
     {
         // ScriptCreate appends an @ownername argument only when this is non-empty. OwnerName1
         // plays no part in the scripting shown here.
         get { return m_owningPrincipalName; }
         set { m_owningPrincipalName = value; }
     }

        public override string ObjectClassName
        {
            get { return "Role"; }
        }

        /// <summary>
        /// Counts the dictionary only. A role whose RoleMembers were loaded but not yet passed
        /// through ApplySnapshot reports zero here, so ScriptDropMembers writes nothing for it.
        /// </summary>
        internal int MembersCount
        {
            get { return m_members.Count; }
        }

        internal bool IsSystemRole
        {
            // Examples: Id 16390 is a system role, Id 16400 is not, and a role named "public"
            // always is. The name comparison is ordinal, so "Public" does not match.
            get { return (Id >= MIN_SYSTEM_ROLE_ID && Id < MAX_SYSTEM_ROLE_ID) || Name == PUBLIC_ROLE_NAME; }
        }

        /// <summary>
        /// Writes one add statement per member, each preceded by its own existence check and
        /// followed by a delimiter. The header and summary entry are written lazily, just before
        /// the first member that is actually scripted. A db_owner role whose only member is dbo
        /// therefore produces no output at all. The method always returns true.
        /// </summary>
        public virtual bool ScriptCreateMembers(StreamWriter script)
        {
            if (m_members.Count > 0)
            {
                bool first = true;
                foreach (string member in m_members.Values)
                {
                    // The dbo membership of db_owner is never scripted, here or in
                    // ScriptDropMembers.
                    if (member == "dbo" && Name == "db_owner")
                        continue;
                    else
                    {
                        if (first)
                        {
                            script.Write(Formater.Cr);
                            script.Write(Formater.GetPrintAndComment(Properties.Resources.SUMMARY_ADD_ROLE_MEMBERS));
                            Formater.AddSummary(Properties.Resources.SUMMARY_ADD_ROLE_MEMBERS, ScriptActionType.AddRoleMembers, this);
                            first = false;
                        }
                        // The guard is repeated for each member, because every add statement is
                        // closed by its own delimiter.
                        ScriptCheckBeforeCreate(script);
                        script.Write(GenerateScriptAddMember(member));
                        script.Write(Formater.Delimiter);
                    }
                }
                script.Flush();
            }
            return true;
        }

        /// <summary>
        /// System roles get no sp_addrole statement, but their members are still scripted. This
        /// lets fixed roles gain user members. base.ScriptCreate runs last, after the role and its
        /// memberships exist in the script.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            string roleName = Formater.SqlQuoted(Name);

            if (!this.IsSystemRole)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
                ScriptCheckBeforeCreate(script);
     
                script.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_addrole @rolename=N{0}", roleName));
                // Owner text is quoted separately from the role name. An empty owner leaves
                // sp_addrole with just @rolename.
                if (OwningPrincipalName.Length > 0)
                {
                    script.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, ", @ownername=N{0}", Formater.SqlQuoted(OwningPrincipalName)));
                    }
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            ScriptCreateMembers(script);
            
            base.ScriptCreate(script);
            return true;
        }

        /// <summary>
        /// Unlike ScriptCreateMembers, this writes the header whenever the dictionary is non-empty,
        /// even if every member is later skipped. All drop statements share a single trailing
        /// delimiter. Each is separated only by the Formater.Cr that GenerateScriptDropMember
        /// appends.
        /// </summary>
        public virtual bool ScriptDropMembers(StreamWriter script)
        {
            if (MembersCount > 0)
            {
                // The resource text is used as a format string, with the quoted role name as its
                // single argument.
                string scriptFormat = string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.SUMMARY_CLEAN_MEMBERSHIP_IN_ROLE, Formater.SqlQuoted(Name));
                script.Write(Formater.GetPrintAndComment(scriptFormat));
                Formater.AddSummary(scriptFormat, ScriptActionType.DropRoleMembers, this);

                foreach (string member in m_members.Values)
                {
                    if (member == "dbo" && Name == "db_owner")
                        continue;
                    else
                    {
                        ScriptCheckBeforeDrop(script);
                        script.Write(GenerateScriptDropMember(member));
                    }
                }
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            return true;
        }

        /// <summary>
        /// Members are dropped before sp_droprole because SQL Server refuses to drop a role that
        /// still has members. base.ScriptDrop runs first, reversing the order used in ScriptCreate.
        /// The closing delimiter is written even for system roles, which emit no sp_droprole.
        /// </summary>
        public override bool ScriptDrop(StreamWriter script)
        {
            base.ScriptDrop(script);
            ScriptDropMembers(script);

            if (!this.IsSystemRole)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
                ScriptCheckBeforeDrop(script);

                script.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_droprole N{0}", Formater.SqlQuoted(Name)));
            }
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Both the role and the member pass through Formater.SqlQuoted and get an N prefix.
        /// Formater.Cr ends each statement so that consecutive statements land on separate lines.
        /// </summary>
        internal virtual string GenerateScriptAddMember(string roleMember)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_addrolemember @rolename=N{0}, @membername =N{1}{2}", Formater.SqlQuoted(Name), Formater.SqlQuoted(roleMember), Formater.Cr);
        }

        internal virtual string GenerateScriptDropMember(string roleMember)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "EXEC sp_droprolemember @rolename=N{0}, @membername =N{1}{2}", Formater.SqlQuoted(Name), Formater.SqlQuoted(roleMember), Formater.Cr);
        }

        /// <summary>
        /// Appends to RoleMembers only when AddMember1 accepted the name, which keeps the two
        /// collections free of blanks and duplicates. Returns true even when the name was rejected.
        /// </summary>
        internal bool AddMember(string member)
        {
            if (AddMember1(member))
            {
                RoleMembers.Add(member);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the dictionary from RoleMembers without touching the list. Empty or repeated
        /// entries in the list are skipped by AddMember1. Run it once RoleMembers holds the names,
        /// because the scripting methods read only m_members.
        /// </summary>
        internal void ApplySnapshot()
        {
            foreach (string member in RoleMembers)
            {
                AddMember1(member);
            }
        }

        /// <summary>
        /// Clears both collections together. The obsolete MembersList is left as it is.
        /// </summary>
        internal void ClearMembers()
        {
            m_members.Clear();
            RoleMembers.Clear();
        }

        /// <summary>
        /// Rejects null, empty and already-present names. Returns whether the name was added.
        /// </summary>
        private bool AddMember1(string member)
        {
            if (string.IsNullOrEmpty(member))
            {
                return false;
            }
            if (m_members.ContainsKey(member))
            {
                return false;
            }
            m_members.Add(member, member);
            return true;
        }
    }

    /// <summary>
    /// SqlBody treats a parent of this class specially. It writes no ALTER for it, never adds WITH
    /// ENCRYPTION, and normalizes the expression in Show mode.
    /// </summary>
    public class SqlRule : SqlCommentedObject
    {
        private bool isBoundToUserDefinedType;

        internal SqlRule()
        {
            objectClass = SqlObjClass.Rule;
            InitOrder();
        }

        public override string ObjectClassName
        {
            get { return "Rule"; }
        }

        /// <summary>
        /// Indicates whether this rule is bound to a user defined type or not
        /// </summary>
        [XmlSerializable]
        public bool IsBoundToUserDefinedType
        {
            get { return isBoundToUserDefinedType; }
            set { isBoundToUserDefinedType = value; }
        }
    }

    /// <summary>
    /// The SortedList is keyed by column name, or by any key passed to Add(key, column).
    /// Enumeration, the list properties and the integer indexer all follow key order, not insertion
    /// order.
    /// </summary>
    public class ColumnsCollection : ICollection, IXmlSerializable
    {
        private readonly SortedList m_columns;
        private string columnsDefinition = string.Empty;
        private string caption = "Columns";

        internal ColumnsCollection()
        {
            m_columns = new SortedList();
        }

        internal ColumnsCollection(int capacity)
        {
            m_columns = new SortedList(capacity);
        }

        /// <summary>
        /// SortedList.Add throws ArgumentException for a name already present. ColList's cached
        /// text is reset only by Clear or its setter, so columns added after it was read don't show
        /// up in it until then.
        /// </summary>
        public void Add(IColumn column)
        {
            m_columns.Add(column.Name, column);
        }

        /// <summary>
        /// Removes by column.Name. A column stored under a different key with Add(key, column) is
        /// not found this way.
        /// </summary>
        public void Remove(IColumn column)
        {
            m_columns.Remove(column.Name);
        }

        internal void Remove(object key)
        {
            m_columns.Remove(key);
        }

        public void Add(object key, IColumn column)
        {
            m_columns.Add(key, column);
        }

        /// <summary>
        /// Scans values and compares Name ordinally, so it still finds columns stored under a key
        /// that is not their name. Contains(object) checks keys only.
        /// </summary>
        public bool Contains(string columnName)
        {
            foreach (IColumn column in this)
            {
                if (column.Name == columnName)
                {
                    return true;
                }
            }
            return false;
        }

        public bool Contains(object key)
        {
            return m_columns.ContainsKey(key);
        }

        /// <summary>
        /// Built on first read and cached. An empty collection yields an empty string, so the text
        /// is rebuilt on every read until a column exists. Example: definitions "a int" and "b int"
        /// give "a int, b int".
        /// </summary>
        public string ColList
        {
            get
            {
                if (columnsDefinition.Length <= 0)
                {
                    StringWriter sw = new StringWriter();
                    
                    foreach (object key in m_columns.Keys)
                    {
                        if (sw.GetStringBuilder().Length > 0)
                        {
                            sw.Write(", ");
                        }
                        var column = m_columns[key] as IColumn;
                        sw.Write(column.Definition);
                    }
                    columnsDefinition = sw.GetStringBuilder().ToString();
                }
                return columnsDefinition;
            }
            // The assigned value is ignored; any assignment just drops the cache so the next read
            // rebuilds it.
            set
            {
                columnsDefinition = string.Empty;
            }
        }

        /// <summary>
        /// Recomputed on every read and never cached. Example: columns a and b give "a, b".
        /// </summary>
        public string NamesList
        {
            get
            {
                StringWriter sw = new StringWriter();
                foreach (object key in m_columns.Keys)
                {
                    if (sw.GetStringBuilder().Length > 0)
                    {
                        sw.Write(", ");
                    }
                    var column = m_columns[key] as IColumn;
                    sw.Write(column.Name);
                }
                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Same as NamesList but wraps each name in brackets, so a and b give "[a], [b]".
        /// </summary>
        public string NamesListWithBrackets
        {
            get
            {
                StringWriter sw = new StringWriter();
                foreach (object key in m_columns.Keys)
                {
                    if (sw.GetStringBuilder().Length > 0)
                    {
                        sw.Write(", ");
                    }
                    var column = m_columns[key] as IColumn;
                    sw.Write(string.Format("[{0}]", column.Name));
                }
                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Also resets the cached ColList text, so a later read rebuilds it.
        /// </summary>
        public void Clear()
        {
            m_columns.Clear();
            columnsDefinition = string.Empty;
        }

        public IColumn this[object key]
        {
            get
            {
                return m_columns[key] as IColumn;
            }
            set
            {
                m_columns[key] = value;
            }
        }

        /// <summary>
        /// The index is a position in sorted key order. SortedList throws
        /// ArgumentOutOfRangeException outside 0 to Count - 1.
        /// </summary>
        public IColumn this[int key]
        {
            get
            {
                return m_columns.GetByIndex(key) as IColumn;
            }
            set
            {
                m_columns.SetByIndex(key, value);
            }
        }

        public bool IsSynchronized
        {
            get { return m_columns.IsSynchronized; }
        }

        public int Count
        {
            get { return m_columns.Count; }
        }

        /// <summary>
        /// SortedList.CopyTo copies DictionaryEntry items, not the bare columns that GetEnumerator
        /// yields.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            m_columns.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return m_columns.SyncRoot; }
        }

        /// <summary>
        /// Yields the IColumn values themselves, which is why foreach over the collection sees
        /// columns rather than key/value pairs.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_columns.Values.GetEnumerator();
        }

        /// <summary>
        /// FromXml reads nothing unless a handler is attached. The handler receives the reader
        /// positioned on each child element and must consume that element.
        /// </summary>
        public event OnAddToCollectionDelegate2 OnAddToCollection2;

        public string XmlElementName
        {
            get { return Caption; }
        }

        private string Caption
        {
            get { return caption; }
        }

        public void ToXml(System.Xml.XmlWriter xmlWriter)
        {
            ToXml(xmlWriter, XmlElementName);
        }

        /// <summary>
        /// A null or empty element name falls back to Caption, "Columns". Every column must also
        /// implement IXmlSerializable, or the cast inside the foreach fails.
        /// </summary>
        public void ToXml(System.Xml.XmlWriter xmlWriter, string xmlElementName)
        {
            string elementName = !String.IsNullOrEmpty(xmlElementName) ? xmlElementName : Caption;
            xmlWriter.WriteStartElement(elementName);
            foreach (IXmlSerializable sq in this)
            {
                sq.ToXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Without a handler the method returns and the reader is not moved at all.
        /// </summary>
        public void FromXml(System.Xml.XmlReader xmlReader)
        {
            if (OnAddToCollection2 == null)
            {
                return;
            }
            // d is the depth of the collection element; its children sit at depth d + 1. Example:
            // a collection at depth 2 passes each depth-3 element to the handler and skips
            // whitespace or text at depth 3. The loop stops when the reader comes back to depth 2
            // on the end tag, which ReadEndElement then consumes.
            int d = xmlReader.Depth;
            if (!xmlReader.IsEmptyElement)
            {
                xmlReader.ReadStartElement();
                do
                {
                    if (xmlReader.NodeType == System.Xml.XmlNodeType.Element && d == (xmlReader.Depth - 1))
                    {
                        OnAddToCollection2(null, xmlReader);
                    }
                    else if (d == (xmlReader.Depth - 1))
                    {
                        xmlReader.Read();
                    }
                } while (d <= xmlReader.Depth - 1);

                xmlReader.ReadEndElement();
            }
            else
            {
                // A self-closing element has no end tag, so a single Read moves past it.
                xmlReader.Read();
            }
        }
    }

    /// <summary>
    /// Holds one text body of a parent module, plus its encryption flag and procedure number. It
    /// scripts only CREATE and ALTER; ScriptDrop writes nothing.
    /// </summary>
    public class SqlBody : SqlSubObject
    {
        private bool isEncrypted;
        private int number;

        /// <summary>
        /// Indicates whether this body is encrypted or not
        /// </summary>
        [XmlSerializable]
        public bool IsEncrypted
        {
            get { return isEncrypted; }
            set { isEncrypted = value; }
        }

        private string sqlBody = string.Empty;

        [XmlSerializable]
        public String Body
        {
            get { return sqlBody; }
            set { sqlBody = value; }
        }

        /// <summary>
        /// Indicates number for procedure;
        /// 1 or 0 for the first body 
        /// 2 for two, and so on
        /// </summary>
        [XmlSerializable]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public SqlBody()
        { }

        internal SqlBody(ISqlObject parent, IScriptFormatProvider formater, string body, bool isEncrypted) : base(parent, formater)
        {
            this.isEncrypted = isEncrypted;
            sqlBody = body;
        }

        public override string ObjectClassName
        {
            get { return "Body"; }
        }

        /// <summary>
        /// Only procedures with Number 2 or more are checked individually. Example: Number 3 checks
        /// sys.numbered_procedures with procedure_number = 3, while Number 0 or 1 defers to the
        /// parent's own check. A body without a parent yields an empty string.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                if (Parent == null)
                {
                    return string.Empty;
                }

                if (Parent.ObjectClass == SqlObjClass.Procedure)
                {
                    if (this.Number < 2)
                        return Parent.ExistsStatement;
                    else
                        return string.Format("EXISTS(SELECT * FROM sys.numbered_procedures WHERE [object_id] = OBJECT_ID(N{0}) AND procedure_number = {1})", Formater.SqlQuoted(Parent.QualifiedName), this.Number);
                }
                return Parent.ExistsStatement;
            }
        }


        /// <summary>
        /// Parser output and runs without CheckForExistence write the body as it is. Otherwise an
        /// existence guard comes first, and the body is passed through
        /// Formater.EncloseInExecuteSql.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            ObjectScriptType scriptType = Formater.Options.ScriptType;

            if (scriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
            {
                if (Parent.ObjectClass == SqlObjClass.Procedure)
                {
                    if (this.Number < 2)
                        //This is old numbering system
                        Parent.ScriptCheckBeforeCreate(script);
                    else
                    {
                        // Sql2005 and later, and Azure, check sys.numbered_procedures. Older
                        // targets check syscomments, whose number column carries the procedure
                        // number.
                        string objectExistQuery = (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure) ?
                            "IF NOT (EXISTS(SELECT * FROM sys.numbered_procedures WHERE [object_id] = OBJECT_ID(N{0}) AND procedure_number = {1}))\r\n" : 
                            "IF NOT (EXISTS(SELECT * FROM syscomments WHERE [id] = OBJECT_ID(N{0}) AND number = {1}))\r\n";

                        // The format's {0} receives the quoted qualified parent name and {1}
                        // receives Number.
                        script.Write(objectExistQuery, Formater.SqlQuoted(Parent.QualifiedName), this.Number);
                        script.Flush();
                    }
                }
                else
                {
                    Parent.ScriptCheckBeforeCreate(script);
                }

                script.Write(Formater.EncloseInExecuteSql(OptedBody(scriptType)));
            }
            else
            {
                script.Write(OptedBody(scriptType));
            }
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Rules and defaults get no output at all, since T-SQL has no ALTER form for them. A null
        /// counterpart means the object has to be created instead. The Sync rendering is always
        /// used here, so the Show-only comment and blank trimming in OptedBody never apply.
        /// </summary>
        public override bool ScriptAlter(object anotherObject, StreamWriter script)
        {
            if (Parent.ObjectClass != SqlObjClass.Rule && Parent.ObjectClass != SqlObjClass.Default)
            {
                if (anotherObject == null)
                {
                    return ScriptCreate(script);
                }
                if (Formater.Options.CheckForExistence)
                {
                    // The guard comes from ScriptCheckBeforeDrop, because ALTER needs the object
                    // to already exist.
                    Parent.ScriptCheckBeforeDrop(script);
                    script.Write(Formater.EncloseInExecuteSql(ReplaceCreateByAlter(OptedBody(ObjectScriptType.Sync))));
                }
                else
                {
                    script.Write(ReplaceCreateByAlter(OptedBody(ObjectScriptType.Sync)));
                }
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            return true;
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            return true;
        }

        /// <summary>
        /// Bodies pair up by Number alone, whatever their text, so body 2 of one procedure matches
        /// body 2 of another.
        /// </summary>
        public override bool Matches(SqlSubObject subObjectToMatch)
        {
            SqlBody sb = subObjectToMatch as SqlBody;
            return sb != null && this.Number == sb.Number;
        }

        /// <summary>
        /// Removes at most one trailing line break. Example: "ab\n" keeps "b" after trimming its
        /// last two characters, so the second branch cuts one character and gives "ab". "ab\r\n"
        /// loses both characters at once. A two-character "\r\n" fails the first length test and
        /// loses only its "\n".
        /// </summary>
        internal static string TrimLastCr(string src)
        {
            if (src.Length > 2 && src.Substring(src.Length - 2).TrimEnd("\r\n".ToCharArray()).Length == 0)
            {
                return src.Substring(0, src.Length - 2);
            }
            else if (src.Length > 1 && src.Substring(src.Length - 1).TrimEnd("\r\n".ToCharArray()).Length == 0)
            {
                return src.Substring(0, src.Length - 1);
            }
            else
            {
                return src;
            }
        }

        /// <summary>
        /// Owner handling applies only in Sync mode with ManageOwners set, and it asks Formater for
        /// a qualified or unqualified script. Any case that leaves the result empty falls back to
        /// the raw Body. Example: ExcludeIfDifferentFromDbo with owner "dbo" sets nothing and
        /// returns Body. Owner comparisons are ordinal.
        /// </summary>
        internal string ManageOwners()
        {
            string result = string.Empty;
            if (Formater.Options.ManageOwners && Formater.Options.ScriptType == ObjectScriptType.Sync)
            {
                switch (Formater.Options.IncludingOwnersType)
                {
                    case IncludingOwners.ExcludeAlways:
                        result = Formater.GetUnqualifiedScript(Parent);
                        break;
                    case IncludingOwners.ExcludeIfDifferentFromConnected:
                        if (Parent.Owner != Formater.CurrentUser)
                        {
                            result = Formater.GetUnqualifiedScript(Parent);
                        }
                        break;
                    case IncludingOwners.ExcludeIfDifferentFromDbo:
                        if (Parent.Owner != "dbo")
                        {
                            result = Formater.GetUnqualifiedScript(Parent);
                        }
                        break;
                    case IncludingOwners.Include:
                        result = Formater.GetQualifiedScript(Parent);
                        break;
                }
            }
            if (result.Length <= 0)
            {
                result = Body;
            }
            return result;
        }

        /// <summary>
        /// Only ServerVersion 90 maps to Sql2005. Any other value, including higher ones such as
        /// 100, maps to Sql2000, as does a parent without a database. CutComments uses this to
        /// choose its block-comment scanner.
        /// </summary>
        internal ScriptCompatibilityLevel CommentsCompatibilityLevel
        {
            get
            {
                SqlObject so = Parent as SqlObject;
                if (so != null && so.Db != null)
                {
                    return so.Db.ServerVersion != 90 ? ScriptCompatibilityLevel.Sql2000 : ScriptCompatibilityLevel.Sql2005;
                }
                return ScriptCompatibilityLevel.Sql2000;
            }
        }

        /// <summary>
        /// Even when IgnoreComments is set, encrypted bodies on databases with ServerVersion 90 or
        /// above keep their comments. Example: an encrypted body at version 100 returns false.
        /// </summary>
        internal bool IgnoreComments
        {
            get
            {
                bool TwoKDatabase = false;
                SqlObject so = Parent as SqlObject;
                if (so != null && so.Db != null && so.Db.ServerVersion >= 90)
                {
                    TwoKDatabase = true;
                }
                return Formater.Options.IgnoreComments && !(IsEncrypted && TwoKDatabase);
            }
        }

        /// <summary>
        /// WITH ENCRYPTION is added only for Sync output on a parent that is neither a default nor
        /// a rule.
        /// </summary>
        private bool NeedAddWithEncryption(ObjectScriptType scriptType)
        {
            return Formater.Options.AddWithEncryption
                   && scriptType == ObjectScriptType.Sync
                   && Parent != null
                   && Parent.ObjectClass != SqlObjClass.Default
                   && Parent.ObjectClass != SqlObjClass.Rule 
                   && !IsScriptForAzureV11; 
            //azure v11 doesn't support encryption of sql modulesyet
        }

        /// <summary>
        /// Only the header, up to and including the first whitespace-wrapped AS, is edited, so
        /// matching words in the trigger body stay as they are. Example: "... ON x WITH APPEND AS
        /// BEGIN" has its header reduced to "... ON x", then Formater.Cr, then "AS ". The tail is
        /// appended from the match's last whitespace character onward.
        /// </summary>
        private void RemoveAzureV11IncompatibleOptionsForTrigger(ref string body)
        {
            Match match = Regex.Match(body, @"\s+AS\s+", RegexOptions.IgnoreCase);
            if (match != null && match.Success)
            {
                string before = body.Substring(0, match.Index + match.Length);
                before = Regex.Replace(before, @"\s+NOT\s+FOR\s+REPLICATION\s+", Formater.Cr, RegexOptions.IgnoreCase);
                before = Regex.Replace(before, @"\s+WITH\s+APPEND\s+", Formater.Cr, RegexOptions.IgnoreCase);

                //let's merge things, and also return removed AS, which was needed for regex
                body = before + Formater.Cr + body.Substring(match.Index + match.Length - 1);
            }
        }

        /// <summary>
        /// Same header-only edit as the V11 version, except that NOT FOR REPLICATION is kept and
        /// only WITH APPEND is removed.
        /// </summary>
        private void RemoveAzureV12IncompatibleOptionsForTrigger(ref string body)
        {
            Match match = Regex.Match(body, @"\s+AS\s+", RegexOptions.IgnoreCase);
            if (match != null && match.Success)
            {
                string before = body.Substring(0, match.Index + match.Length);
                before = Regex.Replace(before, @"\s+WITH\s+APPEND\s+", Formater.Cr, RegexOptions.IgnoreCase);

                //let's merge things, and also return removed AS, which was needed for regex
                body = before + Formater.Cr + body.Substring(match.Index + match.Length - 1);
            }
        }

        /// <summary>
        /// The AS match is only a presence check. The replacement runs over the whole body and
        /// changes every "FOR REPLICATION AS" it finds. Example: "... WITH RECOMPILE FOR
        /// REPLICATION AS SELECT" becomes "... WITH RECOMPILE", Formater.Cr, "AS SELECT".
        /// </summary>
        private void RemoveForReplicationOptionFromBody(ref string body)
        {
            Match match = Regex.Match(body, @"\s+AS\s+", RegexOptions.IgnoreCase);
            
            if (match != null && match.Success)
            {
                body = Regex.Replace(body, @"\s+FOR\s+REPLICATION\s+AS\s+", Formater.Cr + "AS ", RegexOptions.IgnoreCase);
            }
        }

        /// <summary>
        /// The lookbehind skips an AS directly after EXECUTE, so an EXECUTE AS clause is not
        /// mistaken for the end of the header. Only the header text before the AS is edited.
        /// </summary>
        private void RemoveWithEncryptionOptionFromBody(ref string body)
        {
            Match match = Regex.Match(body, @"(?<!EXECUTE)\s+AS\s+", RegexOptions.IgnoreCase);

            if (match != null && match.Success)
            {
                string before = body.Substring(0, match.Index + match.Length);

                //not present at the end if options are presented without() (ie: no second option exists)
                before = Regex.Replace(before, @"WITH\s+ENCRYPTION(?!\s*,)", " ", RegexOptions.IgnoreCase);

                //present in middle or before last one 
                before = Regex.Replace(before, @"\s+ENCRYPTION\s*,\s*", " ", RegexOptions.IgnoreCase);
                // Example: "p WITH ENCRYPTION, RECOMPILE AS " turns into "p WITH RECOMPILE AS " at
                // the pattern above. "p WITH RECOMPILE, ENCRYPTION AS " is caught by the ",
                // ENCRYPTION" pattern below.
                before = Regex.Replace(before, @"\s+ENCRYPTION\s+,", " ", RegexOptions.IgnoreCase);

                //present at end or after one before
                before = Regex.Replace(before, @",\s*ENCRYPTION", " ", RegexOptions.IgnoreCase);

                //in case encryption is last option, under domain () we are left with. And also final refinements. 
                before = Regex.Replace(before, @"\s+ENCRYPTION", " ", RegexOptions.IgnoreCase);
                // A WITH left with no option after it is removed, and AS moves onto a new line.
                before = Regex.Replace(before, @"\s+WITH\s+AS\s+", Formater.Cr + "AS ", RegexOptions.IgnoreCase);

                //let's merge things, and also return removed AS, which was
                //needed for regex to do its business, back on place
                body = before + body.Substring(match.Index + match.Length - 1);
            }
        }

        /// <summary>
        /// FOR REPLICATION is removed before the encryption pass runs.
        /// </summary>
        private void RemoveAzureIncompatibleOptionsForProcedure(ref string body)
        {
            RemoveForReplicationOptionFromBody(ref body);
            RemoveWithEncryptionOptionFromBody(ref body);
        }

        /// <summary>
        /// Steps run in this order: owners, expression normalization, adding then removing WITH
        /// ENCRYPTION, cutting comments, Azure trigger and procedure edits, reducing blanks, and
        /// trimming the final line break. Normalization and the Azure edits test
        /// Formater.Options.ScriptType. Encryption, comments and blanks test the scriptType
        /// argument instead, so the two can disagree.
        /// </summary>
        internal string OptedBody(ObjectScriptType scriptType)
        {
            string result = ManageOwners();
            if (Formater.Options.ScriptType == ObjectScriptType.Show && Parent != null)
            {
                if (Parent.ObjectClass == SqlObjClass.Default || Parent.ObjectClass == SqlObjClass.Rule)
                {
                    string newResult = result;

                    // A failed normalization may still have overwritten the out value, so the text
                    // from before the call is restored.
                    if (!Formater.NormalizeExpression(newResult, out result))
                    {
                        result = newResult;
                    }
                }
            }

            if (NeedAddWithEncryption(scriptType))
            {
                result = Formater.AddWithEncryption(result);
            }

            //Options should be ignored even in scripting for Azure, 
            //because there are differences between Sql2000 and Azure, 
            //if encryption was used. In this case should be ignored manually to minimize 
            //further version specific operations on scripts
            if (Formater.Options.IgnoreWithEncryption)     
            {
                // This runs after AddWithEncryption, so with both options set the clause that was
                // just added is stripped again.
                RemoveWithEncryptionOptionFromBody(ref result);
            }
            
            // Comments are cut only for Show output, and never when IgnoreOptions is set.
            if (IgnoreComments && !Formater.Options.IgnoreOptions && scriptType == ObjectScriptType.Show)
            {
                CutComments(ref result, CommentsCompatibilityLevel);
            }

            if (IsScriptForAzureV11 && Formater.Options.ScriptType == ObjectScriptType.Sync && 
                Parent != null && 
                Parent.ObjectClass == SqlObjClass.Trigger)
            {
                RemoveAzureV11IncompatibleOptionsForTrigger(ref result);
            }

            if (IsScriptForAzureV12 && Formater.Options.ScriptType == ObjectScriptType.Sync &&
                Parent != null &&
                Parent.ObjectClass == SqlObjClass.Trigger)
            {
                RemoveAzureV12IncompatibleOptionsForTrigger(ref result);
            }

            if (IsScriptForAzureV11 && Formater.Options.ScriptType == ObjectScriptType.Sync &&
                Parent != null &&
                Parent.ObjectClass == SqlObjClass.Procedure)
            {
                RemoveAzureIncompatibleOptionsForProcedure(ref result);
            }

            if (Formater.Options.IgnoreSpace && !Formater.Options.IgnoreOptions && scriptType == ObjectScriptType.Show)
            {
                ReduceBlanks(ref result);
            }
            // The pipeline ends by dropping one trailing line break.
            return TrimLastCr(result);
        }

        /// <summary>
        /// Returns the start of the last occurrence of subString that begins before position, or -1
        /// if there is none, searching forward without overlaps. Example: "--" in "a--b--c" with
        /// position 5 finds 1, then 4, and returns 4. subString must be non-empty, or the index
        /// never advances.
        /// </summary>
        protected static int LastIndexOf(string subString, string inputString, int position)
        {
            int lastIndex = -1;
            int index = 0;
            while (index < position)
            {
                index = inputString.IndexOf(subString, index);
                if (index < 0)
                {
                    break;
                }
                if(index < position)
                {
                    lastIndex = index;
                    index += subString.Length;
                }

            }
            return lastIndex;
        }

        protected static bool IsPositionInsideComments(int position, string inputScript)
        {
            if (position < 0 || position > inputScript.Length - 1)
                return false;

            int index = LastIndexOf("/*", inputScript, position);
            if (index >= 0)
            {
                //Need to check is this end of comments before object create statement
                //If there is end of comments before opening then we are not inside comments
                //Unclosed comments are rare in objects
                int commEndIndex = inputScript.IndexOf("*/", index);
                if(commEndIndex > position)
                    return true;
            }

            index = LastIndexOf("--", inputScript, position);
            if (index >= 0)
            {
                if (inputScript.IndexOfAny("\r\n".ToCharArray(), index) > position)
                    return true;
            }
            return false;
        }
            
        protected static string ReplaceCreateByAlter(string inputScript)
        {
            int startCreateIndex = 0;
            string lowerCaseInputScript = inputScript.ToUpperInvariant();
            while (true)
            {
                startCreateIndex = lowerCaseInputScript.IndexOf("CREATE", startCreateIndex);
                if (startCreateIndex < 0 || !IsPositionInsideComments(startCreateIndex, lowerCaseInputScript))
                    break;
                else
                    startCreateIndex += "CREATE".Length;
            }

            if (startCreateIndex >= 0)
                return inputScript.Substring(0, startCreateIndex) + "ALTER" + inputScript.Substring(startCreateIndex + "CREATE".Length);

            return inputScript;
        }

        internal static void CutComments(ref string body, ScriptCompatibilityLevel compatibility)
        {
            body = CutComments(body, compatibility);
        }

        internal static int GetLastComment(StringBuilder cur, int start)
        {
            int result = -1;
            for (int i = start; i < cur.Length; i++)
            {
                switch (cur[i])
                {
                    case '[':
                        {
                            for (i++; i < cur.Length; i++)
                            {
                                if (cur[i] == ']')
                                {
                                    if (i + 1 < cur.Length && cur[i + 1] == ']')
                                    {
                                        i++;
                                        continue;
                                    }
                                    break;
                                }
                                if (cur[i] == '*')
                                {
                                    if (i + 1 < cur.Length && cur[i + 1] == '/')
                                    {
                                        result = i + 1;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case '\'':
                        {
                            for (i++; i<cur.Length; i++)
                            {
                                if (cur[i] == '\'')
                                {
                                    if (i + 1 < cur.Length && cur[i + 1] == '\'')
                                    {
                                        i++;
                                        continue;
                                    }
                                    break;
                                }
                                if (cur[i] == '*')
                                {
                                    if (i + 1 < cur.Length && cur[i + 1] == '/')
                                    {
                                        result = i + 1;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case '/':
                        {
                            if (i + 1 < cur.Length && cur[i + 1] == '*')
                            {
                                if (result >= 0)
                                {
                                    return result;
                                }
                                i++;
                            }
                            break;
                        }
                    case '*':
                        {
                            if (i + 1 < cur.Length && cur[i + 1] == '/')
                            {
                                result = i + 1;
                                i++;
                            }
                            break;
                        }
                        case '-':
                        {
                            if (i + 1 < cur.Length && cur[i + 1] == '-')
                            {
                                if (result >= 0)
                                {
                                    return result;
                                }
                            }
                            break;
                        }
                }
            }
            return result;
        }

        internal static int GetLastComment2005(StringBuilder cur, int start)
        {
            int counter = 1;
            for (int i = start; i < cur.Length && counter > 0; i++)
            {
                char ch = cur[i];
                switch (ch)
                {
                    case '*':
                        {
                            if (i + 1<cur.Length && cur[i + 1] == '/')
                            {
                                counter--;
                                if (counter <= 0)
                                {
                                    return i + 1;
                                }
                                i++;
                            }
                            break;
                        }
                    case '/':
                        {
                            if (i + 1 < cur.Length && cur[i + 1] == '*')
                            {
                                i++;
                                counter++;
                            }
                            break;
                        }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns true when only spaces, tabs and carriage returns sit between beg and the
        /// previous line feed or the start of the text. Example: "  -- x" gives true and "SELECT 1
        /// -- x" gives false.
        /// </summary>
        private static bool CutCommentWithCR(int beg, ref StringBuilder src)
        {
            for (int i = beg - 1; i >= 0; i--)
            {
                if (src[i] == '\n')
                {
                    return true;
                }
                if (src[i] != '\r' && src[i] != '\t' && src[i] != ' ')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the body while dropping block and line comments. Quoted strings and bracketed
        /// identifiers are copied verbatim, including doubled '' and ]], so comment markers inside
        /// them survive. Null or empty input is returned unchanged.
        /// </summary>
        internal static string CutComments(string body, ScriptCompatibilityLevel compatibility)
        {
            if (string.IsNullOrEmpty(body))
            {
                return body;
            }

            StringBuilder res = new StringBuilder(string.Empty, body.Length);
            StringBuilder cur = new StringBuilder(body);
            for (int i=0; i<cur.Length; i++)
            {
                char ch = cur[i];
                switch (ch)
                {
                    case '/':
                    {
                        if (i + 1 < cur.Length && cur[i + 1] == '*')
                        {
                            // Targets below 90 that are not Azure-compatible use the non-nesting
                            // scanner. All others use the nesting one.
                            int cc = ((int)compatibility < 90 && !Scripting.IsAzureCompatible(compatibility)) ? GetLastComment(cur, i + 2) : GetLastComment2005(cur, i + 2);
                            if (cc > 0)
                            {
                                i = cc;
                            }
                            else
                            {
                                i = cur.Length - 1;
                            }
                            continue;
                        }
                        res.Append(ch);
                        break;
                    }
                    case '-':
                    {
                        if (i + 1 < cur.Length && cur[i + 1] == '-')
                        {
                            bool isStartOfLine = CutCommentWithCR(i, ref cur);
                            i++;
                            for (; i < cur.Length; i++)
                            {
                                if (cur[i] == '\n')
                                {
                                    break;
                                }
                            }
                            // A comment that starts its line is dropped together with its line
                            // feed; any indentation copied before it stays. A comment that trails
                            // code is dropped, but the scan steps back so the line feed is copied,
                            // and the code line is not joined to the next line.
                            if (isStartOfLine || i < 0)
                            {
                                continue;
                            }
                            i--;
                            if (i > 0 && cur[i - 1] == '\r')
                            {
                                i--;
                                continue;
                            }
                            continue;
                        }
                        res.Append(ch);
                        break;
                    }
                    case '[':
                    {
                        res.Append(cur[i]);
                        for (i++; i < cur.Length; i++)
                        {
                            res.Append(cur[i]);
                            if (cur[i] == ']')
                            {
                                if (i + 1 < cur.Length && cur[i + 1] == ']')
                                {
                                    i++;
                                    continue;
                                }
                                break;
                            }
                        }
                        break;
                    }
                    case '\'':
                    {
                        res.Append(cur[i]);
                        for (i++; i < cur.Length; i++)
                        {
                            res.Append(cur[i]);
                            if (cur[i] == '\'')
                            {
                                if (i + 1 < cur.Length && cur[i + 1] == '\'')
                                {
                                    i++;
                                    continue;
                                }
                                break;
                            }
                        }
                        break;
                    }
                    default:
                    {
                        res.Append(ch);
                        break;
                    }
                }
            }
            return res.ToString();
        }

        internal void ReduceBlanks(ref string sql)
        {
            sql = ReduceBlanks(sql);
        }

        /// <summary>
        /// Formater.Cr is collapsed to "\n" first, so it is not doubled when lone carriage returns
        /// are converted. Every "\n" is then expanded back to Formater.Cr. Example: "a\rb\nc"
        /// becomes "a" Formater.Cr "b" Formater.Cr "c".
        /// </summary>
        protected string NormalizeLinefeed(string sql)
        {
            return sql.Replace(Formater.Cr, "\n").Replace("\r", "\n").Replace("\n", Formater.Cr);
        }

        /// <summary>
        /// A first pass cleans the raw text. The line breaks are then normalized, and a second pass
        /// cleans the blanks and empty lines around the normalized breaks.
        /// </summary>
        internal string ReduceBlanks(string sql)
        {
            string result = ReduceBlanksInternal(sql);
            result = NormalizeLinefeed(result);
            return ReduceBlanksInternal(result);
        }

        /// <summary>
        /// Example, taking Formater.Cr as "\r\n": "a\t\t b \r\n\r\n c" becomes "a b \r\n\r\n c"
        /// after the tab and space collapses. Dropping spaces beside line breaks gives "a
        /// b\r\n\r\nc". Collapsing the blank line leaves "a b\r\nc".
        /// </summary>
        private string ReduceBlanksInternal(string sql)
        {
            string result = sql.Trim(" \r\n\t".ToCharArray());
            RecursiveReplace(ref result, "\t", " ");
            RecursiveReplace(ref result, "  ", " ");
            RecursiveReplace(ref result, " \r\n", Formater.Cr);
            RecursiveReplace(ref result, "\r\n ", Formater.Cr);
            RecursiveReplace(ref result, "\r\n\r\n", Formater.Cr);
            return result;
        }

        /// <summary>
        /// A single String.Replace can leave new matches behind; for example, three spaces replaced
        /// pair by pair still leave two spaces. The loop repeats until none remain. newpart must
        /// not contain oldpart, or the loop never ends.
        /// </summary>
        private static void RecursiveReplace(ref string sql, string oldpart, string newpart)
        {
            while (sql.IndexOf(oldpart, StringComparison.Ordinal) >= 0)
            {
                sql = sql.Replace(oldpart, newpart);
            }
        }
    }
}
