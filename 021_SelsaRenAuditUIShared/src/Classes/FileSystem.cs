/*
 * Provides static helpers for the per-user data folder and for text formatting. UserFolder
 * resolves the folder once and makes sure it exists on every read; LogFolder and
 * ApplicationOptions build their paths on it. DateTimeExportFormat produces a compact stamp of the
 * current time, and the uppercase helpers capitalise words.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Audit.UI.Shared.Classes
{
	public class FileSystem
	{
		static string s_selsaRenAuditAppDataFolder;

		public static string LogFolder
		{
			get
			{
				return Path.Combine(UserFolder, "LOG");
			}
		}

		public static string UserFolder
		{
			get
			{
				if (string.IsNullOrEmpty(s_selsaRenAuditAppDataFolder))
				{
					s_selsaRenAuditAppDataFolder = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\{"SelsaRen\\SelsaRenAudit"}";
				}

				// Checked on every access, so a folder deleted while running is recreated.
				if (!Directory.Exists(s_selsaRenAuditAppDataFolder))
					Directory.CreateDirectory(s_selsaRenAuditAppDataFolder);

				return s_selsaRenAuditAppDataFolder;
			}
		}

		public static string DateTimeExportFormat()
		{
			var shortDateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			var longTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

			//incorrect shortdateformat parsing fix
			var numberOfSignsToRemove = (shortDateFormat.Count(p => p == 'M') == 1) ? 1 : 0;
			var modifiedShortDateFormat = numberOfSignsToRemove > 0 ? shortDateFormat.Insert(shortDateFormat.IndexOf("M") + 1, "M") : shortDateFormat;

			var formattedDateTimeString = $"{modifiedShortDateFormat}{longTimeFormat}";
			// Formats the current local time rather than returning a pattern; the date and time
			// patterns are joined with no separator between them.
			var exportFormatBuilder = new StringBuilder(DateTimeOffset.UtcNow.LocalDateTime.ToString(formattedDateTimeString));

			if (CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.Any())
				exportFormatBuilder.Replace(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator, "");

			if (CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator.Any())
				exportFormatBuilder.Replace(CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator, "");

			if (CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.Any())
				exportFormatBuilder.Replace(CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator, "");

			if (CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.Any())
				exportFormatBuilder.Replace(CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator, "");

			// With the culture's separators, AM/PM text and spaces removed, only digits remain;
			// for example, h:mm:ss tt at five past three in the afternoon gives 30500.
			exportFormatBuilder.Replace(" ", string.Empty);

			return exportFormatBuilder.ToString();
		}

		/// <summary>
		/// Splits on single spaces and joins the capitalised words with no space, so "audit log"
		/// becomes "AuditLog"; null text throws unless the flag is false.
		/// </summary>
		public static string UppercaseFirstLetterText(string text, bool uppercaseAfterAnEmptySpace = true)
		{
			if (!uppercaseAfterAnEmptySpace)
				return UppercaseFirstLetter(text);

			var uppercasedText = string.Empty;
			foreach (var word in text.Split(' '))
			{
				uppercasedText += UppercaseFirstLetter(word);
			}
			return uppercasedText;
		}

		static string UppercaseFirstLetter(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			return $"{text.First().ToString().ToUpper()}{text.Remove(0, 1)}";
		}
	}
}
