/*
 * Exposes the 3D chart settings of a 2005 report: flags go through bool.Parse, numeric settings
 * through int.Parse, and the rest stay raw strings. Nothing is cached, so each property parses its
 * child element again on every access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class ThreeDPropertiesType : XmlDefinitionBase
    {
        public ThreeDPropertiesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }
        
        /// <summary>
        /// Each bool property passes false as the default argument to ElementValueSafe; bool.Parse
        /// itself accepts only true or false text, ignoring letter case and surrounding whitespace.
        /// </summary>
        public bool Clustered => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(Clustered)}", bool.Parse, false);

        /// <summary>
        /// Each int property passes 0 as the default; int.Parse uses the current culture, so the
        /// text "30" yields 30, while a decimal such as "30.5" is not accepted by int.Parse.
        /// </summary>
        public int DepthRatio => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(DepthRatio)}", int.Parse, 0);

        public string DrawingStyle => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(DrawingStyle)}");

        public bool Enabled => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(Enabled)}", bool.Parse, false);

        public int GapDepth => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(GapDepth)}", int.Parse, 0);

        public int HeightRatio => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(HeightRatio)}", int.Parse, 0);

        public int Inclination => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(Inclination)}", int.Parse, 0);

        public int Perspective => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(Perspective)}", int.Parse, 0);

        public string ProjectionMode => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(ProjectionMode)}");

        public int Rotation => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(Rotation)}", int.Parse, 0);

        public string Shading => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Shading)}");

        public int WallThickness => 
            Definition.ElementValueSafe($"{DefinitionNamespace}{nameof(WallThickness)}", int.Parse, 0);
    }
}
