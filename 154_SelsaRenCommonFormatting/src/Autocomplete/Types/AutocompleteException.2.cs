namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Class that throws an Autocomplete exception
	/// </summary>
	[Serializable]
	public class AutocompleteException : Exception
	{
		/// <summary>
		/// Autocomplete exception class
		/// </summary>
		/// <param name="message">string message</param>
		public AutocompleteException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Autocomplete exception class
		/// </summary>
		public AutocompleteException()
		{
		}

		/// <summary>
		/// Autocomplete exception class
		/// </summary>
		protected AutocompleteException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
 
		/// <summary>
		/// Autocomplete exception class
		/// </summary>
		/// <param name="innerException">Store the static reference of the innerException.</param>
		internal AutocompleteException(Exception innerException)
			: base(innerException.Message, innerException.InnerException)
		{
		}

		/// <summary>
		/// Autocomplete exception class
		/// </summary>
		/// <param name="innerException">Store the static reference of the innerException.</param>
		/// <param name="message">string message</param>
		public AutocompleteException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
