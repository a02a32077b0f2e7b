namespace SelsaRen.Refactor
{
    /// <summary>
    /// Values of Helper.CallerId; 0 is the refactor UI itself, the value the forms compare with
    /// to show their icon.
    /// </summary>
    public static class RefactorCallerId
    {
        public const int UI = 0;
    }
}
