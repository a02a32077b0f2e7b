// Stand-in for AvalonEdit (the WPF text editor, not served): the editor on WPF's TextBox, its text area, view, layers and syntax highlighting definitions.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// A position in the text view: a line and column of the document.
    /// </summary>
    public struct TextViewPosition
    {
        public TextViewPosition(TextLocation location)
        {
            Location = location;
        }

        public TextLocation Location { get; }
    }

    /// <summary>
    /// The editor: a WPF text box whose text is the document's.
    /// </summary>
    public class TextEditor : TextBox
    {
        private bool m_syncing;

        public TextEditor()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            Document = new TextDocument();
            TextArea = new TextArea(this);
            Document.TextChanged += (s, e) =>
            {
                if (!m_syncing)
                {
                    m_syncing = true;
                    Text = Document.Text;
                    m_syncing = false;
                }
            };
        }

        public TextDocument Document { get; }

        public TextArea TextArea { get; }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!m_syncing)
            {
                m_syncing = true;
                Document.Text = Text;
                m_syncing = false;
            }
            OnTextChanged((EventArgs)e);
            TextArea.TextView.Redraw();
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
        }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    public class Caret
    {
        public Brush CaretBrush { get; set; }
    }

    /// <summary>
    /// The keyboard and mouse handling of the text area; detached, the text takes no input.
    /// </summary>
    public class TextAreaDefaultInputHandler
    {
        private readonly TextEditor m_editor;

        internal TextAreaDefaultInputHandler(TextEditor editor)
        {
            m_editor = editor;
        }

        public void Attach()
        {
            m_editor.IsReadOnly = false;
            m_editor.IsReadOnlyCaretVisible = true;
        }

        public void Detach()
        {
            m_editor.IsReadOnly = true;
        }
    }

    public class TextArea
    {
        private readonly TextEditor m_editor;

        internal TextArea(TextEditor editor)
        {
            m_editor = editor;
            TextView = new TextView(editor);
            Caret = new Caret { CaretBrush = editor.CaretBrush };
            DefaultInputHandler = new TextAreaDefaultInputHandler(editor);
            editor.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectionChanged;

        public TextView TextView { get; }

        public Caret Caret { get; }

        public TextAreaDefaultInputHandler DefaultInputHandler { get; }

        public void ClearSelection()
        {
            m_editor.SelectionLength = 0;
        }

        public static implicit operator DependencyObject(TextArea area) => area.m_editor;
    }
}

namespace ICSharpCode.AvalonEdit.Rendering
{
    public enum KnownLayer
    {
        Background,
        Selection,
        Text,
        Caret,
    }

    public interface ITextRunConstructionContext
    {
        TextDocument Document { get; }
    }

    public class VisualLineElement
    {
    }

    /// <summary>
    /// A line as the view shows it: the document line it draws.
    /// </summary>
    public class VisualLine
    {
        internal VisualLine(DocumentLine line)
        {
            FirstDocumentLine = line;
            LastDocumentLine = line;
        }

        public DocumentLine FirstDocumentLine { get; }

        public DocumentLine LastDocumentLine { get; }
    }

    public interface IBackgroundRenderer
    {
        KnownLayer Layer { get; }

        void Draw(TextView textView, DrawingContext drawingContext);
    }

