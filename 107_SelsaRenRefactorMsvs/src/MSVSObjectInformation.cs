/*
 * Works out which database object is selected in an IDE hierarchy window and which data connection
 * it belongs to, then exposes the result as read-only properties. The constructor walks the
 * UIHierarchy with GetSelectedItem and GetSelectedObject, which fill the object, parent and type
 * fields. It then resolves the connection node's name to a connection string through the data
 * connection services and a reflection walk, and splits that string into server, database and
 * credentials. All state is set during construction, and only Password has a setter. When no
 * suitable object is selected, IsApplicable is false and the other fields keep their defaults.
 */
using System;
using System.Data.SqlClient;
using SelsaRen.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Data;
using SelsaRen.Refactor.Util;
using EnvDTE80;
using Microsoft.VisualBasic;
using Microsoft.VisualStudio.Data.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using EnvDTE;
using System.Reflection;

namespace SelsaRen.Refactor.Msvs
{
	public class MSVSObjectInformation
	{
		private DTE2 m_dte;
		private string m_objectName;
		private string m_objectSchema;
		private string m_parentName;
		private string m_parentSchema;
		private string m_connectionString;
		private string m_server;
		private string m_database;
		private string m_user;
		private string m_pass;
		/// <summary>
		/// These defaults of Table and integrated security are what an instance reports when no
		/// object or connection string is found.
		/// </summary>
		private SqlObjClass m_objType = SqlObjClass.Table;
		private bool m_isApplicable;
		private bool m_isSubObject;
		private bool m_integratedSecurity = true;

		public MSVSObjectInformation()
		{
		}

		public MSVSObjectInformation(DTE2 dte, UIHierarchy hi)
			: this()
		{
			m_dte = dte;
			// This can be true while the connection string is still null, when no data connection
			// matches the node name; the next check returns before any parsing in that case.
			m_isApplicable = GetSelectedItem(hi);
			if (!m_isApplicable)
				return;

			if (String.IsNullOrEmpty(m_connectionString))
				return;

            if (!String.IsNullOrEmpty(m_connectionString))
            {
                // Example: "Data Source=srv;Initial Catalog=db;User ID=u;Password=p" gives server
                // srv, database db, user u, password p and integrated security false.
                SqlConnectionStringBuilder stringBuilder = new SqlConnectionStringBuilder(m_connectionString);
                if (stringBuilder != null)
                {
                    m_server = stringBuilder.DataSource;
                    m_database = stringBuilder.InitialCatalog;
                    m_user = stringBuilder.UserID;
                    // The password is copied only when the literal text "Password=" appears in the
                    // string; otherwise m_pass stays null.
                    m_pass = m_connectionString.Contains("Password=") ? stringBuilder.Password : null;
                    m_integratedSecurity = stringBuilder.IntegratedSecurity;
                }
            }
		}

