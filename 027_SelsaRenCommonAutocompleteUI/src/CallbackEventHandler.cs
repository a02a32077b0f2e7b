/*
 * Internal event delegate that passes a sender and CallbackEventArgs to each subscriber.
 */
namespace SelsaRen.Common.AutocompleteUI
{
    internal delegate void CallbackEventHandler(object sender, CallbackEventArgs e);
}
