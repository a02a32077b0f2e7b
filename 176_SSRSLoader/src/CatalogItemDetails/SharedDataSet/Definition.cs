/*
 * Exposes the data set of a shared data set definition, building it on first access from the
 * definition XML and reusing that single instance on every later read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Common;
using SSRSLoader.CatalogItemDetails.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
using SSRSLoader.Interfaces.CatalogItemDetails.SharedDataSet;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDetails.SharedDataSet;

/// <summary>
///     Represents a shared data set definition.
/// </summary>
public class Definition : DefinitionBase, IDefinition
{
    private readonly Lazy<DataSet> m_dataSet;

    /// <inheritdoc />
    public Definition(Context context, ICatalogItem host, XElement definition) : base(
        context,
        host,
        definition)
    {
        m_dataSet = new Lazy<DataSet>(GetDataSet);
    }

    /// <inheritdoc />
    public IDataSet DataSet => m_dataSet.Value;

    private DataSet GetDataSet()
    {
        // If the definition has no DataSet child in DefinitionNamespace, Element yields null and
        // that null is what the DataSet constructor receives.
        var element = Definition.Element(DefinitionNamespace + "DataSet");

        return new DataSet(Context, Host, element);
    }
}
