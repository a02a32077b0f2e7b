/*
 * Captures, at construction, how one column or parameter appears in a parent object: its data type
 * and link, length and description, and the parent's name, link, type and image. All values are
 * precomputed into readonly fields. The static getters return them in the shape that table column
 * delegates take; the link getters return the URL and hand the display text back through an out
 * parameter.
 */
namespace SelsaRen.Common.Documenter.Internal
{
	using System.Diagnostics.CodeAnalysis;
	using Contexts;
	using DataSources;
	using Options;
	using Scripting = SelsaRen.Common.Scripting.Scripting;
	using Helpers;

	internal class ColumnParameterUsage
	{
		private readonly string dataType;
		private readonly string dataTypeLink;
		private readonly string description;
		private readonly string length;
		private readonly ImageType parentImage;
		private readonly string parentObject;
		private readonly string parentObjectLink;
		private readonly string parentType;
		private readonly string type;

		public ColumnParameterUsage(IDatabaseContext<IDatabaseDatasource> context, LinkHelper linkHelper, global::SelsaRen.Common.Scripting.ISqlObject parentObject, ImageType parentImage, global::SelsaRen.Common.Scripting.SqlSubObject subObject, DocOptions options)
		{
			// Resolves the sub-object's data type to a name plus, when one exists, the SqlObject
			// it refers to.
			ObjectLink dataTypeLinK = DelegateHelper.GetDataTypeForSubObject(context.Database, options, subObject);

			dataType = dataTypeLinK.Name;

			// Links are built only for online or offline database contexts, from the server or the
			// snapshot info respectively; for any other context, and for a type without a
			// SqlObject, dataTypeLink stays null.
			if (context is OnlineDatabaseContext onlineContext)
			{
				if (dataTypeLinK.SqlObject != null)
				{
					dataTypeLink = linkHelper.GetLink(onlineContext.Server, onlineContext.Database.InternalScripting, dataTypeLinK.SqlObject);
				}
			}
			if (context is OfflineDatabaseContext offlineContext)
			{
				if (dataTypeLinK.SqlObject != null)
				{
					dataTypeLink = linkHelper.GetLink(offlineContext.SnapshotInfo, offlineContext.Database.InternalScripting, dataTypeLinK.SqlObject);
				}
			}

			description = GeneralHelper.GetDescription(subObject, options);

			length = DelegateHelper.GetMaxLengthForSubObject(context, subObject);

			this.parentImage = parentImage;
			// The display text is built by GeneralHelper from the server, the database and the
			// parent object according to options.
			this.parentObject = GeneralHelper.GetFullObjectName(context.Database.Server, context.Database, parentObject, options);
			// Same context split as for the data type link; any other context leaves
			// parentObjectLink null.
			if (context is OnlineDatabaseContext)
			{
				this.parentObjectLink = linkHelper.GetLink((context as OnlineDatabaseContext).Server, context.Database.InternalScripting, parentObject);
			}
			if (context is OfflineDatabaseContext)
			{
				this.parentObjectLink = linkHelper.GetLink((context as OfflineDatabaseContext).SnapshotInfo, context.Database.InternalScripting, parentObject);
			}
			// Every SqlFunction is labeled "Function"; other parents use their own
			// ObjectClassName.
			parentType = parentObject is SelsaRen.Common.Scripting.SqlFunction ? "Function" : parentObject.ObjectClassName;

			type = subObject.ObjectClassName;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		internal static string GetDataTypeLink(ColumnParameterUsage usage, out string text)
		{
			text = usage.dataType;
			return usage.dataTypeLink;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		internal static string GetDescription(ColumnParameterUsage usage)
		{
			return usage.description;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		internal static string GetLength(ColumnParameterUsage usage)
		{
			return usage.length;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Used in the report extensibility")]
		internal static ImageType GetParentImage(OnlineDatabaseContext context, ColumnParameterUsage usage)
		{
			return usage.parentImage;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		internal static string GetParentLink(ColumnParameterUsage usage, out string text)
		{
			text = usage.parentObject;
			return usage.parentObjectLink;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		internal static string GetParentType(ColumnParameterUsage usage)
		{
			return usage.parentType;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Used in the report extensibility")]
		internal static string GetType(ColumnParameterUsage usage)
		{
			return usage.type;
		}
	}
}
