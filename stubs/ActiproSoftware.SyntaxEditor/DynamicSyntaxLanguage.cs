// Stand-in for the Actipro SyntaxEditor dynamic language (not served on NuGet): a language read from its XML definition.
using System.IO;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	public class DynamicSyntaxLanguage : SyntaxLanguage
	{
		public static DynamicSyntaxLanguage LoadFromXml(Stream stream, int encryptionKey)
		{
			using (var reader = new StreamReader(stream))
				return new DynamicSyntaxLanguage { Definition = reader.ReadToEnd() };
		}
	}
}