    public interface IVisualLineTransformer
    {
        void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements);
    }

    /// <summary>
    /// The view of the editor's text: its lines, the renderers drawn behind them and the mouse
    /// hover over them.
    /// </summary>
    public class TextView : FrameworkElement
    {
        private readonly TextEditor m_editor;

        internal TextView(TextEditor editor)
        {
            m_editor = editor;
            editor.MouseMove += (s, e) => MouseHover?.Invoke(s, e);
            editor.MouseLeave += (s, e) => MouseHoverStopped?.Invoke(s, e);
        }

        public event MouseEventHandler MouseHover;

        public event MouseEventHandler MouseHoverStopped;

        public event EventHandler VisualLinesChanged;

        public IList<IBackgroundRenderer> BackgroundRenderers { get; } = new List<IBackgroundRenderer>();

        public IList<IVisualLineTransformer> LineTransformers { get; } = new List<IVisualLineTransformer>();

        public IServiceContainer Services { get; } = new ServiceContainer();

        public Vector ScrollOffset => new Vector(m_editor.HorizontalOffset, m_editor.VerticalOffset);

        public bool VisualLinesValid => true;

        public ReadOnlyCollection<VisualLine> VisualLines =>
            m_editor.Document.Lines.Select(l => new VisualLine(l)).ToList().AsReadOnly();

        /// <summary>
        /// The text position under a point of the view; null where there is no text.
        /// </summary>
        public TextViewPosition? GetPositionFloor(Point visualPosition)
        {
            int index = m_editor.GetCharacterIndexFromPoint(visualPosition - ScrollOffset, true);
            if (index < 0)
            {
                return null;
            }
            return new TextViewPosition(m_editor.Document.GetLocation(index));
        }

        public void Redraw()
        {
            m_editor.InvalidateVisual();
            VisualLinesChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Redraw(ISegment segment, DispatcherPriority priority)
        {
            Redraw();
        }

        internal Rect GetRect(int offset)
        {
            return m_editor.GetRectFromCharacterIndex(Math.Min(offset, m_editor.Text.Length));
        }
    }

    /// <summary>
    /// Rectangles around a segment of text, one per line it spans, and their outline.
    /// </summary>
    public class BackgroundGeometryBuilder
    {
        private readonly List<Rect> m_rects = new List<Rect>();

        public bool AlignToWholePixels { get; set; }

        public double CornerRadius { get; set; }

        public void AddSegment(TextView textView, ISegment segment)
        {
            m_rects.AddRange(GetRectsForSegment(textView, segment));
        }

        public Geometry CreateGeometry()
        {
            if (m_rects.Count == 0)
            {
                return null;
            }
            var group = new GeometryGroup();
            foreach (Rect rect in m_rects)
            {
                group.Children.Add(new RectangleGeometry(rect, CornerRadius, CornerRadius));
            }
            return group;
        }

        public static IEnumerable<Rect> GetRectsForSegment(TextView textView, ISegment segment)
        {
            Rect start = textView.GetRect(segment.Offset);
            Rect end = textView.GetRect(segment.EndOffset);
            if (Math.Abs(start.Top - end.Top) < 0.5)
            {
                yield return new Rect(start.TopLeft, new Point(Math.Max(end.Left, start.Left), start.Bottom));
            }
            else
            {
                yield return new Rect(start.TopLeft, new Size(Math.Max(0, 2000 - start.Left), start.Height));
                yield return new Rect(new Point(0, end.Top), end.BottomLeft);
            }
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public abstract class HighlightingBrush
    {
        public abstract Brush GetBrush();
    }

    public class SimpleHighlightingBrush : HighlightingBrush
    {
        private readonly SolidColorBrush m_brush;

        public SimpleHighlightingBrush(Color color)
        {
            m_brush = new SolidColorBrush(color);
        }

        public override Brush GetBrush() => m_brush;
    }

    /// <summary>
    /// A named colour of a highlighting definition.
    /// </summary>
    public class HighlightingColor
    {
        public string Name { get; set; }

        public HighlightingBrush Foreground { get; set; }

        public HighlightingBrush Background { get; set; }
    }

    public interface IHighlightingDefinition
    {
        string Name { get; }

        IEnumerable<HighlightingColor> NamedHighlightingColors { get; }
    }

    public interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    internal sealed class HighlightingDefinition : IHighlightingDefinition
    {
        public string Name { get; set; }

        public List<HighlightingColor> Colors { get; } = new List<HighlightingColor>();

        public IEnumerable<HighlightingColor> NamedHighlightingColors => Colors;
    }

    /// <summary>
    /// The definitions registered by name and by file extension.
    /// </summary>
    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        private readonly Dictionary<string, IHighlightingDefinition> m_byName = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IHighlightingDefinition> m_byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        public IHighlightingDefinition GetDefinition(string name)
        {
            return name != null && m_byName.TryGetValue(name, out var definition) ? definition : null;
        }

        public IHighlightingDefinition GetDefinitionByExtension(string extension)
        {
            return extension != null && m_byExtension.TryGetValue(extension, out var definition) ? definition : null;
        }

        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            m_byName[name] = highlighting;
            foreach (string extension in extensions ?? new string[0])
            {
                m_byExtension[extension] = highlighting;
            }
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>
    /// Reads a highlighting definition (.xshd): its name and its named colours.
    /// </summary>
    public static class HighlightingLoader
    {
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            var definition = new HighlightingDefinition();
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                if (reader.LocalName == "SyntaxDefinition")
                {
                    definition.Name = reader.GetAttribute("name");
                }
                else if (reader.LocalName == "Color" && reader.GetAttribute("name") != null)
                {
                    var color = new HighlightingColor { Name = reader.GetAttribute("name") };
                    string foreground = reader.GetAttribute("foreground");
                    if (!string.IsNullOrEmpty(foreground))
                    {
                        color.Foreground = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString(foreground));
                    }
                    string background = reader.GetAttribute("background");
                    if (!string.IsNullOrEmpty(background))
                    {
                        color.Background = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString(background));
                    }
                    definition.Colors.Add(color);
                }
            }
            return definition;
        }
    }
}
