/*
 * Three settable values, a checked flag and two strings, with no logic.
 */
namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class DbObjectOption
	{
		public bool Checked { get; set; }
		public string Display { get; set; }
		public string Name { get; set; }
	}
}
