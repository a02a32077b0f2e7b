/*
 * One selectable option, an integer Id paired with its display Name.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class AdditionalOptionsItemViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
