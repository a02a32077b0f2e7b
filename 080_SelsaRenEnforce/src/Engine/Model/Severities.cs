/*
 * Keeps the rule base's severity models and moves them to and from the DsRulebase data set. Load
 * clears the collection and rebuilds one model per Severity row, while Save has each model write
 * itself back.
 */
using System.Data;

namespace SelsaRen.Enforce.Engine.Model
{
	public class Severities : ModelCollection<string, SeverityModel>
	{
		internal Severities()
		{
		}

		#region Protected Override Properties
		public override SeverityModel NewItem
		{
			get
			{
				return new SeverityModel();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Linear search that returns the first model with a matching ID, or null when none
		/// matches.
		/// </summary>
		public SeverityModel GetByID(int anID)
		{
			SeverityModel      outSeverityModel  = null;

			foreach (SeverityModel actSeverityModel in this)
			{
				if (actSeverityModel.ID == anID)
				{
					outSeverityModel = actSeverityModel;
					break;
				}
			}

			return outSeverityModel;
		}

		/// <summary>
		/// Returns the first severity in enumeration order that has StopViolationsCountEnabled set,
		/// or null when none does.
		/// </summary>
		internal SeverityModel GetActiveFailureSeverity()
		{
			foreach (SeverityModel itemSeverity in this)
			{
				if (itemSeverity.StopViolationsCountEnabled)
				{
					return itemSeverity;
				}
			}

			return null;
		}
		#endregion

		#region Internal Methods
		internal override void Load(DataSet ds)
		{
			DsRulebase        inDs              = (DsRulebase)ds;

			Clear();
			foreach (DsRulebase.SeverityRow actSeverityRow in inDs.Severity)
			{
				SeverityModel  actSeverityModel  = new SeverityModel();
				actSeverityModel.Load(actSeverityRow);
				Add(actSeverityModel);
			}
		}

		internal override void Save(DataSet ds)
		{
			DsRulebase       savDs              = (DsRulebase)ds;

			foreach (SeverityModel toSaveSeverityModel in this)
			{
				toSaveSeverityModel.Save(savDs);
			}
		}
		#endregion
	}
}
