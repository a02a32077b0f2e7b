/*
 * Reads and changes the text, selection, caret and line markers of a Visual Studio editor window,
 * maps mouse pixels to text positions, and colors highlights and document tabs. Text and selection
 * go through the EnvDTE TextDocument of a Window, while markers need the IVsTextLines buffer that
 * GetRunningDocumentContents finds in the running document table. Mouse mapping turns line/column
 * pairs into pixels with GetLinePosition and GetColumnPosition; GetPointByMouse walks lines
 * downward and GetColumnByMouseLocation bisects columns. Highlights are either WPF rectangles on
 * the view's adornment layer, reached by reflection on the view object, or rectangles handed to an
 * EditorWindow. Tab coloring searches the WPF visual tree for the tab whose title matches the
 * window caption, retrying on a timer until it is found.
 */
using SelsaRen.Common.Extensibility.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using EnvDTE;
using Window = EnvDTE.Window;
using SelsaRen.Common.Extensibility.Properties;
using Microsoft.VisualStudio.TextManager.Interop;
using Marshal = System.Runtime.InteropServices.Marshal;
using Timer = System.Windows.Forms.Timer;
using Color = System.Windows.Media.Color;
using Point = System.Drawing.Point;
using PointOut = Microsoft.VisualStudio.OLE.Interop.POINT;
using System.Windows.Media;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Enums;
using System.Linq;

namespace SelsaRen.Common.Extensibility.Helpers
{
  /// <summary>
  /// Contains extension methods for interacting with active query editor
  /// </summary>
  public static class QueryTextEditorHelper
  {
    #region constant fields
    /// <summary>
    /// The view's runtime type name must equal this exactly (ordinal comparison), or
    /// GetFrameworkElement returns null without reflecting into the view.
    /// </summary>
    private const string ACTIVE_VIEW_CLASS_NAME = "VsTextViewAdapter";
    /// <summary>
    /// Kind string passed to Document.Object to get the EnvDTE TextDocument that every text and
    /// selection helper here works on.
    /// </summary>
    private const string TEXT_DOCUMENT = "TextDocument";
    /// <summary>
    /// Name of the public property read by reflection from the view object to reach its
    /// IWpfTextView.
    /// </summary>
    private const string WPF_TEXT_VIEW_PROPERTY = "WpfTextView";
    #endregion

    #region markers and selections methods

    /// <summary>
    /// AddMarker
    /// </summary>
    /// <param name="beginLocation">beginLocation</param>
    /// <param name="endLocation">endLocation</param>
    /// <param name="text">text</param>
    /// <param name="style">style</param>
    /// <param name="window">window</param>
    /// <param name="serviceProvider">serviceProvider</param>
    /// <returns>result</returns>
    public static IVsTextLineMarker AddMarker(Point beginLocation, Point endLocation,
      string text, MarkerStyle style, Window window, ILocalServiceProvider serviceProvider)
    {
      IVsTextLineMarker marker;
      // Null when the document is not open in the running document table or its data is not a text
      // buffer; the caller then gets a null marker.
      IVsTextLines textLines = GetRunningDocumentContents(window.Document.FullName, serviceProvider);

      if (textLines != null)
      {
        // One-element array that CreateLineMarker fills as its out parameter.
        IVsTextLineMarker[] markers = new IVsTextLineMarker[1];

        // When the document has no unsaved edits, the buffer is reloaded before the marker is
        // placed, so the marker positions refer to the current contents.
        if (window.Document.Saved)
          textLines.Reload(0);

        textLines.CreateLineMarker(
          (int) style
          , beginLocation.Y
          , beginLocation.X
          , endLocation.Y
          , endLocation.X
          , new TextMarkerToolTip(text)
          , markers);

        marker = markers[0];
      }
      else
      {
        marker = null;
      }

      return marker;
    }

    public static IAdornmentLayer GetAdornmentLayer(object activeView, out IWpfTextView wpfTextView,
      out FrameworkElement frameworkElement)
    {
      // frameworkElement is assigned before any check, so it can be non-null even when the method
      // returns null because the name test below fails.
      frameworkElement = GetFrameworkElement(activeView);

      wpfTextView = null;

      if (frameworkElement == null)
        return null;

      // Views whose element name differs from the resource value get no adornment layer, so
      // callers skip WPF highlighting for them.
      if (frameworkElement.Name != Resource.WPF_TEXT_VIEW)
        return null; // no need for highlighting ! this shoud be WEB editor

      wpfTextView = frameworkElement as IWpfTextView;

      // Returns the layer registered under this name; null when the element is not an
      // IWpfTextView.
      return wpfTextView?.GetAdornmentLayer("VsTextMarker");
    }

