/*
 * Holds one revision of a working folder item as an immutable record. The constructor stores
 * revision, author, comment and date in read-only fields, and the ISourceControlVersion properties
 * return them unchanged. Both user properties return the same author string, and Action always
 * returns an empty string. The two ToString overloads produce an indented, bracketed debug dump of
 * these values.
 */
using System;

using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.WorkingFolder
{
	/// <summary>
	/// Represents working folder item version.
	/// </summary>
	public class WorkingFolderControlVersion : ISourceControlVersion, ISourceControlObjectState
	{
		#region Private fields

		/// <summary>
		/// This field is set only in the constructor and is exposed as VersionNumber.
		/// </summary>
		private readonly long m_revision;
		/// <summary>
		/// This single author value serves as both UserLogin and UserName.
		/// </summary>
		private readonly string m_author;
		private readonly string m_comment;
		private readonly DateTime m_date;

		#endregion //Private fields

		#region Ctors

		internal WorkingFolderControlVersion(long revision, string author, string comment, DateTime date)
		{
			m_revision = revision;
			m_author = author;
			m_comment = comment;
			m_date = date;
		}

		#endregion //Ctors

		#region ISourceControlVersion members

		public string Action
		{
			// The constructor takes no action value, so this property always returns an empty
			// string.
			get { return string.Empty; }
		}

		public string Comment
		{
			get { return m_comment; }
		}

		public DateTime Date
		{
			get { return m_date; }
		}

		public string UserLogin
		{
			get { return m_author; }
		}

		public string UserName
		{
			get { return m_author; }
		}

		public long VersionNumber
		{
			get { return m_revision; }
		}

		#endregion //ISourceControlVersion members


		#region Debug methods

		/// <summary>
		/// Returns a version string representation.
		/// </summary>
		/// <returns>Version's string representation.</returns>
		public override string ToString()
		{
			// Delegates to the detailed overload with indentation level zero and the parameter
			// name this.
			return ToString(0, "this");
		}

		/// <summary>
		/// Creates and returns custom version string representation.
		/// </summary>
		/// <param name="alignPosition">Position from the left where the string is aligned.</param>
		/// <param name="paramName">Method parameter name.</param>
		/// <returns>Resulting custom string representation.</returns>
		public string ToString(int alignPosition, string paramName)
		{
			// This prefix comes from StringHelper for alignPosition and starts every line, so a
			// larger alignPosition shifts the whole dump right; detail lines also get one extra
			// tab.
			string positionBeginding = StringHelper.GetMultiTabString(alignPosition);

			System.Text.StringBuilder objectText = new System.Text.StringBuilder();

			// This >>>>> marker pairs with the <<<<< marker written last, which brackets the
			// block.
			objectText.AppendFormat("{0}>>>>> Version item debug info\n", positionBeginding);
			objectText.AppendFormat("\t{0}Parameter name : '{1}'\n", positionBeginding, paramName);

			// version info
			objectText.AppendFormat("\t{0}Revision : '{1}'\n", positionBeginding, VersionNumber);
			objectText.AppendFormat("\t{0}Date : '{1}'\n", positionBeginding, Date);
			objectText.AppendFormat("\t{0}Comment : '{1}'\n", positionBeginding, Comment);
			objectText.AppendFormat("\t{0}UserName : '{1}'\n", positionBeginding, UserName);
			objectText.AppendFormat("\t{0}UserLogin : '{1}'\n", positionBeginding, UserLogin);
			// Action is always empty, so this line always shows ''.
			objectText.AppendFormat("\t{0}Action : '{1}'\n", positionBeginding, Action);

			objectText.AppendFormat("{0}<<<<< Version item debug info\n", positionBeginding);
			return objectText.ToString();
		}
		#endregion //Debug methods
		
	}
}
