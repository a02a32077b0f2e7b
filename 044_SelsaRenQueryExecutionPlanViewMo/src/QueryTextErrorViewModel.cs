namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// One error or warning found in a document's query text, for the error list.
    /// </summary>
    public class QueryTextErrorViewModel : ViewModelBase
    {
        public int Line { get; set; }

        public int Column { get; set; }

        public string Message { get; set; }

        public bool IsError { get; set; }
    }
}
