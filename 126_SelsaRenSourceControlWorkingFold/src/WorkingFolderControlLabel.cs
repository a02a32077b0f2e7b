using System;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.WorkingFolder
{
	/// <summary>
	/// An immutable label record; every field is set once in the constructor.
	/// </summary>
	public class WorkingFolderControlLabel : ISourceControlLabel, ISourceControlObjectState
	{
		#region Private fields

		/// <summary>
		/// Label name.
		/// </summary>
		private readonly string m_name;

		/// <summary>
		/// Version number.
		/// </summary>
		private readonly long m_versionNumber;

		/// <summary>
		/// Username that created the label.
		/// </summary>
		private readonly string m_username;

		/// <summary>
		/// Label creation date.
		/// </summary>
		private readonly DateTime m_date;

		/// <summary>
		/// Comments that have been left when the label was created.
		/// </summary>
		private readonly string m_comment;

		#endregion //Private fields

		#region Ctors

		/// <summary>
		/// Creates new instance of this class.
		/// </summary>
		/// <param name="name">Label name.</param>
		/// <param name="versionNumber">Version number.</param>
		/// <param name="username">Username that created the label.</param>
		/// <param name="comment">Comments that have been left when the label was created.</param>
		/// <param name="date">Label creation date.</param>
		internal WorkingFolderControlLabel(string name, long versionNumber, string username, string comment, DateTime date)
		{
			m_name = name;
			m_versionNumber = versionNumber;
			m_username = username;
			m_comment = comment;
			m_date = date;
		}
		#endregion //Ctors

		#region ISourceControlLabel members

		/// <summary>
		/// Gets the name of the current label.
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Gets the user login (e.g.: authorname).
		/// </summary>
		public string UserLogin
		{
			// UserLogin and UserName both return the same stored username, because no separate
			// display name is kept.
			get { return m_username; }
		}

		/// <summary>
		/// Gets the user Name (e.g.: Author Name).
		/// </summary>
		public string UserName
		{
			get { return m_username; }
		}

		/// <summary>
		/// Gets the comment that has been specified when the label was addes.
		/// </summary>
		public string Comment
		{
			get { return m_comment; }
		}

		/// <summary>
		/// Gets the version that the label is attached to.
		/// </summary>
		public long VersionNumber
		{
			get { return m_versionNumber; }
		}

		/// <summary>
		/// Gets the label creation date.
		/// </summary>
		public DateTime Date
		{
			get { return m_date; }
		}
		#endregion //ISourceControlLabel members
		#region Debug methods

		/// <summary>
		/// Creates and returns string representation.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			return ToString(0, "this");
		}

		/// <summary>
		/// Creates and returns string representation.
		/// </summary>
		/// <param name="alignPosition">Position from the left where the string is aligned.</param>
		/// <param name="paramName">Method parameter name.</param>
		/// <returns>String representation.</returns>
		public string ToString(int alignPosition, string paramName)
		{
			// The indent grows with alignPosition, so nested debug output lines up under its
			// parent block.
			string positionBeginding = StringHelper.GetMultiTabString(alignPosition);

			System.Text.StringBuilder objectText = new System.Text.StringBuilder();

			objectText.AppendFormat("{0}>>>>> Label item debug info\n", positionBeginding);
			objectText.AppendFormat("\t{0}Parameter name : '{1}'\n", positionBeginding, paramName);

			// label info
			objectText.AppendFormat("\t{0}Name : '{1}'\n", positionBeginding, Name);
			objectText.AppendFormat("\t{0}VersionNumber : '{1}'\n", positionBeginding, VersionNumber);
			objectText.AppendFormat("\t{0}UserName : '{1}'\n", positionBeginding, UserName);
			objectText.AppendFormat("\t{0}UserLogin : '{1}'\n", positionBeginding, UserLogin);
			objectText.AppendFormat("\t{0}Comment : '{1}'\n", positionBeginding, Comment);
			objectText.AppendFormat("\t{0}Date : '{1}'\n", positionBeginding, Date);

			objectText.AppendFormat("{0}<<<<< Label item debug info\n", positionBeginding);
			return objectText.ToString();
		}
		#endregion //Debug methods

	}
}
