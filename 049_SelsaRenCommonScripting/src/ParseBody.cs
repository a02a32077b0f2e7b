/*
 * Handler type of IScriptFormatProvider.OnParseBody; it gives header and body as out values and
 * returns a bool.
 */
namespace SelsaRen.Common.Scripting 
{
	public delegate bool ParseBody(string source, out string header, out string body);
}
