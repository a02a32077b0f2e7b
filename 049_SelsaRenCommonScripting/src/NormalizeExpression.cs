/*
 * Handler type for the OnNormalizeExpression event of IScriptFormatProvider; it returns success
 * and gives the normalized text as an out value.
 */
namespace SelsaRen.Common.Scripting 
{
	public delegate bool NormalizeExpression(string source, out string normalized);
}
