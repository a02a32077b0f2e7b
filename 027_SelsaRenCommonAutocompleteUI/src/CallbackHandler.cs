/*
 * Defines the internal signature for handlers receiving a sender and CallbackEventArgs.
 */
namespace SelsaRen.Common.AutocompleteUI
{
    internal delegate void CallbackHandler(object sender, CallbackEventArgs e);
}