    public static void HighlightText(object activeView, int left, int startPosition, int right, int endPosition, Color color)
    {
      // All three results are null when the view is not a WPF text view, and the method then draws
      // nothing.
      var adornmentLayer = GetAdornmentLayer(activeView, out IWpfTextView wpfTextView, out FrameworkElement frameworkElement);

      if (wpfTextView == null)
        return;

      // left and right are pixels at the current zoom; dividing by ZoomLevel/100 gives unzoomed
      // units, e.g. at zoom 150 a left of 300 becomes 200.
      left = (int)(left / (wpfTextView.ZoomLevel / 100d));
      right = (int)(right / (wpfTextView.ZoomLevel / 100d));

      if (frameworkElement != null && adornmentLayer != null && wpfTextView != null)
      {
        var rect = new System.Windows.Shapes.Rectangle();
        rect.Width = right - left;
        rect.Height = wpfTextView.LineHeight;
        rect.Fill = new System.Windows.Media.SolidColorBrush(color);

        // startPosition and endPosition are character offsets into the current snapshot, not
        // line/column pairs; they must lie within the snapshot.
        SnapshotPoint start = new SnapshotPoint(wpfTextView.TextSnapshot, startPosition);
        SnapshotPoint end = new SnapshotPoint(wpfTextView.TextSnapshot, endPosition);
        // The rectangle is placed at the top of the line that holds the start offset and is one
        // line high, so a span running over several lines is drawn on the first line only.
        double top = wpfTextView.GetTextViewLineContainingBufferPosition(start).Top;
        
        System.Windows.Controls.Canvas.SetTop(rect, top);
        // The rectangle is drawn two units right of the converted left edge.
        System.Windows.Controls.Canvas.SetLeft(rect, left + 2);

        SnapshotSpan span = new SnapshotSpan(start, end);

        // With TextRelative positioning and the span, the editor keeps the adornment tied to that
        // text; the tag lets the highlights be found and removed as a group.
        adornmentLayer.AddAdornment(AdornmentPositioningBehavior.TextRelative, span, Resource.HIGHLIGHTING_TAG, rect, null);
      }
    }

    /// <summary>
    /// ManageMarkers
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    /// <param name="window">window</param>
    /// <param name="serviceProvider">serviceProvider</param>
    public static void ManageMarkers(object sender, NotifyCollectionChangedEventArgs e, Window window, ILocalServiceProvider serviceProvider)
    {
      // Handles change events of a Marker collection. Replace runs both this block and the next,
      // so new markers are created before the replaced ones are invalidated.
      if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
        foreach (Marker m in e.NewItems)
          m.TextLineMarker = AddMarker(m.StartLocation, m.EndLocation, m.Tooltip, m.Style, window, serviceProvider);

      if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
        foreach (Marker m in e.OldItems)
          RemoveMarker(m);

      // ObservableCollection raises Reset with OldItems set to null, so markers are removed here
      // only when the raiser supplies the old items.
      if (e.Action == NotifyCollectionChangedAction.Reset && e.OldItems != null)
        foreach (Marker m in e.OldItems)
          RemoveMarker(m);
    }

    /// <summary>
    /// ComparePoint
    /// </summary>
    /// <param name="p1">point1</param>
    /// <param name="p2">point2</param>
    /// <returns>result</returns>
    public static int ComparePoint(Point p1, Point p2)
    {
      int r = p1.Y.CompareTo(p2.Y);
      if (r != 0)
      {
        return r;
      }
      return p1.X.CompareTo(p2.X);
    }

    /// <summary>
    /// GetColumnPosition
    /// </summary>
    /// <param name="activeView">activeView</param>
    /// <param name="beginTextPoint">beginTextPoint</param>
    /// <returns>position</returns>
    public static int GetColumnPosition(IVsTextView activeView, Point beginTextPoint)
    {
      PointOut[] point = new PointOut[1];
      // Turns a zero-based line/column into a view pixel point; any failing HRESULT gives -1,
      // which callers treat as "no position".
      if (activeView.GetPointOfLineColumn(beginTextPoint.Y, beginTextPoint.X, point) != 0)
      {
        return -1;
      }
      if (point.Length != 1)
      {
        return -1;
      }

      // Only the horizontal pixel coordinate is returned; GetLinePosition returns the vertical one
      // of the same call.
      return point[0].x;
    }

    public static FrameworkElement GetFrameworkElement(object activeView)
    {
      Type view = activeView.GetType();
      // Any other view type, such as a non-WPF editor, yields null.
      if (!view.Name.Equals(ACTIVE_VIEW_CLASS_NAME, StringComparison.Ordinal)) return null;

      PropertyInfo wpfTextViewProperty = GetWpfTextViewProperty(view);
      if (wpfTextViewProperty == null) return null;

      // Null when the property read throws one of the reflection exceptions caught in
      // GetWpfTextView.
      IWpfTextView view1 = GetWpfTextView(activeView, wpfTextViewProperty);
      return view1?.VisualElement;
    }

