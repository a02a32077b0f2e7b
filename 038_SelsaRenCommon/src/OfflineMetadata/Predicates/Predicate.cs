using SelsaRen.Common.Scripting.Types;
using System;
using SelsaRen.Common.OfflineMetadata.Helpers;

namespace SelsaRen.Common.OfflineMetadata.Predicates
{
	/// <summary>
	/// Base class for row filters; each subclass decides true or false for a single SimpleDataRow.
	/// </summary>
	public abstract class Predicate
	{
		#region Public methods
		/// <summary>
		/// Calculate if the predicate expression result in true
		/// </summary>
		/// <param name="sourceRow">Current row needed for calculation</param>
        /// <returns>true if pradicate is statisfied</returns>
        public abstract bool IsTrue(SimpleDataRow sourceRow);
		#endregion //Public methods
	}
}
