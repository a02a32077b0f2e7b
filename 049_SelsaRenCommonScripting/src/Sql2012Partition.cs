namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Represesnts the sql2012 specific partition
	/// </summary>
    public class Sql2012Partition : Sql2008Partition
	{
	}
}
