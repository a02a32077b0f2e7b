/*
 * Base header analyzer that tests whether the parser stack's state ids match a head and, if so,
 * returns a plain ContextDefinition for its ParserContext. Subclasses reuse CheckExactContext and
 * CheckContext and override GetMatchedContext to return richer definitions. Context is saved as an
 * Int32, and subclasses write their own fields after calling the base.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class SimpleStackAnalyzer : IHeaderStackAnalyzer, ICustomSerializable
	{
		internal SimpleStackAnalyzer(ParserContext context)
		{
			Context = context;
		}
        public virtual void LoadData(SerializationReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Cast back from the Int32 written by SaveData; readers must consume it before any
			// subclass fields.
			this.Context = (ParserContext)reader.ReadInt32();
		}

		public virtual DataType ObjectType { get { return DataType.SimpleStackAnalyzer; } }

		public virtual void SaveData(SerializationWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.Write((int)this.Context);
		}

		public ParserContext Context { get; private set; }
		public virtual ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			// Exact equality is tested first so a stack matching the head completely is flagged
			// exactContext true rather than as a prefix match.
			if (CheckExactContext(stack, head))
				return new ContextDefinition(Context, exactContext: true);

			if (CheckContext(stack, head))
				return new ContextDefinition(Context, exactContext: false);
			
			return null;
		}

		internal virtual bool CheckContext(ParserStack stack, int[] head)
		{
			// Passes when IntArrayHelper.StartWith accepts the stack's state ids against head;
			// CheckExactContext requires equality instead.
			return IntArrayHelper.StartWith(stack.GetStateIds(), head);
		}

		internal virtual bool CheckExactContext(ParserStack stack, int[] head)
		{
			return IntArrayHelper.Equals(stack.GetStateIds(), head);
		}
	}
}
