/*
 * Serializable CommMessageBase message carrying a Success flag and an ErrorMessage text, both left
 * at their defaults by the constructor.
 */
using System;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommStartArchiving: CommMessageBase
	{
        public CommStartArchiving()
		{
		    
		}

        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
	}
}
