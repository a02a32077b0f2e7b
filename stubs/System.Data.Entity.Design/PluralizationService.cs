// Stand-in for the .NET Framework's PluralizationService (System.Data.Entity.Design, which Mono does not ship): English plurals by the common spelling rules.
using System.Globalization;

namespace System.Data.Entity.Design.PluralizationServices
{
	public abstract class PluralizationService
	{
		public abstract string Pluralize(string word);

		public static PluralizationService CreateService(CultureInfo culture)
		{
			if (culture == null || culture.TwoLetterISOLanguageName != "en")
				throw new NotImplementedException("Only English pluralization is supported.");
			return new EnglishPluralizationService();
		}

		private sealed class EnglishPluralizationService : PluralizationService
		{
			public override string Pluralize(string word)
			{
				if (string.IsNullOrEmpty(word))
					return word;
				string lower = word.ToLowerInvariant();
				if (lower.EndsWith("s") || lower.EndsWith("x") || lower.EndsWith("z") || lower.EndsWith("ch") || lower.EndsWith("sh"))
					return word + "es";
				if (lower.EndsWith("y") && lower.Length > 1 && "aeiou".IndexOf(lower[lower.Length - 2]) < 0)
					return word.Substring(0, word.Length - 1) + "ies";
				return word + "s";
			}
		}
	}
}
