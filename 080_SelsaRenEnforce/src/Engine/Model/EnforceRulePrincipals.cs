/*
 * A collection of rules keyed by name, with lazily cached active and inactive subsets that
 * UpdateActiveRules throws away so they rebuild on their next read. Filter helpers return new
 * collections or lists holding the same rule instances. LoadFromProject rebuilds the collection
 * from a DsRulebase, and Save writes every rule back into one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using SelsaRen.Enforce.Source;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.ScriptingHost;
using SelsaRen.Enforce.Engine.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Enforce.Engine.Model
{
	public class EnforceRulePrincipals : ModelCollection<string, EnforceRulePrincipal>
	{
		/// <summary>
		/// Caches built on first read. A rule's IsActive setter clears them on the controller's
		/// Rules collection through UpdateActiveRules.
		/// </summary>
		private EnforceRulePrincipals activeRules;
		private EnforceRulePrincipals inactiveRules;
		private EnforceVersion version;

        internal EnforceRulePrincipals()
        {
        }     
        
        public EnforceRulePrincipals ActiveRules
		{
			get
			{
				if (activeRules == null)
				{
					activeRules = new EnforceRulePrincipals();

					foreach (EnforceRulePrincipal rule in this)
					{
						if (rule.IsActive)
						{
							activeRules.Add(rule);
						}
					}
				}

				return activeRules;
			}
		}

		public ScriptLanguage ActiveScriptLanguage
		{
			get
			{
				return dc.Options.ScriptLanguage.ConfigValue;
			}
		}

		public EnforceRulePrincipals InactiveRules
		{
			get
			{
				if (inactiveRules == null)
				{
					inactiveRules = new EnforceRulePrincipals();

					foreach (EnforceRulePrincipal rule in this)
					{
						if (!rule.IsActive)
						{
							inactiveRules.Add(rule);
						}
					}
				}

				return inactiveRules;
			}
		}

		public override EnforceRulePrincipal NewItem
		{
			get
			{
				// The language is set while the condition is still empty, which is the only time
				// the Language setter accepts a change.
				return new EnforceRulePrincipal()
				{
					Language = (ConditionLanguage)ActiveScriptLanguage
				};
			}
		}

		public IVersionProvider Version
		{
			get
			{
				// Built once, over the controller's Rulebase as it is at the first read.
				if (version == null)
				{
					version = new EnforceVersion(dc.Rulebase);
				}

				return version;
			}
		}

		public EnforceRulePrincipals GetByCategory(Category category)
		{
			EnforceRulePrincipals result = new EnforceRulePrincipals();

			foreach (EnforceRulePrincipal rule in this)
			{
				// Compares by reference, so only the same Category instance matches.
				if (rule.Category == category)
				{
					result.Add(rule);
				}
			}


			return result;
		}

		public EnforceRulePrincipal GetByGuid(Guid aGuid)
		{
			// Returns the first rule with a matching GUID, or null if none matches.
			EnforceRulePrincipal result = null;

			foreach (EnforceRulePrincipal rule in this)
			{
				if (rule.GUID == aGuid)
				{
					result = rule;
					break;
				}
			}

			return result;
		}

		public EnforceRulePrincipals GetBySeverity(SeverityModel severity)
		{
			EnforceRulePrincipals result = new EnforceRulePrincipals();

			foreach (EnforceRulePrincipal rule in this)
			{
				if (rule.SeverityValue == severity)
				{
					result.Add(rule);
				}
			}

			return result;
		}

        public ICollection<EnforceRulePrincipal> GetCheckedRules()
        {
            List<EnforceRulePrincipal> result = new List<EnforceRulePrincipal>();

            foreach (EnforceRulePrincipal rule in this)
            {
                if (rule.IsChecked)
                {
                    result.Add(rule);
                }
            }

            return result;
        }

		protected override string GetKeyForItem(EnforceRulePrincipal item)
		{
			// Keys are rule names, which is why the Name setter re-keys the rule through
			// ChangeItemKey.
			return item.Name;
		}

		internal override void Load(DataSet ds)
		{

		}

		internal void LoadFromProject(DataSet ds, EnforceProject project)
		{
			DsRulebase.RuleRow row = null;

			try
			{
				DsRulebase dsRulebase = (DsRulebase)ds;
				// Existing rules are cleared first. If a later row fails, the rules added before
				// it stay in the collection.
				this.Clear();

				foreach (DsRulebase.RuleRow ruleRow in dsRulebase.Rule)
				{
					row = ruleRow;
					EnforceRulePrincipal rule = NewItem;
					rule.LoadFromProject(ruleRow, project);
					this.Add(rule);
					// These calls cannot see null values, because the rule's LoadFromProject
					// throws when the object type, severity or category is missing.
					rule.ObjectType.UpdateRules();
					rule.Category.UpdateRules();
					rule.SeverityValue.UpdateRules();
				}





				UpdateActiveRules();
			}
			catch (Exception exception)
			{
				string message;

				// The error message names the last row that was reached, which is the row that
				// failed when the failure happened inside the loop.
				if (row != null)
				{
					message = String.Format(Resources.LoadFromProjectErrorMessage, row.rule_name, exception.Message);
				}
				else
				{
					message = exception.Message;
				}

				ApplicationException appException = new ApplicationException(message, exception);
				Common.Logging.Logger.Exception(appException);
				throw appException;
			}
		}

		internal override void Save(DataSet ds)
		{
			DsRulebase dsRulebase = (DsRulebase)ds;
			foreach (EnforceRulePrincipal rule in this)
			{
				rule.Save(dsRulebase);
			}
		}

		internal void UpdateActiveRules()
		{
			// Only discards the caches. The subsets are rebuilt lazily on their next read.
			activeRules = null;
			inactiveRules = null;
		}
	}
}
