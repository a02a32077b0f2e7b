/*
 * Three icon kinds with explicit values, visible only inside this assembly.
 */
namespace SelsaRen.SourceControl.Domain
{
	internal enum IconType
	{
		Circle=0,
		Tick=1,
		Lock=2
	}
}
