/*
 * Wraps an Actipro SyntaxEditor for SQL text and adds template tags: brace-delimited words such as
 * {Name} that are highlighted black on yellow and offered in a completion list when '{' is typed.
 * The constructor builds one explicit pattern group for the default lexical state. On load, the
 * language definition is read from an embedded XML resource, each non-default state gets its own
 * tag group, and regex patterns are edited so they stop before '{'. SetPatternTags refills these
 * groups, and editor events are passed on to the public delegate fields and the optional context
 * menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Controls
{
    public class AxSqlEditor : UserControl
    {
        private const string TemplateTagStyle = "TemplateTagStyle";
        private const string TemplateTagDefaultToken = "TemplateTagDefaultToken";
        private const string TemplateTagPattern = "TemplateTagPattern";
        private const string TemplateTagTrigger = "TemplateTagTrigger";
        /// <summary>
        /// Image index given to each completion item; it indexes SyntaxEditor.ReflectionImageList.
        /// </summary>
        private const int TemplateTagImageIndex = 51;

		/// <summary>
		/// Holds the tag patterns for the default state and is also the source of the completion
		/// list. It exists before the language is loaded, so tags can be set before OnLoad.
		/// </summary>
		private readonly LexicalPatternGroup patternGroup;
		private DynamicSyntaxLanguage language;
		private Janus.Windows.UI.CommandBars.UIContextMenu contextMenu;

		/// <summary>
		/// These are public delegate fields rather than events. Both are raised with this control
		/// as sender and EventArgs.Empty, so the editor's own event arguments are not passed on.
		/// </summary>
		public System.EventHandler ModifiedChanged;
		public System.EventHandler DocumentTextChanged;

        private IContainer components;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor;

        /// <summary>
        /// Creates a new SqlEditor
        /// </summary>
        public AxSqlEditor()
        {
            InitializeComponent();

			patternGroup = new ActiproSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternGroup(
				LexicalPatternType.Explicit,
				TemplateTagDefaultToken,
				new ActiproSoftware.SyntaxEditor.HighlightingStyle(
					TemplateTagStyle,
					null,
					Color.Black,
					Color.Yellow));
			patternGroup.Key = TemplateTagPattern;
			// The look-ahead accepts a tag only when the next character is not '}' or the input
			// has ended.
			patternGroup.LookAheadPattern = "[^}]|\\z";
        }

        #region Overrides

		/// <summary>
		/// Processes the <see cref="E:System.Windows.Forms.Control.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The language is built on load, not in the constructor. Until then language is null,
			// and SetPatternTags only fills patternGroup.
			InitializeLanguage();
		}
        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the language.
        /// </summary>
        private void InitializeLanguage()
        {
            language =
                DynamicSyntaxLanguage.LoadFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.SQLEditor.xml"), 0);

            // IsUpdating brackets the batch of language changes and is reset to false before the
            // language is assigned to the document.
            language.IsUpdating = true;
            language.HighlightingStyles.Add(patternGroup.HighlightingStyle);
            ((DynamicLexicalState)language.DefaultLexicalState).LexicalPatternGroups.Add(patternGroup);
            // The trigger fires when '{' is typed. It is made valid in every lexical state below,
            // not only the default one.
            var trigger = new KeyPressTrigger(TemplateTagTrigger, false, '{');

            foreach (DynamicLexicalState state in language.LexicalStates)
            {
                trigger.ValidLexicalStates.Add(state);

                // The default state already holds patternGroup itself. Every other state has its
                // regex patterns adjusted and gets a separate group with the same key and
                // highlighting style.
                if (state != language.DefaultLexicalState)
                {
                    foreach (LexicalPatternGroup group in state.LexicalPatternGroups)
                    {
                        if (group.PatternType == LexicalPatternType.Regex)
                        {
                            foreach (LexicalPattern pattern in group)
                                RebuildPattern(pattern);
                        }
                    }

                    // The new group starts empty, so tags set before load reach only the default
                    // state until SetPatternTags is called again.
                    LexicalPatternGroup newGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, TemplateTagDefaultToken, patternGroup.HighlightingStyle);
                    newGroup.Key = TemplateTagPattern;
                    newGroup.LookAheadPattern = "[^}]|\\z";
                    state.LexicalPatternGroups.Add(newGroup);
                }
            }
            language.Triggers.Add(trigger);

            language.IsUpdating = false;

            // The language is assigned last, so the document receives the finished definition.
            syntaxEditor.Document.Language = language;
        }

        /// <summary>
        /// Makes a regex pattern also stop at '{', so a tag can begin inside text the pattern would
        /// otherwise consume. If the pattern has a negated class, '{' is inserted before the
        /// class's closing bracket. For example, "'[^']*'" finds "[^" at 1 and ']' at 4, has no '{'
        /// in between, and becomes "'[^'{]*'". Only the first negated class is changed.
        /// </summary>
        private static void RebuildPattern(LexicalPattern pattern)
        {
            int index = pattern.Pattern.IndexOf("[^");
            // A pattern without a negated class instead has its {NonLineTerminatorMacro} reference
            // replaced by a class that excludes CR, LF, the Unicode line and paragraph separators,
            // and '{'.
            if (index > -1)
            {
                int endIndex = pattern.Pattern.IndexOf("]", index);

                // A ']' preceded by a backslash is escaped, so the search moves on to the next
                // ']'. When no character follows it, the loop stops on the escaped bracket.
                while (endIndex > 0)
                {
                    if (pattern.Pattern[endIndex - 1] == '\\' && (pattern.Pattern.Length > endIndex + 1))
                        endIndex = pattern.Pattern.IndexOf(']', endIndex + 1);
                    else
                        break;
                }

                int braceIndex = pattern.Pattern.IndexOf("{", index);
                // Nothing is inserted when no ']' was found or a '{' already lies inside the
                // class. braceIndex is -1 when no '{' follows at all, and that passes the test.
                if (endIndex > 0 && (braceIndex < index || braceIndex > endIndex))
                {
                    pattern.Pattern = pattern.Pattern.Insert(endIndex, "{");
                }
            }
            else
                pattern.Pattern = pattern.Pattern.Replace("{NonLineTerminatorMacro}", @"[^\r\n\u2028\u2029{]");
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether DefaultContextMenu is enabled.
        /// </summary>
        public bool DefaultContextMenuEnabled
        {
            get
            {
                return syntaxEditor.DefaultContextMenuEnabled;
            }
            set
            {
                syntaxEditor.DefaultContextMenuEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether document is in a read only mode.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return syntaxEditor.Document.ReadOnly;
            }
            set
            {
                syntaxEditor.Document.ReadOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public override string Text
        {
            get
            {
                return syntaxEditor.Text;
            }
            set
            {
                syntaxEditor.Text = value;
            }
        }

        public bool IsTextModified
        {
            get
            {
                // Reflects the document's Modified flag; changes to that flag are reported through
                // ModifiedChanged.
                return syntaxEditor.Document.Modified;
            }
        }

        /// <summary>
        /// Gets or sets selected text. 
        /// </summary>
        public string SelectedText
        {
            get
            {
                return syntaxEditor.SelectedView.SelectedText;
            }
            set
            {
                syntaxEditor.SelectedView.SelectedText = value;
            }
        }

        /// <summary>
        /// Gets or sets context menu for the syntax editor.
        /// </summary>
        public Janus.Windows.UI.CommandBars.UIContextMenu UIContextMenu
        {
            get
            {
                return contextMenu;
            }
            set
            {
                // The menu is only stored here. syntaxEditor_ContextMenuRequested shows it at the
                // location the editor reports.
                contextMenu = value;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Inserts text into the editor.
        /// </summary>
        /// <param name="text">Text to insert</param>
        public void InsertText(string text)
        {
            // Inserts the text at the caret's offset directly in the document.
            syntaxEditor.Document.InsertText(DocumentModificationType.InsertText, syntaxEditor.Caret.Offset, text);
        }

        /// <summary>
        /// Selects the whole text.
        /// </summary>
        public void SelectAll()
        {
            syntaxEditor.SelectedView.Selection.SelectAll();
        }

		/// <summary>
		/// Sets pattern tags.
		/// </summary>
		/// <param name="tags">New value for the tags.</param>
		public void SetPatternTags(string[] tags)
		{
			try
			{
				// Once the language is loaded, the whole update is batched, and the finally block
				// ends the batch even when a tag fails validation.
				if (language != null)
					language.IsUpdating = true;

				while (patternGroup.Count > 0)
					patternGroup.Clear();

				// tags must not be null. A tag that fails ValidateTag throws after the earlier
				// tags were already added to patternGroup, and the per-state groups are then left
				// as they were.
				foreach (string tag in tags)
				{
					ValidateTag(tag);
					patternGroup.Add(new ActiproSoftware.SyntaxEditor.Addons.Dynamic.LexicalPattern(tag));
				}

				if (language != null)
				{
					foreach (DynamicLexicalState state in language.LexicalStates)
					{
						// Only states that received a group in InitializeLanguage are refilled;
						// the default state is served by patternGroup.
						if (state != language.DefaultLexicalState && state.LexicalPatternGroups.Contains(TemplateTagPattern))
						{
							state.LexicalPatternGroups[TemplateTagPattern].Clear();
							// Each state gets new LexicalPattern objects rather than the ones held
							// in patternGroup.
							foreach (string tag in tags)
								state.LexicalPatternGroups[TemplateTagPattern].Add(new ActiproSoftware.SyntaxEditor.Addons.Dynamic.LexicalPattern(tag));
						}
					}
				}
			}
			finally
			{
				if (language != null)
					language.IsUpdating = false;
			}
		}

		private void ValidateTag(string tag)
		{
			// A tag such as {Name} passes, while Name or {Name fails with ApplicationException. A
			// null tag throws NullReferenceException here.
			if (!tag.StartsWith("{") || !tag.EndsWith("}"))
				throw new System.ApplicationException("Pattern tag should start with '{' and end with '}'.");
		}
		#endregion

		#region Event handlers

        /// <summary>
        /// Handles the TriggerActivated event of the syntaxEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActiproSoftware.SyntaxEditor.TriggerEventArgs"/> instance containing the event data.</param>
        private void syntaxEditor_TriggerActivated(object sender, TriggerEventArgs e)
        {
            // Only the '{' trigger is handled; other trigger keys are ignored.
            if (e.Trigger.Key == TemplateTagTrigger)
                ShowTemplateTags();
        }

        /// <summary>
        /// Shows the template tags.
        /// </summary>
        private void ShowTemplateTags()
        {
            // The list is rebuilt on every '{' from the current patternGroup, so it reflects the
            // last SetPatternTags call.
            syntaxEditor.IntelliPrompt.MemberList.Clear();
            syntaxEditor.IntelliPrompt.MemberList.ImageList = ActiproSoftware.SyntaxEditor.SyntaxEditor.ReflectionImageList;
            syntaxEditor.IntelliPrompt.MemberList.HideOnParentFormDeactivate = true;
            syntaxEditor.IntelliPrompt.MemberList.MatchBasedOnItemPreText = true;

            foreach (ActiproSoftware.SyntaxEditor.Addons.Dynamic.LexicalPattern pattern in patternGroup)
            {
                // For {Name}, the item text becomes Name and its completion text becomes Name},
                // because the '{' that fired the trigger is already in the document.
                // MatchBasedOnItemPreText matches typed text against that completion text.
                string tagName = pattern.Pattern.TrimStart(new char[] { '{' });
                tagName = tagName.TrimEnd(new char[] { '}' });

                ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem item = new IntelliPromptMemberListItem(tagName, TemplateTagImageIndex);

                item.AutoCompletePreText = tagName + "}";
                syntaxEditor.IntelliPrompt.MemberList.Add(item);
            }
            // With no tags, the list is not shown.
            if (syntaxEditor.IntelliPrompt.MemberList.Count > 0)
                syntaxEditor.IntelliPrompt.MemberList.Show();
        }

        /// <summary>
        /// Handles the ContextMenuRequested event of the syntaxEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActiproSoftware.SyntaxEditor.ContextMenuRequestEventArgs"/> instance containing the event data.</param>
        private void syntaxEditor_ContextMenuRequested(object sender, ContextMenuRequestEventArgs e)
        {
            // When no menu has been set, nothing is shown.
            if (contextMenu != null)
                contextMenu.Show(syntaxEditor, e.MenuLocation);
        }

		/// <summary>
		/// Syntax editor modification changed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void syntaxEditor_DocumentModifiedChanged(object sender, System.EventArgs e)
		{
			if (ModifiedChanged != null)
				ModifiedChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Document text changed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void syntaxEditor_DocumentTextChanged(object sender, ActiproSoftware.SyntaxEditor.DocumentModificationEventArgs e)
		{
			if (DocumentTextChanged != null)
				DocumentTextChanged(this, System.EventArgs.Empty);
		}

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Document document = new Document();
            syntaxEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            SuspendLayout();

            // syntaxEditor
            syntaxEditor.Dock = DockStyle.Fill;
            document.FooterText = null;
            document.HeaderText = null;
            syntaxEditor.Document = document;
            syntaxEditor.Location = new Point(0, 0);
            syntaxEditor.Name = "syntaxEditor";
            syntaxEditor.Size = new Size(291, 253);
            syntaxEditor.TabIndex = 0;
            syntaxEditor.DocumentTextChanged += new DocumentModificationEventHandler(syntaxEditor_DocumentTextChanged);
            syntaxEditor.ContextMenuRequested += new ContextMenuRequestEventHandler(syntaxEditor_ContextMenuRequested);
            syntaxEditor.TriggerActivated += new TriggerEventHandler(syntaxEditor_TriggerActivated);
            syntaxEditor.DocumentModifiedChanged += new System.EventHandler(syntaxEditor_DocumentModifiedChanged);

            // AxSqlEditor
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(syntaxEditor);
            Name = "AxSqlEditor";
            Size = new Size(291, 253);
            ResumeLayout(false);
        }
    }
}