		// Find selected object in the hierarchy
		private bool GetSelectedItem(UIHierarchy hi)
		{
			// Walks exactly three levels: root nodes, their children as connection nodes, and
			// grandchildren as object folders. It descends only into expanded nodes. It returns
			// false as soon as a node on one of these levels is itself selected. The first folder
			// that holds a selected object wins.
			foreach (UIHierarchyItem item1 in hi.UIHierarchyItems)
			{
				// App node
				if (item1.UIHierarchyItems == null || item1.UIHierarchyItems.Expanded)
				{
					// Check for selected item
					if (item1.IsSelected)
						return false;

					foreach (UIHierarchyItem item2 in item1.UIHierarchyItems)
					{
						// Connection node
						if (item2.UIHierarchyItems == null || item2.UIHierarchyItems.Expanded)
						{
							// Check for selected item
							if (item2.IsSelected)
								return false;

							foreach (UIHierarchyItem item3 in item2.UIHierarchyItems)
							{
								// Object folder node
								if (item3.UIHierarchyItems == null || item3.UIHierarchyItems.Expanded)
								{
									// Check for selected item
									if (item3.IsSelected)
										return false;

									// Check for objects
									if (GetSelectedObject(item3))
									{
										// item2 is the connection node, and its display name is
										// the key looked up among the IDE's data connections.
										m_connectionString = GetConnectionString(item2.Name);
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

		private bool GetSelectedObject(UIHierarchyItem i)
		{
			// Only folders with one of these four captions are searched; any other folder at this
			// level is skipped.
			string[] names = { "Tables", "Views", "Stored Procedures", "Functions" };
			if (Array.IndexOf(names, i.Name) < 0)
				return false;

			if (i == null)
				return false;

			// A selected direct child is the object itself. A selected grandchild under an
			// expanded child is recorded as a sub-object, and that child becomes the parent.
			foreach (UIHierarchyItem item in i.UIHierarchyItems)
			{
				// Main node
				if (item.IsSelected)
				{
					ParseMixedName(item.Name, out m_objectSchema, out m_objectName);
					m_objType = GetObjectType(i.Name);
					return true;
				}
				
				// Child node
				if (item.UIHierarchyItems == null || item.UIHierarchyItems.Expanded)
				{
					foreach (UIHierarchyItem itemChild in item.UIHierarchyItems)
					{
						if (itemChild.IsSelected)
						{
							ParseMixedName(item.Name, out m_parentSchema, out m_parentName);
							ParseMixedName(itemChild.Name, out m_objectSchema, out m_objectName);
							m_objType = GetObjectType(i.Name);
							m_isSubObject = true;
							return true;
						}
					}
				}
			}
			return false;
		}

		private SqlObjClass GetObjectType(string objType)
		{
			// Maps the folder caption to a SqlObjClass; any caption other than the four listed
			// yields Unknown.
			switch (objType)
			{
				case "Tables":
					return SqlObjClass.Table;
				case "Views":
					return SqlObjClass.View;
				case "Stored Procedures":
					return SqlObjClass.Procedure;
				case "Functions":
					return SqlObjClass.Function;
			}
			return SqlObjClass.Unknown;
		}

		private void ParseMixedName(string mixedName, out string clearSchema, out string clearName)
		{
			// Example: "Orders (sales)" gives name "Orders" and schema "sales", because the one
			// character before "(" is dropped. A name without a parenthesis keeps its whole text
			// and gets schema "dbo".
			if (mixedName.Contains("("))
			{
				clearName = mixedName.Substring(0, mixedName.IndexOf("(") - 1);
				mixedName = mixedName.Substring(mixedName.IndexOf("(") + 1);
				clearSchema = mixedName.Substring(0, mixedName.IndexOf(")"));
			}
			else
			{
				clearName = mixedName;
				clearSchema = "dbo";
			}
		}

		private string GetConnectionString(string connectionName)
		{
			string connectionString = null;

			try
			{
				// Wraps the DTE object as an OLE service provider, so the data connection services
				// can be requested from it.
				ServiceProvider svcProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)m_dte);
				IVsDataConnectionsService svcConnectionServices = svcProvider.GetService(typeof(IVsDataConnectionsService)) as IVsDataConnectionsService;
				IVsDataConnectionManager svcConnectionManager = svcProvider.GetService(typeof(IVsDataConnectionManager)) as IVsDataConnectionManager;
				IVsDataProviderManager svcProviderManager = svcProvider.GetService(typeof(IVsDataProviderManager)) as IVsDataProviderManager;

				string localName;
				Guid providerGuid;
				string connStr;
				IVsDataConnection objConn = null;
				// Scans connections by index and uses the first whose name matches according to
				// StringUtility.Compare. If nothing matches, the result is null. If any service
				// call throws, the exception is logged and the result is also null.
				for (int i = 0; i < svcConnectionServices.Count; i++)
				{
					localName = svcConnectionServices.GetConnectionName(i);
					if (StringUtility.Compare(connectionName, localName, true) == 0)
					{
						providerGuid = svcConnectionServices.GetProvider(i);
						connStr = svcConnectionServices.GetConnectionString(i);

						// This funciton returns IVsDataConnection (Microsoft.VisualStudio.Data.Interop) objIVsDataConnection
						objConn = svcConnectionManager.GetDataConnection(ref providerGuid, connStr, true);

						// Read the connection string from the data connection
						connectionString = GetConnectionString(objConn); 

						break;
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in GetConnectionString", ex);
			}

			return connectionString;
		}

		private string GetConnectionString(IVsDataConnection objIVsDataConnection)
		{
			string connectionString = null;

			try
			{
				// Follows the chain ObjectStore, Connection, ConnectionSupport, ConnectionString
				// by reflection, accepting public or non-public fields or properties at each step.
				// A missing member or a null link throws; that is logged and null is returned.
				Type type = objIVsDataConnection.GetType();
				object obj = type.InvokeMember("ObjectStore", BindingFlags.Instance | BindingFlags.Public
					| BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.GetProperty, null, objIVsDataConnection, null);
				type = obj.GetType();
				obj = type.InvokeMember("Connection", BindingFlags.Instance | BindingFlags.Public
					| BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);
				type = obj.GetType();
				obj = type.InvokeMember("ConnectionSupport", BindingFlags.Instance | BindingFlags.Public
					| BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);
				type = obj.GetType();
				connectionString = (string)type.InvokeMember("ConnectionString", BindingFlags.Instance | BindingFlags.Public
					| BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in GetConnectionString", ex);
			}

			return connectionString;
		}

		#region props
		public string ObjectSchema
		{
			get { return m_objectSchema; }
		}

		public string ObjectName
		{
			get { return m_objectName; }
		}

		public string QualifiedName
		{
			// Example: schema sales and name Orders give "[sales].[Orders]". With nothing
			// selected, both parts format as empty, giving "[].[]".
			get { return String.Format("[{0}].[{1}]", m_objectSchema, m_objectName); }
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

		public string Username
		{
			// Null whenever integrated security is on, even if a user ID was parsed.
			get { return this.m_integratedSecurity ? null : this.m_user; }
		}

		public string Password
		{
			get { return this.m_integratedSecurity ? null : this.m_pass; }
			// The setter always stores the value, but the getter still returns null while
			// integrated security is on.
			set { this.m_pass = value; }
		}

		public bool IntegratedSecurity
		{
			get { return this.m_integratedSecurity; }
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
		#endregion
	}
}
