/*
 * Per-product auto-update and fast-ring settings, serialized inside the updater configuration with
 * the product id written as an "Id" attribute.
 */
using System.Xml.Serialization;

namespace SelsaRen.Updater.Core.Classes
{
    public class ApplicationUpdateOptions
    {
        public bool AutoUpdateEnabled
        {
            get; set;
        }

        public bool FastRingEnabled
        {
            get; set;
        } = false;

        [XmlAttribute("Id")]
        public long ProductId
        {
            get; set;
        }
    }
}
