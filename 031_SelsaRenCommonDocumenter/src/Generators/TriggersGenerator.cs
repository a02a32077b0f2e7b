using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.DocumenterOptions;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	/// <summary>
	/// Generates Triggers
	/// </summary>
	internal class TriggersGenerator : ObjectsGenerator
	{
		/// <summary>
		/// Set only by the constructor; true makes Generate write a detailed section for each
		/// listed trigger after the list, false writes the list alone.
		/// </summary>
		private readonly bool generateContents;
		private readonly string linkSuffix;
		private readonly List<SqlObject> objectList;

		/// <summary>
		/// Initializes a new instance of the <see cref="TriggersGenerator"/> class.
		/// </summary>
		/// <param name="context">The datasource context.</param>
		public TriggersGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
		{
			// The full trigger collection of the database is sorted in place by Generate, so its
			// order is changed for every later reader.
			objectList = context.Database.Triggers;
			linkSuffix = "Triggers";
			generateContents = true;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TriggersGenerator"/> class.
		/// This generator generates information for passed item but doesn't generate object contents.
		/// </summary>
		/// <param name="context">The datasource context.</param>
		/// <param name="objectList">The list of objects where triggers must be placed.</param>
		/// <param name="linkSuffix">The suffix which is added to the link bookmark.</param>
		public TriggersGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix) : base(context)
		{
			// The caller's list is kept by reference and sorted in place by Generate, so the
			// caller sees the new order.
			this.objectList = objectList;
			this.linkSuffix = linkSuffix;
			generateContents = false;	
		}

		/// <summary>
		/// Generates information related to Triggers
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		internal override void Generate(DocumentGenerator generator)
		{

			if (ConsoleHelper.IsBatchMode)
			{
				ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingTriggers, Database.Name));
			}
			generator.SetStyle(StyleTypes.Header);
			generator.StartBookmark(Context, linkSuffix);
			generator.WriteLine("List of triggers");
			generator.EndBookmark();

			// Sorts by Name with the current culture; objects in different schemas with equal
			// names keep no defined relative order.
			objectList.Sort((a, b) => a.Name.CompareTo(b.Name));
			// Details are written only for the triggers this call returns, not for every entry in
			// objectList.
			List<SqlObject> triggers = GenerateTriggerList(generator, objectList, false);

			if (generateContents)
			{
				// The progress maximum is set before the loop so that each detailed trigger
				// advances the same partial bar.
				generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, triggers.Count, ObjectType.Trigger));
				// One TriggerGenerator is reused for all triggers; its Trigger property must be
				// reassigned before each Generate call.
				TriggerGenerator triggerGenerator = new TriggerGenerator(Context);
				foreach (SqlTrigger trigger in triggers)
				{
					if (ConsoleHelper.IsBatchMode)
					{
						ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, trigger.Owner, trigger.Name));
					}
					triggerGenerator.Trigger = trigger;
					triggerGenerator.Generate(generator);
				}
			}
		}
	}
}
