/*
 * Shows two texts side by side, works out their line differences and builds a merged result in a
 * docked panel below them. CompareFiles and CompareStrings load the input into
 * DifferenceInputOutput, and Compare runs a difference reader whose completion handler,
 * wrapper_WorkCompleted, hands the lines and merge blocks to TextDifferenceUI and recounts the
 * Additional, Missing, Modified and Equal totals. For files at or above the configured size limit,
 * a shortened preview is compared at once while an external console tool works out the full
 * result. That tool's exit handler stores the result file in a path-keyed cache and reloads the
 * view from it. Showing the merge panel through the configuration's IsMergePanelVisible property
 * runs MergeScripts once per comparison. GetMergeScript either returns the integrated merged text
 * or runs an external merge tool on copies of both files, and ExportHtml renders both panes as
 * HTML using the Scintilla styles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Commands;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.Reports;
using SelsaRen.Common.MergeDiff.UI.Classes;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MergeDiff.Utils;
using DevExpress.XtraBars.Docking;
using SelsaRen.Common.UI;
using ScintillaNET;
using Control = System.Windows.Forms.Control;
using Delegate = System.Delegate;
using Process = System.Diagnostics.Process;
using DevExpress.Utils;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Merge view session, 2 Scintilla controls for left and right text comparison
    /// </summary>
    public class MergedSessionUI : UserControlBase
    {
        /// <summary>
        /// Default cache file name
        /// </summary>
        private const string DEFAULT_CACHE_FILE_NAME = "axdiffcache.bin";
        /// <summary>
        /// Default diffline css
        /// </summary>
        private const string DEFAULT_DIFFLINE_CSS = @".diffline {
	float:left;
	background-color:#eee;
	text-align: center;
	vertical-align: center;
	white-space: nowrap;
	overflow: hidden;
	border:0.5px solid #eeeaaa;
	border-radius: 5px;
	height: 18px;
	clear: left;
}";
        /// <summary>
        /// Default left css
        /// </summary>
        private const string DEFAULT_LEFT_CSS = @"#left {
	vertical-align:top;
	width:49%;
	display:inline-block;
	overflow:auto;
	height:95%;
	margin:5px;
}";
        /// <summary>
        /// Default line css
        /// </summary>
        private const string DEFAULT_LINE_CSS = @".line {
	border:0.5px solid transparent;
	border-radius: 5px;
	height: 18px;
	clear: left;
}";
        /// <summary>
        /// Default main css
        /// </summary>
        private const string DEFAULT_MAIN_CSS = @".main {
	top: 200px;
	margin-left:auto;
	margin-right: auto;
	bottom: 0px;
	overflow: auto;
	background: #fff;
	width: 100%;
	position: fixed;
}";
       /// <summary>
        /// Default null line css
        /// </summary>
        private const string DEFAULT_NULL_LINE_CSS = @".null_line {
	width: 100%;
	height: 20px;
	background: repeating-linear-gradient(-45deg, #ccc, #ccc 1px, white 1px, white 5px);
	clear: left;
}";
        /// <summary>
        /// Default right css
        /// </summary>
        private const string DEFAULT_RIGHT_CSS = @"#right {
	vertical-align:top;
	width:49%;
	display:inline-block;
	overflow:auto;
	height:95%;
	margin:5px;
}";

        /// <summary>
        /// True only when both sides have content. The completion handler passes it to
        /// SetInputLines as the colorizeBackground flag.
        /// </summary>
        private bool m_colorizeBackground;
        /// <summary>
        /// Maps a left/right path pair to the result file saved from the external tool. SetupCache
        /// fills it only while CacheResults is on, so it stays null until caching is first enabled.
        /// </summary>
        private Dictionary<CompareCacheKey, string> m_compareCache;
        /// <summary>
        /// Paths of the last compared files, read by GetMergeScript. CompareStrings clears them,
        /// and CreateTempFilesFromStrings points them at temporary files.
        /// </summary>
        private string m_file1;
        private string m_file2;
        private DelegateCommand m_findNextDiffCommand;
        /// <summary>
        /// Set by MergeScripts and cleared by every new comparison, so reopening the merge panel
        /// rebuilds the merged view only after a fresh comparison.
        /// </summary>
        private bool m_isMergingDone;
        /// <summary>
        /// Both dialogs are created once with the control and reused on every command run, so they
        /// keep their state between uses.
        /// </summary>
        private ColorsForm m_colorsForm = new ColorsForm();
        private GotoLineForm m_goToLineDialog = new GotoLineForm();
        private DelegateCommand m_startColorsCommand;
        private DelegateCommand m_startGotoLineCommand;
        /// <summary>
        /// Key of the most recent cache miss in CompareFiles. It is copied into a local when the
        /// external tool starts, so a later comparison cannot redirect where that tool's result is
        /// stored.
        /// </summary>
        private CompareCacheKey m_tmpCompareKey;
        /// <summary>
        /// Re-entrancy guard for DockPanel2SizeChanged. Setting the panel size inside that handler
        /// raises SizeChanged again.
        /// </summary>
        private bool m_isSettingMergePanelSize;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions customHeaderButtonImageOptions1;
        private DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions customHeaderButtonImageOptions2;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private FindPanel findPanel;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel3;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.Document document1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup documentGroup1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.Document document4;

        /// <summary>
        /// The selected file encoding
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.Default;

        /// <summary>
        /// Name of file MergeScript is written to
        /// </summary>
        public string MergeScriptFilename { get; set; } = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MergedSessionUI()
        {
            // The designer layout must exist before SetIcons, because SetIcons writes into the
            // header button image options created there.
            InitializeComponent();
            SetIcons();

            // The designer only needs the layout, so configuration hooks, shortcuts and the cache
            // are skipped there.
            if (ControlsHelper.IsInDesignMode(this))
            {
                return;
            }

            // The same call opens most public methods of this class, so it runs again before each
            // of them reads the viewers.
            Classes.Elements.Initialize(this);

            // Updates UI on configuration property changes
            ConfigInstance.PropertyChanged += Configuration_PropertyChanged;

            //Display comparison screen in the beginning of comparison
            ConfigInstance.IsMergePanelVisible = false;

            // Shortcuts are registered against this type in the shared configuration and bound to
            // command names.
            SetShortcuts();
            // Subscribed here rather than in the designer, so design mode never resizes the merge
            // panel.
            dockPanel2.SizeChanged += DockPanel2SizeChanged;
            // Runs after the PropertyChanged hook, which also calls SetupCache again whenever
            // CacheResults changes.
            SetupCache();
        }

        /// <summary>
        /// Additional difference count
        /// </summary>
        public int Additional { get; private set; }

        /// <summary>
        /// Built again on each read, so a change of CacheFolder applies to the next load or save.
        /// </summary>
        private string CacheFileName => Path.Combine(ConfigInstance.CacheFolder, DEFAULT_CACHE_FILE_NAME);

        /// <summary>
        /// <see cref="IDifferenceInputOutput" />
        /// </summary>
        public IDifferenceInputOutput DifferenceInputOutput { get; set; }

        /// <summary>
        /// <see cref="IDifferenceReader" />
        /// </summary>
        public IDifferenceReader DifferenceReader { get; set; }

        /// <summary>
        /// Same count
        /// </summary>
        public int Equal { get; private set; }

        /// <summary>
        /// Find next diff section in viewer
        /// </summary>
        public DelegateCommand FindNextDiffCommand
        {
            get
            {
                // Created lazily with direction true. Each read of the property sets Next again
                // before returning the shared instance.
                if (m_findNextDiffCommand == null)
                {
                    m_findNextDiffCommand = new FindNextPrevDiffSectionMergeViewerCommandType(true, false);
                }

                ((FindNextPrevDiffSectionMergeViewerCommandType)m_findNextDiffCommand).Next = true;
                return m_findNextDiffCommand;
            }
        }

        /// <summary>
        /// Find previous diff section in viewer
        /// </summary>
        public DelegateCommand FindPrevDiffCommand
        {
            get
            {
                // Uses the same backing field as FindNextDiffCommand. Whichever of the two getters
                // was read last decides the search direction of the one instance.
                if (m_findNextDiffCommand == null)
                {
                    m_findNextDiffCommand = new FindNextPrevDiffSectionMergeViewerCommandType(false, false);
                }

                ((FindNextPrevDiffSectionMergeViewerCommandType)m_findNextDiffCommand).Next = false;
                return m_findNextDiffCommand;
            }
        }

        /// <summary>
        /// True if both comparison sessions have no text
        /// </summary>
        public bool IsMergeDiffEmpty =>
            string.IsNullOrEmpty(TextDifferenceUI.LeftScintilla.Text) &&
            string.IsNullOrEmpty(TextDifferenceUI.RightScintilla.Text);

        /// <summary>
        /// The merged session UI
        /// </summary>
        public MergedTextUI MergedTextUI { get; private set; }

        /// <summary>
        /// Missing difference count
        /// </summary>
        public int Missing { get; private set; }

        /// <summary>
        /// Modified difference count
        /// </summary>
        public int Modified { get; private set; }

        /// <summary>
        /// True if number of lines are the same and there is no diffs
        /// </summary>
        public bool NoDifferences => Modified == 0 && Additional == 0 && Missing == 0;


        /// <summary>
        /// Wheter it is set to set the size of the Merge panel
        /// </summary>
        public bool SetMergePanelSize { get; set; }

        /// <summary>
        /// Command that starts the colors set colors form
        /// </summary>
        public DelegateCommand StartColorsCommand
        {
            get
            {
                if (m_startColorsCommand == null)
                {
                    // The parameter is expected to be a string array of exactly three label texts.
                    // Anything else, including null, leaves the labels as they were before the
                    // modal dialog opens.
                    m_startColorsCommand = new DelegateCommand(new Action<object>(param =>
                    {
                        var paramArray = (string[])param;
                        if (paramArray != null && paramArray.Length == 3)
                            m_colorsForm.SetLabelsText(paramArray[0], paramArray[1], paramArray[2]);
                        m_colorsForm.ShowDialog();
                    }));
                }

                return m_startColorsCommand;
            }
        }

        /// <summary>
        /// Command that takes care of the goto line dialog
        /// </summary>
        public DelegateCommand StartGotoLineCommand
        {
            get
            {
                if (m_startGotoLineCommand == null)
                {
                    // Shows the same GotoLineForm instance modally each time.
                    m_startGotoLineCommand = new DelegateCommand(new Action(() => { m_goToLineDialog.ShowDialog(); }));
                }

                return m_startGotoLineCommand;
            }
        }

        ///<summary>
        ///The left and right sessions holding scintilla controls 
        ///</summary> 
        public TextDifferencesUI TextDifferenceUI { get; private set; }

        /// <summary>
        /// Autosize panels
        /// </summary>
        public void AutosizePanels()
        {
            // Panel sizing is handled entirely by the difference view.
            TextDifferenceUI.AutosizePanels();
        }

        /// <summary>
        /// Compare files
        /// </summary>
        /// <param name="filePathLeft">File path on left</param>
        /// <param name="filePathRight">File path on right</param>
        /// <param name="useLineHighlighting">Is used line highlighting</param>
        /// <param name="ignoreEmptySpaces">Is used ignore empty spaces</param>
        public void CompareFiles(string filePathLeft, string filePathRight, bool useLineHighlighting, bool ignoreEmptySpaces)
        {
            // Writes to the global configuration, so the flag also applies to later comparisons
            // and to the cache-hit path in the overload.
            Configuration.Configuration.INSTANCE.IgnoreEmptySpaces = ignoreEmptySpaces;
            CompareFiles(filePathLeft, filePathRight, useLineHighlighting);
        }

        /// <summary>
        /// Compare files
        /// </summary>
        /// <param name="filePathLeft">File path on left</param>
        /// <param name="filePathRight">File path on right</param>
        /// <param name="useLineHighlighting">Is using line highlighting</param>
        public void CompareFiles(string filePathLeft, string filePathRight, bool useLineHighlighting = false)
        {
            // Stored before any comparison so that GetMergeScript can copy these files later, even
            // for a cached result.
            m_file1 = filePathLeft;
            m_file2 = filePathRight;

            // A cache hit needs both a stored entry and a result file that still exists. A deleted
            // result file counts as a miss.
            if(ConfigInstance.CacheResults)
            {
                CompareCacheKey key = new CompareCacheKey(filePathLeft, filePathRight);
                if(m_compareCache.ContainsKey(key) && File.Exists(m_compareCache[key]))
                {
                    // On a hit, the saved result is loaded directly, and neither input file is
                    // read or compared.
                    CompareFromResFile(filePathLeft, filePathRight, m_compareCache[key], useLineHighlighting, Configuration.Configuration.INSTANCE.IgnoreEmptySpaces);

                    return;
                }
                else
                {
                    // Remembered so that ConsoleToolExit can file the external result under this
                    // pair of paths.
                    m_tmpCompareKey = key;
                }
            }

            Classes.Elements.Initialize(this);
            // A blank path stands for an empty side. Background coloring is used only when both
            // sides have a file.
            var leftNull = string.IsNullOrWhiteSpace(filePathLeft);
            var rightNull = string.IsNullOrWhiteSpace(filePathRight);
            m_colorizeBackground = !(leftNull || rightNull);
            // Sizes are byte counts from the file system, and a missing side counts as 0.
            var leftSize = leftNull ? 0 : new FileInfo(filePathLeft).Length;
            var rightSize = rightNull ? 0 : new FileInfo(filePathRight).Length;
            var maxSize = Math.Max(leftSize, rightSize);

            var bigFileSize = Configuration.Configuration.INSTANCE.BigFileSize;
            // With a limit of 1,000,000 and files of 400,000 and 1,500,000 bytes, maxSize is
            // 1,500,000, so isBig is true.
            var isBig = maxSize >= bigFileSize;

            // Full in-process comparison happens when the limit is 0 (no limit), when both files
            // are under it, or when one side has no file.
            if ((bigFileSize == 0 || !isBig) || (leftNull || rightNull))
            {
                // TextReader.Null supplies empty text for a side that has no file. Both files are
                // decoded as UTF-8 whatever the Encoding property says.
                using (var leftReader = leftNull ? TextReader.Null : new StreamReader(filePathLeft, Encoding.UTF8))
                using (var rightReader = rightNull ? TextReader.Null : new StreamReader(filePathRight, Encoding.UTF8))
                {
                    DifferenceInputOutput = new DifferenceInputOutput(leftReader, rightReader);
                }

                // Syntax highlighting is chosen from the two file paths before the comparison
                // runs.
                Classes.SyntaxHighlighter.SyntaxHighlightAllTextViewers(filePathLeft, filePathRight);
                Compare(useLineHighlighting, Configuration.Configuration.INSTANCE.IgnoreEmptySpaces);
            }
            else
            {
                // Cut off the last part of the string so that the comparer doesn't compose diffs
                char[] leftChars = new char[Math.Min(bigFileSize, leftSize)];
                // Each buffer holds the file size capped at the limit. With a limit of 1,000,000,
                // a 400,000-byte file gets 400,000 slots. The size is in bytes, so multibyte UTF-8
                // text fills fewer slots and the rest stay '\0'.
                char[] rightChars = new char[Math.Min(bigFileSize, rightSize)];

                using (StreamReader leftTest = new StreamReader(filePathLeft, Encoding.UTF8))
                using (StreamReader rightTest = new StreamReader(filePathRight, Encoding.UTF8))
                {
                    // ReadBlock reads until the buffer is full or the stream ends.
                    leftTest.ReadBlock(leftChars, 0, leftChars.Length);
                    rightTest.ReadBlock(rightChars, 0, rightChars.Length);
                }

                // Add info that we are testing
                var sb = new StringBuilder();
                // The preview text is followed by "..." and a "Comparing..." line, so the user
                // sees that it is partial.
                sb.Append(leftChars);
                sb.Append("...\n");
                sb.Append("Comparing...");

                // Re-encoded to bytes and read back through a StreamReader, so
                // DifferenceInputOutput gets readers just as on the small-file path.
                byte[] leftByte = Encoding.GetEncoding("UTF-8").GetBytes(sb.ToString());

                sb.Clear();
                sb.Append(rightChars);
                sb.Append("...\n");
                sb.Append("Comparing...");

                byte[] rightByte = Encoding.GetEncoding("UTF-8").GetBytes(sb.ToString());

                using (MemoryStream leftMemStr = new MemoryStream(leftByte))
                using (MemoryStream rightMemStr = new MemoryStream(rightByte))
                using (StreamReader leftFileReader = new StreamReader(leftMemStr, Encoding.UTF8))
                using (StreamReader rightFileReader = new StreamReader(rightMemStr, Encoding.UTF8))
                {
                    DifferenceInputOutput = new DifferenceInputOutput(leftFileReader, rightFileReader);
                }

                // The preview comparison is shown immediately, and the full result replaces it
                // when the external tool exits.
                Classes.SyntaxHighlighter.SyntaxHighlightAllTextViewers(filePathLeft, filePathRight);
                Compare(useLineHighlighting, Configuration.Configuration.INSTANCE.IgnoreEmptySpaces);

                try
                {
                    // Empty temporary file that the external tool fills with its result.
                    var resFile = Path.GetTempFileName();
                    // Copied now because m_tmpCompareKey may be overwritten by another comparison
                    // before this tool exits.
                    var resKey = m_tmpCompareKey;
                    Process process = new Process();

                    // No directory is given, so the executable is found through the normal process
                    // search rules.
                    process.StartInfo.FileName = "axMergeDiff.exe";

                    // Arguments are left path, right path and result path, each quoted, then the
                    // two flags formatted as True or False.
                    process.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" {3} {4}", filePathLeft,
                        filePathRight, resFile, useLineHighlighting, Configuration.Configuration.INSTANCE.IgnoreEmptySpaces);

                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // Without this, Process never raises Exited.
                    process.EnableRaisingEvents = true;
                    // The lambda reads IgnoreEmptySpaces when the tool exits, not when it starts.
                    // Exited may run on a worker thread, so ConsoleToolExit marshals back to the
                    // UI.
                    process.Exited += new EventHandler((s, e) => ConsoleToolExit(s, e, resFile, resKey, useLineHighlighting, Configuration.Configuration.INSTANCE.IgnoreEmptySpaces));
                    process.Start();
                }
                catch (Exception e)
                {
                    // The preview is already on screen when this rethrow reaches the caller.
                    Logger.Error("Exception when run external tool: " + e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Compare strings
        /// </summary>
        /// <param name="stringLeft">String on left</param>
        /// <param name="stringRight">String on right</param>
        /// <param name="useLineHighlighting">Is used line highlighting</param>
        /// <param name="ignoreEmptySpaces">Is used ignore empty spaces</param>
        public void CompareStrings(string stringLeft, string stringRight, bool useLineHighlighting = false, bool ignoreEmptySpaces = false)
        {
            // Cleared so that GetMergeScript builds temporary files from the strings instead of
            // reusing earlier paths.
            m_file1 = null;
            m_file2 = null;

            Classes.Elements.Initialize(this);

            // Unlike the file path check, a string holding only whitespace counts as content here.
            bool leftNull = string.IsNullOrEmpty(stringLeft);
            bool rightNull = string.IsNullOrEmpty(stringRight);

            m_colorizeBackground = !(leftNull || rightNull);

            DifferenceInputOutput = new DifferenceInputOutput(stringLeft, stringRight, false);

            // This path uses no cache, no external tool and no syntax highlighting, and the flag
            // is passed in rather than taken from configuration.
            Compare(useLineHighlighting, ignoreEmptySpaces);
        }

        /// <summary>
        /// Export session to Html
        /// </summary>
        public HtmlStructure ExportHtml()
        {
            // Builds the CSS and body markup from the two Scintilla controls and the difference
            // line lists.
            Classes.Elements.Initialize(this);
            StringBuilder page = new StringBuilder();
            StringBuilder style = new StringBuilder();
            StringBuilder body = new StringBuilder();
            // The pane with less text supplies the style table and page background, and the right
            // pane is used on a tie.
            int leftLength = TextDifferenceUI.LeftScintilla.TextLength;
            int rightLength = TextDifferenceUI.RightScintilla.TextLength;
            // Scintilla that has the shorter text
            Scintilla scintilla = leftLength < rightLength ? TextDifferenceUI.LeftScintilla : TextDifferenceUI.RightScintilla;
            // The styles marked true are exported
            bool[] usedStyles = new bool[scintilla.Styles.Count + 1];

            // Every entry is set to true, so each style index from 0 to Styles.Count gets a CSS
            // rule.
            for (int i = 0; i < usedStyles.Length; i++)
                usedStyles[i] = true;

            // HTML prefix - Internet Explorer wants CRLF only
            page.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\" \"http://www.w3.org/TR/html4/loose.dtd\">");
            // The page header is built alongside the two parts that are returned.
            page.AppendLine("<html>");
            page.AppendLine("<head>");
            page.AppendLine("<title>Comparison report</title>");
            page.AppendLine("<style type=\"text/css\">");
            page.AppendLine();

            // CSS for body and text
            style.AppendLine("body {");
            // The page background comes from the Default style of the chosen pane.
            style.AppendFormat("background-color: {0};", ColorToHtml(scintilla.Styles[ScintillaNET.Style.Default].BackColor));

            // Not WordWrap? Disable text wrapping
            if (scintilla.WrapMode == WrapMode.None)
                style.AppendLine("white-space: nowrap;");

            // Closes the body rule. The background line was added with AppendFormat, which adds no
            // line break.
            style.AppendLine("}");
            style.AppendLine();

            // CSS for styles in use
            for (int i = 0; i < usedStyles.Length; ++i)
            {
				// Each style becomes a "span.sN" rule. For style 5 in italic, the rule holds
				// "span.s5 {", the font family, the size in points and "font-style: italic;".
				// Lines written with AppendFormat run straight into the next one.
				if (!usedStyles[i])
                    continue;

                var s = scintilla.Styles[i];

                style.AppendFormat("span.s{0} {{", i);
                style.AppendLine("font-family: \"" + s.Font + "\";");
                style.AppendFormat("font-size: {0}pt;", s.SizeF);

				if (s.Italic)
					style.AppendLine("font-style: italic;");

				if (s.Bold)
					style.AppendLine("font-weight: bold;");

				// Empty or transparent foregrounds are left out, and two specific hex values in
				// the color are replaced with others.
				if (!s.ForeColor.IsEmpty && s.ForeColor != Color.Transparent)
					style.AppendFormat("color: {0};", ColorToHtml(s.ForeColor)
						.Replace("DCDCDC", "000000")
						.Replace("FFFFFF", "0000FF"));
				
				style.AppendLine("}");
                style.AppendLine();
            }

            // The fixed layout classes follow the style rules. Line, diffline and null_line are
            // used for each line box, and main, left and right for the containers.
            style.AppendLine(DEFAULT_LINE_CSS);
            style.AppendLine();
            style.AppendLine(DEFAULT_DIFFLINE_CSS);
            style.AppendLine();
            style.AppendLine(DEFAULT_NULL_LINE_CSS);
            style.AppendLine();
            style.AppendLine(DEFAULT_MAIN_CSS);
            style.AppendLine();
            style.AppendLine(DEFAULT_LEFT_CSS);
            style.AppendLine();
            style.AppendLine(DEFAULT_RIGHT_CSS);
            style.AppendLine();

            // The same style text goes into the page and into the returned HtmlStructure.
            page.AppendLine(style.ToString());
            page.AppendLine("</style>");
            page.AppendLine("</head>");
            page.AppendLine("<body>");
            // The body is kept in its own builder, so it can be returned without the surrounding
            // page.
            body.AppendLine("<div class=\"main\">");

            // Process the lines, capturing as much difference information as possible
            List<IList<ILineWrapper>> lines = new List<IList<ILineWrapper>>();
            // Index 0 is the left pane and index 1 the right, which the loop below relies on.
            lines.Add(DifferenceInputOutput.LeftLineList);
            lines.Add(DifferenceInputOutput.RightLineList);

            // For each scintilla
            for (int sci = 0; sci < lines.Count; ++sci)
            {
                // From now on use leftScintilla/rightScintilla
                if(sci == 0)
                {
                    // From here on, characters and styles are read from the pane being exported,
                    // not from the shorter one.
                    scintilla = TextDifferenceUI.LeftScintilla;
                    body.AppendLine("\t<div id=\"left\" class=\"linked\">");
                }
                else
                {
                    scintilla = TextDifferenceUI.RightScintilla;
                    body.AppendLine("\t<div id=\"right\" class=\"linked\">");
                }

                // Character, style and position state restart for each pane.
                var ln = lines[sci];
                char currChar;
                // prevChar holds the character just read at currPosition, and currChar the one
                // read before it. The space case uses this pair to detect runs.
                char prevChar = '\0';
                int prevStyle = -1;
                // Position in the Scintilla text where the current line starts.
                int scintillaPosition = 0;

                // For all lines in Scintilla
                for (int i = 0; i < ln.Count; i++)
                {
                    // Lines the viewer marks as differences get the diffline box. Null placeholder
                    // lines get the hatched null_line box.
                    bool isForMarking = !ln[i].IsNullLine &&
                        (sci == 0 ? TextDifferenceUI.LeftTextViewer : TextDifferenceUI.RightTextViewer).GetLineDiffLevel(ln[i]) != DiffLevels.None;

                    // Difference lines get the diffline box, null placeholder lines the hatched
                    // null_line box, and all others the plain line box.
                    if (isForMarking)
                    {
                        body.AppendLine("\t\t<div class=\"diffline\">");
                    }
                    else if (ln[i].IsNullLine)
                    {
                        body.AppendLine("\t\t<div class=\"null_line\">");
                    }
                    else
                    {
                        body.AppendLine("\t\t<div class=\"line\">");
                    }

                    // ln.Length is equal to number of characters in current line
                    // ln.Length + 2 covers 2 trailing chars: '\r' and '\n' depending on the end of line chars
                    for (int j = 0; j <= ln[i].Text.Length + 1; j++)
                    {
                        // The loop runs from 0 to Text.Length + 1, which covers the line's
                        // characters and up to two end-of-line characters.
                        int currPosition = scintillaPosition + j;

                        // Shift track of currPosition char and get the next one
                        currChar = prevChar;
                        // GetCharAt returns an int, which is cast to a character for the switch
                        // below.
                        prevChar = (char)scintilla.GetCharAt(currPosition);

                        // generate StyleSpan for every char
                        if (prevChar != 10 /*\n */)
                        {
                            // A new span opens only when the style changes. "int x", with "int" in
                            // style 5 and the rest in style 0, gives <span
                            // class="s5">int</span><span class="s0"> x.
                            var currStyle = scintilla.GetStyleAt(currPosition);

                            if (currStyle != prevStyle)
                            {
                                if (prevStyle != -1)
                                    body.Append("</span>");
                                body.Append(string.Format("<span class=\"s{0}\">", currStyle));

                                prevStyle = currStyle;
                            }

                            // \r\n could be replaced by: Environment.NewLine
                            switch (prevChar)
                            {
                                // '\0' adds no text.
                                case '\0':
                                    break;
                                // A run of spaces keeps its width in HTML. The first space of a
                                // run is written as-is, and each following one becomes &nbsp;. "a
                                // b" becomes "a &nbsp;b".
                                case ' ':
                                    if (currChar == ' ')
                                        body.Append("&nbsp;");
                                    else
                                        body.Append(prevChar);
                                    break;
                                // A tab expands to TabWidth pairs of "&nbsp; ". With TabWidth 4
                                // that is 8 output characters.
                                case '\t':
                                    for (int k = 0; k < scintilla.TabWidth; k++)
                                        body.Append("&nbsp; ");
                                    break;
                                // A carriage return closes the open span, adds <br />, and resets
                                // prevStyle so the next character opens a fresh span.
                                case '\r':

                                    // When this check passes, j advances once more so that the
                                    // following '\n' is not read again in this loop.
                                    if (prevChar == '\r' && j < currPosition - 1 && scintilla.GetCharAt(currPosition + 1) == '\n')
                                    {
                                        j++; // Tricker shift and skip '\r\n' now
                                    }

                                    if (prevStyle != -1)
                                        body.Append("</span>");

                                    body.AppendLine("<br />");
                                    prevStyle = -1;
                                    break;
                                case '\n':
                                    body.Append("</span>");
                                    break;
                                // The three HTML markup characters are escaped, so source text
                                // cannot be read as tags.
                                case '<':
                                    body.Append("&lt;");
                                    break;
                                case '>':
                                    body.Append("&gt;");
                                    break;
                                case '&':
                                    body.Append("&amp;");
                                    break;
                                default:
                                    body.Append(prevChar);
                                    break;
                            }
                        }
                    }

                    // Each line is taken to end in two characters. A line "abc" starting at 10
                    // moves the next start to 15.
                    scintillaPosition += ln[i].Text.Length; // count '\r\n' chars
                    scintillaPosition += 2;

                    // Close line
                    body.AppendLine("\t\t</div>");
                }

                // Close scintilla
                if (prevStyle != -1)
                    body.AppendLine("</span>");

                // Closes this pane's left or right container.
                body.AppendLine("\t</div>");
            }

            // Close body and main
            body.AppendLine();
            body.AppendLine("</div>");

            page.AppendLine(body.ToString());
            page.AppendLine("</body>");
            page.AppendLine("</html>");

            // Style and body are returned separately, so a caller can combine them with its own
            // page.
            return new HtmlStructure(style.ToString(), body.ToString());
        }

        /// <summary>
        /// Get merge script
        /// </summary>
        /// <param name="stringLeft">String on left</param>
        /// <param name="stringRight">String on right</param>
        /// <returns>Merge script as string</returns>
        public string GetMergeScript(string stringLeft = null, string stringRight = null)
        {
            // With the integrated tool, the merged viewer text plus a newline is returned, with no
            // files and no process.
            if (Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool == MergeTool.Integrated)
            {
                return this.MergedTextUI.TextViewer.TextContent + Environment.NewLine;
            }

            // With no file paths, as after CompareStrings, the strings are written to temporary
            // files first. If both strings are empty, the method returns an empty string at once.
            if (string.IsNullOrEmpty(m_file1) || string.IsNullOrEmpty(m_file2))
            {
                if (string.IsNullOrEmpty(stringLeft) && string.IsNullOrEmpty(stringRight))
                {
                    return string.Empty;
                }

                CreateTempFilesFromStrings(stringLeft, stringRight);
            }

            // The merge folder is created on demand.
            var dir = Configuration.Configuration.INSTANCE.MergeFolder;

            // Create directory if it doesn't exist
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // Fixed names, so each call replaces the files from the previous one.
            var fileLeft = Path.Combine(dir, "dbScript.sql");
            var fileRight = Path.Combine(dir, "scScript.sql");
            var fileResult = Path.Combine(dir, "mergedScript.sql");

            try
            {
                // Failures while deleting or copying are logged and the method carries on, so the
                // tool may run on old or missing input.
                DeleteFileIfExist(fileLeft);
                DeleteFileIfExist(fileRight);
                DeleteFileIfExist(fileResult);
                // Text is read from the compared files and written out again as UTF-8 by
                // CreateTempFile.
                CreateTempFile(fileLeft, File.ReadAllText(m_file1));
                CreateTempFile(fileRight, File.ReadAllText(m_file2));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            string mergeScript = null;
            var process = new Process();
            // An empty FileName means no tool could be resolved, and the method then returns null
            // without starting a process.
            var processStartInfo = SetProcessArgs(fileLeft, fileRight, fileResult);

            if (processStartInfo.FileName != string.Empty)
            {
                process.StartInfo = processStartInfo;
                process.Start();
                // WaitForExit blocks the calling thread until the user closes the external tool.
                process.WaitForExit();

                // The result is read only if the tool wrote the output file, otherwise the method
                // returns null.
                if (File.Exists(fileResult))
                {
                    try
                    {
                        mergeScript = File.ReadAllText(fileResult);;
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);
                    }
                }
            }

            return mergeScript;
        }

        /// <summary>
        /// Perform merging and prepare a document for saving
        /// </summary>
        public void MergeScripts()
        {
            Classes.Elements.Initialize(this);

            // Nothing is merged before the first comparison produces blocks.
            if (TextDifferenceUI.MergeBlocks == null)
            {
                return;
            }

            // Initialize merged text viewer
            MergedTextUI.TextViewer.RealLineCount = Math.Max(TextDifferenceUI.LeftTextViewer.RealLineCount, TextDifferenceUI.RightTextViewer.RealLineCount);

            // Collects the right-hand line of every merged line in every block. Except then
            // removes those from the right input and, as a set operation, also returns equal lines
            // only once.
            var mergedLines = (from b in TextDifferenceUI.MergeBlocks from m in b.Lines select m.RightLine);
            var unmodifiedLines = TextDifferenceUI.RightTextViewer.InputLines.Except(mergedLines).ToList();

            // The merged view gets the untouched right lines together with the merge blocks.
            MergedTextUI.SetInputLines(unmodifiedLines, TextDifferenceUI.MergeBlocks);
            // Marks the merge as built, so the panel visibility handler does not rebuild it again.
            m_isMergingDone = true;
        }

        /// <summary>
        /// Save merge script
        /// </summary>
        public void SaveMergeScript()
        {
            Classes.Elements.Initialize(this);
            var scintilla = MergedTextUI.TextViewer.ScintillaCtrl;

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // FilterIndex is 1-based, so the language enum value is shifted up by one.
                sfd.Filter = SyntaxHighlighter.GetFilterForOpeFileDialog(true);
                sfd.FilterIndex = (int)SyntaxHighlighter.RightLanguage + 1;
                sfd.AddExtension = true;
                sfd.Title = "Save merged file";
                // Starts from the MergeScriptFilename property, which is empty unless a caller has
                // set it.
                sfd.FileName = MergeScriptFilename;
                
                // The file is written only on OK. The regex turns "\r\n", a lone "\r" and a lone
                // "\n" into Environment.NewLine, so "a\nb\rc" becomes "a\r\nb\r\nc" on Windows,
                // and the text is written with the Encoding property.
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Fix line endings to windows
                    File.WriteAllText(sfd.FileName, Regex.Replace(scintilla.Text, @"\r\n?|\n", Environment.NewLine), this.Encoding);
                }
            }
        }

        /// <summary>
        /// Set input lines
        /// </summary>
        /// <param name="leftLines">Left lines</param>
        /// <param name="rightLines">Right lines</param>
        /// <param name="mergeBlocks">Merge blocks</param>
        /// <param name="colorizeBackground">Should be background colorized</param>
        /// <param name="onlyDiffs">Show only diffs</param>
        /// <param name="rowNumber">Row number</param>
        public void SetInputLines(IList<ILineWrapper> leftLines,
                                  IList<ILineWrapper> rightLines,
                                  ObservableList<IMergeBlock> mergeBlocks,
                                  bool colorizeBackground = true,
                                  bool onlyDiffs = false,
                                  int rowNumber = 0)
        {
            Classes.Elements.Initialize(this);

            // The blocks are copied into a new list that is handed to TextDifferenceUI. A null
            // mergeBlocks gives an empty list.
            ObservableList<IMergeBlock> blocks = new ObservableList<IMergeBlock>();

            if (mergeBlocks != null)
            {
                blocks.AddRange(mergeBlocks);
            }

            // The caller's lists are cleared and refilled in place. Both sides start with the same
            // header and empty-line objects.
            if (onlyDiffs && mergeBlocks != null)
            {
                leftLines.Clear();
                rightLines.Clear();

                ILineWrapper commentLine = new LineWrapper();
                ILineWrapper emptyLine = new LineWrapper();
                commentLine.Text = @"-- Different rows --";
                emptyLine.Text = @"";

                leftLines.Add(commentLine);
                leftLines.Add(emptyLine);
                rightLines.Add(commentLine);
                rightLines.Add(emptyLine);

                // Line pairs are appended block by block. Two blocks of 3 and 1 lines leave each
                // side with 2 + 4 = 6 lines.
                foreach (var block in mergeBlocks)
                {
                    foreach (IMergedLineWrapper l in block.Lines)
                    {
                        leftLines.Add(l.LeftLine);
                        rightLines.Add(l.RightLine);
                    }
                    
                }
            }

            // The view receives the possibly filtered lines, the copied blocks and the starting
            // row.
            TextDifferenceUI.SetInputLines(leftLines, rightLines, blocks, colorizeBackground, rowNumber);
        }

        /// <summary>
        /// Setup cache
        /// </summary>
        public void SetupCache()
        {
            // When caching is off, the dictionary is left as it is, which is null if caching was
            // never on.
            if(ConfigInstance.CacheResults)
            {
                string cacheFile = CacheFileName;
                if (File.Exists(cacheFile))
                {
                    m_compareCache = new Dictionary<CompareCacheKey, string>();

                    string errstr;
                    // The loaded dictionary replaces the empty one created just before, and the
                    // error text is not used.
                    m_compareCache = SerializerHelper.LoadFromFileContractSerializer<Dictionary<CompareCacheKey, string>>(cacheFile, out errstr);
                }
                else
                {
                    m_compareCache = new Dictionary<CompareCacheKey, string>();
                }
            }
        }

        /// <summary>
        /// Take all left differences
        /// </summary>
        public void TakeAllLeftDifferences()
        {
            Classes.Elements.Initialize(this);
            // Each Take method follows the same pattern: initialize the elements, then let
            // DiffCheckBoxController change the selection.
            DiffCheckBoxController.TakeAllLeftDifferences();
        }

        /// <summary>
        /// Take all right differences
        /// </summary>
        public void TakeAllRightDifferences()
        {
            Classes.Elements.Initialize(this);
            DiffCheckBoxController.TakeAllRightDifferences();
        }

        /// <summary>
        /// Take left difference
        /// </summary>
        public void TakeLeftDifference()
        {
            Classes.Elements.Initialize(this);
            DiffCheckBoxController.TakeLeftDifference();
        }

        /// <summary>
        /// Take none differences
        /// </summary>
        public void TakeNone()
        {
            Classes.Elements.Initialize(this);
            DiffCheckBoxController.TakeNoneDifferences();
        }

        /// <summary>
        /// Take right difference
        /// </summary>
        public void TakeRightDifference()
        {
            Classes.Elements.Initialize(this);
            DiffCheckBoxController.TakeRightDifference();
        }

        /// <summary>
        /// Calculate how much each line differs from the other one
        /// </summary>
        /// <param name="diffIo"><see cref="IDifferenceInputOutput" /></param>
        private void CalculateLineDiffs(IDifferenceInputOutput diffIo)
        {
            // All four totals are reset, so the counts describe only the latest comparison.
            Additional = 0;
            Missing = 0;
            Modified = 0;
            Equal = 0;

            // Only positions that exist in both lists are counted, and extra lines in the longer
            // list are ignored.
            var count = Math.Min(diffIo.LeftLineList.Count, diffIo.RightLineList.Count);

            for (int i = 0; i < count; i++)
            {
                // Get the original lines
                var ll = diffIo.LeftLineList[i];
                var lr = diffIo.RightLineList[i];

                // A null entry on either side is not counted in any total.
                if (ll == null || lr == null)
                {
                    continue;
                }

                // Count additional, missing, modified and equal lines
                if (ll.IsNullLine && !lr.IsNullLine)
                {
                    Additional++;
                }
                else if (!ll.IsNullLine && lr.IsNullLine)
                {
                    Missing++;
                }
                else if (ll.Differences.Count == 0 && lr.Differences.Count == 0)
                {
                    Equal++;
                }
                else
                {
                    Modified++;
                }
            }
        }

        /// <summary>
        /// Alpha is dropped, so the color (255, 0, 0) becomes "#FF0000".
        /// </summary>
        private static string ColorToHtml(Color c)
        {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Compare scripts
        /// </summary>
        /// <param name="useLineHighlighting">Enable/Disable line highlighting style</param>
        /// <param name="ignoreEmptySpaces">Enable/Disable ignoring empty space style</param>
        private void Compare(bool useLineHighlighting = false, bool ignoreEmptySpaces = false)
        {
            // Simple comparison
            DifferenceReader = new StringDifferenceReaderNew(DifferenceInputOutput);
            // Ignoring empty spaces uses TrimAndRemoveSpacesHandler, otherwise TrimHandler is
            // used. Both take the same input.
            if(ignoreEmptySpaces)
            {
                bool hasTrimmedSpaces;
                DifferenceReader.SpaceHandler = new TrimAndRemoveSpacesHandler(DifferenceInputOutput, out hasTrimmedSpaces);
            }
            else
            {
                DifferenceReader.SpaceHandler = new TrimHandler(DifferenceInputOutput);
            }
            // Completion is routed to wrapper_WorkCompleted, which counts the differences and
            // disposes this reader.
            DifferenceReader.WorkCompletedEventHandler += wrapper_WorkCompleted;
            // Match may finish on another thread, which is why the completion handler checks
            // InvokeRequired.
            DifferenceReader.Match(useLineHighlighting);
            
            // Hide the merge panel after a new comparison
            ConfigInstance.IsMergePanelVisible = false;
            // A new comparison requires the merge to be rebuilt the next time the panel is shown.
            m_isMergingDone = false;
        }

        /// <summary>
        /// Loads a result file from the external tool and sends it through the normal completion
        /// handler. With a null sender, the handler counts differences from the loaded input.
        /// </summary>
        private void CompareFileDiff(string resFile, bool useLineHighlighting, bool ignoreEmptySpaces)
        {
            try
            {
                DifferenceInputOutput = new FileDifferenceInputOutput().LoadFromFile(resFile);

                wrapper_WorkCompleted(null, new DifferentEventArgs
                {
                    DiffsLeft = DifferenceInputOutput.LeftLineList,
                    DiffsRight = DifferenceInputOutput.RightLineList,
                    MergedBlocks = DifferenceInputOutput.MergedBlocks
                });

                m_isMergingDone = false;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed background result leaves the
                // preview in place.
                Logger.Error("Exception when process external tool results: " + ex);
            }
        }

        /// <summary>
        /// Cache-hit path that repeats the setup CompareFiles does, then loads the stored result
        /// instead of comparing.
        /// </summary>
        private void CompareFromResFile(string filePathLeft, string filePathRight, string resFile, bool useLineHighlighting, bool ignoreEmptySpaces)
        {
            Classes.Elements.Initialize(this);
            var leftNull = string.IsNullOrWhiteSpace(filePathLeft);
            var rightNull = string.IsNullOrWhiteSpace(filePathRight);
            m_colorizeBackground = !(leftNull || rightNull);

            SyntaxHighlighter.SyntaxHighlightAllTextViewers(filePathLeft, filePathRight);

            CompareFileDiff(resFile, useLineHighlighting, ignoreEmptySpaces);
        }

        private void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When diff panel in the lower part of the form disappears 
            // or reappears this event is fired. Clean up or generate 
            // the left overs in the `Merged session`, the diff panel. 
            // Notice that not have both panels on the whole time is
            // causing the switching of panels and full screen comparison
            if (e.PropertyName == "IsMergePanelVisible")
            {
                // The merged viewer is bound before MergeScripts fills it, and unbound when the
                // panel hides.
                SetMergedTextUIBinding();

                // The merge is built only the first time the panel is shown after each comparison.
                if (ConfigInstance.IsMergePanelVisible && !m_isMergingDone)
                {
                    MergeScripts();
                }

                // ForceInitialize makes sure Panels is filled before it is indexed.
                dockManager1.ForceInitialize();
                if (dockManager1.Panels.Count != 0)
                {
                    // The first panel in the collection is shown or hidden to match the setting.
                    dockManager1.Panels[0].Visibility = ConfigInstance.IsMergePanelVisible ?
                        DockVisibility.Visible : DockVisibility.Hidden;
                }

                // Show merge text UI
                DiffCheckBoxController.SetPanelsVisibility(ConfigInstance.IsMergePanelVisible);

                // Update UI
                findPanel.UpdateUI();
            }

            // Turning caching on loads the saved cache file.
            if (e.PropertyName == "CacheResults")
            {
                SetupCache();
            }
        }
        /// <summary>
        /// May run on a worker thread after the external tool exits. Caching runs there under a
        /// lock, and the reload is marshalled to the UI thread.
        /// </summary>
        private void ConsoleToolExit(object sender, EventArgs e, string resFile, CompareCacheKey resKey, bool useLineHighlighting, bool ignoreEmptySpaces)
        {
            if(ConfigInstance.CacheResults)
            {
                // The lock keeps two tool exits from updating the dictionary and the cache file at
                // the same time.
                lock (m_compareCache)
                {
                    // With no result file, nothing is cached, but the reload below still runs and
                    // logs its own failure.
                    if(File.Exists(resFile))
                    {
                        // The cache file name is the current tick count, raised by one until no
                        // file with that name exists.
                        long nowtickID = DateTime.Now.Ticks;
                        while(File.Exists(Path.Combine(ConfigInstance.CacheFolder, nowtickID + ".bin")))
                        {
                            nowtickID++;
                        }

                        string flname = Path.Combine(ConfigInstance.CacheFolder, nowtickID + ".bin");
                        // The copy makes the cache entry independent of the temporary result file.
                        File.Copy(resFile, flname);
                        // resKey is the key taken when this tool started, so the result is stored
                        // under the comparison that produced it.
                        if(m_compareCache.ContainsKey(resKey))
                        {
                            m_compareCache[resKey] = flname;
                        }
                        else
                        {
                            m_compareCache.Add(resKey, flname);
                        }

                        // The whole dictionary is saved again after each new entry.
                        SerializerHelper.SaveContractSerializer(CacheFileName, m_compareCache);
                    }
                }
            }

            // The result is always loaded on the UI thread, and BeginInvoke queues it without
            // waiting.
            var action = new Action(() => { CompareFileDiff(resFile, useLineHighlighting, ignoreEmptySpaces); });

            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// File.Create replaces any existing file.
        /// </summary>
        private void CreateTempFile(string file, string content)
        {
            using (var fileStream = File.Create(file))
            {
                // GetBytes returns only the encoded text, without the preamble that the true flag
                // enables, so no byte-order mark is written.
                var fileContent = new UTF8Encoding(true).GetBytes(content);

                fileStream.Write(fileContent, 0, fileContent.Length);
            }
        }

        /// <summary>
        /// Points m_file1 and m_file2 at fixed files in the merge folder, so later GetMergeScript
        /// calls reuse them until another comparison clears them.
        /// </summary>
        private void CreateTempFilesFromStrings(string leftString, string rightString)
        {
            var dir = Configuration.Configuration.INSTANCE.MergeFolder;

            try
            {
                // Create directory if it doesn't exist
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                m_file1 = Path.Combine(dir, "MergeDiff_LeftString.sql");
                m_file2 = Path.Combine(dir, "MergeDiff_RightString.sql");

                DeleteFileIfExist(m_file1);
                DeleteFileIfExist(m_file2);
                CreateTempFile(m_file1, leftString);
                CreateTempFile(m_file2, rightString);
            }
            catch (Exception ex)
            {
                // A failure is logged only, and GetMergeScript then reads whatever the two paths
                // hold.
                Logger.Exception(ex);
            }
        }

        private void DeleteFileIfExist(string file)
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Keeps the merge panel between a quarter of the control's height and height divided by
        /// 1.3. At a height of 693, that allows roughly 173 to 533, so dragging it to 600 is
        /// cancelled.
        /// </summary>
        private void dockManager1_Sizing(object sender, SizingEventArgs e)
        {
            // Keep editor window visible by default
            if(e.Panel == dockPanel2)
            {
                if(e.NewSize.Height > this.Height / 1.3)
                {
                    e.Cancel = true;
                }
                else if(e.NewSize.Height < this.Height / 4)
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Button indexes follow the designer's AddRange order: 0 is Save and 1 is Copy.
        /// </summary>
        private void dockPanel2_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
		{
            var scintilla = MergedTextUI.TextViewer.ScintillaCtrl;

            if (e.Button == dockPanel2.CustomHeaderButtons[0])
            {
                SaveMergeScript();
            }
            else if (e.Button == dockPanel2.CustomHeaderButtons[1])
            {
                // Clipboard.SetText throws ArgumentNullException for null or empty text.
                Clipboard.SetText(scintilla.Text);
            }
        }

        private void DockPanel2SizeChanged(object sender, EventArgs e)
        {
            // Applies only while SetMergePanelSize is set. The guard skips the SizeChanged that
            // the assignment below raises.
            if (this.SetMergePanelSize && !m_isSettingMergePanelSize)
            {
                // While SetMergePanelSize is set, every outside size change puts the panel back to
                // half the merged view's height.
                m_isSettingMergePanelSize = true;
                try
                {
                    dockPanel2.Size = new Size(dockPanel2.Width, this.MergedTextUI.Height / 2);
                }
                finally
                {
                    // The finally block clears the guard even if the resize throws.
                    m_isSettingMergePanelSize = false;
                }
            }
        }

        /// <summary>
        /// Replaces the header button images loaded from resources. The null checks cover a call
        /// before InitializeComponent created them.
        /// </summary>
        private void SetIcons()
        {
            if (customHeaderButtonImageOptions1 != null)
                customHeaderButtonImageOptions1.Image = Icons.Diff_Save.Small();
            if (customHeaderButtonImageOptions2 != null)
                customHeaderButtonImageOptions2.Image = Icons.Copy.Small();
        }

        /// <summary>
        /// Connects the merged viewer to the difference view while the merge panel is visible, and
        /// disconnects it when hidden.
        /// </summary>
        private void SetMergedTextUIBinding()
        {
            if (ConfigInstance.IsMergePanelVisible)
            {
                TextDifferenceUI.BindTextViewerTo(this.MergedTextUI.TextViewer);
            }
            else
            {
                TextDifferenceUI.UnbindTextViewerFrom(this.MergedTextUI.TextViewer);
            }
        }

        /// <summary>
        /// Returns start information for the configured external merge tool. An empty FileName
        /// tells GetMergeScript not to start anything.
        /// </summary>
        private ProcessStartInfo SetProcessArgs(string dbScript, string scScript, string reScript)
        {
            var useMergeTool = Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool;
            ProcessStartInfo process = new ProcessStartInfo();
            // The configured tool's path is resolved first. If that gives nothing, a dialog asks
            // the user for it.
            var mtPath = MergeToolHelper.ResolveMergeToolPath(useMergeTool);
            // The branch below runs only when no tool path was resolved, and asks the user for one.
            // When the path is still empty, FileName stays empty and no tool is launched.
            var wasMergeToolSelected = !string.IsNullOrEmpty(mtPath);
            var stopMerge = false;
            if(!wasMergeToolSelected)
            {
                if (string.IsNullOrEmpty(mtPath))
                {
                    // stopMerge reports that the user cancelled the path dialog.
                    mtPath = MergeToolHelper.OpenPathDialog(this, useMergeTool, out stopMerge);
                }

                if(stopMerge)
                {
                    // If user canceled setting the merge tool and default is set to None
                    mtPath = null;
                    GetMergeScript(null, null); // Do regular comparison
                }
                else if (string.IsNullOrEmpty(mtPath))
                {
                    // With no path and no cancel, an empty StartInfo is returned.
                    Logger.Error($"SC merge tool path for '{useMergeTool}' is empty");

                    return process;
                }
            }

            // FileName is set only when the user did not cancel.
            if(!stopMerge)
            {
                process.FileName = mtPath;
            }

            // Argument layout depends on the tool, and ExamDiff takes the repository script first.
            // Any other tool value gets no arguments.
            switch (useMergeTool)
            {
                case MergeTool.KDiff:
                    process.Arguments = $"\"{dbScript}\" \"{scScript}\" -o \"{reScript}\" --L1 Local --L2 Repository";
                    break;
                case MergeTool.BeyComp:
                    process.Arguments = $"\"{dbScript}\" \"{scScript}\" /mergeoutput=\"{reScript}\" /lefttitle=Local /righttitle=Repository /outputtitle=Merged";
                    break;
                case MergeTool.ExamDiff:
                    process.Arguments = $"/merge \"{scScript}\" \"{dbScript}\" /o:\"{reScript}\" /dn1:Repository /dn3:Local /dno:Merged /nh";
                    break;
            }

            return process;
        }

        /// <summary>
        /// Commands are registered by name with nameof, so the bindings follow the property names.
        /// The keys are Ctrl+Z, Ctrl+Y, Ctrl+G, F3 and F4.
        /// </summary>
        private void SetShortcuts()
        {
            ConfigInstance.Shortcuts.RegisterCommand(this.GetType(), MergeDiffCommands.Undo, Keys.Control | Keys.Z);
            ConfigInstance.Shortcuts.RegisterCommand(this.GetType(), MergeDiffCommands.Redo, Keys.Control | Keys.Y);
            ConfigInstance.Shortcuts.RegisterCommand(typeof(MergedSessionUI), nameof(StartGotoLineCommand), Keys.Control | Keys.G);
            Configuration.Configuration.INSTANCE.Shortcuts.RegisterCommand(typeof(MergedSessionUI), nameof(FindNextDiffCommand), Keys.F3);
            Configuration.Configuration.INSTANCE.Shortcuts.RegisterCommand(typeof(MergedSessionUI), nameof(FindPrevDiffCommand), Keys.F4);
        }

        /// <summary>
        /// Raised by the difference reader, possibly off the UI thread, or called directly from
        /// CompareFileDiff with a null sender.
        /// </summary>
        private void wrapper_WorkCompleted(object sender, EventArgs e)
        {
            if (TextDifferenceUI.InvokeRequired)
            {
                // Re-posts itself to the UI thread with the same arguments and returns.
                TextDifferenceUI.BeginInvoke(new Action<object, EventArgs>(wrapper_WorkCompleted), sender, e);

                return;
            }

            // Only DifferentEventArgs carries lines and merge blocks to display.
            if (e is DifferentEventArgs args) // diff mode
            {
                // The view always starts at row 0 here.
                var rowNumber = 0;

                // Raw line counts come from the input, not from the aligned lists, which include
                // placeholder lines.
                var leftLinesCount = DifferenceInputOutput.RawLeftLinesCount;
                var rightLinesCount = DifferenceInputOutput.RawRightLinesCount;

                TextDifferenceUI.LeftTextViewer.RealLineCount = leftLinesCount;
                TextDifferenceUI.RightTextViewer.RealLineCount = rightLinesCount;

                // The ShowDiffsOnly setting decides whether SetInputLines narrows the lists to
                // difference blocks.
                SetInputLines(args.DiffsLeft, args.DiffsRight, args.MergedBlocks, m_colorizeBackground,
                    Configuration.Configuration.INSTANCE.ShowDiffsOnly, rowNumber);
            }

            // A reader sender supplies its own input for counting and is then disposed. A null
            // sender after loading from file counts from the loaded input.
            var diffReader = sender as IDifferenceReader;
            if (diffReader != null)
            {
                CalculateLineDiffs(diffReader.DiffIO);

                // Diff reader won't be used after this
                diffReader.Dispose();
            }
            else if (DifferenceInputOutput is FileDifferenceInputOutput)
            {
                CalculateLineDiffs(DifferenceInputOutput);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Detaches from configuration events, so later changes no longer reach a disposed
            // control.
            if (disposing)
            {
                ConfigInstance.PropertyChanged -= Configuration_PropertyChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: TextDifferenceUI fills the control, dockPanel2 ("Merge view") is
        /// docked at the bottom and holds MergedTextUI with Save and Copy header buttons, and a
        /// hidden findPanel sits below. SetIcons later replaces the button images loaded here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.customHeaderButtonImageOptions1 = new DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergedSessionUI));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.customHeaderButtonImageOptions2 = new DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.TextDifferenceUI = new TextDifferencesUI();
            this.MergedTextUI = new MergedTextUI();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.findPanel = new FindPanel();
            this.dockPanel3 = new DevExpress.XtraBars.Docking.DockPanel();
            this.document1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document(this.components);
            this.documentGroup1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup(this.components);
            this.document4 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanel2.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.dockPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.document1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.document4)).BeginInit();
            this.SuspendLayout();
            // 
            // TextDifferenceUI
            // 
            this.TextDifferenceUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextDifferenceUI.InputLinesChanged = false;
            this.TextDifferenceUI.LeftWindowWidth = 577;
            this.TextDifferenceUI.Location = new System.Drawing.Point(0, 0);
            this.TextDifferenceUI.Name = "TextDifferenceUI";
            this.TextDifferenceUI.RightWindowWidth = 676;
            this.TextDifferenceUI.Size = new System.Drawing.Size(1297, 226);
            this.TextDifferenceUI.SplitterWeight = 0.4604948124501197D;
            this.TextDifferenceUI.TabIndex = 0;
            // 
            // MergedTextUI
            // 
            this.MergedTextUI.AllowTextChanges = false;
            this.MergedTextUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MergedTextUI.Location = new System.Drawing.Point(0, 0);
            this.MergedTextUI.Name = "MergedTextUI";
            this.MergedTextUI.Size = new System.Drawing.Size(1289, 389);
            this.MergedTextUI.TabIndex = 0;
            // 
            // dockManager1
            // 
            this.dockManager1.DockingOptions.DockPanelInCaptionRegion = DevExpress.Utils.DefaultBoolean.True;
            this.dockManager1.DockingOptions.DockPanelInTabContainerTabRegion = DevExpress.XtraBars.Docking.Helpers.DockPanelInTabContainerTabRegion.DockImmediately;
            this.dockManager1.DockingOptions.HideImmediatelyOnAutoHide = true;
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel2});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "SelsaRen.Common.MergeDiff.UI.FindPanel",
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            this.dockManager1.Sizing += new DevExpress.XtraBars.Docking.SizingEventHandler(this.dockManager1_Sizing);
            // 
            // dockPanel2
            // 
            this.dockPanel2.AllowBorderColorBlending = true;
            this.dockPanel2.Controls.Add(this.dockPanel3_Container);
            this.customHeaderButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("customHeaderButtonImageOptions1.Image")));
            toolTipItem1.Text = "Save merged script to a file";
            superToolTip1.Items.Add(toolTipItem1);
            this.customHeaderButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("customHeaderButtonImageOptions2.Image")));
            toolTipItem2.Text = "Copy merged script to clipboard";
            superToolTip2.Items.Add(toolTipItem2);
            this.dockPanel2.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
            new DevExpress.XtraBars.Docking.CustomHeaderButton("Save", true, this.customHeaderButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, superToolTip1, true, false, true, serializableAppearanceObject1, null, -1),
            new DevExpress.XtraBars.Docking.CustomHeaderButton("Copy", true, this.customHeaderButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, superToolTip2, true, false, true, serializableAppearanceObject2, null, -1)});
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanel2.DockVertical = DevExpress.Utils.DefaultBoolean.True;
            this.dockPanel2.FloatSize = new System.Drawing.Size(192, 86);
            this.dockPanel2.FloatVertical = true;
            this.dockPanel2.ID = new System.Guid("6c7aff93-cd52-414a-b011-d93c0c651f1e");
            this.dockPanel2.Location = new System.Drawing.Point(0, 226);
            this.dockPanel2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.OriginalSize = new System.Drawing.Size(1297, 422);
            this.dockPanel2.Size = new System.Drawing.Size(1297, 422);
            this.dockPanel2.Text = "Merge view";
            this.dockPanel2.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.dockPanel2_CustomButtonClick);
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.MergedTextUI);
            this.dockPanel3_Container.Location = new System.Drawing.Point(4, 29);
            this.dockPanel3_Container.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(1289, 389);
            this.dockPanel3_Container.TabIndex = 0;
            // 
            // controlContainer1
            // 
            this.controlContainer1.Location = new System.Drawing.Point(4, 24);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(192, 172);
            this.controlContainer1.TabIndex = 0;
            // 
            // findPanel
            // 
            this.findPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.findPanel.Appearance.Options.UseBackColor = true;
            this.findPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.findPanel.Location = new System.Drawing.Point(0, 648);
            this.findPanel.Margin = new System.Windows.Forms.Padding(0);
            this.findPanel.Name = "findPanel";
            this.findPanel.Size = new System.Drawing.Size(1297, 45);
            this.findPanel.TabIndex = 0;
            this.findPanel.Visible = false;
            // 
            // dockPanel3
            // 
            this.dockPanel3.Controls.Add(this.controlContainer1);
            this.dockPanel3.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            this.dockPanel3.FloatLocation = new System.Drawing.Point(141, 412);
            this.dockPanel3.FloatVertical = true;
            this.dockPanel3.ID = new System.Guid("ac37639b-66ab-4b62-aa5b-f8dce9880627");
            this.dockPanel3.Location = new System.Drawing.Point(0, 0);
            this.dockPanel3.Name = "dockPanel3";
            this.dockPanel3.OriginalSize = new System.Drawing.Size(200, 74);
            this.dockPanel3.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanel3.SavedIndex = 0;
            this.dockPanel3.Size = new System.Drawing.Size(200, 200);
            this.dockPanel3.Text = "dockPanel3";
            // 
            // document1
            // 
            this.document1.Caption = "Comparison view";
            this.document1.ControlName = "dockPanel1";
            this.document1.FloatLocation = new System.Drawing.Point(521, 339);
            this.document1.FloatSize = new System.Drawing.Size(200, 200);
            // 
            // document4
            // 
            this.document4.Caption = "panelContainer1";
            this.document4.ControlName = "panelContainer1";
            this.document4.FloatLocation = new System.Drawing.Point(565, 448);
            this.document4.FloatSize = new System.Drawing.Size(200, 200);
            // 
            // MergedSessionUI
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.TextDifferenceUI);
            this.Controls.Add(this.dockPanel2);
            this.Controls.Add(this.findPanel);
            this.Name = "MergedSessionUI";
            this.Size = new System.Drawing.Size(1297, 693);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            this.dockPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.document1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.document4)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
