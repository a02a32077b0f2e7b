/*
 * The parameterless handler type of the IScripting OnCheckCancel event.
 */
namespace SelsaRen.Common.Scripting 
{
	public delegate void OnCheckCancel();
}
