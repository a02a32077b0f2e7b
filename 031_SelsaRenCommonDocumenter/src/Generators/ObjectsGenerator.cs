/*
 * Base class for generators that document a list of database objects. It keeps the context passed
 * at construction and exposes it, and the context's database, to subclasses. Extended properties
 * are drawn as a name/value table only when both the global extended-properties option and a
 * per-type option, picked by matching the runtime type name, are on. Another overload first
 * narrows a collection to the properties of one sub object. Trigger lists become an eight-column
 * table, and the list that TableGenerator.GenerateTable returns is passed back unchanged.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	/// <summary>
	/// Subclasses must supply a context through the internal constructor; apart from that context
	/// this class adds no state of its own.
	/// </summary>
	abstract class ObjectsGenerator : BaseObjectsGenerator
	{
		//this variable is private and outside users of class cannot access it, because context is something that should not be changed
		private readonly IDatabaseContext<IDatabaseDatasource> m_context;
		
		/// <summary>
		/// This constructor should be used because context contains database, options, procman...
		/// </summary>
		/// <param name="context">Context data</param>
		internal ObjectsGenerator(IDatabaseContext<IDatabaseDatasource> context)
		{
			// The context is stored as given, with no null check, so a null context only fails
			// later, when Database or a table call dereferences it.
			this.m_context = context;
		}

		#region Properties

		/// <summary>
		/// Get context
		/// </summary>
		protected override IDatabaseContext<IDatabaseDatasource> Context
		{
			// Returns the same instance that was given to the constructor, so every subclass
			// shares one context for the whole object's lifetime.
			get { return m_context; }
		}

		/// <summary>
		/// Get the data source that contains options for document generation
		/// </summary>
		public override IDatabaseDatasource Database
		{
			// Read through the context on every access, so it always reflects whatever Database
			// the context currently holds.
			get { return m_context.Database; }
		}
		#endregion
		
		#region Methods
		
		/// <summary>
		/// Generates documentation for extended properties
		/// </summary>
		/// <param name="generator">Document generator</param>
		/// <param name="exProperties">Extended properties collection</param>
		/// <param name="parentSubObject">Extended properties parent sub object</param>
		protected void GenerateExtendedProperties(DocumentGenerator generator, SubObjectsCollection exProperties, SqlSubObject parentSubObject)
		{
			// A new list is built so that filtering leaves the caller's collection untouched.
			var result = new List<SqlExProperty>();
			// The explicit SqlExProperty loop variable makes foreach cast each item, so an element
			// of another type throws InvalidCastException.
			foreach (SqlExProperty exProperty in exProperties)
			{
				// Keeps only properties whose ParentSubObject compares equal to the given sub
				// object; for example, two properties on column A and one on column B, filtered
				// for A, give a two-row table.
				if (exProperty.ParentSubObject == parentSubObject)
				{
					result.Add(exProperty);
				}
			}

			// The filtering runs before any option check, so it is done even when the next
			// overload then writes nothing.
			GenerateExtendedProperties(generator, result);
		}

		/// <summary>
		/// Generates documentation for extended properties
		/// </summary>
		/// <param name="generator">Document generator</param>
		/// <param name="data">Extended properties collection</param>
		protected void GenerateExtendedProperties(DocumentGenerator generator, IEnumerable<SqlExProperty> data)
		{
			// Both switches must be on: ExtProperties is global, while IsExtPropEnabled reads the
			// per-type setting. If either is off, the method returns before writing a header or
			// the empty-list message.
			if (!generator.Options.DbOptions.ExtProperties || !IsExtPropEnabled(generator))
				return;

			// Create structure for drawing the table
			var tableStructure = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlExProperty>();
			// the header of the table
			tableStructure.Header = "Extended properties";
			tableStructure.ShowCount = false;
			// An empty data sequence, such as a sub-object filter that matched nothing, reaches
			// the table code with this message instead of rows.
			tableStructure.OnEmptyList = "No extended properties defined";
			// add columns to be drawn
			tableStructure.Columns.Add(new TableColumnDataGenerator<SqlExProperty>(
							new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlExProperty>.GetStringData(DelegateHelper.GetExtendedPropertyName),
							Resources.NAME_COLUMN_CAPTION, new WidthDescription(20, true)));
			// Columns are drawn in the order they are added: name first, then value. Each cell's
			// text comes from a DelegateHelper method applied to one SqlExProperty.
			tableStructure.Columns.Add(new TableColumnDataGenerator<SqlExProperty>(
							new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlExProperty>.GetStringData(DelegateHelper.GetExtendedPropertyValue),
							"Value", new WidthDescription(550)));
			// The body uses the property-table style instead of the table's default body style.
			tableStructure.BodyTableStyle = StyleTypes.PropertyTable;

			// and finally, draw the table :)
			TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlExProperty>.GenerateTable(generator, this.m_context, data, tableStructure);

		}

		/// <summary>
		/// Generates documentation for triggers list
		/// </summary>
		/// <param name="generator">Document generator</param>
		/// <param name="triggers">Triggers collection</param>
		/// <param name="qualifiedNames">TRUE: Name column contains a hyperlink to trigger ; FALSE: Name column not contains hyperlink</param>
		/// <returns>List of failed checks for objects within hyperlink margined range</returns>
		protected List<SqlObject> GenerateTriggerList(DocumentGenerator generator, List<SqlObject> triggers, bool qualifiedNames)
		{
			// Create structure for drawing the list
			var tableStructure = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
			// the header of the list
			tableStructure.Header = "Triggers";
			tableStructure.OnEmptyList = "No triggers exist";
			// The width uses the same two-argument form as the partition function list, with the
			// flag set to true.
			tableStructure.TableWidth = new WidthDescription(95, true);
			tableStructure.ObjectNameForCounter = "trigger(s)";
			// add columns to be drawn

			// if qualifiedNames == true then generate hyperlink from object name column, else generate first object name column
			if (qualifiedNames)
			{
				// With qualifiedNames set, the name cell is a link whose target is the trigger
				// itself (GetSelf); otherwise a plain name column is added instead.
				tableStructure.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
								new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetSelf), Resources.NAME_COLUMN_CAPTION));
			}
			else
			{
				tableStructure.Columns.Add(new TableColumnObjectNameGenerator("Name", new WidthDescription(100), false));
			}
			// The owner column is built from the context's database rather than from the trigger,
			// so it depends on the same context this instance holds.
			tableStructure.Columns.Add(new TableColumnOwnerGenerator(this.m_context.Database, new WidthDescription(60)));			
			// After name, owner and description come the "Instead of" yes/no column, three image
			// columns for insert, update and delete, and a link to the parent table or view,
			// giving eight columns.
			tableStructure.Columns.Add(new TableColumnDescriptionGenerator("Description", new WidthDescription(170)));
			// "Instead of" column
			tableStructure.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
				new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetTriggerInstead),
				"Instead of", StyleTypes.VerticalMiddle, new WidthDescription(90)));
			// "For Insert" column
			tableStructure.Columns.Add(new TableColumnConditionImageGenerator<SqlObject>("For Insert", ImageType.AuditTriggerInsert,
							DelegateHelper.IsTriggerInsert, new WidthDescription(60), StyleTypes.VerticalMiddle));
			// "For Update" column
			tableStructure.Columns.Add(new TableColumnConditionImageGenerator<SqlObject>("For Update", ImageType.AuditTriggerUpdate,
							DelegateHelper.IsTriggerUpdate, new WidthDescription(60), StyleTypes.VerticalMiddle));
			// "For Delete" column
			tableStructure.Columns.Add(new TableColumnConditionImageGenerator<SqlObject>("For Delete", ImageType.AuditTriggerDelete,
							DelegateHelper.IsTriggerDelete, new WidthDescription(60), StyleTypes.VerticalMiddle));
			// "Table/view" column for hyperlinking with table/view
			tableStructure.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
							new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetParent), 
							"Table/View", new WidthDescription(90)));
			// and finally, draw the list :)
			return TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, this.m_context, triggers, tableStructure);
		}
		
		/// <summary>
		/// Picks the per-type ExtendedProperties option by comparing this.ToString() with
		/// namespace-qualified generator names. By default ToString on an object returns the full
		/// type name, so a runtime type named ...Generators.ViewGenerator reads ViewOptions.
		/// </summary>
		private bool IsExtPropEnabled(DocumentGenerator generator)
		{
			// Starts as true, so any unmatched name, for example from a renamed or moved class or
			// an overridden ToString, leaves only the global ExtProperties flag in control.
			bool isEnabled = true;
			// A C# string switch compares case-sensitively and ordinally, so the case labels must
			// match the type's full name exactly.
			switch (this.ToString())
			{
				case "SelsaRen.Common.Documenter.Generators.DatatypeGenerator": isEnabled = generator.Options.DbOptions.DatatypeOptions.ExtendedProperties;break;
				case "SelsaRen.Common.Documenter.Generators.DefaultGenerator": isEnabled = generator.Options.DbOptions.DefaultOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.FullTextCatalogGenerator": isEnabled = generator.Options.DbOptions.FullTextCatalogOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.FunctionGenerator": isEnabled = generator.Options.DbOptions.FunctionOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.ProcedureGenerator": isEnabled = generator.Options.DbOptions.ProcedureOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.RoleGenerator": isEnabled = generator.Options.DbOptions.RoleOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.RuleGenerator": isEnabled = generator.Options.DbOptions.RuleOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.TableGenerator": isEnabled = generator.Options.DbOptions.TableOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.TriggerGenerator": isEnabled = generator.Options.DbOptions.TriggerOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.UserGenerator": isEnabled = generator.Options.DbOptions.UserOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.ViewGenerator": isEnabled = generator.Options.DbOptions.ViewOptions.ExtendedProperties; break;

				// The option names do not follow the class names mechanically: AssembliesGenerator
				// maps to AssemblyOptions, and SearchListsGenerator to SearchPropertyListOptions.
				// Each new generator type needs its own case here.
				case "SelsaRen.Common.Documenter.Generators.AssembliesGenerator": isEnabled = generator.Options.DbOptions.AssemblyOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.AsymmetricKeyGenerator": isEnabled = generator.Options.DbOptions.AsymmetricKeyOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.CertificateGenerator": isEnabled = generator.Options.DbOptions.CertificateOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.ContractGenerator": isEnabled = generator.Options.DbOptions.ContractOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.DdlTriggerGenerator": isEnabled = generator.Options.DbOptions.DdlTriggerOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.EventNotificationsGenerator": isEnabled = generator.Options.DbOptions.EventNotificationOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.FullTextStopListGenerator": isEnabled = generator.Options.DbOptions.FullTextStopListOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.MessageTypeGenerator": isEnabled = generator.Options.DbOptions.MessageTypeOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.PartitionFunctionGenerator": isEnabled = generator.Options.DbOptions.PartitionFunctionOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.PartitionSchemeGenerator": isEnabled = generator.Options.DbOptions.PartitionSchemeOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.QueueGenerator": isEnabled = generator.Options.DbOptions.QueueOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.RemoteServiceBindingGenerator": isEnabled = generator.Options.DbOptions.RemoteServiceBindingOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.RouteGenerator": isEnabled = generator.Options.DbOptions.RouteOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.SchemaGenerator": isEnabled = generator.Options.DbOptions.SchemaOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.ServiceGenerator": isEnabled = generator.Options.DbOptions.ServiceOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.SequenceGenerator": isEnabled = generator.Options.DbOptions.SequenceOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.SearchListsGenerator": isEnabled = generator.Options.DbOptions.SearchPropertyListOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.SymmetricKeyGenerator": isEnabled = generator.Options.DbOptions.SymmetricKeyOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.SynonymGenerator": isEnabled = generator.Options.DbOptions.SynonymOptions.ExtendedProperties; break;
				case "SelsaRen.Common.Documenter.Generators.XmlSchemaCollectionGenerator": isEnabled = generator.Options.DbOptions.XmlSchemaCollectionOptions.ExtendedProperties; break;
			}

			// Stays true when no case matched.
			return isEnabled;
		}

		#endregion
	}
}
