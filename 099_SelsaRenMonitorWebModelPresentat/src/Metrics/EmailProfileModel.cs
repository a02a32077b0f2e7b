/*
 * A minimal email profile: a string id and a name.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class EmailProfileModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
