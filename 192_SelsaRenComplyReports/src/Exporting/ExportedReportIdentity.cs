/*
 * Describes one export request and converts it to and from its storage key,
 * "user.folder\BaseName_time.ext". FromUniqueInternalKey and FromUsernameAndFilename parse the key
 * back, taking the format from the extension table and the report type from the base name.
 * Equality and hashing compare a comma-joined string of user folder, format, time to the second,
 * custom flag and report type. Two identities whose times differ only below one second are
 * therefore equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SelsaRen.Comply.Reports.Common.Enums;

namespace SelsaRen.Comply.Reports.Exporting
{
	public class ExportedReportIdentity
	{
		public const string EXPORTED_FILE_DATE_FORMAT = "yyyy-MM-dd HH-mm-ss";
		public const string EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT = "{0}_{1}.{2}";	// Report name, date, extension

		public string Username { get; set; }
		public string Format { get; set; }
		public DateTime RequestedOn { get; set; }
		public bool IsCustom { get; set; }
		public ReportType ReportType { get; set; }
		/// <summary>
		/// Keys are renderer names compared case-insensitively, so "pdf" finds the "PDF" entry.
		/// Extension throws KeyNotFoundException for a format missing here.
		/// </summary>
		public static Dictionary<string,string> Extensions = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)		// Renderer/Extension pairs
		{
			{"PDF", "pdf"},
			{"WORD", "doc"},
			{"Excel", "xls"}
		};

		public override string ToString()
		{
			return ToUniqueInternalKey(); 
		}
		
		public string ToUniqueInternalKey()
		{
			// Gives "user.name\\Report_date.ext": the backslash in a domain user name becomes a
			// dot so the name is a single folder level; joined with the backslash FromUniqueInternalKey splits on.
			return GetUsernameAsSubfolderName(Username) + "\\" + ToFilename();
		}

		public string ToFilename()
		{
			// A custom PDF export gives "CustomReport_", then the time in
			// EXPORTED_FILE_DATE_FORMAT, then ".pdf". That format contains no underscore or dot.
			return string.Format(EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT, GetBaseName(), GetTimeForFileName(RequestedOn), Extension);
		}

		private string GetBaseName()
		{
			return IsCustom 
				? "CustomReport" 
				: ReportType.ToString();
		}

		public static ExportedReportIdentity FromUsernameAndFilename(string user, string filename)
		{
			// The extension is stripped first, so splitting on "_" leaves the base name and the
			// time. The time holds no dot, so the next split leaves it unchanged.
			var reportNameAndDate = Path.GetFileNameWithoutExtension(filename).Split("_".ToCharArray());
			var dateAndExtension = reportNameAndDate[1].Split(".".ToCharArray());
			var dateInFileName = dateAndExtension[0];
			var baseName = reportNameAndDate[0];
			var identity = new ExportedReportIdentity
			{
				Username = user,
				RequestedOn = GetDateFromFileName(dateInFileName),
				IsCustom = baseName == "CustomReport",
				Format = Extensions.Where(i=>i.Value.Equals(Path.GetExtension(filename).Trim(".".ToCharArray()), StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault().Key
			};
			// Custom identities keep the default ReportType value.
			if (!identity.IsCustom)
			{
				identity.ReportType = EnumHelper.ToEnum<ReportType>(baseName);
			}
			return identity;
		}

		public static ExportedReportIdentity FromUniqueInternalKey(string uniqueInternalKey)
		{
			// Splits at the backslash that ToUniqueInternalKey inserts. The user part holds none,
			// because GetUsernameAsSubfolderName has turned them into dots.
			var parts = uniqueInternalKey.Split("\\".ToCharArray());
			var username = parts[0];
			var usernameAndDate = parts[1];
			var usernameKey = FromUsernameAndFilename(username, usernameAndDate);
			return usernameKey;
		}

		/// <summary>
		/// Uses the custom title, or the resource named after the report type; GetString returns
		/// null when no such resource exists.
		/// </summary>
		public string ReportName
		{
			get
			{
				return IsCustom 
					? SelsaRen.Comply.Reports.Common.Resources.Titles.Custom
					: SelsaRen.Comply.Reports.Common.Resources.Titles.ResourceManager.GetString(ReportType.ToString());
			}
		}

		public static string GetUsernameAsSubfolderName(string username)
		{
			return username.Replace("\\", ".");
		}

		public static string GetTimeForFileName(DateTime date)
		{
			return date.ToString(EXPORTED_FILE_DATE_FORMAT);
		}
		public string Extension { get { return Extensions[Format]; } }
		/// <summary>
		/// Throws FormatException unless the text matches EXPORTED_FILE_DATE_FORMAT exactly.
		/// </summary>
		public static DateTime GetDateFromFileName(string dateInFileName)
		{
			return DateTime.ParseExact(dateInFileName, EXPORTED_FILE_DATE_FORMAT, null);
		}
		#region Equals and GetHashCode
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			var p = obj as ExportedReportIdentity;
			if (((object)p) == null) return false;
			var values = GetAllValues();
			var thisValues = string.Join(",", values);
			var compareToValues = string.Join(",", p.GetAllValues());
			return (thisValues == compareToValues);
		}

		public bool Equals(ExportedReportIdentity p)
		{
			if (((object)p) == null) return false;
			var thisValues = string.Join(",", GetAllValues());
			var compareToValues = string.Join(",", p.GetAllValues());
			return (thisValues == compareToValues);
		}
		/// <summary>
		/// Hashes the same joined string that Equals compares, so equal identities share a hash
		/// code.
		/// </summary>
		public override int GetHashCode()
		{
			var values = GetAllValues();
			var joined = string.Join(",", values);
			var hashCode = joined.GetHashCode();
			return hashCode;
		}
		public static bool operator ==(ExportedReportIdentity a, ExportedReportIdentity b)
		{
			// Two nulls are equal, and a null left side equals only null.
			if (((object)a) == null) return ((object)b) == null;
			bool result = a.Equals(b);
			return result;
		}
		public static bool operator !=(ExportedReportIdentity a, ExportedReportIdentity b)
		{
			bool result = !(a == b);
			return result;
		}
		#endregion

		/// <summary>
		/// Username goes through the subfolder conversion, so "a\b" and "a.b" compare equal.
		/// </summary>
		public string[] GetAllValues()
		{
			return new[]{GetUsernameAsSubfolderName(Username), 
				        Format,
						GetTimeForFileName(RequestedOn),
						IsCustom.ToString(),
						ReportType.ToString()};
		}

		/// <summary>
		/// Checks that the request time is set, the user is given and the format is a renderer the
		/// extension table knows; report type is not checked.
		/// </summary>
		public bool IsValid()
		{
			return
				RequestedOn != DateTime.MinValue &&
				!StringHelper.IsNullOrWhiteSpace(Username) &&
				!StringHelper.IsNullOrWhiteSpace(Format) &&
				Extensions.Keys.Contains(Format);
		}

		public string GetIconName()
		{
			return GetIconName(this.Extension);
		}
		/// <summary>
		/// Accepts any case, with or without leading dots, so ".PDF" gives "Pdf.png"; any other
		/// value gives an empty string.
		/// </summary>
		public static string GetIconName(string extension)
		{
			extension = extension.Trim(".".ToCharArray());
			if (string.Compare(extension, "pdf", true) == 0) return "Pdf.png";
			if (string.Compare(extension, "doc", true) == 0) return "Word.png";
			if (string.Compare(extension, "xls", true) == 0) return "Excel.png";
			return string.Empty;
		}
	}
}
