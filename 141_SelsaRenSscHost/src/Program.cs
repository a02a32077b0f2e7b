/*
 * Passes the arguments to the singleton controller; its result becomes the exit code.
 */
namespace SelsaRen.Ssc.Host
{
	static class Program
	{
		public static int Main(string[] args)
		{
         return HostController.Instance.Run(args);
		}
   }
}
