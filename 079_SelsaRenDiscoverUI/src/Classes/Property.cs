/*
 * A name and value pair forming one display row; CreateDetails builds its detail list from these.
 */
namespace SelsaRen.Discover.UI.Classes
{
    public class Property
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public Property(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
