/*
 * Wraps scripted server alerts so each can be written as an HTML help page, and keeps them in a
 * server-level collection. ReloadList and ReloadMetadata initialise the shared Scripter on the
 * connection, read its alerts into a name-sorted list and wrap each one in an Alert.
 * ReloadMetadata first clears the collection and keeps only alerts that pass the analyzable check.
 * The collection's Documenting writes the Alerts.htm list page and adds table-of-contents entries,
 * then calls each alert's own Documenting, which fills the Alert.htm template with a property
 * table and writes that alert's page. Both loops report progress, and a user stop throws
 * UserBrokenProcessException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	public class Alert: SqlServerObject<Instance>
	{
		/// <summary>
		/// Scripted alert that every property and the page body read from; set once in the
		/// constructor.
		/// </summary>
		private readonly ServerScripting.Alert m_alert;

		public Alert(Instance server, ServerScripting.Alert alert): base(server, alert.Name, ObjectType.Alert)
		{
			m_alert = alert;
		}
		
		/// <summary>
		/// A null or empty database name means the alert is not tied to one database, so it is
		/// shown as "All Databases".
		/// </summary>
		public string AlertDatabase
		{
			get 
			{
				if (string.IsNullOrEmpty(m_alert.DatabaseName))
				{
					return "All Databases";
				}
				else
				{
					return m_alert.DatabaseName;
				}
			}
		}
		
		public string Category
		{
			get
			{
				return m_alert.CategoryName;
			}
		}
		
		public int Id
		{
			get
			{
				return m_alert.AlertId;
			}
		}
		
		public AlertType InternalType
		{
			get
			{
				return m_alert.Type;
			}
		}
		
        public override string PageName
        {
            get
            {
                // Pages are named by the numeric alert id, not by the alert name; for example, an
                // alert with id 7 gets page name "7".
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }

		public string TypeString
		{
			get
			{
				// Any AlertType other than the three handled cases keeps the "Unknown" label.
				var typeStr = "Unknown";
				switch (m_alert.Type)
				{
					case AlertType.SqlServerEvent:
						typeStr = "SQL Server event alert";
						break;
					case AlertType.SqlServerPerfomance:
						typeStr = "SQL server performance condition alert";
						break;
					case AlertType.WMIEvent:
						typeStr = "WMI event alert";
						break;
				}

				return typeStr;
			}
		}
		
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{

			index.AddElement(Name + " alert", this.Url);
			// Opens and immediately closes a child level, so the alert's index entry has no
			// sub-entries.
			index.AddStartChild();
			index.AddLastChild();
				
			var template = new StringBuilder(Templates.Instance["Alert.htm"]);
			template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			template.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

			var header = new StringBuilder();
			
			header.Append(HtmlHelper.MakeRow("Name", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
			header.Append(HtmlHelper.MakeRow("Type", TypeString));
			
			// The Category row is written only for compatibility levels below Sql90 that are not
			// SqlAzure.
			if (m_server.CompatibilityLevel < global::SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.Sql90 && m_server.CompatibilityLevel != global::SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzure)
			{
				header.Append(HtmlHelper.MakeRow("Category", m_alert.CategoryName));
			}

			header.Append(HtmlHelper.MakeBoolRow2Left("Is Enabled", m_alert.Enabled, false));
			header.Append(HtmlHelper.MakeRow("Event Source", m_alert.EventSource));
			
			switch (m_alert.Type)
			{
				case AlertType.SqlServerEvent:

					if (!string.IsNullOrEmpty(m_alert.DatabaseName))
					{
						header.Append(HtmlHelper.MakeRow("Database", m_alert.DatabaseName));
					}
					else
					{
						header.Append(HtmlHelper.MakeRow("Database", "All Databases"));
					}
					header.Append(HtmlHelper.MakeRow("ID", m_alert.AlertId.ToString(CultureInfo.CurrentCulture)));

					// Reading MessageId is guarded; if it throws, the id counts as 0. An id of 0
					// shows the Severity row, while a non-zero id such as 50001 shows an Error
					// Number row instead.
					int msgId = 0;
					
					try
					{
						msgId = m_alert.MessageId;
					}
					catch (Exception)
					{
						msgId = 0;
					}

					if (msgId == 0)
					{
						header.Append(HtmlHelper.MakeRow("Severity", m_alert.Severity.ToString(CultureInfo.CurrentCulture))) ;
					}
					else
					{
						header.Append(HtmlHelper.MakeRow( "Error Number", m_alert.MessageId.ToString(CultureInfo.CurrentCulture)));
					}
					header.Append(HtmlHelper.MakeRow("Raise Alert when Message Contains", m_alert.EventDescriptionKeyword));
					break;
				case AlertType.SqlServerPerfomance:
					try
					{
						// Rows are collected in a separate builder and appended only after all
						// five parts are read, so a failed parse leaves no partial rows in the
						// header.
						var perfMsg = new StringBuilder();
						// The condition is expected as five '|'-separated parts: object, counter,
						// instance, comparison and value. For example, "Obj|Cnt|Inst|>|10" gives
						// five rows with "rises above". With fewer than five parts, indexing
						// throws and the catch writes the raw string as a single row.
						var props = m_alert.PerformanceCondition.Split('|');
						perfMsg.Append(HtmlHelper.MakeRow("Object", props[0] ));
						perfMsg.Append(HtmlHelper.MakeRow("Counter", props[1]));
						perfMsg.Append(HtmlHelper.MakeRow("Instance", props[2]));
						// Only "=" and "<" are matched; any other comparison text is shown as
						// "rises above".
						perfMsg.Append(HtmlHelper.MakeRow("Alert if Counter", props[3] == "=" ? "becomes equal to" : props[3] == "<" ? "falls below" : "rises above"));
						perfMsg.Append(HtmlHelper.MakeRow("Value", props[4]));
						header.Append(perfMsg);
					}
					catch (Exception)
					{
						header.Append(HtmlHelper.MakeRow("Performance Condition", m_alert.PerformanceCondition));
					}
					break;
				case AlertType.WMIEvent:
					
					header.Append(HtmlHelper.MakeRow("Namespace", m_alert.WmiNamespace));
					header.Append(HtmlHelper.MakeRow("Query", m_alert.WmiQuery));
					
					break;
			}

			if (!string.IsNullOrEmpty(m_alert.NotificationMessage))
			{
				header.Append(HtmlHelper.MakeRow("Additional Notification Message to Sent", m_alert.NotificationMessage));
			}
			
			// The delay row appears only for a positive delay, shown in seconds with a " sec"
			// suffix.
			if (m_alert.DelayBetweenResponses > 0)
			{
				header.Append(HtmlHelper.MakeRow("Delay Between Responses", m_alert.DelayBetweenResponses.ToString(CultureInfo.CurrentCulture) + " sec"));
			}
			
			if (!string.IsNullOrEmpty(m_alert.JobId))
			{
				// The job is linked by its name through the server's Job collection; this row is
				// written only when a job id is present.
				var jobId = HtmlHelper.MakeObjectHrefByName(m_alert.JobName, ObjectType.Job, this.m_server.Objects, m_server.ServerObjectCollections[ObjectType.Job], string.Empty);
				header.Append(HtmlHelper.MakeRow("Execute Job", jobId));
			}
			
			// HasNotification is turned into an integer first, so any non-zero value is shown as
			// true.
			header.Append(HtmlHelper.MakeBoolRow2Left("Has Notifications", Convert.ToBoolean(Convert.ToInt32(m_alert.HasNotification), CultureInfo.InvariantCulture), false));

			template.Replace("<!--PROPERTIES-->", header.ToString());
			
			files.WriteResultFile(this.Path, template.ToString(), new TopBottomContent(this.m_server.ServerInfo.ServerName, string.Empty, "Alert", string.Empty, this.Name));
		}
	}
	
	public class AlertCollection: ServerLevelBaseCollection<Alert>
	{
		public AlertCollection(Instance server) :
			base(server)
		{
		}
		
		public override string DocumentingString
		{
			get
			{
                return DocCommon.UpdateStrings(Properties.strings.DocumentingAlerts);
			}
		}
		
		public override string ReloadingString
		{
			get
			{
				return DocCommon.UpdateStrings(Properties.strings.ReloadingAlerts);
			}
		}
		
		/// <summary>
		/// Start compatibility reported to the base collection for alerts.
		/// </summary>
		public override Controls.Classes.SqlVersion StartCompatibility
		{
			get
			{
				return global::SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzureV12;
			}
		}
		
		public override ObjectType Type
		{
			get
			{
				return ObjectType.Alert;
			}
		}
		
		public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
            
			Logger.Info("Documenting AlertCollection started");

			/* Instance Alerts.htm */
			var content = new StringBuilder();
			// The analyzable count drives the empty-block switches, the progress range and the
			// TOTAL_ROWS figure.
			int analyzable = this.Cast<Alert>().Count(obj => obj.Analyzable);
			var template = new StringBuilder(Templates.Instance["Alerts.htm"]);
			template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			// With no analyzable alerts the ALERTS block is switched by SelectBlock and, unless
			// empty sections are shown, also disabled.
			HtmlHelper.SelectBlock(template, "ALERTS", analyzable == 0);
			if (!options.ShowEmptySections)			
			{
				HtmlHelper.DisableBlock(template, "ALERTS", analyzable == 0);
			}

			// The Alerts node joins the server TOC only when empty nodes are shown or at least one
			// alert is analyzable.
			if (options.ShowEmptyNodes || analyzable != 0)
				toc.Add2ServerToc("Alerts", files.GetServerUrl("Alerts.htm"), 1);

			status.InitPartial(analyzable);
			// Alerts are processed in name order, and the stop flag is checked before each one.
			foreach (Alert alert in  this.Cast<Alert>().Where(alert => alert.Analyzable).OrderBy(s1 => s1.Name))
			{
				status.NextPartial(false, SqlDatabaseObject.ObjectName(alert.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
				if (status.StopProcess)
					throw new UserBrokenProcessException();


				content.Append(HtmlHelper.MakeRow(HtmlHelper.MakeObjectHref(alert, options.DbOptions.OptionalItems.ShowDefaultOwner), alert.TypeString, alert.Category));
				
				// Enter and Leave bracket each alert's own page generation and TOC entry in the
				// shared HtmlFilesRelations instance.
				HtmlFilesRelations.Instance.Enter();
				toc.Add2ServerToc(alert.Name, alert.Url, 2);
				alert.Documenting(options, files, index, glossary);
				HtmlFilesRelations.Instance.Leave();
			}
			template.Replace("<!--ROW_LIST-->", content.ToString());			
			template.Replace("<!--TOTAL_ROWS-->", analyzable.ToString(CultureInfo.CurrentCulture));
			template.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));
			files.WriteResultFile(files.GetServerPath("Alerts.htm"), template.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Alert", string.Empty, string.Empty));
			
			Logger.Info("Documenting AlertCollection finished successfully");
		}
		
		/// <summary>
		/// Builds the selectable list without clearing it: new alerts are registered as selected
		/// only if their ident is absent, and are added to the collection only if no alert with the
		/// same key is already there.
		/// </summary>
		public override void ReloadList(MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
		{
			Scripter.Init(db.Connection);
			Scripter.ReloadObjectsList(SqlObjClass.Alert);
			// SortedList.Add throws on a duplicate key, so two alerts with the same name would
			// stop the reload.
			var alerts = new SortedList<string, ServerScripting.Alert>();
			foreach (ServerScripting.Alert alert in Scripter.Alerts)
			{
				alerts.Add(alert.Name, alert);
			}
			
			foreach (var alert in alerts.Values)
			{
				var a = new Alert(Server, alert);
				var ident = new ObjectIdent(a.Key, a.Name);
				if (!objects.Objects.ContainsKey(ident))
				{
					objects.Add(ident, true);
				}
				if (!this.Contains(a))
				{
					Add(a);
				}
			}
		}
		
		public override void ReloadMetadata(MsSQL.Db.MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
			Logger.Info("Loading AlertCollection Metadata started");
            
			// Clearing first makes this a full replacement, so alerts that no longer pass the
			// analyzable check drop out.
			this.Clear();
			Scripter.Init(db.Connection);
			Scripter.Reload(SqlObjClass.Alert);

			var o2l = new StringCollection();
			foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.Alert].Objects.Keys.Where(ident => global::SelsaRen.Common.Documenter.Classes.Objects.SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.Alert)))
			{
				o2l.Add(ident.Name);
			}
			var alertCollection = new SortedList<string, SelsaRen.Common.ServerScripting.Alert>();
			foreach (SelsaRen.Common.ServerScripting.Alert alert in Scripter.Alerts)
			{
				alertCollection.Add(alert.Name, alert);
			}
			// The progress range is the total alert count, because each alert is reported before
			// the analyzable check decides whether it is kept.
			status.InitPartial(alertCollection.Count);
			foreach (SelsaRen.Common.ServerScripting.Alert alert in alertCollection.Values)
			{
				var s = string.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(alert.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
				status.NextPartial(true, s);
				if (status.StopProcess)
					throw new UserBrokenProcessException();
				var a = new Alert(this.Server, alert);
				if (global::SelsaRen.Common.Documenter.Classes.Objects.SqlObject.GetAnalyzable(Server.Objects, a))
				{
					this.Add(a);
				}
			}

			Logger.Info("Loading AlertCollection Metadata finished successfully.");
		}

		/// <summary>
		/// Membership is decided by Key through a linear scan.
		/// </summary>
		bool Contains(Alert a)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Key == a.Key)
				{
					return true;
				}
			}

			return false;
		}
	}
}
