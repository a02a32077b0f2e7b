/*
 * Logs an error naming the given arguments, joined by single spaces.
 */
namespace SelsaRen.Comply
{
    public class Error
    {
        public static void UnsupportedArgs(string[] args)
        {
            LogHelper.Error("Unsupported argument:", string.Join(" ",args));
        }
    }
}
