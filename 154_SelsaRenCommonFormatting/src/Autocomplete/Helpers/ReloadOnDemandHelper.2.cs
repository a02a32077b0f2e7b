using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	/// <summary>
	/// Object-reloading methods
	/// </summary>
	internal static class ReloadOnDemandHelper
	{
		/// <summary>
		/// Loads all subobjects
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadAllSubObjects(Scripting.Scripting scripting)
		{
			// Load columns, indexes, parameters, foreign keys, statistics
			SqlSubObjectClass[] classes = new SqlSubObjectClass[] { SqlSubObjectClass.Column, SqlSubObjectClass.Index, SqlSubObjectClass.XmlIndex, 
				SqlSubObjectClass.Parameter, SqlSubObjectClass.ForeignKey, SqlSubObjectClass.Statistics };
            // Each subobject class is reloaded one at a time, in the order shown, between the
            // start and finish log entries.
            FormattingLogger.Instance.Info("Load all subobjects started");
			foreach (SqlSubObjectClass sc in classes)
			{
				scripting.ReloadSubObjectsList(sc);
			}

			// Load extended properties
			scripting.ReloadExtendedProperties("MS_Description");
            FormattingLogger.Instance.Info("Load all subobjects finished");
		}

		/// <summary>
		/// Loads columns
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadColumns(Scripting.Scripting scripting)
		{
			// A null scripting is ignored by ReloadSubObjects.
			ReloadSubObjects(scripting, Scripting.SqlSubObjectClass.Column);
		}

		/// <summary>
		/// Loads indexes
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadIndexes(Scripting.Scripting scripting)
		{
			ReloadSubObjects(scripting, Scripting.SqlSubObjectClass.Index);
		}

		/// <summary>
		/// Loads indexes
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadXmlIndexes(Scripting.Scripting scripting)
		{
			ReloadSubObjects(scripting, Scripting.SqlSubObjectClass.XmlIndex);
		}

		/// <summary>
		/// Loads parameters
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadParameters(Scripting.Scripting scripting)
		{
			ReloadSubObjects(scripting, Scripting.SqlSubObjectClass.Parameter);
		}

		/// <summary>
		/// Reloads foreign keys
		/// </summary>
		internal static void ReloadForeignKeys(Scripting.Scripting scripting)
		{
			ReloadSubObjects(scripting, Scripting.SqlSubObjectClass.ForeignKey);
		}

		/// <summary>
		/// Loads statistics
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadStatistics(Scripting.Scripting scripting)
		{
			ReloadSubObjects(scripting, Scripting.SqlSubObjectClass.Statistics);
		}

		/// <summary>
		/// Loads descriptions for database objects
		/// </summary>
		/// <param name="scripting"></param>
		internal static void LoadDescriptions(Scripting.Scripting scripting)
		{
			if (scripting == null)
			{
				return;
			}

            // In full loading mode the descriptions are not reloaded here.
            if (!scripting.FullLoadingMode)
            {
                FormattingLogger.Instance.Info("Load descriptions started");
                scripting.ReloadExtendedProperties("MS_Description");
                FormattingLogger.Instance.Info("Load descriptions finished");
            }
		}

		/// <summary>
		/// Loads object script, if not already loaded
		/// </summary>
		/// <param name="sqlObject">Object whose script will be reloaded.</param>
		/// <param name="scripting"></param>
		/// <returns><value>true</value> if operation was successfull. Otherwise, <value>false</value>.</returns>
		/// <remarks>This function checks if object script already loaded (SqlObject.Script != null), and if not, it calls 
		/// Scripting.ReloadObjectScript(), which loads object script and also its sql metadata. This includes all columns 
		/// and parameters for stored procedures.</remarks>
		internal static bool LoadObjectScript(SqlObject sqlObject, Scripting.Scripting scripting)
		{
			if (NeedLoadObjectScript(sqlObject, scripting))
			{
                // The start and finish entries bracket every attempt, since the finish entry is in
                // finally.
                FormattingLogger.Instance.Info("Load object script for {0} started", sqlObject.Key);
                try
                {
                    // Load object script and metadata
					scripting.ReloadObjectScript(sqlObject);

                    // The call counts as successful only if ReloadObjectScript does not throw.
                    return true;
                }
                catch (System.ArgumentException ex)
                {
                    // This exception was thrown when user was data dude database.
                    FormattingLogger.Instance.Error(ex.Message);
                }
                catch (NotEnoughRightsException ex)
                {
                    // A lack of rights is logged and reported as failure, not rethrown.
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

			// Reached when no load was needed, and also after an ArgumentException, which is
			// logged but still reported as success.
			return true;
		}

		/// <summary>
		/// Determnines whether object scripts needs to be loaded.
		/// </summary>
		/// <param name="scripting">The scripting.</param>
		/// <param name="sqlObject">seeked SQL Object</param>
		/// <returns>
		/// <value>
		/// <c>true</c> when sql object script needs to be loaded; <c>false</c> 
		/// otherwise.
		/// </value>
		/// </returns>
		internal static bool NeedLoadObjectScript(ISqlObject sqlObject, Scripting.Scripting scripting)
		{
			if (sqlObject == null)
			{
				return false;
			}
			if (scripting == null)
			{
				return false;
			}
			// In full loading mode no per-object script load is done.
			if (scripting.FullLoadingMode)
			{
				return false;
			}
			return scripting.NeedLoadObjectScriptMetadata(sqlObject);
		}

		/// <summary>
		/// Reloads an subobjects of a given class
		/// </summary>
		/// <param name="scripting"></param>
		/// <param name="subObjectClass">Subobject class</param>
		private static void ReloadSubObjects(Scripting.Scripting scripting, SqlSubObjectClass subObjectClass)
		{
			if (scripting == null)
			{
				return;
			}
			scripting.ReloadSubObjectsList(subObjectClass);
		}
	}
}
