/*
 * Kinds of SQL object nodes, numbered explicitly from Root 0 to User 5.
 */
namespace SelsaRen.Defrag.UI.Controls
{
	public enum SqlObjectType
	{
		Root = 0x0,
		Server = 0x1,
		Database = 0x2,
		Table = 0x3,
		Index = 0x4,
		User = 0x5
	}
}
