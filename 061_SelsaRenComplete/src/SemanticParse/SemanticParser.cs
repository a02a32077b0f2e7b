/*
 * Sets up the SQL editor language. It loads the dynamic language definition from a resource in an
 * assembly in the application's startup folder and inherits the outlining rules of
 * OutlineSqlParser. The constructor recolours the variable style and adds highlighting styles,
 * plus matching lexical pattern groups, for user object and system function token kinds. It then
 * registers auto-replace and key-press triggers.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace SelsaRen.Complete.SemanticParse
{
    public class SemanticParser : OutlineSqlParser
    {
        static readonly string COMMONLIB2_LOCATION = Path.Combine(Application.StartupPath, "SelsaRen.Common.CommonLib2.dll");
        const string SQL_LANGUAGE_DEFINITION_PATH = "SelsaRen.Common.UI.Forms.ScriptShower.SQLEditor.xml";

        /// <summary>
        /// Adds a style with the given name and foreground colour, no background colour, both
        /// DefaultableBoolean flags False and a dashed line style.
        /// </summary>
        void HelperStyles(string name, Color color)
        {
            HighlightingStyles.Add(new HighlightingStyle(name, string.Empty, color, Color.Empty, ActiproSoftware.ComponentModel.DefaultableBoolean.False, ActiproSoftware.ComponentModel.DefaultableBoolean.False, HighlightingStyleLineStyle.Dash));
        }
        /// <summary>
        /// Inserts the group at index 0 so it is tried before the definition's own groups. The
        /// style is looked up by name, so HelperStyles must add it first, and ils must be a
        /// DynamicLexicalState for the cast to yield a group list.
        /// </summary>
        void HelperLexpat(ILexicalState ils, string gname, string sname)
        {
            LexicalPatternGroup g = new LexicalPatternGroup(LexicalPatternType.Explicit, gname, HighlightingStyles[sname], gname, @"{NonWordMacro}|\z");
            (ils as DynamicLexicalState).LexicalPatternGroups.Insert(0, g);

        }

        /// <summary>
        /// Registers the triggers, each limited to the default lexical state: an auto-replace
        /// trigger that fires on space, punctuation, brackets and carriage return, and key-press
        /// triggers for "(", "," and tab (character 9).
        /// </summary>
        void AddCustomTriggers()
        {
            AutoReplaceTrigger autoReplaceTrigger = new AutoReplaceTrigger("AutoReplaceTrigger", CharClass.None);
            char[] chars = new char[] { ' ', '.', ',', '=', '(', ')', '[', ']', '\r' };
            foreach(char character in chars)
                autoReplaceTrigger.Characters.Add(character); 
            autoReplaceTrigger.ValidLexicalStates.Add(DefaultLexicalState);
            Triggers.Add(autoReplaceTrigger);
            
            KeyPressTrigger openBracketTrigger = new KeyPressTrigger("OpenBracketTrigger", false, '(');
            openBracketTrigger.ValidLexicalStates.Add(DefaultLexicalState);
            Triggers.Add(openBracketTrigger);

            KeyPressTrigger keyPressTrigger = new KeyPressTrigger("CommaTrigger", false, ',');
            keyPressTrigger.ValidLexicalStates.Add(DefaultLexicalState);
            Triggers.Add(keyPressTrigger);

            KeyPressTrigger keyPressTrigger2 = new KeyPressTrigger("TabTrigger", false, (char)9);
            keyPressTrigger2.ValidLexicalStates.Add(DefaultLexicalState);
            Triggers.Add(keyPressTrigger2);
        }

        #region constructors

        /// <summary>
        /// The definition is loaded from the assembly at COMMONLIB2_LOCATION, in the startup
        /// folder. IsUpdating wraps the style and pattern changes so they are
        /// applied together.
        /// </summary>
        public SemanticParser()
            : base(System.Reflection.Assembly.LoadFrom(COMMONLIB2_LOCATION), SQL_LANGUAGE_DEFINITION_PATH)
        {
            IsUpdating = true;

            // VariableStyle comes from the loaded definition and is only recoloured; the styles
            // added after it are new, and the pattern groups below refer to them by name.
            HighlightingStyles["VariableStyle"].ForeColor = Color.DarkGreen;
            HelperStyles("UserTableStyle", Color.Navy);
            HelperStyles("UserViewStyle", Color.DarkGreen);
            HelperStyles("UserFunctionStyle", Color.Magenta);
            HelperStyles("UserProcedureStyle", Color.Magenta);
            HelperStyles("UserDataTypeStyle", Color.DarkGray);
            HelperStyles("UserSchemaStyle", Color.RoyalBlue);
            HelperStyles("UserCustomStyle", Color.LightSteelBlue);
            HelperStyles("SystemFunctionsStyle", Color.Maroon);

            HelperLexpat(DefaultLexicalState, "UserTableToken", "UserTableStyle");
            HelperLexpat(DefaultLexicalState, "UserViewToken", "UserViewStyle");
            HelperLexpat(DefaultLexicalState, "UserFunctionToken", "UserFunctionStyle");
            HelperLexpat(DefaultLexicalState, "UserProcedureToken", "UserProcedureStyle");
            HelperLexpat(DefaultLexicalState, "UserDataTypeToken", "UserDataTypeStyle");
            HelperLexpat(DefaultLexicalState, "UserSchemaToken", "UserSchemaStyle");
            HelperLexpat(DefaultLexicalState, "UserCustomToken", "UserCustomStyle");
            HelperLexpat(DefaultLexicalState, "SystemFunctionsToken", "SystemFunctionsStyle");

            AddCustomTriggers();
            IsUpdating = false;
        }

        #endregion
    }
}
