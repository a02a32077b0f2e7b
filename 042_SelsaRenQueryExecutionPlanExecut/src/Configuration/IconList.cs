using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration
{
    /// <summary>
    /// The icons of an operator tooltip; the first whose condition holds is shown.
    /// </summary>
    public class IconList
    {
        [XmlElement("Icon")]
        public List<Icon> Icons { get; set; } = new List<Icon>();
    }

    public class Icon
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Condition")]
        public Condition Cond { get; set; }
    }

    /// <summary>
    /// Holds when the operator's property with the given id has the given value.
    /// </summary>
    public class Condition
    {
        [XmlAttribute]
        public string PropertyId { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
