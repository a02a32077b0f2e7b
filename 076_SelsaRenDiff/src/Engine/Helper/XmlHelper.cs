/*
 * Static helpers for System.Xml work: copying attributes and content between elements, renaming
 * elements into a new document, indented output, parsing strings with XmlResolver set to null,
 * XmlSerializer round trips, a reflection dump of an object's properties, and manual entity
 * escaping. RenameElements builds a name map, renames the root and its direct children itself, and
 * hands each child to CopyMapped, which recurses through the rest of the tree with the same map.
 * Any name not in the map is kept.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;

namespace SelsaRen.Diff.Engine.Helper
{
  public static class XmlHelper
  {

    private static XmlAttribute AddAttribute(XmlDocument doc, XmlElement node, string name, string value)
    {

      XmlAttribute attribute = doc.CreateAttribute(name);
      attribute.Value = value;
      node.Attributes.SetNamedItem(attribute);
      return attribute;
    }


    private static XmlElement AddElement(XmlDocument doc, XmlElement node, string name, string value)
    {

      XmlElement element = doc.CreateElement(name);
      // InnerText encodes the value itself, so it is assigned as it is.
      element.InnerText = (value ?? string.Empty).Trim();
      node.AppendChild(element);
      return element;
    }

    public static void CopyAttributes(XmlElement source, XmlElement destination)
    {
      if (source.HasAttributes)
      {
        foreach (XmlAttribute attributes in source.Attributes)
        {
          // SetAttribute overwrites a destination attribute of the same name rather than adding a
          // second one.
          destination.SetAttribute(attributes.Name, attributes.Value);
        }
      }
    }

    public static void CopyAttributesAndValue(XmlElement source, XmlElement destination)
    {
      CopyAttributes(source, destination);

      // Content is set here only for a source without child nodes; child nodes are copied
      // separately by CopyMapped.
      if (!source.HasChildNodes)
      {
        if (source.NodeType == XmlNodeType.Text)
          destination.InnerText = source.InnerText;
        else
          destination.InnerXml = source.InnerXml;
      }
    }

    /// <summary>
    /// Walks x1's children depth first, creating each copy in doc2 so it can be appended there; for
    /// a map from a to b, &lt;a x="1"&gt;t&lt;/a&gt; comes out as &lt;b x="1"&gt;t&lt;/b&gt;.
    /// </summary>
    private static void CopyMapped(XmlElement x1, XmlDocument doc2, XmlElement x2, Dictionary<string, string> map)
    {
      if (x1.HasChildNodes)
      {
        foreach (XmlNode child1 in x1.ChildNodes)
        {
          string element;
          if (!map.TryGetValue(child1.Name, out element))
            element = child1.Name;

          if (child1.NodeType == XmlNodeType.Text)
            x2.AppendChild(doc2.CreateTextNode(child1.InnerText));
          else if (child1.NodeType == XmlNodeType.Element)
          {
            XmlNode newChild = doc2.CreateElement(element);
            CopyAttributesAndValue(child1 as XmlElement, newChild as XmlElement);
            x2.AppendChild(newChild);
            CopyMapped(child1 as XmlElement, doc2, newChild as XmlElement, map);
          }
          else
            // Other node kinds, such as a comment or CDATA section, are imported as they are.
            x2.AppendChild(doc2.ImportNode(child1, true));
        }
      }
    }
    public static XmlElement GetCopyWithName(XmlDocument xd, XmlElement source,
      string destinationName)
    {
      XmlElement destination = xd.CreateElement(destinationName);
      if (source.HasAttributes)
      {
        foreach (XmlAttribute at in source.Attributes)
        {
          destination.SetAttribute(at.Name, at.Value);
        }
      }
      // Assigning InnerXml reparses the content inside xd, so nested elements keep their names and
      // only the top element is renamed.
      destination.InnerXml = source.InnerXml;
      return destination;
    }

    public static string GetFormattedXml(XmlElement xe)
    {
      using (StringWriter sw = new StringWriter())
      {
        XmlTextWriter xtw = new XmlTextWriter(sw);
        xtw.Formatting = Formatting.Indented;
        xe.WriteTo(xtw);
        // Closing the writer flushes it, so the StringWriter holds the full text before it is
        // read.
        xtw.Close();

        return sw.ToString();
      }
    }

    public static string GetFormattedXml(XmlDocument doc)
    {
      using (StringWriter sw = new StringWriter())
      {
        XmlTextWriter xtw = new XmlTextWriter(sw);
        xtw.Formatting = Formatting.Indented;
        doc.WriteTo(xtw);
        xtw.Close();

        return sw.ToString();
      }
    }

    public static string GetHeadlessXml(this string xmlString)
    {
      XmlDocument doc=new XmlDocument { XmlResolver = null };
      doc.LoadXml(xmlString);

      // OuterXml of the root leaves out the XML declaration and anything else outside the root, so
      // "<?xml version="1.0"?><a/>" yields "<a/>".
      return doc.DocumentElement.OuterXml;
    }

    public static XmlElement GetXmlElemet(string xmlString)
    {
      try
      {
        XmlDocument xdoc = new XmlDocument { XmlResolver = null };
        xdoc.LoadXml(xmlString);
        return xdoc.DocumentElement;
      }
      catch
      {
        // Any parse failure yields null rather than an exception.
        return null;
      }
    }

    public static object ObjectFromXml(string xml, Type type)
    {
      XmlSerializer serializer = new XmlSerializer(type);
      StringReader stringReader = new StringReader(xml);

      return serializer.Deserialize(stringReader);
    }

    public static string ObjectToXml(object obj)
    {
      XmlSerializer serializer = new XmlSerializer(obj.GetType());
      StringBuilder builder = new StringBuilder("");
      StringWriter stringWriter = new StringWriter(builder);

      serializer.Serialize(stringWriter, obj);
      string returnVal=builder.ToString();

      stringWriter.Flush();
      stringWriter.Close();

      return returnVal;
    }

    public static string RenameElements(this string xml, params string[][] names)
    {
      XmlDocument doc=new XmlDocument { XmlResolver = null };
      doc.LoadXml(xml);

      return RenameElements(doc, names);
    }
    public static string RenameElements(XmlDocument doc, string[][] names)
    {
      Dictionary<string, string> map=new Dictionary<string, string>();
      foreach (string[] pair in names)
        map[pair[0]]=pair[1];

      // create the destination document
      XmlDocument doc2=new XmlDocument();
      string strElementName;

      // check if the mapping exists
      if(!map.TryGetValue(doc.DocumentElement.Name, out strElementName))
        strElementName=doc.DocumentElement.Name;

      // create and append the topmost element
      XmlElement root=doc2.CreateElement(strElementName); 
      doc2.AppendChild(root);

      // The loop casts each direct child of the root to XmlElement, so the root may hold only
      // element children here.
      foreach (XmlElement x1 in doc.DocumentElement.ChildNodes)
      {
        // check if the mapping exists
        if(!map.TryGetValue(x1.Name, out strElementName))
          strElementName=x1.Name;

        XmlElement x2=doc2.CreateElement(strElementName);
        CopyAttributesAndValue(x1, x2);
        root.AppendChild(x2);

        // recursively copy child nodes
        CopyMapped(x1, doc2, x2, map);
      }

      return doc2.DocumentElement.OuterXml;
    }


    public static bool SerializeToXml(object obj, ref XmlDocument doc)
    {
      // The parameter is passed by ref so a document created here reaches the caller.
      if (doc == null)
        doc = new XmlDocument();

      Type type = obj.GetType();
      XmlElement root = doc.CreateElement(type.Name);

      System.Reflection.PropertyInfo[] props = type.GetProperties();
      if (props != null && props.Length > 0)
      {
        foreach (System.Reflection.PropertyInfo pi in props)
        {
          // Indexed properties are skipped because GetValue with no index arguments cannot read
          // them.
          if (pi.CanRead && pi.GetIndexParameters().Length == 0)
          {
            // A property int Count holding 3 gives <Count Type="Int32">3</Count>; a null value
            // gives an empty element.
            XmlElement node = AddElement(doc, root, pi.Name, Convert.ToString(pi.GetValue(obj, null)));
            AddAttribute(doc, node, "Type", pi.PropertyType.Name);
          }
        }
      }

      doc.AppendChild(root);
      return true;
    }


    public static string XmlEncode(string val)
    {
      string ret = val;
      if(ret==null)
        ret = "";
      else
      {
        // Ampersands are escaped first so the entities added by the later replacements are not
        // escaped a second time.
        ret = ret.Replace("&" ,"&amp;");
        ret = ret.Replace("<" ,"&lt;");
        ret = ret.Replace(">" ,"&gt;");
        ret = ret.Replace("'" ,"&apos;");
        ret = ret.Replace("\"" ,"&quot;");
        string newText = string.Empty;

        foreach (char ch in ret)
        {
          // Characters outside the XML 1.0 character ranges become numeric references, so char 1
          // turns into "&#1;"; each half of a surrogate pair falls outside these ranges and is
          // written as its own reference.
          if ((ch == 9) || (ch == 10) || (ch == 13)
            || ((ch >= 32) && (ch <= 0xd7ff))
            || ((ch >= 0xe000) && (ch <= 0xfffd)))
          {
            newText += ch;
          }
          else
          {
            newText += string.Format("&#{0};" ,(int)ch);
          }
        }
        return newText;
      }

      return ret;
    }
  }
}
