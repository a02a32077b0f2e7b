/*
 * Reports the rule base version by reading major, minor and revision from the DsRulebase on each
 * access, so ToString gives, for example, "2.1.5" for 2, 1, 5.
 */
using SelsaRen.Enforce.Source;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.Engine.Model
{
	public class EnforceVersion : IVersionProvider
	{
		private DsRulebase dataSet;

		internal EnforceVersion(DsRulebase aDataSet)
		{
			dataSet = aDataSet;
		}

		public uint Major
		{
			get
			{
				return dataSet.VersionMajor;
			}
		}

		public uint Minor
		{
			get
			{
				return dataSet.VersionMinor;
			}
		}

		public uint Revision
		{
			get
			{
				return dataSet.VersionRevision;
			}
		}

		public override string ToString()
		{
			return string.Format("{0}.{1}.{2}", Major, Minor, Revision);
		}
	}
}
