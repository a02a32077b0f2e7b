/*
 * One alert entry by Name, with two value-and-text pairs, one left and one right.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class GroupAlert
    {
        public string Name { get; set; }
        public int LeftValue { get; set; }
        public string LeftText { get; set; }
        public int RightValue { get; set; }
        public string RightText { get; set; }
    }
}