    /// <summary>
    /// GetLinePosition
    /// </summary>
    /// <param name="activeView">activeView</param>
    /// <param name="beginTextPoint">beginTextPoint</param>
    /// <returns>position</returns>
    public static int GetLinePosition(IVsTextView activeView, Point beginTextPoint)
    {
      var column = new PointOut[1];
      // Same conversion as GetColumnPosition, with -1 whenever the call fails.
      if (activeView.GetPointOfLineColumn(beginTextPoint.Y, beginTextPoint.X, column) != 0)
      {
        return -1;
      }
      if (column.Length != 1)
      {
        return -1;
      }
      // Vertical pixel coordinate of the line, which GetPointByMouse compares against the mouse Y.
      return column[0].y;
    }

    /// <summary>
    /// Return CaretPos
    /// </summary>
    /// <param name="activeView">The IVSTextView reference</param>
    /// <returns>Point location</returns>
    public static Point GetObjectLocationFromCursor(IVsTextView activeView)
    {
      Point location = Point.Empty;
      try
      {
        if (activeView != null)
        {
          int line, column;
          activeView.GetCaretPos(out line, out column);
          // Packed as X = column, Y = line, the convention every Point in this class uses.
          location = new Point(column, line);
        }
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
      return location;
    }

    /// <summary>
    /// GetPointByMouse
    /// </summary>
    /// <param name="activeView">The IVSTextView reference</param>
    /// <param name="beginTextPoint">beginTextPoint</param>
    /// <param name="lines">lines</param>
    /// <param name="mouseLocation">mouseLocation</param>
    /// <returns>selectable point</returns>
    public static Point GetPointByMouse(IVsTextView activeView, Point beginTextPoint,
                                        IVsTextLines lines, Point mouseLocation)
    {
      int totalLines;
      lines.GetLineCount(out totalLines);
      // Stays -1 when no line is examined; otherwise it holds the pixel result of the last line
      // checked, and a negative value there makes the method return (-1,-1).
      int parsingPoint = -1;

      while (beginTextPoint.Y < totalLines)
      {
        Point checkPoint = new Point(beginTextPoint.X, beginTextPoint.Y);
        parsingPoint = GetLinePosition(activeView, checkPoint);
        if (parsingPoint < 0)
        {
          // Lines with no pixel position are skipped rather than ending the search.
          beginTextPoint.Y++;
          continue;
        }

        if (parsingPoint <= mouseLocation.Y)
        {
          beginTextPoint.Y++;
          continue;
        }

        int lineSize;
        // Both branches take the length of line Y-1, the line above the first one starting below
        // the mouse, as the upper bound of the column search, while the search itself is given
        // line Y.
        if (beginTextPoint.Y == 1)
        {
          lines.GetLengthOfLine(0, out lineSize);
          beginTextPoint.X = GetColumnByMouseLocation(mouseLocation, beginTextPoint.Y, 0, lineSize, activeView);
        }
        else
        {
          lines.GetLengthOfLine(beginTextPoint.Y - 1, out lineSize);
          beginTextPoint.X = GetColumnByMouseLocation(mouseLocation, beginTextPoint.Y, 0, lineSize, activeView);
        }
        break;
      }

      // The loop ran past the last line without finding one below the mouse, so the column is
      // searched on the last line.
      if (totalLines == beginTextPoint.Y)
      {
        int lineSize;
        lines.GetLengthOfLine(beginTextPoint.Y - 1, out lineSize);
        beginTextPoint.X = GetColumnByMouseLocation(mouseLocation, beginTextPoint.Y - 1, 0, lineSize, activeView);
      }

      if (parsingPoint < 0)
      {
        return new Point(-1, -1);
      }

      // Y is left at the line where the loop stopped, and X holds the column found, or -1 when no
      // column matched.
      return beginTextPoint;
    }

    /// <summary>
    /// GetPointByMouseForActiveView
    /// </summary>
    /// <param name="mouseLocation">mouseLocation</param>
    /// <param name="window">window</param>
    /// <param name="serviceProvider">serviceProvider</param>
    /// <param name="activeView">activeView</param>
    /// <returns>selectable point</returns>
    public static Point GetPointByMouseForActiveView(Point mouseLocation, Window window,
        ILocalServiceProvider serviceProvider, IVsTextView activeView)
    {
      // (-1,-1) marks "no starting line" until the text pane gives one.
      Point point = new Point(-1, -1);
      TextDocument textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
      IVsTextLines lines = null;
      if (textDoc != null)
      {
        try
        {
          // The pane's StartPoint is used as the line where the downward search begins; any
          // failure here leaves the point at (-1,-1).
          TextPane tp = textDoc.Selection.TextPane;
          point = new Point(tp.StartPoint.LineCharOffset, tp.StartPoint.Line);
        }
        catch
        {
        }
        lines = GetRunningDocumentContents(
            window.Document.FullName,
            serviceProvider);
      }

      // A missing start becomes (0,0), which is also what the caller gets when the buffer cannot
      // be found.
      if (point.Y < 0)
      {
        point = new Point(0, 0);
      }

      if (lines == null)
      {
        return point;
      }

      // EnvDTE lines are one-based while the view calls take zero-based lines, so only the line is
      // shifted; X is passed on as it is.
      if (point.Y > 0)
      {
        point = new Point(point.X, point.Y - 1);
      }

      return GetPointByMouse(activeView, point, lines, mouseLocation);
    }

    #endregion

    #region Generic Methods

    /// <summary>
    /// GetAllText
    /// </summary>
    /// <param name="text">text</param>
    /// <param name="window">window</param>
    /// <returns>all text</returns>
    public static string GetAllText(string text, Window window)
    {
      try
      {
        // text only gates the call: null or empty returns an empty string, and any other value
        // returns the whole document whatever it holds.
        if (string.IsNullOrEmpty(text))
          return string.Empty;

        var textDocument = window.Document.Object(Resource.TEXT_DOCUMENT) as TextDocument;

        var start = textDocument.StartPoint.CreateEditPoint();
        var end = textDocument.EndPoint.CreateEditPoint();

        // Reads from document start to end; any failure, including a window without a
        // TextDocument, is logged and gives an empty string.
        return start.GetText(end);
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns window text.
    /// </summary>
    /// <param name="window">window</param>
    /// <returns>text</returns>
    public static string GetQueryText(Window window)
    {
      TextDocument textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
      // Unlike GetAllText there is no try block, so a window without a TextDocument raises an
      // exception in the caller.
      return textDoc.StartPoint.CreateEditPoint().GetText(textDoc.EndPoint);
    }

    /// <summary>
    /// GetRunningDocumentContents
    /// </summary>
    /// <param name="path">path</param>
    /// <param name="serviceProvider">serviceProvider</param>
    /// <returns>result</returns>
    public static IVsTextLines GetRunningDocumentContents(string path, ILocalServiceProvider serviceProvider)
    {
      try
      {
        // Null when the running document table service is not available.
        var runningDocTable = (IVsRunningDocumentTable)serviceProvider.GetServiceLocal(typeof(SVsRunningDocumentTable));
        if (runningDocTable == null) return null;

        // A lock type of 0 asks FindAndLockDocument not to hold a lock on the document, so nothing
        // needs unlocking afterwards.
        const uint NO_LOCK = 0;

        var docData = IntPtr.Zero;

        try
        {
          // docData comes back as an IUnknown pointer carrying a reference, or zero when the path
          // is not open.
          runningDocTable.FindAndLockDocument(NO_LOCK, path, out _, out _, out docData, out _);
          
          if (docData != IntPtr.Zero)
          {
            // The runtime callable wrapper keeps its own COM reference, so the buffer returned
            // stays usable after the pointer is released in finally.
            var docDataObj = Marshal.GetObjectForIUnknown(docData);
            IVsTextLines textLines = null;

            // The document data is either the text buffer itself or an object that supplies one;
            // any other data gives null.
            if (docDataObj is IVsTextLines vsTextLines)
            {
              textLines = vsTextLines;
            }
            else if (docDataObj is Microsoft.VisualStudio.Shell.Interop.IVsTextBufferProvider textBufferProvider)
            {
              if (textBufferProvider.GetTextBuffer(out textLines) != Microsoft.VisualStudio.VSConstants.S_OK)
                textLines = null;
            }

            if (textLines != null) return textLines;
          }
        }
        finally
        {
          // Releases the reference from FindAndLockDocument on every path, including when the cast
          // fails or an exception is thrown.
          if (docData != IntPtr.Zero)
            Marshal.Release(docData);
        }
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
      return null;
    }

    /// <summary>
    /// GetSelectedText
    /// </summary>
    /// <param name="window">window</param>
    /// <returns>selected text</returns>
    public static string GetSelectedText(Window window)
    {
      try
      {
        var textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
        // Empty string when the window has no TextDocument or reading the selection throws.
        if (textDoc != null) return textDoc.Selection.Text;
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
      return string.Empty;
    }

    /// <summary>
    /// GetSelectedTextBeginLocation
    /// </summary>
    /// <param name="window">window</param>
    /// <returns>begin location point</returns>
    public static Point GetSelectedTextBeginLocation(Window window)
    {
      try
      {
        var textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
        if (textDoc != null) return new Point(
            textDoc.Selection.TopPoint.LineCharOffset - 1,
            textDoc.Selection.TopPoint.Line - 1);
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
      return Point.Empty;
    }

    /// <summary>
    /// GetSelectedTextEndLocation
    /// </summary>
    /// <param name="window">window</param>
    /// <returns>hightlight text point</returns>
    public static Point GetSelectedTextEndLocation(Window window)
    {
      try
      {
        var textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
        // Same one-based to zero-based conversion as GetSelectedTextBeginLocation, applied to the
        // bottom of the selection.
        if (textDoc != null) return new Point(
            textDoc.Selection.BottomPoint.LineCharOffset - 1,
            textDoc.Selection.BottomPoint.Line - 1);
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
      return Point.Empty;
    }

    public static void HighLightTextByWinApi(object _activeView, Point beginLocation, Point endLocation, Color color, EditorWindow editor)
    {
      var activeView = _activeView as IVsTextView;

      EditorWindow editorWindow = editor;

      if (editorWindow != null && activeView != null)
      {
        // Line height in pixels; the color is set even when a zero height then stops the drawing.
        activeView.GetLineHeight(out var height);

        editorWindow.HighlightColor = color;

        if (height == 0)
          return;

        // Equal begin and end points clear every highlight instead of drawing an empty one.
        if (ComparePoint(beginLocation, endLocation) == 0)
        {
          editorWindow.FullClearHighLighting();
          return;
        }

        int line = beginLocation.Y;
        int nstart = beginLocation.X;

        // The rectangle covers only the begin line, from the pixel x of the begin column to that
        // of the end column, and is one line high.
        int left = GetColumnPosition(activeView, new Point(nstart, line));
        int right = GetColumnPosition(activeView, new Point(endLocation.X, endLocation.Y));
        int top = GetLinePosition(activeView, new Point(nstart, line));
        int bottom = top + height;

        editorWindow.AddHighlightRectangle(left, top, right, bottom);

        // The text coordinates are passed as well as the pixel rectangle, and the window is
        // redrawn so both take effect.
        editorWindow.AddHighlightTextRectangle(beginLocation.X, beginLocation.Y, endLocation.X, endLocation.Y);

        editorWindow.RedrawWindow();
      }
    }

    public static MouseEventArgs isInrect(MouseEventArgs arg, IntPtr handle)
    {
      NativeMethods.RECT rect = new NativeMethods.RECT();
      // The window rectangle is in screen coordinates, so arg must hold screen coordinates too.
      NativeMethods.GetWindowRect(handle, ref rect);

      bool result = true;

      // Edges count as inside; any point outside the rectangle gives null.
      if (arg.X < rect.Left)
        result = false;

      if (arg.Y < rect.Top)
        result = false;

      if (arg.X > rect.Right)
        result = false;

      if (arg.Y > rect.Bottom)
        result = false;

      if (result)
      {
        // Returns coordinates relative to the window's top-left, keeping the HandledMouseEventArgs
        // type when given one. A window at left 100, top 50 turns a click at (130,70) into
        // (30,20).
        return arg is HandledMouseEventArgs ?
          new HandledMouseEventArgs(arg.Button, arg.Clicks, (arg.X - rect.Left), (arg.Y - rect.Top), arg.Delta) :
          new MouseEventArgs(arg.Button, arg.Clicks, (arg.X - rect.Left), (arg.Y - rect.Top), arg.Delta);
      }

      return null;
    }

    /// <summary>
    /// RemoveMarker
    /// </summary>
    /// <param name="m">marker</param>
    public static void RemoveMarker(Marker m)
    {
      if (m.TextLineMarker != null)
      {
        // Invalidate takes the marker off the buffer; clearing the field afterwards makes a second
        // call do nothing.
        m.TextLineMarker.Invalidate();
      }
      m.TextLineMarker = null;
    }

    /// <summary>
    /// Set given location in CaretPos
    /// </summary>
    /// <param name="location">Location to be set</param>
    /// <param name="activeView">The IVSTextView reference</param>
    public static void SetObjectLocationFromCursor(Point location, IVsTextView activeView)
    {
      try
      {
        if (activeView != null)
        {
          // The view takes line then column, so Y goes first, matching the Point packing of
          // GetObjectLocationFromCursor.
          activeView.SetCaretPos(location.Y, location.X);
        }
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
    }

    /// <summary>
    /// Replace all text in active window with give text.
    /// </summary>
    /// <param name="val">string value</param>
    /// <param name="window">window</param>
    public static void SetQueryText(string val, Window window)
    {
      TextDocument startPoint = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
      EditPoint spEdit = startPoint.StartPoint.CreateEditPoint();
      EditPoint epEdit = startPoint.EndPoint.CreateEditPoint();

      // Replaces everything between start and end in a single edit; there is no try block, so
      // failures reach the caller.
      spEdit.ReplaceText(epEdit, val, 1);
    }

    /// <summary>
    /// SetSelectedText
    /// </summary>
    /// <param name="s">pharase</param>
    /// <param name="window">window</param>
    public static void SetSelectedText(string s, Window window)
    {
      try
      {
        var textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
        // The flag leaves the inserted text selected, so later selection reads return it.
        if (textDoc != null) textDoc.Selection.Insert(s, (int)vsInsertFlags.vsInsertFlagsContainNewText);
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
    }

    /// <summary>
    /// SetSelectedTextBeginLocation
    /// </summary>
    /// <param name="val">point</param>
    /// <param name="window">window</param>
    public static void SetSelectedTextBeginLocation(Point val, Window window)
    {
      try
      {
        var textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
        // Adds one to go back to EnvDTE's one-based positions; without the extend flag the move
        // collapses the selection to this point, so it must be called before
        // SetSelectedTextEndLocation.
        if (textDoc != null) textDoc.Selection.MoveToLineAndOffset(val.Y + 1, val.X + 1);
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
    }

    /// <summary>
    /// SetSelectedTextEndLocation
    /// </summary>
    /// <param name="val">point</param>
    /// <param name="window">window</param>
    public static void SetSelectedTextEndLocation(Point val, Window window)
    {
      try
      {
        var textDoc = window.Document.Object(TEXT_DOCUMENT) as TextDocument;
        // The extend flag stretches the selection from where SetSelectedTextBeginLocation left it
        // to this point.
        if (textDoc != null) textDoc.Selection.MoveToLineAndOffset(val.Y + 1, val.X + 1, true);
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
    }

    #endregion

    #region private methods  

    /// <summary>
    /// DismissQuickInfo
    /// </summary>
    /// <param name="activeView">IVsTextView</param>
    internal static void DismissIntelliSenseQuickInfo(IVsTextView activeView)
    {
      try
      {
        var txtView = activeView as IVsTextView;
        if (txtView != null)
        {
          // SessionStack is a non-public property looked up on the view's own type first, then on
          // its base type; when it exists on neither, nothing is dismissed.
          var sessionPi = txtView.GetType().GetProperty(
              "SessionStack",
              BindingFlags.NonPublic | BindingFlags.Instance);
          if (sessionPi == null)
          {
            sessionPi = txtView.GetType().BaseType.GetProperty(
                "SessionStack",
                BindingFlags.NonPublic | BindingFlags.Instance);
          }
          if (sessionPi != null)
          {
            object value = sessionPi.GetValue(txtView, null);
            if (value != null)
            {
              // Only the topmost session is dismissed; any reflection failure is logged and
              // ignored.
              object topSession = ReflectionHelper.GetProperty(value, "TopSession", null, null);

              if (topSession != null)
                ReflectionHelper.Invoke(topSession, "Dismiss", null, true);
            }
          }
        }
      }
      catch (Exception ex)
      {
        ExtensibilityLogger.Instance.Exception(ex);
      }
    }

    /// <summary>
    /// SetTimerOnTabColor
    /// </summary>
    /// <param name="tabBorders">tabBorders</param>
    /// <param name="tabLabels">tabLabels</param>
    /// <param name="window">window</param>
    /// <param name="wrapper">wrapper</param>
    /// <param name="tabColor">tab color</param>
    /// <param name="tabLabelColor">tab label color</param>
    internal static void SetTimerOnTabColor(List<Border> tabBorders, List<ContentControl> tabLabels, Window window, Wrapper wrapper, Color? tabColor, Color? tabLabelColor)
    {
      // Starts polling only when no tab border is known yet; when borders are already present, no
      // color is applied here.
      if (tabBorders.Count <= 0)
      {
        Timer tabBorderTimew = new Timer();
        // Every 500 ms the visual tree is searched again. The timer stops and is disposed once a
        // border or a label has been found, and keeps ticking until then.
        tabBorderTimew.Interval = 500;
        tabBorderTimew.Tick += (s, e) =>
        {
          UpdateTabColorData(tabBorders, tabLabels, window, wrapper, tabColor, tabLabelColor);

          if (tabBorders.Count > 0 || tabLabels.Count > 0)
          {
            tabBorderTimew.Stop();
            tabBorderTimew.Dispose();
          }
        };
        tabBorderTimew.Start();
      }
    }

    /// <summary>
    /// UpdateTabColorData
    /// </summary>
    /// <param name="tabBorders">tabBorders</param>
    /// <param name="tabLabels">tabLabels</param>
    /// <param name="window">window</param>
    /// <param name="wrapper">wrapper</param>
    /// <param name="tabColor">tabColor</param>
    /// <param name="tabLabelColor">tabLabelColor</param>
    internal static void UpdateTabColorData(List<Border> tabBorders, List<ContentControl> tabLabels, Window window, Wrapper wrapper, Color? tabColor, Color? tabLabelColor)
    {
      // Borders found on an earlier call mean the tab is already colored, so the search is
      // skipped.
      if (tabBorders.Count > 0)
      {
        return;
      }

      var controlGroupItems = new List<DependencyObject>();

      // A floating document lives in its own WPF window, so those windows are searched for one
      // whose title holds the caption.
      if (window != null && window.IsFloating)
      {
        DependencyObject dependencyObject = null;

        foreach (object app in System.Windows.Application.Current.Windows)
        {
          if (app.GetType().FullName.Contains("Floating"))
          {
            try
            {
              // The tab title is read through the second ContentPresenter under the
              // "ContentBorder" element, then DataContext.Title.Title; a window whose tree lacks
              // any step throws, is ignored, and the loop moves on.
              var contentPresenter = Utils.Utils.FindVisualChildren<ContentPresenter>(Utils.Utils.FindChild<Border>(app as DependencyObject, "ContentBorder")).Skip(1).FirstOrDefault();

              var dataContext = ReflectionHelper.GetProperty(contentPresenter.Content, "DataContext", null, null);

              var titleObject = ReflectionHelper.GetProperty(dataContext, "Title", null, null);

              var title = ReflectionHelper.GetProperty(titleObject, "Title", null, null);

              if (title != null && title.ToString().Contains(window.Caption))
              {
                dependencyObject = app as DependencyObject;

                break;
              }
            }
            catch (Exception) { }
          }
        }

        if (dependencyObject != null)
        {
          var tabItem = Utils.Utils.FindVisualChildren<ContentPresenter>(Utils.Utils.FindChild<Border>(dependencyObject, "ContentBorder")).Skip(1).FirstOrDefault();

          var tabBorderByClass = Utils.Utils.FindChild<Border>(dependencyObject, "Bd");

          var windowBorderByClass = Utils.Utils.FindChild<Border>(dependencyObject, "WindowBorder");

          var rootDockPanel = Utils.Utils.FindChild<DockPanel>(dependencyObject, "RootDockPanel");

          // The element named "Bd" in the matching floating window is taken as the tab border.
          tabBorders.Add(tabBorderByClass);
        }
      }

      // Docked tabs are found by scanning every application window for document group controls,
      // stopping at the first window that gives a border.
      foreach (object win in System.Windows.Application.Current.Windows)
      {
        Utils.Utils.GetObjectsByClassName(win as DependencyObject, "Microsoft.VisualStudio.PlatformUI.Shell.Controls.DocumentGroupControl", ref controlGroupItems);

        foreach (var controlGroupItem in controlGroupItems)
        {
          if (controlGroupItem == null)
            continue;

          var items = new List<DependencyObject>();

          var className = "Microsoft.VisualStudio.PlatformUI.Shell.Controls.DocumentTabItem";

          // VS versions below 2016 use a different tab item class name.
          if (wrapper.IDE == IDE.VS && wrapper.Version < 2016)
          {
            className = "Microsoft.VisualStudio.PlatformUI.Shell.Controls.GroupControlTabItem";
          }

          Utils.Utils.GetObjectsByClassName(controlGroupItem, className, ref items);

          foreach (var item in items)
          {
            if (item is HeaderedContentControl headeredContentControl && headeredContentControl.Header != null)
            {
              var header = headeredContentControl.Header;

              var type = header.GetType();

              var titleProperty = type.GetProperty("Title");

              if (titleProperty != null)
              {
                var titleValue = titleProperty.GetValue(header, null);

                var titleValueType = titleValue.GetType();

                var title = titleValueType.GetProperty("Title");

                // The tab matches when its trimmed title equals the trimmed window caption
                // exactly.
                if (title != null && title.GetValue(titleValue, null).ToString().Trim().CompareTo(window.Caption.Trim()) == 0)
                {
                  var borders = new List<DependencyObject>();

                  var contentControls = new List<DependencyObject>();

                  Utils.Utils.GetObjectsByClassName(item, "System.Windows.Controls.Border", ref borders);

                  Utils.Utils.GetObjectsByClassName(item, "System.Windows.Controls.ContentControl", ref contentControls);

                  // Only tabs with more than four borders are used; the first ContentControl is
                  // taken as the label.
                  if (borders.Count > 4)
                  {
                    tabLabels.Add(contentControls[0] as ContentControl);

                    if (wrapper.IDE == IDE.VS && wrapper.Version < 2016)
                    {
                      // Older VS versions color borders[1] as well as borders[2].
                      tabBorders.Add(borders[1] as Border);
                    }
                    else
                    {
                      // For other IDEs only the label is kept; the break skips the border checks
                      // below, so the outer loops go on to the next group and window.
                      if (wrapper.IDE != IDE.VS)
                        break;
                    }
                    tabBorders.Add(borders[2] as Border);

                    break;
                  }
                }
              }
            }

            if (tabBorders.Count > 0)
              break;
          }
        }

        if (tabBorders.Count > 0)
          break;
      }

      if (tabBorders.Count > 0 && tabColor != null)
      {
        foreach (var tabBorder in tabBorders)
        {
          // The border uses the same brush for its background and its outline.
          tabBorder.Background = new SolidColorBrush(tabColor.Value);
          tabBorder.BorderBrush = tabBorder.Background;
        }
      }

      if (tabLabels.Count > 0 && tabLabelColor != null)
      {
        foreach (var tabLabel in tabLabels)
        {
          // Labels are recolored only when tabLabelColor is given, independently of the border
          // color.
          tabLabel.Foreground = new SolidColorBrush(tabLabelColor.Value);
        }
      }
    }

    private static int GetColumnByMouseLocation(Point mouseLocation,
    int line, int beginColumn, int endColumn, IVsTextView textView)
    {
      // Searches the columns from beginColumn to endColumn for the one under the mouse X. Columns
      // with no pixel position split their range into two halves that are both queued; a
      // positioned midpoint discards all pending ranges and keeps the half on the mouse's side.
      Queue<KeyValuePair<int, int>> queue = new Queue<KeyValuePair<int, int>>(10);
      queue.Enqueue(new KeyValuePair<int, int>(beginColumn, endColumn));

      while (queue.Count > 0)
      {
        KeyValuePair<int, int> kv = queue.Dequeue();
        int mid = kv.Key + ((kv.Value - kv.Key) / 2);
        int midPos = GetColumnPosition(textView, new Point(mid, line));

        if (midPos < 0)
        {
          if (kv.Value - kv.Key < 2)
            continue;

          queue.Enqueue(new KeyValuePair<int, int>(kv.Key, mid));
          queue.Enqueue(new KeyValuePair<int, int>(mid, kv.Value));
        }
        else
        {
          if (kv.Value - kv.Key <= 2)
          {
            // A range two wide or less ends the search. With range 0..10, mouse x 45 and column c
            // at 10c pixels: mid 5 (50) keeps 0..5, mid 2 (20) keeps 2..5, mid 3 (30) keeps 3..5,
            // and mid 4 (40) returns 4 because 45 is not below 40.
            return mouseLocation.X < midPos ? kv.Key : mid;
          }
          queue.Clear();
          queue.Enqueue((mouseLocation.X < midPos) ?
              new KeyValuePair<int, int>(kv.Key, mid) :
              new KeyValuePair<int, int>(mid, kv.Value));
        }
      }
      // -1 when every queued range ran out without a positioned column.
      return -1;
    }

    /// <summary>
    /// GetWpfTextView
    /// </summary>
    /// <param name="activeView">activeView</param>
    /// <param name="wpfTextViewProperty">wpfTextViewProperty</param>
    private static IWpfTextView GetWpfTextView(object activeView, PropertyInfo wpfTextViewProperty)
    {
      IWpfTextView view = null;

      try
      {
        // Reflection failures are caught so a view that cannot be read gives null instead of an
        // exception.
        view = wpfTextViewProperty.GetValue(activeView, null) as IWpfTextView;
      }
      catch (ArgumentException) { }
      catch (TargetException) { }
      catch (TargetParameterCountException) { }
      catch (MethodAccessException) { }
      catch (TargetInvocationException) { }

      return view;
    }

    /// <summary>
    /// GetWpfTextViewProperty
    /// </summary>
    /// <param name="type">type</param>
    private static PropertyInfo GetWpfTextViewProperty(Type type)
    {
      try
      {
        // Several public properties of that name raise AmbiguousMatchException, which is turned
        // into null.
        return type.GetProperty(WPF_TEXT_VIEW_PROPERTY);
      }
      catch (AmbiguousMatchException)
      {
        return null;
      }
    }

    #endregion
  }
}
