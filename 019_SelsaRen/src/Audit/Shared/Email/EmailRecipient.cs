/*
 * Data contract for one e-mail recipient entry with its own Guid, a name and separate To, Cc and
 * Bcc address strings.
 */
using System;
using System.Runtime.Serialization;
using DataMemberAttribute = System.Runtime.Serialization.DataMemberAttribute;

namespace SelsaRen.Audit.Shared.Email
{
	/// <summary>
	/// Data contract intended to describe e-mail recipients
	/// </summary>
	[DataContract]
	public class EmailRecipient
	{

		public EmailRecipient()
		{
			Id = Guid.NewGuid();
			// All four strings start empty rather than null on construction; deserialized
			// instances skip this constructor, so their values come only from the data.
			SendTo = SendCc = SendBcc = Name = String.Empty;
		}

		[DataMember]
		public Guid Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string SendBcc { get; set; }
		[DataMember]
		public string SendCc { get; set; }
		[DataMember]
		public string SendTo { get; set; }

	}
}
