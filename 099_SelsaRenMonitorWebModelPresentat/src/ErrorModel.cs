using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel
{
    /// <summary>
    /// A check's outcome for the web UI: whether it failed, the text and a status code.
    /// </summary>
    public class ErrorModel
    {
        public bool IsError { get; set; }
        public string ErrorText { get; set; }
        public bool IsMessageComplete { get; set; }
        public int StatusCode { get; set; }
        public List<KeyValuePair<string, string>> StatusParams { get; } = new List<KeyValuePair<string, string>>();
    }
}
