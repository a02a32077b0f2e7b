/*
 * A dropdown entry with a string Id and a Name.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Values
{
    public class BaseDropdownModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
