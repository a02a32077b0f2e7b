using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Represent contexts for which the Autocomplete would automatically show hints list
	/// </summary>
	public class AutomaticGenerationContexts
	{
		#region **** Members ****
		private readonly List<ParserContext> m_contexts = new List<ParserContext>();
		readonly bool m_contextsIsApplied;
		private bool m_showKeyword;

		#endregion

		#region **** Public ****
		#region **** Constructors ****
		/// <summary>
		/// Initialize new instance of <see cref="AutomaticGenerationContexts"/> class.
		/// </summary>
		/// <param name="appliedContexts">the contexts for which would automatically 
		/// show hints list</param>
		public AutomaticGenerationContexts(IEnumerable<ParserContext> appliedContexts) :
			this(appliedContexts, true)
		{
		}

		/// <summary>
		/// Initialize new instance of <see cref="AutomaticGenerationContexts"/> class.
		/// </summary>
		/// <param name="contexts">the contexts</param>
		/// <param name="contextsIsApplied">is true if the contexts would automatically 
		/// show hints list; false otherwise.</param>
		public AutomaticGenerationContexts(IEnumerable<ParserContext> contexts, bool contextsIsApplied)
		{
			if (contexts != null)
			{
				m_contexts.AddRange(contexts);
			}

			m_contextsIsApplied = contextsIsApplied;
		}

		/// <summary>
		/// Initialize new instance of <see cref="AutomaticGenerationContexts"/> class.
		/// </summary>
		/// <param name="context">the context</param>
		/// <param name="contextsIsApplied">is true if the contexts would automatically 
		/// show hints list; false otherwise.</param>
		public AutomaticGenerationContexts(ParserContext context, bool contextsIsApplied)
		{
			// A null context is added as given.
			m_contexts.Add(context);
			m_contextsIsApplied = contextsIsApplied;
		}

		/// <summary>
		/// Initialize new instance of <see cref="AutomaticGenerationContexts"/> class.
		/// with only keyword mode
		/// </summary>
		/// <param name="onlyKeyword">if show only the keywords</param>
		public AutomaticGenerationContexts(bool onlyKeyword)
		{
			m_showKeyword = onlyKeyword;
		}

		#endregion

		#region **** Properties ****
		/// <summary>
		/// Get the contexts
		/// </summary>
		public ReadOnlyCollection<ParserContext> Contexts
		{
			// AsReadOnly returns a wrapper over the list, not a copy.
			get { return m_contexts.AsReadOnly(); }
		}

		/// <summary>
		/// Gets is true if the contexts would automatically show hints list; false otherwise.
		/// </summary>
		public bool ContextsIsApplied
		{
			get { return m_contextsIsApplied; }
		}

		/// <summary>
		/// Gets and sets values that indicates if only the keywords should be shown
		/// </summary>
		public bool ShowKeyword
		{
			get { return m_showKeyword; }
			set { m_showKeyword = value; }
		}

		#endregion
		#endregion

		#region **** Internals ****
		#region **** Methods ****
		/// <summary>
		/// Determine if the context is within the contexts for which would automatically 
		/// show hints list
		/// </summary>
		/// <param name="context">the context</param>
		/// <returns>true if is in; false otherwise</returns>
		internal bool IsAutomaticGenerationContext(ParserContext context)
		{
			// Rules, in order: no contexts and no keyword mode shows hints everywhere. An applied
			// list shows them only for listed contexts. An excluded list shows them for every
			// other context, unless keyword mode is on, which shows none. E.g. new
			// AutomaticGenerationContexts(true) has no contexts and is not applied, so it returns
			// false; with false it returns true.
			if (m_contexts.Count == 0 && !m_showKeyword)
			{
				return true;
			}

			if (m_contextsIsApplied)
			{
				return m_contexts.Contains(context);
			}
			else
			{
				if (m_showKeyword)
				{
					return false;
				}

				return !m_contexts.Contains(context);
			}
		}
		#endregion
		#endregion
	}
}
