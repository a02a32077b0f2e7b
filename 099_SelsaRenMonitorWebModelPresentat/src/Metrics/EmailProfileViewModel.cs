/*
 * Wraps a list of the minimal email profiles, created empty by the constructor.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class EmailProfileViewModel
    {
        public EmailProfileViewModel()
        {
            EmailProfileList = new List<EmailProfileModel>();
        }
        public List<EmailProfileModel> EmailProfileList { get; set; }
    }
}
