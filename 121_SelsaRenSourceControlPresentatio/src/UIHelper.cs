using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Presentation.History;
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.SourceControl.Presentation
{
    /// <summary>
    /// UI helper class
    /// </summary>
    internal class UIHelper
    {
        #region Fields
        private static UIHelper s_instance;
        #endregion

        #region Methods

        /// <summary>
        /// Gets a singleton UI helper instance
        /// </summary>
        public static UIHelper Instance
        {
            // Created on first access and reused afterwards, so the index dictionaries below fill
            // once and are shared by every caller.
            get { return s_instance ?? (s_instance = new UIHelper()); }
        }

        /// <summary>
        /// Returns a formatted display string for a specific SQL type name
        /// </summary>
        /// <param name="sqlObjectType">Object's type</param>
        /// <returns>Formatted version of the specified type</returns>
        public string FormatTypeName(string sqlObjectType)
        {
            // The two script kinds get fixed labels here, before the general formatting below is
            // used for the other types.
            if (sqlObjectType == SqlObjClass.All.ToString())
                return "Custom script";
            if (sqlObjectType == SqlObjClass.Unknown.ToString())
                return "Migration script";

            // The parse result is ignored. When the text is not an enum name, or a number, the
            // type is left at the enum's zero value and that member's name is returned.
            Enum.TryParse(sqlObjectType, out SqlObjClass type);
            return SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(type);
        }
        #endregion

        #region Internal methods

		/// <summary>
		/// Returns an action image
		/// </summary>
		/// <param name="action">Action</param>
		/// <returns>Image's instance</returns>
		internal Image GetActionImage(HistoryActions action) => GetActionImageIndex(action);

		/// <summary>
		/// Returns a specific action image
		/// </summary>
		/// <param name="action">Specific action</param>
		/// <returns>Image's instance</returns>
		internal Image GetSpecificActionImage(HistoryAction action) => GetActionImage(action);

		/// <summary>
		/// Returns an action image collection
		/// </summary>
		/// <returns>Image collection</returns>
		internal ImageCollection GetActionImageCollection()
		{
			// Any failure is logged and the method returns null, so callers must handle a missing
			// collection.
			try
			{
				ImageCollection images = new();

				// The enum is walked in declaration order, so the image positions are the same
				// every time the collection is built.
				foreach (HistoryActions value in Enum.GetValues(typeof(HistoryActions)))
				{
					// No need to store empty images
					images.AddImage(Instance.GetActionImage(value));

					// Only the first index recorded for a value is kept. Enum members that share
					// an underlying value appear more than once here, and later copies keep the
					// earlier position.
					if (!this.ImageActionCollectionIndexer.ContainsKey(value))
					{
						// The image was just appended, so Count - 1 is its position. For example,
						// the third value gets index 2.
						this.ImageActionCollectionIndexer.Add(value, images.Images.Count - 1);
					}
				}

				return images;
			}
			catch (Exception exception)
			{
				// Failures are logged rather than thrown, so the list is left without images.
				AddinLogger.Instance.Exception(exception);
			}

			return null;
		}

		/// <summary>
		/// Returns an action image collection
		/// </summary>
		/// <returns>Image collection</returns>
		internal ImageCollection GetActionImages()
		{
			try
			{
				ImageCollection images = new();

				// This follows the same pattern as the collection above, for the HistoryAction
				// enum and its own indexer.
				foreach (HistoryAction value in Enum.GetValues(typeof(HistoryAction)))
				{
					// No need to store empty images
					images.AddImage(Instance.GetSpecificActionImage(value));

					if (!this.ActionImageCollectionIndexer.ContainsKey(value))
					{
						this.ActionImageCollectionIndexer.Add(value, images.Images.Count - 1);
					}
				}

				return images;
			}
			catch (Exception exception)
			{
				AddinLogger.Instance.Exception(exception);
			}

			return null;
		}

		/// <summary>
		/// Gets an object type image for a specific type
		/// </summary>
		/// <param name="type">Object type</param>
		/// <returns>Type image</returns>
		internal Image GetTypeImage(SqlObjClass type) => GetTypeImageIndex(type);

		/// <summary>
		/// Gets a collection of type's images
		/// </summary>
		internal ImageCollection GetTypeImageCollection() => this.GetTypesCollection();

		/// <summary>
		/// Gets a warning image for a specific type
		/// </summary>
		/// <param name="warningPriority">Warning priority</param>
		/// <returns>Warning image</returns>
		internal Image GetWarningImage(WarningPriority warningPriority)
		{
			// Medium and High share the red image. A value not listed here gets no image.
			switch (warningPriority)
			{
				case WarningPriority.Low:
					return Icons.AlertGreenLed.Small();

				case WarningPriority.Medium:
				case WarningPriority.High:
					return Icons.AlertRedLed.Small();
			}

			return null;
		}

		/// <summary>
		/// Gets a collection of warning images
		/// </summary>
		internal ImageCollection GetWarningImageCollection()
		{
			try
			{
				ImageCollection images = new();

				// Indexes here line up with the order in which WarningPriority values are
				// declared.
				foreach (WarningPriority value in Enum.GetValues(typeof(WarningPriority)))
				{
					// No need to store empty images
					images.AddImage(this.GetWarningImage(value));

					// This keeps the first position seen for each priority, so building the
					// collection again does not throw on a duplicate key.
					if (!this.ImageWarningsCollectionIndexer.ContainsKey(value))
					{
						this.ImageWarningsCollectionIndexer.Add(value, images.Images.Count - 1);
					}
				}

				return images;
			}
			catch (Exception exception)
			{
				AddinLogger.Instance.Exception(exception);
			}

			return null;
		}

		/// <summary>
		/// Sets the tooltip for a specific control
		/// </summary>
		/// <param name="text">Text</param>
		/// <returns>Instance</returns>
		internal SuperToolTip SetSuperTip(string text)
		{
			// A new tooltip with one text item is built on each call. Attaching it to a control is
			// up to the caller.
			SuperToolTip super = new();

			ToolTipItem tip = new() { Text = text };
			super.Items.Add(tip);

			return super;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns the appropriate action image based on a specific action
		/// </summary>
		/// <param name="action">Object action</param>
		/// <returns>Image instance</returns>
		private Image GetActionImageIndex(HistoryActions action)
		{
			// Add, Delete and Modify get their own images. Every other action falls back to the
			// check image.
			switch (action)
			{
				case HistoryActions.Add:
					return Icons.understand.Small();

				case HistoryActions.Delete:
					return Icons.CloseSmall.Small();

				case HistoryActions.Modify:
					return Icons.Edit.Small();
			}

			return Icons.Check.Small();
		}

		/// <summary>
		/// Returns the appropriate action image based on a specific action
		/// </summary>
		/// <param name="action">Object action</param>
		/// <returns>Image instance</returns>
		private Image GetActionImage(HistoryAction action)
		{
			// Added, Deleted and Modified get their own images, with the same icons as
			// HistoryActions. Any other value gets the check image.
			switch (action)
			{
				case HistoryAction.Added:
					return Icons.understand.Small();

				case HistoryAction.Deleted:
					return Icons.CloseSmall.Small();

				case HistoryAction.Modified:
					return Icons.Edit.Small();
			}

			return Icons.Check.Small();
		}

		/// <summary>
		/// Returns an appropriate type image instance based on a specific SQL object class
		/// </summary>
		/// <param name="type">SQL object class type</param>
		/// <returns>Type image instance</returns>
		private Image GetTypeImageIndex(SqlObjClass type)
		{
			// Several types share an icon. Each type still gets its own slot in the type
			// collection, so lookups go through the indexer and not through image equality.
			switch (type)
			{
				case SqlObjClass.All:
					return Icons.ScriptJScript.Small();

				case SqlObjClass.AsymmetricKey:
					return Icons.AsymetricKey.Small();

				case SqlObjClass.Assembly:
					return Icons.customization_loadassemblies.Small();

				case SqlObjClass.Contract:
					return Icons.customization_addcontract.Small();

				case SqlObjClass.DDLTrigger:
					return Icons.Trigger.Small();

				case SqlObjClass.Default:
					return Icons.DefaultValue.Small();

				case SqlObjClass.EventNotification:
					return Icons.WarningSettings.Small();

				case SqlObjClass.FulltextCatalog:
					return Icons.DataDictionary.Small();

				case SqlObjClass.FulltextStopList:
					return Icons.ChangeScreenResolution_screen.Small();

				case SqlObjClass.MessageType:
					return Icons.Parameter.Small();

				case SqlObjClass.Unknown:
					return Icons.ScriptInsert.Small();

				case SqlObjClass.PartitionFunction:
					return Icons.Schema_32x321.Small();

				case SqlObjClass.PartitionScheme:
					return Icons.ScheduleImper_32x32.Small();

				case SqlObjClass.Queue:
					return Icons.application_bell.Small();

				case SqlObjClass.RemoteServiceBinding:
					return Icons.RemoteService.Small();

				case SqlObjClass.Role:
					return Icons.RoleView.Small();

				case SqlObjClass.Route:
					return Icons.UserLocation1616.Small();

				case SqlObjClass.Rule:
					return Icons.ProjectVSA_BlueBlue.Small();

				case SqlObjClass.Schema:
					return Icons.Schema.Small();

				case SqlObjClass.SecurityPolicy:
					return Icons.lock_add.Small();

				case SqlObjClass.Sequence:
					return Icons.Sequence.Small();

				case SqlObjClass.Procedure:
					return Icons.StoredProcedure.Small();

				case SqlObjClass.Synonym:
					return Icons.Synonym.Small();

				case SqlObjClass.Table:
					return Icons.Table_32x32.Small();

				case SqlObjClass.Trigger:
					return Icons.Trigger.Small();

				case SqlObjClass.User:
					return Icons.LinkedUser.Small();

				case SqlObjClass.DataType:
					return Icons.DataType.Small();

				case SqlObjClass.View:
					return Icons.View.Small();

				// Types without a case of their own show the check image, so every enum value has
				// an image.
				default:
					return Icons.Check.Small();
			}
		}


		/// <summary>
		/// Maps each action to its position in the collection from GetActionImageCollection. It is
		/// filled only while that collection is built.
		/// </summary>
		internal readonly Dictionary<HistoryActions, int> ImageActionCollectionIndexer = new();

		/// <summary>
		/// Maps each action to its position in the collection from GetActionImages. It is filled
		/// only while that collection is built.
		/// </summary>
		internal readonly Dictionary<HistoryAction, int> ActionImageCollectionIndexer = new();

		/// <summary>
		/// Maps each object type to its image position. It stays empty until GetTypesCollection has
		/// run.
		/// </summary>
		internal readonly Dictionary<SelsaRen.Common.Scripting.SqlObjClass, int> ImageTypesCollectionIndexer = new();

		/// <summary>
		/// Maps each priority to its image position. It is filled by GetWarningImageCollection.
		/// </summary>
		internal readonly Dictionary<WarningPriority, int> ImageWarningsCollectionIndexer = new();
	
		/// <summary>
		/// Returns a collection of type's images
		/// </summary>
		internal ImageCollection GetTypesCollection()
		{
			try
			{
				var types = typeof(SqlObjClass);
				ImageCollection images = new();

				// Every enum value adds one image, so the collection size equals the count of
				// values, with duplicates included.
				foreach (var value in Enum.GetValues(types))
				{
					// No need to store empty images
					images.AddImage(this.GetTypeImageIndex((SqlObjClass)value));

					// Keeping the existing entry makes repeat builds and aliased enum values leave
					// the first index in place.
					if (!this.ImageTypesCollectionIndexer.ContainsKey((SqlObjClass)value))
					{
						this.ImageTypesCollectionIndexer.Add((SqlObjClass)value, images.Images.Count - 1);
					}
				}

				return images;
			}
			catch (Exception exception)
			{
				// The error is logged and null is returned instead of a partly filled collection.
				AddinLogger.Instance.Exception(exception);
			}

			return null;
		}

		#endregion
	}
}
