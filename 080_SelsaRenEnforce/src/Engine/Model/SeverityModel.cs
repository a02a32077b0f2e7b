using System;
using System.Data;
using SelsaRen.Enforce.Source;

namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// A severity of the rule base, stored as one row of its Severity table. Impact is added to a
	/// resultset's impact score for each failed item; when StopViolationsCountEnabled is set, more
	/// than StopViolationsCount hits of it fail the database.
	/// </summary>
	public class SeverityModel : ModelObject, ISeverityProvider
	{
		private EnforceRulePrincipals rules;

		public string Description { get; set; } = string.Empty;

		public int ImageIndex { get; set; } = -1;

		public uint Impact { get; set; }

		public bool StopViolationsCountEnabled { get; set; }

		public uint StopViolationsCount { get; set; }

		/// <summary>
		/// The controller's rules that point at this very severity, gathered on first read.
		/// </summary>
		public EnforceRulePrincipals Rules
		{
			get
			{
				if (rules == null)
				{
					rules = new EnforceRulePrincipals();
					foreach (EnforceRulePrincipal rule in Controller.Instance.Rules)
					{
						if (ReferenceEquals(rule.SeverityValue, this))
						{
							rules.Add(rule);
						}
					}
				}
				return rules;
			}
		}

		internal void UpdateRules()
		{
			rules = null;
		}

		internal override void Load(DataRow row)
		{
			DsRulebase.SeverityRow severityRow = (DsRulebase.SeverityRow)row;
			this.id = severityRow.severity_id;
			this.name = severityRow.severity_name;
			this.Description = severityRow.severity_desc;
			this.ImageIndex = severityRow.severity_image;
			this.Impact = (uint)severityRow.severity_impact;
			this.StopViolationsCountEnabled = severityRow.severity_stop_enabled;
			this.StopViolationsCount = (uint)severityRow.severity_stop_count;
		}

		internal override void Save(DataSet ds)
		{
			DsRulebase dsRulebase = (DsRulebase)ds;
			DsRulebase.SeverityRow row = dsRulebase.Severity.FindByseverity_id(this.ID);
			if (row == null)
			{
				row = dsRulebase.Severity.NewSeverityRow();
			}
			row.severity_name = this.Name;
			row.severity_desc = this.Description;
			row.severity_image = this.ImageIndex;
			row.severity_impact = (int)this.Impact;
			row.severity_stop_enabled = this.StopViolationsCountEnabled;
			row.severity_stop_count = (int)this.StopViolationsCount;
			if (row.RowState == DataRowState.Detached)
			{
				dsRulebase.Severity.AddSeverityRow(row);
				this.id = row.severity_id;
			}
		}
	}
}
