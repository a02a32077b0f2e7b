using System.Collections.Generic;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.Internal.Ssis
{
    /// <summary>
    /// A data flow column as a column mapping shows it.
    /// </summary>
    internal class CollumnModel
    {
        /// <summary>
        /// The name of the component (or, for a destination, the component whose external columns hold it).
        /// </summary>
        public string Element { get; set; }

        public string Name { get; set; }

        public string DataType { get; set; }

        public int Length { get; set; }

        public int Precision { get; set; }

        public int Scale { get; set; }

        public int CodePage { get; set; }
    }

    /// <summary>
    /// One column mapping: the upstream column a component's input column reads, and the column it goes to.
    /// </summary>
    internal class CollumnMappingModel
    {
        public CollumnModel SourceColumn { get; set; }

        public CollumnModel DestinationColumn { get; set; }
    }

    /// <summary>
    /// The mapped columns of one input column collection.
    /// </summary>
    internal class ColumnCollectionModel
    {
        public List<CollumnMappingModel> Collumns { get; } = new List<CollumnMappingModel>();
    }

    /// <summary>
    /// The column collections of one input of a data flow component.
    /// </summary>
    internal class CollectionModel
    {
        public List<ColumnCollectionModel> ColumnCollections { get; } = new List<ColumnCollectionModel>();
    }

    /// <summary>
    /// Reads the column mappings of a data flow component from the loaded pipeline: each input column names by its
    /// lineage id the output column of the component upstream that it reads; it goes to the external (destination)
    /// column its external metadata id names, else to the input column itself.
    /// </summary>
    internal static class SsisDataFlow
    {
        private const string InputCollection = "InputCollection";
        private const string InputColumnCollection = "InputColumnCollection";
        private const string OutputCollection = "OutputCollection";
        private const string OutputColumnCollection = "OutputColumnCollection";
        private const string ExternalMetadataColumnCollection = "ExternalMetadataColumnCollection";

        /// <summary>
        /// One model per input of the component; the source of each input column is looked up by lineage id in the
        /// outputs of every component of the data flow.
        /// </summary>
        internal static List<CollectionModel> BuildColumnMappings(Element component, ElementCollection components)
        {
            var result = new List<CollectionModel>();
            string componentName = component.GetName();

            foreach (Element input in GetCollection(component, InputCollection))
            {
                var collectionModel = new CollectionModel();
                var columnCollection = new ColumnCollectionModel();

                foreach (Element inputColumn in GetCollection(input, InputColumnCollection))
                {
                    string lineageId = inputColumn.GetStringPropertyValue("LineageID");
                    CollumnModel source = FindOutputColumn(components, lineageId);
                    if (source == null)
                    {
                        continue;
                    }

                    CollumnModel destination = null;
                    string externalId = inputColumn.GetStringPropertyValue("ExternalMetadataColumnID");
                    if (!string.IsNullOrEmpty(externalId) && externalId != "0")
                    {
                        foreach (Element externalColumn in GetCollection(input, ExternalMetadataColumnCollection))
                        {
                            if (externalColumn.GetStringPropertyValue("ID") == externalId)
                            {
                                destination = ToColumn(componentName, externalColumn);
                                break;
                            }
                        }
                    }

                    columnCollection.Collumns.Add(new CollumnMappingModel
                    {
                        SourceColumn = source,
                        DestinationColumn = destination ?? ToColumn(componentName, inputColumn)
                    });
                }

                collectionModel.ColumnCollections.Add(columnCollection);
                result.Add(collectionModel);
            }

            return result;
        }

        private static CollumnModel FindOutputColumn(ElementCollection components, string lineageId)
        {
            if (string.IsNullOrEmpty(lineageId))
            {
                return null;
            }

            foreach (Element component in components)
            {
                foreach (Element output in GetCollection(component, OutputCollection))
                {
                    foreach (Element outputColumn in GetCollection(output, OutputColumnCollection))
                    {
                        if (outputColumn.GetStringPropertyValue("LineageID") == lineageId)
                        {
                            return ToColumn(component.GetName(), outputColumn);
                        }
                    }
                }
            }

            return null;
        }

        private static IEnumerable<Element> GetCollection(Element element, string name)
        {
            ElementCollection collection;
            if (element.Elements.TryGetValue(name, out collection) && collection != null)
            {
                return collection;
            }
            return new Element[0];
        }

        private static CollumnModel ToColumn(string element, Element column)
        {
            return new CollumnModel
            {
                Element = element,
                Name = column.GetName(),
                DataType = column.GetStringPropertyValue("DataType") ?? string.Empty,
                Length = GetInt(column, "Length"),
                Precision = GetInt(column, "Precision"),
                Scale = GetInt(column, "Scale"),
                CodePage = GetInt(column, "CodePage")
            };
        }

        private static int GetInt(Element column, string name)
        {
            int value;
            return int.TryParse(column.GetStringPropertyValue(name), out value) ? value : 0;
        }
    }
}
