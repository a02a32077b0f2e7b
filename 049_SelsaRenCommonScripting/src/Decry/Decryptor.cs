namespace SelsaRen.Common.Decry
{
	/// <summary>
	/// Reader of encrypted module bodies, handed out by a metadata source.
	/// </summary>
	public class Decryptor
	{
	}
}
