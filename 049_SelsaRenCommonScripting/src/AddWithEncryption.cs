namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Returns the script with WITH ENCRYPTION added.
	/// </summary>
	public delegate string AddWithEncryption(string script);
}
