using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[KnownType(typeof(TamperedEntity))]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommIntegrityProgressMessage : CommMessageBase
	{
		public CommIntegrityProgressMessage()
		{
		}

		/// <summary>
		/// Indicates whether integrity check has finished.
		/// </summary>
		public bool Finished { get; set; }

		/// <summary>
		/// Contains all found tampered objects during the integrity check process.
		/// </summary>
		public IEnumerable<TamperedEntity> TamperedEntities { get; set; }

		/// <summary>
		/// Indicates the number of the processed objects.
		/// </summary>
		public long ProcessedObjects { get; set; }
	}
}
