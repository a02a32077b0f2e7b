namespace SelsaRen.Comply.Reports.Common
{
    using System.Linq;

    /// <summary>
    /// The console's common report (006): its definition, parameters and pager; the rows come from the central.
    /// </summary>
    public partial class CommonReport
    {
        public CommonReport(CommonDefinition definition)
        {
            Definition = definition;
            Parameters = Definition.Parameters.Select(p => new ParameterValue
            {
                ParameterType = p.ParameterType,
                Value = p.Value,
                SelectedOperations = p.SelectedOperations
            }).ToList();
        }

        /// <summary>
        /// New lookups came from the central: the parameters' lookup lists are read again.
        /// </summary>
        public void LookupsChanged()
        {
            foreach (ParameterValue parameterValue in Parameters)
            {
                parameterValue.OnPropertyChanged(o => o.LookupItems);
            }
        }
    }
}
