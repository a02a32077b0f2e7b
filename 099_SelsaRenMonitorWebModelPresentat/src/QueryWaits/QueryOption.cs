namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    /// <summary>
    /// The query waits views a request asks for (the numbers the request's QueryOption carries).
    /// </summary>
    public static class QueryOption
    {
        public const int Summary = 0;
        public const int Statistics = 1;
        public const int Live = 2;
        public const int BlockingChains = 3;
    }
}
