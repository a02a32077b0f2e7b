/*
 * Sentinel principal ids that scripting maps to EXECUTE AS CALLER and OWNER.
 */
namespace SelsaRen.Common.Scripting
{
	public class ExecuteAsType
	{
		public const int EXECUTE_AS_CALLER = -1;
		public const int EXECUTE_AS_OWNER = -2;

		public ExecuteAsType()
		{
		}
	}
}
