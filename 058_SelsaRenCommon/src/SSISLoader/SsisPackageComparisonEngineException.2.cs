/*
 * Exception raised by package comparison that carries a type, a severity, a cancel flag and a
 * context path made of data source, package name, element names and property name. Callers fill
 * the context through the setters and AddElementName as the exception passes outward;
 * ExceptionSource renders the path and ToString joins it with the other fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace SelsaRen.Common.SsisLoader
{
	[Serializable]
	public class SsisPackageComparisonEngineException : System.ApplicationException
	{
		private readonly ExceptionType exceptionType;

		private readonly ExceptionSeverity exceptionSeverity;

		private bool canceled = false;

		private string dataSource = string.Empty;

		private string packageName = string.Empty;

		private readonly List<string> elementNames = new List<string>();

		private string propertyName = string.Empty;

		public SsisPackageComparisonEngineException(ExceptionType type, ExceptionSeverity severity, string message) : base(message) 
		{
			exceptionType = type;
			exceptionSeverity = severity;
		}

		public SsisPackageComparisonEngineException(ExceptionType type, ExceptionSeverity severity, string message, Exception innerException)
			: base(message, innerException) 
		{
			exceptionType = type;
			exceptionSeverity = severity;
			// The cancel flag is set only when the inner message is exactly "Canceled"; the
			// comparison is case-sensitive.
			if (innerException.Message == "Canceled")
			{
				this.canceled = true;
			}
		}
		

		public ExceptionType ExceptionType
		{
			get	{ return exceptionType; }
		}

		public ExceptionSeverity ExceptionSeverity
		{
			get { return exceptionSeverity; }
		}

		#region Fileds for exception context

		internal string DataSource
		{
			get	{ return dataSource; }
			set	{ dataSource = value; }
		}

		public string PackageName
		{
			get	{ return packageName; }
			set	{ packageName = value; }
		}

		internal string PropertyName
		{
			get	{ return propertyName; }
			set	{ propertyName = value; }
		}

		public string ExceptionSource
		{
			get 
			{
				StringBuilder bldResult = new StringBuilder();

				// A segment is written when it or any later segment is non-empty, so missing
				// leading parts still appear as empty brackets. With only propertyName "Size" the
				// result is "[][].[Size]"; when every part is empty it is "".
				if (dataSource.Length + packageName.Length + elementNames.Count + propertyName.Length > 0)
				{
					bldResult.AppendFormat("[{0}]", dataSource);
				}

				if (packageName.Length + elementNames.Count + propertyName.Length > 0)
				{
					bldResult.AppendFormat("[{0}]", packageName);
				}

				if (elementNames.Count + propertyName.Length > 0)
				{
					foreach(string str in elementNames)
					{
						bldResult.AppendFormat(".[{0}]", str);
					}
				}

				if (propertyName.Length > 0)
				{
					bldResult.AppendFormat(".[{0}]", propertyName);
				}

				return bldResult.ToString();
			}
		}

		public bool Canceled
		{
			get
			{
				return this.canceled;
			}
			set
			{
				canceled = value;
			}
		}
		#endregion


		#region Context functions

		/// <summary>
		/// Each call prepends, so adding "Column" and then "Task" produces the order Task, Column.
		/// </summary>
		internal void AddElementName(string elementName)
		{
			elementNames.Insert(0, elementName);
		}
		#endregion

		#region object Members

		/// <summary>
		/// Fields are joined with "|" under the invariant culture: class name, severity, type,
		/// source path, message.
		/// </summary>
		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}",
				this.GetType().Name, exceptionSeverity, exceptionType, ExceptionSource, Message);
		}

		#endregion
	}
}
