/*
 * Exposes a report parameter's settings, read from one of two sources. When a kernel parameter
 * object is supplied, most properties come from it; otherwise they are read from the parameter's
 * XML definition with fixed defaults. DataType and Hidden are always read from the XML. Nothing is
 * cached, so every property read queries the source again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SI = SSRSLoader.Interfaces.CatalogItemDetails.Common;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public class Parameter : CatalogItemDefinitions.Base.XmlDefinitionBase, IParameter
    {
        public Parameter(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, SI.IParameter kernel)
            : base(context, host, definition)
        {
            Kernel = kernel;
        }

        /// <summary>
        /// May be null; its presence decides which source each property uses.
        /// </summary>
        private SI.IParameter Kernel { get; }

        public bool AllowBlank
        {
            get
            {
                if (Kernel != null)
                    return Kernel.AllowBlank;

                return Definition.ElementValueSafe(DefinitionNamespace + "AllowBlank", bool.Parse, false);
            }
        }

        public bool AllowMultipleValues
        {
            get
            {
                if (Kernel != null)
                    return Kernel.AllowMultipleValues;

                return Definition.ElementValueSafe(DefinitionNamespace + "MultiValue", bool.Parse, false);
            }
        }

        public string DataType
        {
            get
            {
                // Requires a DataType child even when a kernel is present; without one, Element
                // returns null and reading Value throws.
                return Definition.Element(DefinitionNamespace + "DataType").Value;
            }
        }

        public IEnumerable<string> DefaultValues
        {
            get
            {
                // Values are matched at any depth under DefaultValue elements. The result is a
                // deferred query, evaluated again on each enumeration.
                if (Kernel != null)
                    return Kernel.DefaultValues;

                // Only Value elements inside the default value block are taken.
                return Definition.Elements(DefinitionNamespace + "DefaultValue").Descendants(DefinitionNamespace + "Value").Select(i => i.Value);
            }
        }

        public bool HasDefaultValue
        {
            get
            {
                // Any stops at the first value, so one default is enough to return true.
                return DefaultValues.Any();
            }
        }

        public bool Hidden
        {
            get
            {
                XElement hiddenNode = Definition.Element(DefinitionNamespace + "Hidden");

                if (hiddenNode == null)
                {
                    return false;
                }

                // Absent means false; present text goes through bool.Parse, so "True" gives true
                // and "1" throws FormatException.
                return bool.Parse(hiddenNode.Value);
            }
        }

        public string Name
        {
            get
            {
                if (Kernel != null)
                    return Kernel.Name;

                // Without a kernel, the Name attribute must be present.
                return Definition.Attribute("Name").Value;
            }
        }

        public bool Nullable
        {
            get
            {
                if (Kernel != null)
                    return Kernel.Nullable;

                return Definition.ElementValueSafe(DefinitionNamespace + "Nullable", bool.Parse, false);
            }
        }

        public string Prompt
        {
            get
            {
                if (Kernel != null)
                    return Kernel.Prompt;

                return Definition.ElementValueRawSafe(DefinitionNamespace + "Prompt", null);
            }
        }

        public bool UsedInQuery
        {
            get
            {
                if (Kernel != null)
                    return Kernel.UsedInQuery;

                // Only whether ElementSafe finds a UsedInQuery element is checked; its text is not
                // read.
                return Definition.ElementSafe(DefinitionNamespace + "UsedInQuery", null) != null;
            }
        }
    }
}
