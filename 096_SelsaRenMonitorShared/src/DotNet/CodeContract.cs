namespace SelsaRen.Monitor.Shared.DotNet
{
    /// <summary>
    /// Argument checks of the monitor parts; the checks themselves are those of the core library.
    /// </summary>
    public static class CodeContract
    {
        public static void ArgumentNotNull<ReferenceType>(ReferenceType reference, string argumentName) where ReferenceType : class
        {
            SelsaRen.Common.Utils.CodeContract.ArgumentNotNull(reference, argumentName);
        }
    }
}
