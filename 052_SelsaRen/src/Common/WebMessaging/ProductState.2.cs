/*
 * Four product states, numbered 0 to 3 in declared order.
 */
namespace SelsaRen.Common.WebMessaging
{
    public enum ProductState
    {
        Trial,
        Expired,
        Activated,
        Free
    }
}
