using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// Enum defines missing metadata import plugin operation.
	/// </summary>
	public enum ImportOperationType
	{
		/// <summary>
		/// Default value, meaning no import operation has been chosen.
		/// </summary>
		Null,
		/// <summary>
		/// Import parse metadata
		/// </summary>
		One,
		/// <summary>
		/// Import metadata from new script
		/// </summary>
		New,
		/// <summary>
		/// Merge operation
		/// </summary>
		Merge
	}
}
