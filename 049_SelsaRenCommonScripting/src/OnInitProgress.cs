/*
 * Handler type of IScripting.OnInitProgress, which passes text, step, max and a useLoop flag.
 */
namespace SelsaRen.Common.Scripting 
{
	public delegate void OnInitProgress(string text, int step, int max, bool useLoop);
}
