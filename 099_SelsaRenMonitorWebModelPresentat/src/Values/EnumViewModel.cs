/*
 * An enum value given as its integer Code and its Name.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Values
{
    public class EnumViewModel
    {
        public int Code { get; set; }
        public string Name { get; set; }
    }
}
