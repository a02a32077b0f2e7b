/*
 * A SQL text editor control built on AvalonEdit that syncs its document with a bindable Query
 * property, can be switched into a non-selectable mode, and shows tooltips for text markers under
 * the mouse. The static constructor loads the SQL highlighting definition from an embedded
 * resource once, registers it, and then recolors its named colors for the current theme before any
 * instance picks it up. Each instance creates a TextMarkerService that draws markers. The editor
 * hides that service's tooltip text in a single ToolTip, closing it when hovering stops or the
 * visible lines change.
 */
namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
    using SelsaRen.QueryExecutionPlan.ViewModel;
    using ICSharpCode.AvalonEdit;
    using ICSharpCode.AvalonEdit.Editing;
    using ICSharpCode.AvalonEdit.Highlighting;
    using ICSharpCode.AvalonEdit.Highlighting.Xshd;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml;

    public class SqlTextEditor : TextEditor
    {
        /// <summary>
        /// Changes flow both ways: the change callback writes into the document, and OnTextChanged
        /// writes the document text back into Query on editable editors.
        /// </summary>
        public static readonly DependencyProperty QueryProperty =
           DependencyProperty.Register("Query", typeof(string), typeof(SqlTextEditor),
               new PropertyMetadata(null, QueryPropertyChanged));

        /// <summary>
        /// Defaults to true, and WPF only calls the callback on a real change, so a fresh editor
        /// starts with normal input and no selection handler attached.
        /// </summary>
        public static readonly DependencyProperty AllowSelectionProperty =
                   DependencyProperty.Register("AllowSelection", typeof(bool), typeof(SqlTextEditor),
                       new PropertyMetadata(true, OnAllowSelectionChanged));

        /// <summary>
        /// Created in the constructor and filled by callers through CreateError and CreateWarning.
        /// </summary>
        public TextMarkerService TextMarkerService;
        /// <summary>
        /// Holds the caret brush to restore when selection is re-enabled.
        /// </summary>
        private Brush _savedCaretBrush;

        /// <summary>
        /// Non-null while a marker tooltip is open. It stops a second hover from opening another
        /// one and is reset to null when the tooltip closes.
        /// </summary>
        private ToolTip m_toolTip;

        /// <summary>
        /// The service is added as a renderer and as a line transformer, and registered in
        /// TextView.Services so other code can find it by type.
        /// </summary>
        private void InitializeTextMarkerService()
        {
            TextMarkerService = new TextMarkerService(this);
            var textView = TextArea.TextView;
            textView.BackgroundRenderers.Add(TextMarkerService);
            textView.LineTransformers.Add(TextMarkerService);
            textView.Services.AddService(typeof(TextMarkerService), TextMarkerService);

            textView.MouseHover += OnMouseHover;
            textView.MouseHoverStopped += TextEditorMouseHoverStopped;
            textView.VisualLinesChanged += VisualLinesChanged;
        }

        private void OnMouseHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Mouse coordinates are relative to the visible area, so the scroll offset is added to
            // reach document coordinates. GetPositionFloor returns null when no text position lies
            // under the point.
            var pos = TextArea.TextView.GetPositionFloor(e.GetPosition(TextArea.TextView) + TextArea.TextView.ScrollOffset);
            if (pos != null)
            {
                var location = pos.Value.Location;
                int offset = Document.GetOffset(location);

                // Markers can overlap; the first one at this offset that carries a tooltip is
                // used.
                var marker = TextMarkerService.GetMarkersAtOffset(offset)
                                 .FirstOrDefault(m => m.ToolTip != null);

                // A tooltip is opened only when none is already showing.
                if ((marker != null) && (m_toolTip == null))
                {
                    m_toolTip = new ToolTip();
                    m_toolTip.Closed += ToolTipClosed;
                    m_toolTip.PlacementTarget = this;
                    m_toolTip.Content = new TextBlock { Text = marker.ToolTip, TextWrapping = TextWrapping.Wrap };
                    m_toolTip.IsOpen = true;
                    e.Handled = true;
                }
            }
        }

        private void ToolTipClosed(object sender, RoutedEventArgs e)
        {
            // Clearing the field lets the next hover open a new tooltip.
            m_toolTip = null;
        }

        private void TextEditorMouseHoverStopped(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_toolTip != null)
            {
                m_toolTip.IsOpen = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Scrolling or re-layout moves the text away from the tooltip, so it is closed. Closing
        /// raises Closed, which clears m_toolTip.
        /// </summary>
        private void VisualLinesChanged(object sender, EventArgs e)
        {
            if (m_toolTip != null)
            {
                m_toolTip.IsOpen = false;
            }
        }

        /// <summary>
        /// Runs before the first instance is built, so the "SQL" definition exists when the
        /// instance constructor looks it up.
        /// </summary>
        static SqlTextEditor()
        {
            EnsureHighlightingLoaded();
        }

        /// <summary>
        /// Mutates the named colors of the definition registered for ".sql", so every editor
        /// sharing that definition gets the new brushes. The theme matches only the exact string
        /// "Dark"; any other value selects the light colors.
        /// </summary>
        internal static void ReloadHighlighting()
        {
            var isDarkTheme = string.Equals(ApplicationOptions.Instance.ColorScalingOptions.Theme, "Dark");
            var highlightingColors = HighlightingManager.Instance.GetDefinitionByExtension(".sql").NamedHighlightingColors;

            // The dark theme parses ARGB hex strings; the light theme uses predefined Colors.
            var keywordColor = new SimpleHighlightingBrush(isDarkTheme ? (Color) ColorConverter.ConvertFromString("#FF4889CA") : Colors.Blue);
            var operatorKeywordColor = new SimpleHighlightingBrush(isDarkTheme ? (Color) ColorConverter.ConvertFromString("#FF9F6BB6") : Colors.Magenta);
            var textColor = new SimpleHighlightingBrush(isDarkTheme ? (Color) ColorConverter.ConvertFromString("#FFAF342F") : Colors.Red);
            var defaultTextColor = new SimpleHighlightingBrush(isDarkTheme ? (Color) ColorConverter.ConvertFromString("#FFB9E873") : Colors.Green);

            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "Keyword")).Foreground = keywordColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "GoKeyword")).Foreground = keywordColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "ReservredWords")).Foreground = keywordColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "MethodCall")).Foreground = keywordColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "Variable1")).Foreground = keywordColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "String")).Foreground = textColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "String2")).Foreground = textColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "OperatorKeywords")).Foreground = operatorKeywordColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "SystemTables")).Foreground = defaultTextColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "SystemProcedures")).Foreground = defaultTextColor;
            highlightingColors.FirstOrDefault(c => string.Equals(c.Name, "SystemTables")).Foreground = defaultTextColor;
        }

        public static void EnsureHighlightingLoaded()
        {
            // An early return when the definition is already registered keeps loading and
            // registration to once per HighlightingManager.
            var highlightDef = HighlightingManager.Instance.GetDefinition("SQL");
            if (highlightDef != null)
            {
                return;
            }

            // The name must equal the embedded resource's full manifest name. Thrown from the
            // static constructor, the exception surfaces as a TypeInitializationException.
            using (var stream = typeof(SqlTextEditor).Assembly.GetManifestResourceStream("SelsaRen.QueryExecutionPlan.CustomControls.Resources.AvalonScript.SQL.xshd"))
            {
                if (stream == null)
                    throw new InvalidOperationException("Could not find embedded resource");

                using (XmlReader reader = new XmlTextReader(stream))
                {
                    highlightDef = HighlightingLoader.Load(reader, HighlightingManager.Instance);
                }
            }

            // Registering under both "SQL" and ".sql" lets the constructor find it by name and
            // ReloadHighlighting find it by extension. That is also why ReloadHighlighting must
            // run after this call.
            HighlightingManager.Instance.RegisterHighlighting("SQL", new[] { ".sql" }, highlightDef);
            ReloadHighlighting();
        }

        public string Query
        {
            get { return (string)GetValue(QueryProperty); }
            set { SetValue(QueryProperty, value); }
        }

        public bool AllowSelection
        {
            get { return (bool)GetValue(AllowSelectionProperty); }
            set { SetValue(AllowSelectionProperty, value); }
        }

        public SqlTextEditor()
        {
            // Any HTML the text area tries to put on the data object during copy or drag is
            // cancelled, leaving the other formats.
            DataObject.AddSettingDataHandler(TextArea, (sender, args) =>
            {
                if (args.Format.Equals(DataFormats.Html, StringComparison.Ordinal))
                    args.CancelCommand();
            });
            SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("SQL");

            // This implicit style in the local resources makes the inner ScrollViewer background
            // transparent.
            Style style = new Style(typeof(ScrollViewer));
            style.Setters.Add(new Setter(BackgroundProperty, Brushes.Transparent));
            Resources.Add(typeof(ScrollViewer), style);

            // Captured here so that re-enabling selection before any disable has a brush to
            // restore.
            _savedCaretBrush = TextArea.Caret.CaretBrush;

            InitializeTextMarkerService();
        }

        /// <summary>
        /// Disabling saves and hides the caret, clears any selection as soon as it is made, and
        /// detaches the default input handler, so keyboard and mouse editing stop. Enabling
        /// reverses each step. The callback fires only on an actual change, so the += and -= calls
        /// stay balanced.
        /// </summary>
        private static void OnAllowSelectionChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var textEditor = (SqlTextEditor)dependencyObject;
            if ((bool)args.NewValue)
            {
                textEditor.TextArea.Caret.CaretBrush = textEditor._savedCaretBrush;
                textEditor.TextArea.SelectionChanged -= DisableSelection;
                textEditor.TextArea.DefaultInputHandler.Attach();
            }
            else
            {
                textEditor._savedCaretBrush = textEditor.TextArea.Caret.CaretBrush;
                textEditor.TextArea.Caret.CaretBrush = Brushes.Transparent;
                textEditor.TextArea.SelectionChanged += DisableSelection;
                textEditor.TextArea.DefaultInputHandler.Detach();
            }
        }

        /// <summary>
        /// The sender is the TextArea, because this handler is only attached to
        /// TextArea.SelectionChanged.
        /// </summary>
        private static void DisableSelection(object sender, EventArgs eventArgs)
        {
            (sender as TextArea).ClearSelection();
        }

        private static void QueryPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var textEditor = (SqlTextEditor)dependencyObject;
            textEditor.OnQueryChanged((string)args.NewValue);
        }

        protected virtual void OnQueryChanged(string newQuery)
        {
            // A null query shows as an empty document.
            string query = newQuery ?? string.Empty;

            // Assigning only when the text differs avoids resetting the document for no reason and
            // ends the round trip. For example, setting Query to "SELECT 1" sets Document.Text.
            // OnTextChanged then assigns "SELECT 1" back to Query, and because the value is
            // unchanged WPF raises no second callback.
            if (string.Equals(query, Document.Text) == false)
            {
                Document.Text = query;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // A read-only editor displays Query but never writes it back.
            if (IsReadOnly == false)
            {
                Query = Document.Text;
            }
        }
    }
}
