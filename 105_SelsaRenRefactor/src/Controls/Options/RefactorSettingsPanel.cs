/*
 * Builds a settings panel for formatting profiles on top of AxSettingsPanel. StoreProfile and
 * FetchProfile pass a FormattingOptions instance to the base class's object-typed profile methods.
 * Four walkers attach common events, detach them, reset colors and validate numeric values. Each
 * one hands its current scope to the base implementation, then descends into container-like
 * children: table layout panels, panels, both kinds of group box, both halves of a split
 * container, and four custom control types. All four share the same traversal and the same
 * log-and-rethrow error handling, so a container type added to one should be added to the others.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;
using SelsaRen.Refactor.Controls.Format;

namespace SelsaRen.Refactor.Controls.Options
{
    /// <summary>
    /// Allows setting formatting options
    /// </summary>
    public class RefactorSettingsPanel : AxSettingsPanel
    {
        #region Public properties

        /// <summary>
        /// Profile options
        /// </summary>
        public FormattingOptions FormattingOptions { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Allows setting formatting options
        /// </summary>
        public RefactorSettingsPanel()
        {
            // Starts with a default instance so the property is never null right after
            // construction; callers can replace it through the public setter.
            FormattingOptions = new FormattingOptions();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Stores current settings into profile
        /// </summary>
        public virtual void StoreProfile(ref FormattingOptions fo)
        {
            // A ref argument must be a variable of exactly the parameter's type, so the options
            // are held in a local object first; if the base reassigns so, that new reference is
            // not written back to fo.
            object so = fo;
            base.StoreProfile(ref so);
        }

        /// <summary>
        /// Sets current profile as active one
        /// </summary>
        /// <param name="fo">Profile to be set as active</param>
        public virtual void FetchProfile(FormattingOptions fo)
        {
            // Passing an object-typed variable makes overload resolution pick the base
            // FetchProfile(object) instead of this FormattingOptions overload, which would
            // otherwise recurse into itself.
            object so = fo;
            FetchProfile(so);
        }

        #endregion

        #region protected methods
        /// <summary>
        /// Recursively assigns all common events to generic controls
        /// </summary>
        /// <param name="sender">Source control to start from, if not provided base is a container itself</param>
        protected override void AssignCommonEvents(Control sender = null)
        {
            // Every recursive frame has its own catch that logs and rethrows, so one exception is
            // logged once per level it unwinds through; a failure two containers below the top
            // call is logged three times.
            try
            {
                // The base runs first, with the same sender, which may be null, before this class
                // walks the nested containers of that scope.
                base.AssignCommonEvents(sender);
                Control scope;

                //by default use container itself as scope
                if (sender == null)
                {
                    // A null sender marks the top-level call, and only that call subscribes the
                    // first child's MouseEnter handler.
                    scope = this;
                    //Add special empty group-box
                    if (Controls.Count > 0)
                    {
                        // The Count check keeps an empty panel from throwing on Controls[0].
                        // Removing before adding leaves exactly one subscription even when this
                        // method runs repeatedly, because removing a handler that is not attached
                        // does nothing.
                        this.Controls[0].MouseEnter -= new EventHandler(OnMouseEnter);
                        this.Controls[0].MouseEnter += new EventHandler(OnMouseEnter);
                    }
                }
                //otherwise start with next level
                else
                {
                    scope = sender;

                    // Only nested scopes reach this branch, so the panel itself never gets
                    // NumUpDownDeselect. Scopes that implement IAxIntUpDown are skipped. Every
                    // other scope gets the same remove-then-add treatment as the MouseEnter
                    // handler, which keeps one subscription per scope.
                    if (!(scope is IAxIntUpDown))
                    {
                        scope.MouseClick -= new MouseEventHandler(NumUpDownDeselect);
                        scope.MouseClick += new MouseEventHandler(NumUpDownDeselect);
                    }
                }
                
                //foreach nested control, recursively call again
                foreach (Control c in scope.Controls)
                {
                    // The type tests run in order and the first match wins through continue.
                    // TableLayoutPanel derives from Panel, so either branch would give the same
                    // recursive call. Children matching none of the types, such as text boxes or a
                    // TabControl, are not descended into.
                    var tableLayoutPanel = c as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        AssignCommonEvents(tableLayoutPanel);
                        continue;
                    }
                    var panel = c as Panel;
                    if (panel != null)
                    {
                        AssignCommonEvents(panel);
                        continue;
                    }
                    // The third-party group box is checked by its full type name; it gets the same
                    // treatment as the standard GroupBox below.
                    var uiGroupBox = c as Janus.Windows.EditControls.UIGroupBox;
                    if (uiGroupBox != null)
                    {
                        AssignCommonEvents(uiGroupBox);
                        continue;
                    }
                    var groupBox = c as GroupBox;
                    if (groupBox != null)
                    {
                        AssignCommonEvents(groupBox);
                        continue;
                    }
                    // A SplitContainer is not itself passed as a scope, so the base never sees it
                    // and it gets no MouseClick handler; only its two SplitterPanels are walked.
                    var splitContainer = c as SplitContainer;
                    if (splitContainer != null)
                    {
                        AssignCommonEvents(splitContainer.Panel1);
                        AssignCommonEvents(splitContainer.Panel2);
                        continue;
                    }
                    // The custom composite controls are treated as containers so that the numeric
                    // and other inputs inside them are reached too.
                    var parenthesisControl = c as ParenthesisContol;
                    if (parenthesisControl != null)
                    {
                        AssignCommonEvents(parenthesisControl);
                        continue;
                    }
                    var expressionPanel = c as ExpressionPanel;
                    if (expressionPanel != null)
                    {
                        AssignCommonEvents(expressionPanel);
                        continue;
                    }
                    var listsControl = c as ListsControl;
                    if (listsControl != null)
                    {
                        AssignCommonEvents(listsControl);
                        continue;
                    }
                    // As the last case, this one needs no continue; a child that fails this test
                    // is simply left alone.
                    var listsParenthesisControl = c as ListsParenthesisControl;
                    if (listsParenthesisControl != null)
                        AssignCommonEvents(listsParenthesisControl);
                }
            }
            catch (Exception e)
            {
                // The exception is logged here and then rethrown unchanged, so callers still see
                // the original stack trace.
                RefactorLogger.Instance.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Recursively DeAssign all common events to generic controls
        /// </summary>
        /// <param name="sender">Source control to start from, if not provided base is a container itself</param>
        protected override void DeAssignCommonEvents(Control sender = null)
        {
            // Mirrors AssignCommonEvents frame by frame, so the same exception logging applies at
            // each nesting level.
            try
            {
                // The base detach runs first for this scope, matching the order used when
                // attaching.
                base.DeAssignCommonEvents(sender);
                Control scope;

                //by default use container itself as scope
                if (sender == null)
                {
                    // Only the top-level call touches the first child's MouseEnter handler,
                    // matching where AssignCommonEvents added it.
                    scope = this;
                    //Remove special empty group-box handler
                    if (Controls.Count > 0)
                    {
                        // The handler is removed by an equal delegate (same target and method), so
                        // a freshly created EventHandler detaches the one added earlier.
                        this.Controls[0].MouseEnter -= new EventHandler(OnMouseEnter);
                    }
                }
                //otherwise start with next level
                else
                {
                    scope = sender;

                    // The IAxIntUpDown test and the sender check match the attach side, so the
                    // scopes detached here are exactly those that received NumUpDownDeselect.
                    if (!(scope is IAxIntUpDown))
                        scope.MouseClick -= new MouseEventHandler(NumUpDownDeselect);
                }

                //foreach nested control, recursively call again
                foreach (Control c in scope.Controls)
                {
                    // This type list must stay identical to the one in AssignCommonEvents; a
                    // container visited only on attach would keep its handlers after detaching.
                    var tableLayoutPanel = c as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        DeAssignCommonEvents(tableLayoutPanel);
                        continue;
                    }
                    var panel = c as Panel;
                    if (panel != null)
                    {
                        DeAssignCommonEvents(panel);
                        continue;
                    }
                    var uiGroupBox = c as Janus.Windows.EditControls.UIGroupBox;
                    if (uiGroupBox != null)
                    {
                        DeAssignCommonEvents(uiGroupBox);
                        continue;
                    }
                    var groupBox = c as GroupBox;
                    if (groupBox != null)
                    {
                        DeAssignCommonEvents(groupBox);
                        continue;
                    }
                    var splitContainer = c as SplitContainer;
                    if (splitContainer != null)
                    {
                        // Both split panels are walked separately, as on the attach side, because
                        // the SplitContainer itself was never a scope.
                        DeAssignCommonEvents(splitContainer.Panel1);
                        DeAssignCommonEvents(splitContainer.Panel2);
                        continue;
                    }
                    var parenthesisControl = c as ParenthesisContol;
                    if (parenthesisControl != null)
                    {
                        DeAssignCommonEvents(parenthesisControl);
                        continue;
                    }
                    var expressionPanel = c as ExpressionPanel;
                    if (expressionPanel != null)
                    {
                        DeAssignCommonEvents(expressionPanel);
                        continue;
                    }
                    var listsControl = c as ListsControl;
                    if (listsControl != null)
                    {
                        DeAssignCommonEvents(listsControl);
                        continue;
                    }
                    var listsParenthesisControl = c as ListsParenthesisControl;
                    if (listsParenthesisControl != null)
                        DeAssignCommonEvents(listsParenthesisControl);
                }
            }
            catch (Exception e)
            {
                // Logged and rethrown at every level, the same as the attach walker.
                RefactorLogger.Instance.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Resets all controls colors
        /// </summary>
        /// <param name="sender">Source control to start from, if not provided base use container itself</param>
        public override void ResetColors(Control sender = null)
        {
            // Public, unlike the other walkers, so callers outside the class can reset colors from
            // any subtree by passing its root.
            try
            {
                // The base reset runs before the children, so a container is reset before any of
                // its nested containers.
                base.ResetColors(sender);
                Control scope;

                //by default use container itself as scope
                if (sender == null)
                    scope = this;
                //otherwise start with next level
                else
                    scope = sender;

                //foreach nested control, recursively call again
                foreach (Control c in scope.Controls)
                {
                    // Same traversal as the event walkers: the first matching container type
                    // recurses, and everything else is left to the base call made for its parent
                    // scope.
                    var tableLayoutPanel = c as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        ResetColors(tableLayoutPanel);
                        continue;
                    }
                    var panel = c as Panel;
                    if (panel != null)
                    {
                        ResetColors(panel);
                        continue;
                    }
                    var uiGroupBox = c as Janus.Windows.EditControls.UIGroupBox;
                    if (uiGroupBox != null)
                    {
                        ResetColors(uiGroupBox);
                        continue;
                    }
                    var groupBox = c as GroupBox;
                    if (groupBox != null)
                    {
                        ResetColors(groupBox);
                        continue;
                    }
                    // Each half of a split container is reset as a separate scope.
                    var splitContainer = c as SplitContainer;
                    if (splitContainer != null)
                    {
                        ResetColors(splitContainer.Panel1);
                        ResetColors(splitContainer.Panel2);
                        continue;
                    }
                    var parenthesisControl = c as ParenthesisContol;
                    if (parenthesisControl != null)
                    {
                        ResetColors(parenthesisControl);
                        continue;
                    }
                    var expressionPanel = c as ExpressionPanel;
                    if (expressionPanel != null)
                    {
                        ResetColors(expressionPanel);
                        continue;
                    }
                    var listsControl = c as ListsControl;
                    if (listsControl != null)
                    {
                        ResetColors(listsControl);
                        continue;
                    }
                    var listsParenthesisControl = c as ListsParenthesisControl;
                    if (listsParenthesisControl != null)
                        ResetColors(listsParenthesisControl);
                }
            }
            catch (Exception e)
            {
                // Logged, then rethrown so the caller's reset is interrupted rather than silently
                // partial.
                RefactorLogger.Instance.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Validates all numeric controls
        /// </summary>
        /// <param name="sender">Source control to start from, if not provided base is a container itself</param>
        protected override void ValidateNumUpDownValues(Control sender = null)
        {
            // Validation follows the same depth-first order as ResetColors, so numeric controls
            // are checked parent scope first, then nested containers in child order.
            try
            {
                // The base validation handles the controls of this scope; the loop below only
                // finds deeper scopes for it.
                base.ValidateNumUpDownValues(sender);
                Control scope;

                //by default use container itself as scope
                if (sender == null)
                    scope = this;
                //otherwise start with next level
                else
                    scope = sender;

                //foreach nested control, recursively call again
                foreach (Control c in scope.Controls)
                {
                    // A numeric control inside a container type not listed here, such as a
                    // TabControl page, is never reached by this walk.
                    var tableLayoutPanel = c as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        ValidateNumUpDownValues(tableLayoutPanel);
                        continue;
                    }
                    var panel = c as Panel;
                    if (panel != null)
                    {
                        ValidateNumUpDownValues(panel);
                        continue;
                    }
                    var uiGroupBox = c as Janus.Windows.EditControls.UIGroupBox;
                    if (uiGroupBox != null)
                    {
                        ValidateNumUpDownValues(uiGroupBox);
                        continue;
                    }
                    var groupBox = c as GroupBox;
                    if (groupBox != null)
                    {
                        ValidateNumUpDownValues(groupBox);
                        continue;
                    }
                    var splitContainer = c as SplitContainer;
                    if (splitContainer != null)
                    {
                        ValidateNumUpDownValues(splitContainer.Panel1);
                        ValidateNumUpDownValues(splitContainer.Panel2);
                        continue;
                    }
                    // The custom composite controls are searched too, since they may hold their
                    // own numeric inputs.
                    var parenthesisControl = c as ParenthesisContol;
                    if (parenthesisControl != null)
                    {
                        ValidateNumUpDownValues(parenthesisControl);
                        continue;
                    }
                    var expressionPanel = c as ExpressionPanel;
                    if (expressionPanel != null)
                    {
                        ValidateNumUpDownValues(expressionPanel);
                        continue;
                    }
                    var listsControl = c as ListsControl;
                    if (listsControl != null)
                    {
                        ValidateNumUpDownValues(listsControl);
                        continue;
                    }
                    var listsParenthesisControl = c as ListsParenthesisControl;
                    if (listsParenthesisControl != null)
                        ValidateNumUpDownValues(listsParenthesisControl);
                }
            }
            catch (Exception e)
            {
                // A validation failure is logged at each nesting level and then passed up to the
                // caller.
                RefactorLogger.Instance.Exception(e);
                throw;
            }
        }
        #endregion
    }
}
