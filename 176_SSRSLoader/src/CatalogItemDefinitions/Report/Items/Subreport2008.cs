/*
 * Defines the subreport item for the 2008 and 2010 definition families; the two classes are the
 * same apart from the Details namespace of their ParameterType. Compared with the 2005 class, they
 * read NoRowsMessage instead of NoRows, drop LinkToChild, and add the KeepTogether and
 * OmitBorderOnPageBreak flags. Scalar values are fetched from the XML on each access, while the
 * parameter list is built once per instance by a Lazy field.
 */
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Subreport2008 : Base.Item2008Base, ISubreport
    {
        private readonly Lazy<IEnumerable<Details.v2008.ParameterType>> m_parameters;

        public Subreport2008(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {
            // The Lazy wrapper holds only the builder delegate, so no Parameter element is touched
            // during construction.
            m_parameters = new Lazy<IEnumerable<Details.v2008.ParameterType>>(GetParameters);
        }
        
        /// <summary>
        /// Each boolean flag parses the element text with bool.Parse, so the parser accepts only
        /// "true" or "false", in any casing.
        /// </summary>
        public bool KeepTogether => Definition
            .ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        public bool MergeTransactions => Definition
            .ElementValueSafe(DefinitionNamespace + "MergeTransactions", bool.Parse);

        public string NoRowsMessage => Definition
            .ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

        public bool OmitBorderOnPageBreak => Definition
            .ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse);

        public IEnumerable<Details.v2008.ParameterType> Parameters => m_parameters.Value;

        public string ReportName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "ReportName");

        /// <summary>
        /// Builds v2008 ParameterType models from the Parameters container. The 2010 class below
        /// repeats this with its own type, so keep the two in step when changing how parameters are
        /// read.
        /// </summary>
        private IEnumerable<Details.v2008.ParameterType> GetParameters()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "Parameters",
                    DefinitionNamespace + "Parameter",
                    x => new Details.v2008.ParameterType(
                        Context,
                        Host,
                        x));
    }
    
    public class Subreport2010 : Base.Item2010Base, ISubreport
    {
        private readonly Lazy<IEnumerable<Details.v2010.ParameterType>> m_parameters;

        public Subreport2010(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {
            // Uses the same deferred construction as the 2008 class, bound to the v2010 parameter
            // model.
            m_parameters = new Lazy<IEnumerable<Details.v2010.ParameterType>>(GetParameters);
        }
        
        public bool KeepTogether => Definition
            .ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        public bool MergeTransactions => Definition
            .ElementValueSafe(DefinitionNamespace + "MergeTransactions", bool.Parse);

        public string NoRowsMessage => Definition
            .ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

        public bool OmitBorderOnPageBreak => Definition
            .ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse);

        public IEnumerable<Details.v2010.ParameterType> Parameters => m_parameters.Value;

        public string ReportName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "ReportName");

        /// <summary>
        /// The same builder with Details.v2010.ParameterType; m_parameters caches the result after
        /// the first read of Parameters.
        /// </summary>
        private IEnumerable<Details.v2010.ParameterType> GetParameters()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "Parameters",
                    DefinitionNamespace + "Parameter",
                    x => new Details.v2010.ParameterType(
                        Context,
                        Host,
                        x));
    }
}
