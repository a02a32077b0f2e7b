/*
 * Exposes a custom label element from its XElement. Placement, rotation, font and visibility
 * settings, the label Text and its Value come back as raw strings read from namespaced children on
 * each access, and Name is taken from an attribute. The Style and TickMarkStyle children are
 * wrapped lazily and cached after the first read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class CustomLabelType : XmlDefinitionBase
    {
    public CustomLabelType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // There are two nested children and two deferred factories; neither child is looked up
        // until its property is read.
        m_style = new Lazy<StyleType>(GetStyle);
        m_tickMarkStyle = new Lazy<TickMarkStyleType>(GetTickMarkStyle);
        }

    public string AllowUpsideDown => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowUpsideDown");
    public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");
    public string FontAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "FontAngle");
    public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
    /// <summary>
    /// Gives null when the Name attribute is missing, because Attribute returns null.
    /// </summary>
    public string Name => Definition.Attribute("Name")?.Value;
    public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");
    public string RotateLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "RotateLabel");
    private StyleType GetStyle()
      {
      // A missing Style child still produces a StyleType, constructed over the null returned by
      // Element.
      var node = Definition.Element(DefinitionNamespace + "Style");
      return new StyleType(Context, Host, node);
      }

    private TickMarkStyleType GetTickMarkStyle()
      {
      // TickMarkStyle follows the same rule: the node may be null, but the returned wrapper is
      // not.
      var node = Definition.Element(DefinitionNamespace + "TickMarkStyle");
      return new TickMarkStyleType(Context, Host, node);
      }


    private readonly Lazy<StyleType> m_style;
    public StyleType Style => m_style.Value;
    public string Text => Definition.ElementValueRawSafe(DefinitionNamespace + "Text");
    private readonly Lazy<TickMarkStyleType> m_tickMarkStyle;
    public TickMarkStyleType TickMarkStyle => m_tickMarkStyle.Value;
    public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");
    /// <summary>
    /// Value is the text of a Value child element, not an attribute, and is returned without
    /// conversion.
    /// </summary>
    public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
  }
