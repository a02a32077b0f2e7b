/*
 * Defines two serializable exceptions: DiffApplicationException, based on ApplicationException and
 * able to wrap an inner exception, and ProjectException, which carries only a message.
 */
using System;

namespace SelsaRen.Diff.Common
{
	[Serializable()]
	public class DiffApplicationException : System.ApplicationException
	{
		public DiffApplicationException(string message) : base(message)
		{
		}
		public DiffApplicationException(string message, Exception ex) : base(message, ex)
		{
		}
	}

    [Serializable()]
	public class ProjectException : Exception
	{
		public ProjectException(string message) : base (message)
		{

		}
			
	}
}
