using System;
using System.Data;

namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// A rule category of the rule base, stored as one row of its Category table.
	/// </summary>
	public class Category : ModelObject
	{
		private EnforceRulePrincipals rules;

		public string Description { get; set; } = string.Empty;

		/// <summary>
		/// The controller's rules that point at this very category, gathered on first read.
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
						if (ReferenceEquals(rule.Category, this))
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
			DsRulebase.CategoryRow categoryRow = (DsRulebase.CategoryRow)row;
			this.id = categoryRow.category_id;
			this.name = categoryRow.category_name;
			this.Description = categoryRow.category_desc;
		}

		internal override void Save(DataSet ds)
		{
			DsRulebase dsRulebase = (DsRulebase)ds;
			DsRulebase.CategoryRow row = dsRulebase.Category.FindBycategory_id(this.ID);
			if (row == null)
			{
				row = dsRulebase.Category.NewCategoryRow();
			}
			row.category_name = this.Name;
			row.category_desc = this.Description;
			if (row.RowState == DataRowState.Detached)
			{
				dsRulebase.Category.AddCategoryRow(row);
				this.id = row.category_id;
			}
		}
	}
}
