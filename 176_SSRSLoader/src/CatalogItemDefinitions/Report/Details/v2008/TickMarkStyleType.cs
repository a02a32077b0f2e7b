/*
 * Holds the tick mark settings of a 2008 definition. Eight of its properties, including Hidden and
 * EnableGradient, return raw element text with no parsing, so a caller checking Hidden must
 * interpret text such as true itself. Style and TickMarkImage are child wrappers built lazily: the
 * style as a StyleType, and the image as a TopImageType over this element's TickMarkImage child.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TickMarkStyleType : XmlDefinitionBase
    {

        #region Read-Only Fields

        private readonly Lazy<StyleType> m_style;

        private readonly Lazy<TopImageType> m_tickMarkImage;

        #endregion



        #region Public Properties

        public string DistanceFromScale
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale"); }
        }

        public string EnableGradient
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "EnableGradient"); }
        }

        public string GradientDensity
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "GradientDensity"); }
        }

        /// <summary>
        /// Unlike the boolean flags on TablixMemberType, Hidden is not passed through
        /// Boolean.Parse, so unexpected text never throws here.
        /// </summary>
        public string Hidden
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden"); }
        }

        public string Length
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Length"); }
        }

        public string Placement
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Placement"); }
        }

        public string Shape
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Shape"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        /// <summary>
        /// Backed by the TickMarkImage element.
        /// </summary>
        public TopImageType TickMarkImage
        {
            get { return m_tickMarkImage.Value; }
        }

        public string Width
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Width"); }
        }

        #endregion



        #region Construction

        public TickMarkStyleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            // The image factory builds a TopImageType, so TickMarkImage exposes the same HueColor,
            // MIMEType, Source, TransparentColor and Value readers as any other TopImageType.
            m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Uses the same StyleType factory shape as the other definitions, bound to this element's
        /// Style child.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        /// <summary>
        /// Reads the TickMarkImage element.
        /// </summary>
        private TopImageType GetTickMarkImage()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "TickMarkImage");
            return new TopImageType(Context, Host, element);
        }

        #endregion

    }
}
