/*
 * Flattens a report parameter from any of three SOAP service generations into one immutable shape.
 * Each constructor copies the texts and replaces null arrays with empty ones. It turns valid value
 * entries into label and value pairs, and reads each optional flag only when its Specified
 * companion is set, falling back to false otherwise. The 2010 type already gives state and type as
 * strings, while the older types give values whose ToString text is stored instead.
 */
using System.Collections.Generic;
using System.Linq;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SvcAPI2010 = SSRSLoader.SoapSvc2010;
using SvcAPI2006 = SSRSLoader.SoapSvc2006;
using SvcAPI2005 = SSRSLoader.SoapSvc2005;

namespace SSRSLoader.CatalogItemDetails.Common
{
	public class Parameter : IParameter
	{
		// Constructors

		public Parameter(SvcAPI2010.ItemParameter kernel)
		{
			Name = kernel.Name;
			ErrorMessage = kernel.ErrorMessage;
			ParameterStateName = kernel.ParameterStateName;
			ParameterTypeName = kernel.ParameterTypeName;
			Prompt = kernel.Prompt;
			// Null arrays become empty, so callers can enumerate DefaultValues and Dependencies
			// without a null check.
			DefaultValues = kernel.DefaultValues ?? new string[0];
			Dependencies = kernel.Dependencies ?? new string[0];
			// This is a deferred Select over the service array, so the pairs are rebuilt on each
			// enumeration. The label becomes the key: label "Red" with value "1" gives ("Red",
			// "1").
			ValidValues = kernel.ValidValues != null
				? kernel.ValidValues.Select(i => new KeyValuePair<string, string>(i.Label, i.Value))
				: new KeyValuePair<string, string>[0];
			// A false Specified flag means the service sent no value, so the property is false
			// whatever Nullable itself holds; every flag below follows this rule.
			Nullable = kernel.NullableSpecified ? kernel.Nullable : false;
			AllowBlank = kernel.AllowBlankSpecified ? kernel.AllowBlank : false;
			DefaultValuesQueryBased = kernel.DefaultValuesQueryBasedSpecified ? kernel.DefaultValuesQueryBased : false;
			// Service names differ from the exposed ones here: MultiValue feeds
			// AllowMultipleValues, and QueryParameter feeds UsedInQuery.
			AllowMultipleValues = kernel.MultiValueSpecified ? kernel.MultiValue : false;
			PromptUser = kernel.PromptUserSpecified ? kernel.PromptUser : false;
			UsedInQuery = kernel.QueryParameterSpecified ? kernel.QueryParameter : false;
			ValidValuesQueryBased = kernel.ValidValuesQueryBasedSpecified ? kernel.ValidValuesQueryBased : false;
		}

		public Parameter(SvcAPI2006.ReportParameter kernel)
		{
			Name = kernel.Name;
			ErrorMessage = kernel.ErrorMessage;
			// In this service version State and Type are not strings, so their ToString text is
			// what gets stored.
			ParameterStateName = kernel.State.ToString();
			ParameterTypeName = kernel.Type.ToString();
			Prompt = kernel.Prompt;
			DefaultValues = kernel.DefaultValues ?? new string[0];
			Dependencies = kernel.Dependencies ?? new string[0];
			ValidValues = kernel.ValidValues != null
				? kernel.ValidValues.Select(i => new KeyValuePair<string, string>(i.Label, i.Value))
				: new KeyValuePair<string, string>[0];
			Nullable = kernel.NullableSpecified ? kernel.Nullable : false;
			AllowBlank = kernel.AllowBlankSpecified ? kernel.AllowBlank : false;
			DefaultValuesQueryBased = kernel.DefaultValuesQueryBasedSpecified ? kernel.DefaultValuesQueryBased : false;
			AllowMultipleValues = kernel.MultiValueSpecified ? kernel.MultiValue : false;
			PromptUser = kernel.PromptUserSpecified ? kernel.PromptUser : false;
			UsedInQuery = kernel.QueryParameterSpecified ? kernel.QueryParameter : false;
			ValidValuesQueryBased = kernel.ValidValuesQueryBasedSpecified ? kernel.ValidValuesQueryBased : false;
		}

		/// <summary>
		/// Same mapping as the 2006 constructor, field for field, against the 2005 service types.
		/// </summary>
		public Parameter(SvcAPI2005.ReportParameter kernel)
		{
			Name = kernel.Name;
			ErrorMessage = kernel.ErrorMessage;
			ParameterStateName = kernel.State.ToString();
			ParameterTypeName = kernel.Type.ToString();
			Prompt = kernel.Prompt;
			DefaultValues = kernel.DefaultValues ?? new string[0];
			Dependencies = kernel.Dependencies ?? new string[0];
			ValidValues = kernel.ValidValues != null
				? kernel.ValidValues.Select(i => new KeyValuePair<string, string>(i.Label, i.Value))
				: new KeyValuePair<string, string>[0];
			Nullable = kernel.NullableSpecified ? kernel.Nullable : false;
			AllowBlank = kernel.AllowBlankSpecified ? kernel.AllowBlank : false;
			DefaultValuesQueryBased = kernel.DefaultValuesQueryBasedSpecified ? kernel.DefaultValuesQueryBased : false;
			AllowMultipleValues = kernel.MultiValueSpecified ? kernel.MultiValue : false;
			PromptUser = kernel.PromptUserSpecified ? kernel.PromptUser : false;
			UsedInQuery = kernel.QueryParameterSpecified ? kernel.QueryParameter : false;
			ValidValuesQueryBased = kernel.ValidValuesQueryBasedSpecified ? kernel.ValidValuesQueryBased : false;
		}

		// Publics

		public bool AllowBlank { get; }

		public bool AllowMultipleValues { get; }

		public IEnumerable<string> DefaultValues { get; }

		public bool DefaultValuesQueryBased { get; }

		public IEnumerable<string> Dependencies { get; }

		public string ErrorMessage { get; }

		public string Name { get; }

		public bool Nullable { get; }

		public string ParameterStateName { get; }

		public string ParameterTypeName { get; }

		public string Prompt { get; }

		public bool PromptUser { get; }

		public bool UsedInQuery { get; }

		public IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> ValidValues { get; }

		public bool ValidValuesQueryBased { get; }
	}
}
