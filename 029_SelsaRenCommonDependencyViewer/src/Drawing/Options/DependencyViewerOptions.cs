using System;
using System.Drawing;
using System.Text;
using System.Xml;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.DependencyViewer.Drawing.Options
{
	/// <summary>
	/// The stencil, colour and text colour the viewer draws each object type with, indexed by the type's value. The defaults
	/// are the viewer's own.
	/// </summary>
	public class DependencyViewerOptions
	{
		private const string SHAPE = "Shape";
		private const string TYPE = "Type";
		private const string STENCIL = "Stencil";
		private const string COLOR = "Color";
		private const string TEXT_COLOR = "TextColor";

		private readonly ItemStencil[] _shapes;
		private readonly Color[] _shapesColors;
		private readonly Color[] _shapesTextColors;

		public DependencyViewerOptions()
		{
			int count = 0;
			foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
				count = Math.Max(count, (int)type + 1);
			_shapes = new ItemStencil[count];
			_shapesColors = new Color[count];
			_shapesTextColors = new Color[count];
			for (int i = 0; i < count; i++)
			{
				_shapes[i] = ItemStencil.Ellipse;
				_shapesColors[i] = Color.WhiteSmoke;
				_shapesTextColors[i] = Color.Black;
			}
			_shapes[(int)ObjectType.Table] = ItemStencil.RoundedRectangle;
			_shapes[(int)ObjectType.View] = ItemStencil.RoundedRectangle;
			_shapes[(int)ObjectType.Trigger] = ItemStencil.RightTriangle;
			_shapesColors[(int)ObjectType.Table] = Color.LightSteelBlue;
			_shapesColors[(int)ObjectType.View] = Color.LightGreen;
			_shapesColors[(int)ObjectType.Function] = Color.LightPink;
			_shapesColors[(int)ObjectType.Certificate] = Color.LightPink;
			_shapesColors[(int)ObjectType.Trigger] = Color.LightSalmon;
			_shapesColors[(int)ObjectType.Datatype] = Color.LightYellow;
		}

		public ItemStencil[] Shapes
		{
			get { return _shapes; }
		}

		public Color[] ShapesColors
		{
			get { return _shapesColors; }
		}

		public Color[] ShapesTextColors
		{
			get { return _shapesTextColors; }
		}

		/// <summary>
		/// The options as XML elements, one Shape element per object type; set, the types it names take its values (others
		/// keep theirs).
		/// </summary>
		public string AsXml
		{
			get
			{
				StringBuilder xml = new StringBuilder();
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.ConformanceLevel = ConformanceLevel.Fragment;
				using (XmlWriter writer = XmlWriter.Create(xml, settings))
				{
					foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
					{
						int i = (int)type;
						writer.WriteStartElement(SHAPE);
						writer.WriteAttributeString(TYPE, type.ToString());
						writer.WriteAttributeString(STENCIL, _shapes[i].ToString());
						writer.WriteAttributeString(COLOR, ColorTranslator.ToHtml(_shapesColors[i]));
						writer.WriteAttributeString(TEXT_COLOR, ColorTranslator.ToHtml(_shapesTextColors[i]));
						writer.WriteEndElement();
					}
				}
				return xml.ToString();
			}
			set
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml("<" + SHAPE + "s>" + value + "</" + SHAPE + "s>");
				foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName(SHAPE))
				{
					int i = (int)(ObjectType)Enum.Parse(typeof(ObjectType), element.GetAttribute(TYPE));
					_shapes[i] = (ItemStencil)Enum.Parse(typeof(ItemStencil), element.GetAttribute(STENCIL));
					_shapesColors[i] = ColorTranslator.FromHtml(element.GetAttribute(COLOR));
					_shapesTextColors[i] = ColorTranslator.FromHtml(element.GetAttribute(TEXT_COLOR));
				}
			}
		}
	}
}
