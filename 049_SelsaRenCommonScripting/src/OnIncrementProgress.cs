/*
 * Handler type of IScripting.OnIncrementProgress, which passes only a text message.
 */
namespace SelsaRen.Common.Scripting 
{
	public delegate void OnIncrementProgress(string text);
}
