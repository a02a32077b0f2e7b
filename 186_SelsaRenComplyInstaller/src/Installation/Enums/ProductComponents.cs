/*
 * Names the three installable components, numbered 0, 1 and 2 from Central.
 */
namespace SelsaRen.Comply.Installer.Installation.Enums
{    
	public enum ProductComponents 
	{
        Central = 0,

        Auditing,

        WebConsole
	}
}
