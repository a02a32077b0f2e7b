using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Alerts
{
	/// <summary>
	/// Manager class for encapsulating alerts
	/// </summary>
	public class AlertsManager
	{
		#region Private Members
		private const string ALERTS_FOLDER = "Alerts";
		#endregion

		#region EventHandling
		/// <summary>
		/// AlertFiredEventArgs
		/// </summary>
		public class AlertFiredEventArgs : EventArgs
		{
			/// <summary>
			/// Alert message
			/// </summary>
			public string Message { get; set; }
			/// <summary>
			/// Rule which fired
			/// </summary>
			public Rule Rule { get; set; }
		}

		/// <summary>
		/// OnAlertFired event
		/// </summary>
		public event EventHandler<AlertFiredEventArgs> OnAlertFired;

		/// <summary>
		/// Message comes from FormatRuleDescription, so listeners get the rule name.
		/// </summary>
		private void RaiseOnAlertFired(Rule r)
		{
			if (OnAlertFired != null)
			{
				var args = new AlertFiredEventArgs();
				args.Message = FormatRuleDescription(r);
				args.Rule = r;
				OnAlertFired.Invoke(this, args);
			}
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Adds alert to manager
		/// </summary>
		/// <param name="rule">Rule to add</param>
		/// <param name="withSave">Should rule be saved to XML</param>
		public void AddAlert(Rule rule, bool withSave = false)
		{
			// Rule names are unique keys; a rule whose name is already present is ignored and not
			// saved.
			if (!m_rules.ContainsKey(rule.Name))
			{
				m_rules.Add(rule.Name, rule);
				
				if (withSave)
				{
					SaveAlert(rule);
				}
			}
		}

		/// <summary>
		/// Checks the sql text and detects fired rules
		/// </summary>
		/// <param name="sqlText">Text to check</param>
		/// <returns>List of fired rules. Empty array if not fired</returns>
		public List<Tuple<Rule, int>> CheckSqlText(Session session, string sqlText)
		{
			var result = new List<Tuple<Rule, int>>();

			// The text is parsed once and the tree shared by all rules.
			var root = FormattingRules.ParseSql(sqlText);
			foreach (var item in Rules)
			{
				string level;
				if (item.IsFired(session, sqlText, root, out level))
				{
					RaiseOnAlertFired(item);
					// The level returned by a firing rule must be an integer string, or int.Parse
					// throws.
					result.Add(new Tuple<Rule, int>(item, int.Parse(level)));
				}
			}

			return result;
		}

		/// <summary>
		/// Clears all alerts
		/// </summary>
		public void ClearAlerts()
		{
			m_rules.Clear();
		}

		/// <summary>
		/// Edits a rule. Removes old and adds new rule with same key
		/// </summary>
		/// <param name="rule">Edited rule</param>
		/// <param name="oldName">Old rule name</param>
		public void EditAlert(Rule rule, string oldName, bool withSave = false)
		{
			// An edit whose new name belongs to another rule leaves the old rule in place; the old
			// file is deleted only when withSave is set.
			if (rule.Name != oldName && m_rules.ContainsKey(rule.Name))
			{
				return;
			}
			RemoveAlert(rule, oldName, withSave);
			AddAlert(rule, withSave);
		}

		/// <summary>
		/// Formats rule description
		/// </summary>
		/// <param name="r">Rule</param>
		/// <returns></returns>
		public static string FormatRuleDescription(Rule r)
		{
			return r.Name;
		}

		/// <summary>
		/// Loads alert from selected path
		/// </summary>
		/// <param name="xmlFile">Path of alert to load</param>
		/// <returns>loaded rule</returns>
		public Rule LoadAlert(string xmlFile)
		{
			var result = ProfileHelper.DeserializeFile<Rule>(xmlFile);
			if (result != null)
			{
				AddAlert(result);
			}

			return result;
		}
		
		/// <summary>
		/// Loads alerts from selected path
		/// </summary>
		/// <param name="folderPath">Path to folder to load alerts from</param>
		public void LoadAlerts(string folderPath)
		{
			// Existing rules are cleared even when the folder does not exist.
			ClearAlerts();

			try
			{
				if (!Directory.Exists(folderPath))
				{
					return;
				}

				var files = Directory.GetFiles(folderPath);
				foreach (string file in files)
				{
					// The extension check is case-sensitive, so only lower-case ".xml" files load.
					if (Path.GetExtension(file) == ".xml")
					{
						Rule rule = ProfileHelper.DeserializeFile<Rule>(file);
						if (rule != null)
						{
							AddAlert(rule);
						}
					}
				}
			}
			catch (InternalException ie)
			{
				FormattingLogger.Instance.Exception(ie);
			}
		}

		/// <summary>
		/// Loads alerts from folder and sets as StorePath
		/// </summary>
		/// <param name="folderPath">Folder path</param>
		public void LoadAlertsFromOptionFile(string folderPath)
		{
			ClearAlerts();
			
			m_storeFolderPath = folderPath;
			LoadAlerts(XmlPath);
		}

		/// <summary>
		/// Loads alerts from original folder
		/// </summary>
		public void LoadAlertsFromXmlFolder()
		{
			ClearAlerts();
			
			LoadAlerts(XmlPath);
		}

		/// <summary>
		/// Gets rule list
		/// </summary>
		public ICollection<Rule> Rules
		{
			get { return m_rules.Values; }
		}

		/// <summary>
		/// Removes rule
		/// </summary>
		/// <param name="rule">Rule to remove</param>
		/// <param name="deleteFile">Should we delete rule file too</param>
		public void RemoveAlert(Rule rule, bool deleteFile = false)
		{
			RemoveAlert(rule, rule.Name, deleteFile);
		}

		/// <summary>
		/// Removes rule with selected key
		/// </summary>
		/// <param name="rule">Rule to remove</param>
		/// <param name="key">Key for removal</param>
		/// <param name="deleteFile">Should we delete rule file too</param>
		public void RemoveAlert(Rule rule, string key, bool deleteFile = false)
		{
			// All errors, including failed file deletion, are swallowed, and the rule may already
			// be gone from memory.
			try
			{
				if (m_rules.ContainsKey(key))
				{
					m_rules.Remove(key);
					if (deleteFile)
					{
						File.Delete(String.Format("{0}{1}.xml", XmlPath, key));
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Saves alert to the XML
		/// </summary>
		/// <param name="rule">Rule to serialize</param>
		/// <param name="folderPath">Alternative folder path</param>
		public void SaveAlert(Rule rule, string folderPath = null)
		{
			if (String.IsNullOrEmpty(folderPath))
			{
				folderPath = XmlPath;
			}
			if (!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}

			// folderPath must end with a separator, as XmlPath does, since the file name is
			// appended directly.
			ProfileHelper.SerializeFile(rule, folderPath + rule.Name + ".xml");
		}

		/// <summary>
		/// Saves all alerts to the Alerts folder in XML
		/// </summary>
		public void SaveAlerts()
		{
			var path = XmlPath;
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			foreach (var r in Rules)
			{
				ProfileHelper.SerializeFile(r, path + r.Name + ".xml");
			}
		}

		/// <summary>
		/// Return path to Alerts folder
		/// </summary>
		public string XmlPath
		{
			// Always ends with a backslash so that file names can be appended.
			get { return m_storeFolderPath + "\\" + ALERTS_FOLDER + "\\"; }
		}

		#endregion

		#region Private Members
		string m_storeFolderPath;
		Dictionary<string, Rule> m_rules = new Dictionary<string, Rule>();
		#endregion
	}
}
