/*
 * Declares four product states, and Trial is the default value 0.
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
