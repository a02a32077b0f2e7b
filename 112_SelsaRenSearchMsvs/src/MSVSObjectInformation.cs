/*
 * Works out which database object, if any, is selected in a Visual Studio UI hierarchy and gathers
 * its schema, name, type and connection details. The constructor walks the tree level by level
 * (root items, connections, object folders, objects, child objects), enters only expanded nodes,
 * and records what it finds in fields. Once a connection or object is found, its display name is
 * matched against the IDE's data connections, and the live connection string is read through
 * reflection. The constructor then splits that string into server, database and credential fields,
 * which the read-only properties expose.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using SelsaRen.Common.Scripting;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Data.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;

namespace SelsaRen.Search.Msvs
{
	public class MSVSObjectInformation
	{
		#region Fields

        readonly DTE2 m_dte;
        string m_objectName;
        string m_objectSchema;
        string m_parentName;
        string m_parentSchema;
        string m_connectionString;
		readonly string m_server;
        readonly string m_database;
        readonly string m_user;
        /// <summary>
        /// Stays null unless the connection string persists security info; the setter lets a caller
        /// supply it afterwards.
        /// </summary>
        string m_pass;

        /// <summary>
        /// Starts as true, so when no connection string is parsed, Username and Password both
        /// return null.
        /// </summary>
        readonly bool m_integratedSecurity = true;
        readonly bool m_isApplicable;
        bool m_isSubObject;
        bool m_isDatabaseNode;
        /// <summary>
        /// Keeps Table as its value until an object is actually found in one of the four known
        /// folders.
        /// </summary>
        SqlObjClass m_objType = SqlObjClass.Table;

	    #endregion

		#region Constructors

        /// <summary>
        /// Leaves every field at its default, so IsApplicable is false and all names are null.
        /// </summary>
        public MSVSObjectInformation() {}

        public MSVSObjectInformation(DTE2 dte, UIHierarchy hi) : this()
        {	
            m_dte = dte;

            // GetSelectedItem fills the name, type and connection fields as a side effect and
            // returns true only for a selected object or child object.
            m_isApplicable = GetSelectedItem(hi);

            // Connection details are parsed for a selected connection node or a selected object; a
            // selected root item or folder leaves them null.
            if ((m_isDatabaseNode && !String.IsNullOrEmpty(m_connectionString)) ||
                (!m_isDatabaseNode && m_isApplicable))
            {
                if (!String.IsNullOrEmpty(m_connectionString))
                {
                    SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(m_connectionString);

                    m_server = conn.DataSource;
                    m_database = conn.InitialCatalog;
                    m_user = conn.UserID;
                    // The password is kept only when the string persists security info, which
                    // keeps it after the connection has been opened.
                    m_pass = conn.PersistSecurityInfo ? conn.Password : null;
                    m_integratedSecurity = conn.IntegratedSecurity;
                }
            }
		}

		#endregion
	
		#region Properties

        public string ObjectSchema
		{
			get { return m_objectSchema; }
		}

		public string ObjectName
		{
			get { return m_objectName; }
		}

        /// <summary>
        /// Schema "dbo" and name "Orders" give "[dbo].[Orders]".
        /// </summary>
        public string QualifiedName
        {
            get
            {
                return String.Format("[{0}].[{1}]", m_objectSchema, m_objectName);
            }
        }

        public string ParentSchema
		{
			get { return m_parentSchema; }
		}

		public string ParentName
		{
			get { return m_parentName; }
		}
		
		public string ConnectionString
		{
			get { return m_connectionString; }
		}
		
		public string Server
		{
			get { return m_server; }
		}

		public string Database
		{
			get { return m_database; }
		}
		
		/// <summary>
		/// Under integrated security no user name applies, so null is returned even if one was
		/// parsed.
		/// </summary>
		public string Username
		{
			get 
			{
				if (!m_integratedSecurity) return m_user;
				return null;
			}
		}
		
		public string Password
		{
			get 
			{
				if (!m_integratedSecurity) return m_pass;
				return null;
			}
			set { m_pass = value; }
		}
		
		public bool IntegratedSecurity
		{
			get { return m_integratedSecurity; }
		}
		
		public SqlObjClass ObjectClass
		{
			get { return m_objType; }
		}

        public bool IsApplicable
		{
			get { return m_isApplicable; }
		}
		
		public bool IsSubObject
		{
			get { return m_isSubObject; }
		}
		
		public bool IsDatabaseNode
		{
			get { return m_isDatabaseNode; }
		}

		#endregion

		#region Methods

        /// <summary>
        /// Returns false when nothing, a root item, a connection or a folder is selected; the last
        /// of these also sets m_isDatabaseNode and the connection string. The first selected match
        /// found in tree order ends the search.
        /// </summary>
        private bool GetSelectedItem(UIHierarchy hi)
        {
            foreach (UIHierarchyItem currentHiItem in hi.UIHierarchyItems) 
            {
                // Collapsed nodes are skipped, so a selection hidden inside a collapsed branch is
                // never found.
                if (currentHiItem.UIHierarchyItems == null || currentHiItem.UIHierarchyItems.Expanded)
                {
                    if (currentHiItem.IsSelected) return false;

                    foreach (UIHierarchyItem connectionHiItem in currentHiItem.UIHierarchyItems)
                    {
                        if (connectionHiItem.IsSelected)
                        {
                            m_isDatabaseNode = true;
                            m_connectionString = GetConnectionString(connectionHiItem.Name);
                            return false;
                        }
                        else if (connectionHiItem.UIHierarchyItems == null || 
                                 connectionHiItem.UIHierarchyItems.Expanded)
                        {
                            foreach (UIHierarchyItem folderHiItem in connectionHiItem.UIHierarchyItems)
                            {
                                if (folderHiItem.UIHierarchyItems == null || 
                                    folderHiItem.UIHierarchyItems.Expanded)
                                {
                                    if (folderHiItem.IsSelected) return false;
                                    // Only once an object below this folder is found is the
                                    // connection string looked up, using the display name of the
                                    // connection node above it.
                                    if (GetSelectedObject(folderHiItem))
                                    {
                                        m_connectionString = GetConnectionString(connectionHiItem.Name);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks one or two levels below a known folder: a selected direct child is an object, and
        /// a selected grandchild is a child object whose owner becomes the parent.
        /// </summary>
        private bool GetSelectedObject(UIHierarchyItem i)
        {
            string[] folderValues = new string[4] {"Tables", "Views", "Stored Procedures", "Functions"};
            
            // Folders other than these four names are ignored, so GetObjectType below always
            // receives one of the mapped names.
            if (Array.IndexOf(folderValues, i.Name) < 0) return false;
            if (i == null) return false;
            
            foreach (UIHierarchyItem itemInFolder in i.UIHierarchyItems)
            {
                if (itemInFolder.IsSelected)
                {
                    ParseMixedName(itemInFolder.Name, out m_objectSchema, out m_objectName);
                    m_objType = GetObjectType(i.Name);
                    return true;
                }

                // Objects whose child list is collapsed are not searched for selected children.
                if (itemInFolder.UIHierarchyItems != null && !itemInFolder.UIHierarchyItems.Expanded) continue;

                foreach (UIHierarchyItem itemInItem in itemInFolder.UIHierarchyItems)
                {
                    if (!itemInItem.IsSelected) continue;

                    // The owning object's display name fills the parent fields, while the selected
                    // child fills the object fields.
                    ParseMixedName(itemInFolder.Name, out m_parentSchema, out m_parentName);
                    ParseMixedName(itemInItem.Name, out m_objectSchema, out m_objectName);
                    m_objType = GetObjectType(i.Name);
                    m_isSubObject = true;
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Maps a folder display name to its object class; any other name gives Unknown.
		/// </summary>
		private SqlObjClass GetObjectType(string objType)
		{
            switch (objType)
			{
                case "Tables" : return SqlObjClass.Table;
                case "Views" : return SqlObjClass.View;
                case "Stored Procedures" : return SqlObjClass.Procedure;
                case "Functions" : return SqlObjClass.Function;
                default: return SqlObjClass.Unknown;
			}
		}

		/// <summary>
		/// Splits a display name of the form "Name (Schema)", or falls back to schema "dbo" when no
		/// parenthesis is present.
		/// </summary>
		private void ParseMixedName(string mixedName, out string clearSchema, out string clearName)
		{
			if (mixedName.Contains("("))
			{
				// Exactly one character before "(" is assumed to be a space: for "Orders (Sales)"
				// the "(" is at index 7, so the name is the first 6 characters, "Orders".
				clearName = mixedName.Substring(0, mixedName.IndexOf("(") - 1);
				// The rest, "Sales)", is cut at ")" to give the schema "Sales".
				mixedName = mixedName.Substring(mixedName.IndexOf("(") + 1);
				clearSchema = mixedName.Substring(0, mixedName.IndexOf(")"));
                return;
			}

		    clearName = mixedName;
            clearSchema = "dbo";
		}

        /// <summary>
        /// Looks up a data connection by its display name and returns its connection string, or
        /// null when no name matches or any step throws (the exception is logged).
        /// </summary>
        private string GetConnectionString(string connectionName)
        {
            string connectionString = null;

            try
            {
                // The DTE object is cast to the OLE service provider so that the data connection
                // services can be requested from the IDE.
                ServiceProvider serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider) m_dte);
                IVsDataConnectionsService objServ = (IVsDataConnectionsService)serviceProvider.GetService(typeof(IVsDataConnectionsService));
                IVsDataConnectionManager objConnManager = (IVsDataConnectionManager)serviceProvider.GetService(typeof(IVsDataConnectionManager));
                IVsDataProviderManager objProvMan = (IVsDataProviderManager)serviceProvider.GetService(typeof(IVsDataProviderManager));

                for (int i = 0; i < objServ.Count; i++)
                {
                    string strConnectionName = objServ.GetConnectionName(i);

                    // A result of 0 counts as a match, and the loop stops at the first matching
                    // connection.
                    if (StringUtility.Compare(connectionName, strConnectionName, true) == 0)
                    {
                        Guid providerGuid = objServ.GetProvider(i); // provider
                        string strConnectionString = objServ.GetConnectionString(i); //connection
                        Guid connectionGuid = providerGuid;
                        // The provider GUID and stored string from the connections service are
                        // used to get a live connection object, from which the effective string is
                        // read.
                        IVsDataConnection objIVsDataConnection = objConnManager.GetDataConnection(ref connectionGuid, strConnectionString, true);
                        connectionString = GetConnectionString(objIVsDataConnection);
                        break;
                    }
                }
            }
            catch (Exception ex) { LogHelper.LogException("Exception in GetConnectionString", ex); }

            return connectionString;
        }

        /// <summary>
        /// Follows the chain ObjectStore, Connection, ConnectionSupport, ConnectionString by
        /// reflection, reading each member whether it is a public or non-public property or field.
        /// </summary>
        private string GetConnectionString(IVsDataConnection objIVsDataConnection)
        {
            string connectionString = null;

            try
            {
                Type objIVsDataConnectionType = objIVsDataConnection.GetType();
                // Any member missing, or a null value part-way through the chain, throws; the
                // exception is caught below, logged, and null is returned.
                object objConnManConnection = objIVsDataConnectionType.InvokeMember("ObjectStore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.GetField, null, objIVsDataConnection, null);

                objIVsDataConnectionType = objConnManConnection.GetType();
                objConnManConnection = objIVsDataConnectionType.InvokeMember("Connection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.GetField, null, objConnManConnection, null);

                objIVsDataConnectionType = objConnManConnection.GetType();
                objConnManConnection = objIVsDataConnectionType.InvokeMember("ConnectionSupport", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.GetField, null, objConnManConnection, null);

                objIVsDataConnectionType = objConnManConnection.GetType();
                connectionString = (string)objIVsDataConnectionType.InvokeMember("ConnectionString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.GetField, null, objConnManConnection, null);
            }
            catch (Exception ex) { LogHelper.LogException("Exception in GetConnectionString", ex); }

            return connectionString;
        }
		#endregion
	}
}
