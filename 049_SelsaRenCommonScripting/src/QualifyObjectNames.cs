/*
 * Handler type of the QualifyObjectNames event; it takes an ISqlObject and returns a string.
 */
namespace SelsaRen.Common.Scripting 
{
	public delegate string QualifyObjectNames(ISqlObject obj);
}
