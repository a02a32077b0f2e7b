namespace SelsaRen.Complete.NavigateToObject
{
    // Represents abstraction layer to manage object explorer tree
    public interface IObjectExplorerManager
    {
        /// <summary>
        /// Takes untyped objects, so callers and implementers must agree on the runtime types
        /// passed in.
        /// </summary>
        void InvokeNavigateToNode(object cs, object sqlObject, object serviceProvider);
    }
}
