/*
 * Loads a saved documentation profile from XML into this project's options, per-database and
 * per-server object selections, and T-SQL source file lists. ImportProfileFromXml is the main
 * entry point. It resets the requested part to defaults, locates the options node, and passes each
 * profile child to an importer, chosen by its id attribute. It also turns the requested
 * PartForLoad into a LoadingPartSelectionObject that controls how much each importer touches. The
 * server-level and server-engine importers both write into m_srvSelectedTemplateColl, so their run
 * order decides what survives a full load. Other helpers load selection-only profiles, map
 * bitmasks onto analyzable-type flags, and load a project as a template with its servers and
 * selections cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
	public partial class DocProject : Project, IProjectFactory2
	{
		/// <summary>
		/// The caller must have moved the iterator onto a database XmlNode. Selections are kept per
		/// server, then per database id. Each child named xmlObjectName carries an id, a 0/1 val
		/// flag and a plural type name.
		/// </summary>
		public void ImportFromXmlSelectedObjectsOnDatabaseLevel(IEnumerator iterator, string server, string xmlObjectName,
			LoadingPartSelectionObject loading, ObjectType objectType)
		{
			// If Current is not an XmlNode, the 'as' cast gives null, and the attribute access on
			// the next line throws.
			XmlNode databaseNode = iterator.Current as XmlNode;
			XmlAttribute attribNode = databaseNode.Attributes["id"];
			string val = attribNode.Value;
			// The nested dictionaries are created lazily and then reused, so repeated calls for
			// the same server and database add to one shared ObjectSelection.
			if (!m_dbSelectedTemplateColl.ContainsKey(server))
			{
				m_dbSelectedTemplateColl.Add(server, new Dictionary<string, ObjectSelection>());
			}
			if (!m_dbSelectedTemplateColl[server].ContainsKey(val))
			{
				m_dbSelectedTemplateColl[server].Add(val, new ObjectSelection(SqlObjectUtil.AllObjectTypes,
					new ObjectTypeSelection(SqlObjectUtil.AllObjectTypes)));
			}

			var objectSelection = m_dbSelectedTemplateColl[server][val];

			IEnumerator enumerator = databaseNode.SelectNodes(xmlObjectName).GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlNode objectNode = enumerator.Current as XmlNode;
				attribNode = objectNode.Attributes["id"];
				XmlAttribute valAttribute = objectNode.Attributes["val"];
				XmlAttribute typeAttribute = objectNode.Attributes["type"];
				// The flag is parsed as a short and then converted, so "0" gives false and any
				// other integer, such as "1" or "-1", gives true. A non-numeric value such as
				// "true" throws FormatException, which propagates out of this method.
				bool isChecked = Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture),
					CultureInfo.InvariantCulture);
				ObjectType itemType = SqlObjectUtil.GetObjectTypeByNamePlural(typeAttribute.Value);
				// XmlConvert.DecodeName reverses _xHHHH_ escapes; for example, "My_x0020_Table"
				// becomes "My Table".
				string name = XmlConvert.DecodeName(attribNode.Value);
				// Only bracketed full names are rewritten. For example, "[dbo].[Orders]" is split
				// into schema "dbo" and name "Orders" and becomes the type's scripting class, then
				// ".dbo.Orders". Names without a leading bracket are kept exactly as decoded.
				if (name.StartsWith("[", StringComparison.Ordinal))
				{
					try
					{
						var trackedName = SqlObjectUtil.ParseFullName(name);
						string schema = trackedName.First;
						string objectName = trackedName.Second;
						name = SqlObjectUtil.GetScriptingClassByObjectType(itemType) + "." + schema + "." + objectName;
					}
					catch (Exception ex)
					{
						// If the name can't be parsed, the failure is logged and the decoded
						// bracketed name is stored unchanged.
						Logger.Exception(ex);
					}
				}
				//Check that if object is selected for parsing then it is include
				if ((loading == LoadingPartSelectionObject.All) ||
					(loading == LoadingPartSelectionObject.Object && itemType == objectType))
				{
					// ObjectsByType holds an entry for every type in AllObjectTypes, because the
					// selection was created over that list above.
					objectSelection.ObjectsByType[itemType].Add(new ObjectIdent(name, string.Empty, string.Empty),
						isChecked);
				}
			}
		}

		/// <summary>
		/// Three sections are read from the node: the TreatAsExclude flag, the per-type
		/// SelectedTypes flags, and the SqlServer/Object entries. ObjectTypes loading updates only
		/// the two kinds of flags and leaves object lists untouched.
		/// </summary>
		public void ImportFromXmlServerEngineLevelSelectedObjects(XmlNode node, LoadingPartSelectionObject loading,
			ObjectType objectType)
		{
			// Full loads add to the server selections the server-level importer loaded just
			// before; a single-type load keeps other types but empties the list for the requested
			// type on every known instance, filling null entries with a selection over the SQL
			// Server 2005 server object types first.
			switch (loading)
			{
				case LoadingPartSelectionObject.Object:
					// These SQL Server 2005 server types are used only to build a selection for an
					// instance whose entry is null.
					var toReturn = SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).ToArray();
					foreach (var instance in m_srvSelectedTemplateColl.Keys.ToList())
					{
						if(m_srvSelectedTemplateColl[instance] == null)
							m_srvSelectedTemplateColl[instance] = new ObjectSelection(toReturn,
								new ObjectTypeSelection(toReturn));
						// Swapping in an empty collection drops every earlier entry of this type
						// on each instance. The SqlServer section below then refills only this
						// type.
						m_srvSelectedTemplateColl[instance].ObjectsByType[objectType] =
							new SelectionCollection();
					}
					break;
			}

			//Understand if object should be treat as exclude or not
			IEnumerator enumerator = node.SelectNodes("TreatAsExclude").GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlNode excludeNode = enumerator.Current as XmlNode;
				Options.SrvEngineObjectTypeSelection.TreatAsExclude = Convert.ToBoolean(Convert.ToInt16(excludeNode.Attributes["val"].Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

			}
			//Analyzable and all types
			if (loading == LoadingPartSelectionObject.All || loading == LoadingPartSelectionObject.ObjectTypes)
			{
				// Here the id is a singular type name, so GetObjectTypeByName is used, while
				// Object entries use plural names. SelectedForAnalyze and SelectedAll must both be
				// present, or the attribute access throws.
				enumerator = node.SelectNodes("SelectedTypes").GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode typeNode = enumerator.Current as XmlNode;
					string name = typeNode.Attributes["id"].Value;
					bool selectedForAnalyze =
						Convert.ToBoolean(
							short.Parse(typeNode.Attributes["SelectedForAnalyze"].Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
					bool selectedAll =
						Convert.ToBoolean(short.Parse(typeNode.Attributes["SelectedAll"].Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
					ObjectType selectedType = SqlObjectUtil.GetObjectTypeByName(name);
					Options.SrvEngineObjectTypeSelection.IsAnalyzableType[selectedType] = selectedForAnalyze;
					Options.SrvEngineObjectTypeSelection.IsSelectAllType[selectedType] = selectedAll;
				}
			}
			switch (loading)
			{
				case LoadingPartSelectionObject.All:
				case LoadingPartSelectionObject.Object:
					// The collection is kept, so the per-instance reset done at the top of the
					// method for Object loading stands and other types and servers are kept.
					XmlNodeList selectNodes = node.SelectNodes("SqlServer");
					if (selectNodes == null) break;
					enumerator = selectNodes.GetEnumerator();
					while (enumerator.MoveNext())
					{
						XmlNode serverNode = enumerator.Current as XmlNode;
						XmlAttribute attribNode = serverNode.Attributes["id"];
						// Server ids are lower-cased with the current culture before they are used
						// as keys; for example, "SRV01\SQL" becomes "srv01\sql". This lets the
						// same server written in different case share one entry.
						var srv = attribNode.Value.ToLower(CultureInfo.CurrentCulture);
						IEnumerator objectEnumerator = serverNode.SelectNodes("Object").GetEnumerator();
						while (objectEnumerator.MoveNext())
						{
							XmlNode objectNode = objectEnumerator.Current as XmlNode;
							attribNode = objectNode.Attributes["id"];
							XmlAttribute valAttribute = objectNode.Attributes["val"];
							XmlAttribute typeAttribute = objectNode.Attributes["type"];
							bool val =
								Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture),
									CultureInfo.InvariantCulture);
							ObjectType type = SqlObjectUtil.GetObjectTypeByNamePlural(typeAttribute.Value);
							// Unlike the database-level importer, server-level names are stored
							// raw, without DecodeName or bracket parsing.
							string name = attribNode.Value;
							//Check that if object is selected for parsing then it is include
							if ((loading == LoadingPartSelectionObject.All) ||
								(loading == LoadingPartSelectionObject.Object && type == objectType))
							{
								// A server not seen before gets a selection over the SQL Server
								// 2005 server types. The object's type must be one of those types,
								// or the ObjectsByType lookup below fails.
								if (!m_srvSelectedTemplateColl.ContainsKey(srv))
								{
									var serverTypes = SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).ToArray();
									m_srvSelectedTemplateColl.Add(srv, new ObjectSelection(serverTypes,
										new ObjectTypeSelection(serverTypes)));
								}

								m_srvSelectedTemplateColl[srv].ObjectsByType[type].Add(
									new ObjectIdent(name, string.Empty, string.Empty), val);
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// This matches the server-engine importer, except that a full load discards every earlier
		/// server selection. It also writes to SrvObjectTypeSelection instead of
		/// SrvEngineObjectTypeSelection.
		/// </summary>
		public void ImportFromXmlServerLevelSelectedObjects(XmlNode node, LoadingPartSelectionObject loading,
			ObjectType objectType)
		{
			switch (loading)
			{
				case LoadingPartSelectionObject.All:
					// On a full load the dictionary is cleared here and then replaced again before
					// the SqlServer section, so only this node's servers remain.
					m_srvSelectedTemplateColl.Clear();
					break;
				case LoadingPartSelectionObject.Object:
					var toReturn = SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).ToArray();
					foreach (var instance in m_srvSelectedTemplateColl.Keys.ToList())
					{
						if(m_srvSelectedTemplateColl[instance] == null)
							m_srvSelectedTemplateColl[instance] = new ObjectSelection(toReturn,
								new ObjectTypeSelection(toReturn));
						m_srvSelectedTemplateColl[instance].ObjectsByType[objectType] =
							new SelectionCollection();
					}
					break;
			}

			//Understand if object should be treat as exclude or not
			IEnumerator enumerator = node.SelectNodes("TreatAsExclude").GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlNode excludeNode = enumerator.Current as XmlNode;
				Options.SrvObjectTypeSelection.TreatAsExclude = Convert.ToBoolean(Convert.ToInt16(excludeNode.Attributes["val"].Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				
			}
			//Analyzable and all types
			if (loading == LoadingPartSelectionObject.All || loading == LoadingPartSelectionObject.ObjectTypes)
			{
				enumerator = node.SelectNodes("SelectedTypes").GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode typeNode = enumerator.Current as XmlNode;
					string name = typeNode.Attributes["id"].Value;
					bool selectedForAnalyze =
						Convert.ToBoolean(
							short.Parse(typeNode.Attributes["SelectedForAnalyze"].Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
					bool selectedAll =
						Convert.ToBoolean(short.Parse(typeNode.Attributes["SelectedAll"].Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
					ObjectType selectedType = SqlObjectUtil.GetObjectTypeByName(name);
					Options.SrvObjectTypeSelection.IsAnalyzableType[selectedType] = selectedForAnalyze;
					Options.SrvObjectTypeSelection.IsSelectAllType[selectedType] = selectedAll;
				}
			}
			switch (loading)
			{
				case LoadingPartSelectionObject.All:
				case LoadingPartSelectionObject.Object:
					// The collection is replaced only for a full load, so the per-instance reset done
					// at the top of the method for Object loading stands and other types and servers
					// are kept.
					if (loading == LoadingPartSelectionObject.All)
					{
						m_srvSelectedTemplateColl = new Dictionary<string, ObjectSelection>();
					}
					// Server nodes are found through XS_SERVER, while the server-engine importer
					// uses the literal "SqlServer".
					var selectNodes = node.SelectNodes(XS_SERVER);
					if (selectNodes == null) break;
					enumerator = selectNodes.GetEnumerator();
					while (enumerator.MoveNext())
					{
						XmlNode serverNode = enumerator.Current as XmlNode;
						XmlAttribute attribNode = serverNode.Attributes["id"];
						var srv = attribNode.Value.ToLower(CultureInfo.CurrentCulture);
						IEnumerator objectEnumerator = serverNode.SelectNodes("Object").GetEnumerator();
						while (objectEnumerator.MoveNext())
						{
							XmlNode objectNode = objectEnumerator.Current as XmlNode;
							attribNode = objectNode.Attributes["id"];
							XmlAttribute valAttribute = objectNode.Attributes["val"];
							XmlAttribute typeAttribute = objectNode.Attributes["type"];
							bool val =
								Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture),
									CultureInfo.InvariantCulture);
							ObjectType type = SqlObjectUtil.GetObjectTypeByNamePlural(typeAttribute.Value);
							string name = attribNode.Value;
							//Check that if object is selected for parsing then it is include
							if ((loading == LoadingPartSelectionObject.All) ||
								(loading == LoadingPartSelectionObject.Object && type == objectType))
							{
								if (!m_srvSelectedTemplateColl.ContainsKey(srv))
								{
									var serverTypes = SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).ToArray();
									m_srvSelectedTemplateColl.Add(srv, new ObjectSelection(serverTypes,
										new ObjectTypeSelection(serverTypes)));
								}

								m_srvSelectedTemplateColl[srv].ObjectsByType[type].Add(
									new ObjectIdent(name, string.Empty, string.Empty), val);
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// A top-level OptionDB node with id "DbName" gives a database on the first connection
		/// source's server. One with id "SrvName" gives a server whose nested DbName OptionDB nodes
		/// list its databases. Other ids are ignored.
		/// </summary>
		public void ImportFromXmlTsqlSourceFileNames(XmlNode node)
		{
			IEnumerator enumerator = node.SelectNodes("OptionDB").GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlNode optionNode = enumerator.Current as XmlNode;
				XmlAttribute attribNode = optionNode.Attributes["id"];
				XmlAttribute valAttribute = optionNode.Attributes["val"];
				if (attribNode.Value == "DbName")
				{
					// With no connection sources there is no server to attach the database to, so
					// its file names are skipped.
					if (m_sources.Count > 0)
					{
						ImportFromXmlTsqlSourceFileNamesOnDatabaseLevel(optionNode, m_sources[0].ServerName,
							valAttribute.Value);
					}
				}
				else
				{
					if (attribNode.Value == "SrvName")
					{
						string srvName = valAttribute.Value;

						IEnumerator databaseEnumerator = optionNode.SelectNodes("OptionDB").GetEnumerator();
						while (databaseEnumerator.MoveNext())
						{
							XmlNode databaseNode = databaseEnumerator.Current as XmlNode;
							XmlAttribute idAttribute = databaseNode.Attributes["id"];
							XmlAttribute databaseNameAttribute = databaseNode.Attributes["val"];
							if (idAttribute.Value == "DbName")
							{
								ImportFromXmlTsqlSourceFileNamesOnDatabaseLevel(databaseNode, srvName, databaseNameAttribute.Value);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// File names are stored per server, then per database, with keys used exactly as given.
		/// Only Option children with id "Filename" count, and a name already in the list is
		/// skipped, so reloading the same profile adds no duplicates.
		/// </summary>
		public void ImportFromXmlTsqlSourceFileNamesOnDatabaseLevel(XmlNode node, string server, string database)
		{
			if (!TsqlSourceFileNames.ContainsKey(server))
			{
				TsqlSourceFileNames.Add(server, new Dictionary<string, StringCollection>());
			}
			if (!TsqlSourceFileNames[server].ContainsKey(database))
			{
				TsqlSourceFileNames[server].Add(database, new StringCollection());
			}

			IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The parameter variable is reused for each child; the original node is no longer
				// needed once its children are listed.
				node = enumerator.Current as XmlNode;
				XmlAttribute attribNode = node.Attributes["id"];
				XmlAttribute valAttribute = node.Attributes["val"];
				if (attribNode.Value == "Filename")
				{
					if (!TsqlSourceFileNames[server][database].Contains(valAttribute.Value))
						TsqlSourceFileNames[server][database].Add(valAttribute.Value);
				}
			}
		}

		/// <summary>
		/// Invokes the task to load the current project properties
		/// </summary>
		public string ImportProfileFromXml(XmlElement xml)
		{
			// The element's inner XML is wrapped in a new document under a RootElementName root.
			// This matters because the document overload starts from FirstChild and then looks for
			// SelsaRenDocOptions beneath it.
			var node = new XmlDocument();
			var root = node.CreateElement(RootElementName);
			node.AppendChild(root);
			root.InnerXml = xml.InnerXml;
			// This is always a full load, with the parsing version read from the original element.
			// In the dispatch shown, the object type argument affects nothing when loading is All.
			return ImportProfileFromXml(node, PartForLoad.All, ObjectType.Assembly,
				GetParsingVersion(xml));
		}

		public string ImportProfileFromXml(XmlDocument xml, PartForLoad loading, ObjectType ot, int version)
		{
			// Defaults are reset before the null check. A null document therefore still resets the
			// requested part, then returns the empty string that means success.
			SetDefaults(loading, ot);

			if (xml == null)
				return string.Empty;

			try
			{
				// The profile root must be the document's first child. A leading XML declaration
				// or comment becomes FirstChild instead, and the method returns the
				// wrong-structure message.
				XmlNode node = xml.FirstChild;
				if (node == null)
					return CliStrings.ProjectNotLoadedWrongStructure;

				node = node.SelectSingleNode("SelsaRenDocOptions");
				if (node == null)
					return CliStrings.ProjectNotLoadedWrongStructure;

				// The document is remembered only for full loads; partial loads leave the
				// previously loaded document in place.
				if (loading == PartForLoad.All)
					m_xmlPrevLoaded = xml;
					

				// If the first profile child is not the "Db" profile, the options node itself is
				// used as the database node. If there is no profile child at all, the null access
				// throws and the general catch returns ProjectNotLoaded.
				var dbNode = node.SelectSingleNode(XS_OPTIONS_PROFILE);
				if (dbNode.Attributes["id"].Value != "Db")
				{
					dbNode = node;
				}

				OptionsFromXml(dbNode, loading, ot, version);

				if (loading == PartForLoad.DbSelection || loading == PartForLoad.All)
				{
					ImportFromXmlDatabaseNames(dbNode);
				}

				// Profile children are handled in document order. The server-level and
				// server-engine sections share m_srvSelectedTemplateColl, so their order decides
				// which servers remain after a full load. Unknown ids are ignored.
				IEnumerator enumerator = dbNode.SelectNodes(XS_OPTIONS_PROFILE).GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode profileNode = enumerator.Current as XmlNode;
					switch (profileNode.Attributes["id"].Value)
					{
						case "SelectedObjects":
							// Because && binds tighter than ||, an ObjectSelection load reaches
							// this importer only for a database object type. ObjectTypes and All
							// loads always reach it. The nested ternary maps ObjectSelection to
							// Object, ObjectTypes to ObjectTypes, and anything else to All.
							if (loading == PartForLoad.ObjectSelection && SqlObjectUtil.AllObjectTypes.Contains(ot) ||
								loading == PartForLoad.ObjectTypes
								|| loading == PartForLoad.All)
							{
								ImportFromXmlSelectedObjects(profileNode,
									loading == PartForLoad.ObjectSelection
										? LoadingPartSelectionObject.Object
										: loading == PartForLoad.ObjectTypes
											? LoadingPartSelectionObject.ObjectTypes
											: LoadingPartSelectionObject.All, ot, version);
							}
							break;

						case "SelectedServerLevelObjects":

							// An ObjectSelection load whose type is not a database object type
							// goes to both server importers. ServerObjectTypes is mapped to
							// ObjectTypes, so only the type flags are refreshed.
							if (loading == PartForLoad.ObjectSelection && SqlObjectUtil.AllObjectTypes.Contains(ot) == false ||
								loading == PartForLoad.ServerObjectTypes
								|| loading == PartForLoad.All)
							{
								ImportFromXmlServerLevelSelectedObjects(profileNode,
									loading == PartForLoad.ObjectSelection
										? LoadingPartSelectionObject.Object
										: loading == PartForLoad.ServerObjectTypes
											? LoadingPartSelectionObject.ObjectTypes
											: LoadingPartSelectionObject.All, ot);
							}
							break;

						case "SelectedServerEngineLevelObjects":

							if (loading == PartForLoad.ObjectSelection && SqlObjectUtil.AllObjectTypes.Contains(ot) == false ||
								loading == PartForLoad.ServerObjectTypes
								|| loading == PartForLoad.All)
							{
								ImportFromXmlServerEngineLevelSelectedObjects(profileNode,
									loading == PartForLoad.ObjectSelection
										? LoadingPartSelectionObject.Object
										: loading == PartForLoad.ServerObjectTypes
											? LoadingPartSelectionObject.ObjectTypes
											: LoadingPartSelectionObject.All, ot);
							}
							break;
						case "DbObjectOptions":
							// Database object options are imported for any ObjectSelection load,
							// whatever the type, as well as for ObjectTypes and All.
							if (loading == PartForLoad.ObjectSelection ||
								loading == PartForLoad.ObjectTypes
								|| loading == PartForLoad.All)
							{
								ImportFromXmlDbObjectOptions(profileNode);
							}
							break;
					}
				}
				return string.Empty;
			}
			catch (XmlException ex)
			{
				Logger.Exception(ex);
				return CliStrings.ProjectNotLoadedWrongStructure;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return CliStrings.ProjectNotLoaded;
			}
		}

		/// <summary>
		/// A selection profile contains only database object selections, imported as a full load
		/// with parsing version 2008. SelectSingleNode on the document matches only when the
		/// document element is named SelectionProfile. Success and null input both return null, and
		/// exceptions are turned into messages without being logged.
		/// </summary>
		public string ImportSelectionProfileFromXml(XmlDocument xml)
		{
			if (xml == null)
				return null;

			try
			{
				XmlNode node = xml.SelectSingleNode("SelectionProfile");
				if (node == null)
					return CliStrings.ProjectNotLoadedWrongStructure;

				IEnumerator enumerator = node.SelectNodes(XS_OPTIONS_PROFILE).GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode profileNode = enumerator.Current as XmlNode;
					if (profileNode.Attributes["id"].Value == "SelectedObjects")
						ImportFromXmlSelectedObjects(profileNode, LoadingPartSelectionObject.All, ObjectType.Assembly, 2008);
				}
			}
			catch (XmlException)
			{
				return CliStrings.ProjectNotLoadedWrongStructure;
			}
			catch (Exception)
			{
				return CliStrings.ProjectNotLoaded;
			}
			return null;
		}

		/// <summary>
		/// The server-engine importer runs as a full load, which adds to the existing server
		/// selections instead of clearing them. The Alert type has no effect, because the importer
		/// uses its type argument only for Object loading.
		/// </summary>
		public string ImportServerEngineSelectionProfileFromXml(XmlDocument xml)
		{
			if (xml == null)
				return string.Empty;

			try
			{
				XmlNode node = xml.SelectSingleNode("ServerEngineSelectionProfile");
				if (node == null)
					return CliStrings.ProjectNotLoadedWrongStructure;

				IEnumerator enumerator = node.SelectNodes(XS_OPTIONS_PROFILE).GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode profileNode = enumerator.Current as XmlNode;
					if (profileNode.Attributes["id"].Value == "SelectedServerEngineLevelObjects")
						ImportFromXmlServerEngineLevelSelectedObjects(profileNode, LoadingPartSelectionObject.All,
							ObjectType.Alert);
				}
			}
			catch (XmlException)
			{
				return CliStrings.ProjectNotLoadedWrongStructure;
			}
			catch (Exception)
			{
				return CliStrings.ProjectNotLoaded;
			}
			return string.Empty;
		}

		/// <summary>
		/// This uses the same pattern for a ServerSelectionProfile root. The server-level full load
		/// replaces every stored server selection with the servers in this profile.
		/// </summary>
		public string ImportServerSelectionProfileFromXml(XmlDocument xml)
		{
			if (xml == null)
				return string.Empty;

			try
			{
				XmlNode node = xml.SelectSingleNode("ServerSelectionProfile");
				if (node == null)
					return CliStrings.ProjectNotLoadedWrongStructure;

				IEnumerator enumerator = node.SelectNodes(XS_OPTIONS_PROFILE).GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode profileNode = enumerator.Current as XmlNode;
					if (profileNode.Attributes["id"].Value == "SelectedServerLevelObjects")
						ImportFromXmlServerLevelSelectedObjects(profileNode, LoadingPartSelectionObject.All, ObjectType.Alert);
				}
			}
			catch (XmlException)
			{
				return CliStrings.ProjectNotLoadedWrongStructure;
			}
			catch (Exception)
			{
				return CliStrings.ProjectNotLoaded;
			}
			return string.Empty;
		}

		/// <summary>
		/// Include or exclude additional server engine options in server engine options list after loading project
		/// </summary>
		/// <param name="option">option to include or exclude</param>
		/// <param name="include">indicate if option should be included or excluted</param>
		public void IncludeServerEngineOption(string option, bool include)
		{
			// On each SQL Server instance, the first InstanceInfo whose Name matches the option
			// exactly (case-sensitive) gets its Checked state set. Instances with no match are
			// left unchanged.
			foreach (var inst in m_sqlServers)
			{
				var ssi = inst.InstanceInfos.FirstOrDefault(x => x.Name.Equals(option));
				if (ssi != null)
				{
					ssi.Checked = include;
				}
			}
		}

		public event EventHandler IncrementProgress;

		public void InitOptions()
		{
			// A new DocOptions replaces the current one, and options_PropertyChanged is attached
			// to the new instance so its changes are handled.
			Options = new DocOptions();
			Options.PropertyChanged += options_PropertyChanged;
		}

		public event InitProgressEventHandler InitProgress;

		/// <summary>
		/// Each database object type is analyzable when its scripting class value, cast to long,
		/// shares a bit with the mask. For example, a class value of 4 with mask 5 (binary 101)
		/// gives 5 &amp; 4 = 4, so the type is set. Every type in AllObjectTypes is overwritten,
		/// set or cleared.
		/// </summary>
		public void LoadBitwise(long bitwise)
		{
			foreach (ObjectType ot in SqlObjectUtil.AllObjectTypes)
			{
				bool isBitSet = (bitwise & (long)SqlObjectUtil.GetScriptingClassByObjectType(ot)) != 0;
				Options.DbObjectTypeSelection.IsAnalyzableType[ot] = isBitSet;
			}
		}

		public static void LoadDefaults(Project project)
		{
			// If Defaults.xml is missing from the application data folder, the project is silently
			// left as it is.
			string defaultsPath = Path.Combine(DocFileSystem.DocAppDataFolder, "Defaults.xml");
			if (File.Exists(defaultsPath))
				project.LoadFromFile(defaultsPath);
		}

		public void LoadProjectAsTemplate(string fileName)
		{
			// The file is loaded first and then everything tied to concrete servers is discarded.
			// This keeps the loaded options while dropping servers, data sources, packages,
			// selections, T-SQL file lists and connection sources. Resetting before the load would
			// let the file's values survive.
			LoadFromFile(fileName);
			DataSourceManager.Instance.ClearDataSources();
			m_servers = new List<Instance>();
			m_sqlServers = new List<SqlServerInstance>();
			m_ssasServers = new List<SsasInstance>();
			m_tableauServers = new List<TableauInstance>();
			m_ssisservices = new List<PackageContainer>();
			m_sqlServersForPackages = new List<PackageContainer>();
			Packages = new DatabaseSelection<Package>(false);
			// The temporary server and package dictionaries ignore key case. The two selection
			// dictionaries use the default comparer, which is case-sensitive, and the server
			// importers lower-case ids before using them as keys.
			m_tempServersDatabaseSelection = new Dictionary<string, DatabaseSelection<string>>(StringComparer.OrdinalIgnoreCase);
			TempSsisPackages = new Dictionary<string, DatabaseSelection<ShortPackageInfo>>(StringComparer.OrdinalIgnoreCase);
			TempSqlServerPackages = new Dictionary<string, DatabaseSelection<ShortPackageInfo>>(StringComparer.OrdinalIgnoreCase);
			TempPackages = new DatabaseSelection<ShortPackageInfo>(false);
			m_dbSelectedTemplateColl = new Dictionary<string, Dictionary<string, ObjectSelection>>();
			m_srvSelectedTemplateColl = new Dictionary<string, ObjectSelection>();
			TsqlSourceFileNames = new Dictionary<string, Dictionary<string, StringCollection>>();
			m_sources = new List<DocConnectionInfo>();

		}

		public string LoadSelectionProfile(string fileName)
		{
			string erroMessage = string.Empty;
			// An empty string means success. A missing file produces the formatted not-found
			// message without trying to read anything.
			if (!File.Exists(fileName))
				erroMessage = string.Format(CultureInfo.InvariantCulture,
					CliStrings.SelectionProfileNotFound, fileName);
			else
			{
				try
				{
					string xml = File.ReadAllText(fileName);

					XmlDocument doc = new XmlDocument();
					doc.LoadXml(xml);

					// A document has only one root element, so at most one of the three importers
					// finds its expected root. The others return a wrong-structure message, which
					// is ignored here.
					ImportSelectionProfileFromXml(doc);
					ImportServerSelectionProfileFromXml(doc);
					ImportServerEngineSelectionProfileFromXml(doc);
				}
				catch (Exception)
				{
					// Only failures from reading or parsing the file arrive here, because each
					// importer turns its own exceptions into a return value.
					erroMessage = CliStrings.SelectionProfileParseError;
				}
			}
			return erroMessage;
		}

		public void LoadServerBitwise(long bitwise)
		{
			// Only plain server object types are set here. Server-engine types and their sub-types
			// are excluded, and each type's bit comes from GetBitSetForServerObjectType.
			foreach (ObjectType ot in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005)
				.Where(x =>
					!SqlObjectUtil.IsServerEngineObjectType(x) &&
					!SqlObjectUtil.IsServerEngineSubObjectType(x)))
			{
				bool isBitSet =
					(bitwise &
					 SqlObjectUtil.GetBitSetForServerObjectType(ot)) != 0;
				Options.SrvObjectTypeSelection.IsAnalyzableType[ot] = isBitSet;
			}
		}

		public void LoadServerEngineBitwise(long bitwise)
		{
			// Only server-engine types are set here. Engine sub-types are skipped by this method
			// and excluded by LoadServerBitwise, so neither bitmask changes their flags.
			foreach (ObjectType ot in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(SqlObjectUtil.IsServerEngineObjectType))
			{
				bool isBitSet = (bitwise & SqlObjectUtil.GetBitSetForServerObjectType(ot)) != 0;
				Options.SrvEngineObjectTypeSelection.IsAnalyzableType[ot] = isBitSet;
			}
		}
	}
}
