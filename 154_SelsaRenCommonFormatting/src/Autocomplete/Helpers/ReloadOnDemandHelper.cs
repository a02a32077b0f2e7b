/*
 * Thin wrappers ask a Scripting source to reload sub-object lists, extended properties or one
 * object's script on demand, logging the start and end of the larger loads.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	using SelsaRen.Common.Scripting;

	internal static class ReloadOnDemandHelper
	{
		internal static void LoadAllSubObjects(Scripting scripting)
		{
			// The six classes are reloaded in this order, followed by the MS_Description extended
			// properties; unlike the single-class loaders, scripting is used here without a null
			// check.
			var subObjectClasses = new[]
			{
				SqlSubObjectClass.Column,
				SqlSubObjectClass.Index,
				SqlSubObjectClass.XmlIndex,
				SqlSubObjectClass.Parameter,
				SqlSubObjectClass.ForeignKey,
				SqlSubObjectClass.Statistics
			};

			FormattingLogger.Instance.Info("Load all subobjects started");
			foreach (var subObjectClass in subObjectClasses)
			{
				scripting.ReloadSubObjectsList(subObjectClass);
			}
			scripting.ReloadExtendedProperties("MS_Description");
			FormattingLogger.Instance.Info("Load all subobjects finished");
		}

		internal static void LoadColumns(Scripting scripting)
		{
			ReloadSubObjects(scripting, SqlSubObjectClass.Column);
		}

		/// <summary>
		/// Loads the extended properties.
		/// </summary>
		internal static void LoadDescriptions(Scripting scripting)
		{
			// Descriptions are reloaded only when scripting is present and not in full loading
			// mode.
			if (scripting != null && scripting.FullLoadingMode == false)
			{
				FormattingLogger.Instance.Info("Load descriptions started");
				scripting.ReloadExtendedProperties("MS_Description");
				FormattingLogger.Instance.Info("Load descriptions finished");
			}
		}

		internal static void LoadIndexes(Scripting scripting)
		{
			ReloadSubObjects(scripting, SqlSubObjectClass.Index);
		}

		/// <summary>
		/// Loads the definition of sql object.
		/// </summary>
		/// <param name="scripting">Scripting source.</param>
		internal static bool LoadObjectScript(SqlObject sqlObject, Scripting scripting)
		{
			// Returns true when no load is needed, when the load succeeds, or when it throws
			// ArgumentException, which is only logged; it returns false on
			// NotEnoughRightsException or ReloadingErrorException, and the finished message is
			// logged on every path through the try.
			if (NeedLoadObjectScript(sqlObject, scripting))
			{
				FormattingLogger.Instance.Info("Load object script for {0} started", sqlObject.Key);
				try
				{
					scripting.ReloadObjectScript(sqlObject);
				}
				catch (System.ArgumentException ex)
				{
					FormattingLogger.Instance.Error(ex.Message);
				}
				catch (NotEnoughRightsException ex)
				{
					FormattingLogger.Instance.Error("ReloadObjectScript failed with NotEnoughRightsException: {0}", ex.Message);
					return false;
				}
				catch (ReloadingErrorException ex)
				{
					FormattingLogger.Instance.Error("ReloadObjectScript failed with ReloadingErrorException: {0}", ex.Message);
					return false;
				}
				finally
				{
					FormattingLogger.Instance.Info("Load object script for {0} finished", sqlObject.Key);					
				}
				
			}
			return true;
		}



		internal static void LoadParameters(Scripting scripting)
		{
			ReloadSubObjects(scripting, SqlSubObjectClass.Parameter);
		}

		internal static void LoadStatistics(Scripting scripting)
		{
			ReloadSubObjects(scripting, SqlSubObjectClass.Statistics);
		}

		internal static void LoadXmlIndexes(Scripting scripting)
		{
			ReloadSubObjects(scripting, SqlSubObjectClass.XmlIndex);
		}

		internal static bool NeedLoadObjectScript(ISqlObject sqlObject, Scripting scripting)
		{
			// A load is needed only for a non-null object and source, outside full loading mode,
			// and when the source itself reports that the object's script metadata must be loaded.
			return sqlObject != null && scripting != null && !scripting.FullLoadingMode && scripting.NeedLoadObjectScriptMetadata(sqlObject);
		}

		internal static void ReloadForeignKeys(Scripting scripting)
		{
			ReloadSubObjects(scripting, SqlSubObjectClass.ForeignKey);
		}

		private static void ReloadSubObjects(Scripting scripting, SqlSubObjectClass subObjectClass)
		{
			// A null scripting makes every single-class loader a no-op.
			scripting?.ReloadSubObjectsList(subObjectClass);
		}
	}
}
