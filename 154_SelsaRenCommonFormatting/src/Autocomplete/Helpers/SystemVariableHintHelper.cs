/*
 * Builds an autocomplete data source with one SystemVariableHint per name in
 * StringHelper.SystemVariables. Each hint is linked to the data source that holds it.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	/// <summary>
	/// System variable hint helper.
	/// </summary>
	internal static class SystemVariableHintHelper
	{
		#region Methods

		 internal static HintDataSource LoadSystemVariables()
		{
			CustomHintDataSource systemVariables = new CustomHintDataSource();
			systemVariables.Hints.Clear();

            return GetVariablesDataSource(StringHelper.SystemVariables, systemVariables);
        }

        private static CustomHintDataSource GetVariablesDataSource(IEnumerable<string> listNames,
			CustomHintDataSource systemVariables)
        {
            // Names are added in list order, and duplicates in the list produce duplicate hints.
            foreach (string @var in listNames)
            {
                systemVariables.Hints.Add(new SystemVariableHint( @var, systemVariables));
            }
            return systemVariables;
        }
        #endregion

    }
}
