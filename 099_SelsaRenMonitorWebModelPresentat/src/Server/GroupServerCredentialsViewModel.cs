/*
 * Wraps a list of server credential entries; the list starts null.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
   public class GroupServerCredentialsViewModel
    {
        public List<ServerCredentialsViewModel> Items { get; set; }
    }
}
