using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
	/// Represesnts the sql2012 specific view
	/// </summary>
	public class Sql2012View : Sql2008View
    {
        /// <summary>
        /// Overrided CreatelColumn
        /// </summary>
        /// <returns></returns>
		internal override SqlColumn CreatelColumn()
		{
			// This overrides CreatelColumn, spelled as the base member is, so the view's columns
			// are Sql2012Column.
			return new Sql2012Column();
		}

		/// <summary>
		/// Overrided CreateIndex
		/// </summary>
		/// <returns></returns>
		internal override SqlIndex CreateIndex()
		{
			return new Sql2012Index();
		}

		/// <summary>
		/// Overrided CreateStatistics
		/// </summary>
		/// <returns></returns>
		internal override SqlStatistics CreateStatistics()
		{
			return new Sql2012Statistics();
		}
	}
}
