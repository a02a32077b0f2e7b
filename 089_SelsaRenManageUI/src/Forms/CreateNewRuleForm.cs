/*
 * Provides a dialog that creates, edits or clones a rule and stores it as a namespaced XML Rule
 * element. Each constructor first fills the editor's combo boxes through FormLoad. GetData then
 * picks the backing file and loads it into doc. Editing a rule with an ID below 1000 uses an
 * encrypted rules file; every other case uses the plain user rules file. For edit and clone,
 * FillForm copies the given rule into the editor control. Pressing OK runs AddRule, which
 * validates the fields, rejects duplicate names, writes the element into doc and saves it to path,
 * then sends a telemetry event for the mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using SelsaRen.Manage.Shared.Classes;
using System.Xml.Linq;
using SelsaRen.Manage.UI.Classes.Enums;
using System.IO;
using SelsaRen.Common.Shared.Objects.Health;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Common.Shared.Objects;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.UI.Forms
{
    /// <summary>
    /// The dialog's state flows in one direction: the constructor sets Mode, path and doc, and
    /// AddRule later reads those same fields. Creating the form with one constructor and saving in
    /// a mode the load did not prepare for is not supported.
    /// </summary>
    public class CreateNewRuleForm : axBaseForm
    {
        /// <summary>
        /// Holds the whole loaded rules document; AddRule edits or extends it in memory and saves
        /// it whole. It stays null when the chosen file does not exist.
        /// </summary>
        private XDocument doc;
        /// <summary>
        /// Key given to StringCipher for both decrypting and re-encrypting the rules file of rules
        /// with an ID below 1000.
        /// </summary>
        private const string PASSPHRASE = "<passphrase>";
        /// <summary>
        /// rule_id of the last Rule element in the user rules file, read by GetData; AddRule
        /// derives the new rule's ID from it.
        /// </summary>
        private int id;
        /// <summary>
        /// Last Rule element of the loaded user document; a new rule is inserted directly after it,
        /// so user rules stay in ID order.
        /// </summary>
        private XElement lastRule;
        private AddEditDeleteCloneEnums Mode;
        private List<XElement> listNames = new List<XElement>();
        /// <summary>
        /// File that AddRule saves to; GetData chooses it from the rule ID and mode.
        /// </summary>
        private string path;
        /// <summary>
        /// The rule being edited or cloned; stays null for the parameterless (add) constructor, so
        /// members that read it need the two-argument constructor.
        /// </summary>
        private EnforceRulePrincipal Rule;
        /// <summary>
        /// Namespace that qualifies every rule element name read or written here; a lookup with an
        /// unqualified name would not match.
        /// </summary>
        private XNamespace name = "http://tempuri.org/DsLaw.xsd";

        /// <summary>
        /// Add mode: no rule is copied into the editor, and GetData(0, Add) only prepares the user
        /// rules file and the next free ID.
        /// </summary>
        public CreateNewRuleForm()
        {
            this.InitializeComponent();
            this.Mode = AddEditDeleteCloneEnums.Add;
            // FormLoad must run before any SelectedIndex is set, because the combo boxes are empty
            // until it adds their items.
            this.FormLoad();
            this.GetData(0, AddEditDeleteCloneEnums.Add);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateNewRuleForm"/> class.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <param name="mode">The mode.</param>
        public CreateNewRuleForm(EnforceRulePrincipal rule, AddEditDeleteCloneEnums mode)
        {
            this.InitializeComponent();
            this.Text = mode == AddEditDeleteCloneEnums.Edit
                ? string.Format(Resources.EditRule, rule.Name)
                : Resources.CloneRule;
            this.Mode = mode;
            this.FormLoad();
            this.Rule = rule;
            this.GetData(rule.ID, mode);
            // The tabs stay visible unless all three hold: edit mode, a rule ID below 1000, and a
            // rule that takes arguments. In that case only the argument values remain editable;
            // for example, editing rule 42 with arguments hides the first four tab pages.
            var displayAll = mode == AddEditDeleteCloneEnums.Edit && rule.ID < 1000 && rule.ISARGUMENTS ? false : true;
            this.FillForm(displayAll);
        }

        /// <summary>
        /// Validates the editor, merges its values into doc and saves the file. Returns true only
        /// when the save succeeds; every failure shows a message and returns false, so the dialog
        /// stays open.
        /// </summary>
        private bool AddRule()
        {
            bool isValidated = ValidateRule();
            if (this.Mode == AddEditDeleteCloneEnums.Edit)
            {
                if (isValidated)
                {
                    List<EnforceRulePrincipal> rules = Controller.Instance.Rules.ToList();
                    // The ID label reads like "APX-1005", so the part after the dash is matched
                    // against rule_id. Single throws if no Rule, or more than one Rule, has that
                    // ID.
                    XElement rule = doc.Descendants(name + "Rule").Single(r => r.Element(name + "rule_id").Value.ToString() == this.ruleDetailsEditControl1.LcIdValue.Text.Split('-')[1]);
                    rule.Element(name + "rule_name").Value = this.ruleDetailsEditControl1.TxtName.Text;
                    // Combo index 0 (Server) is stored as object type 100 and index 1 (Database)
                    // as 1000; FillForm maps them back the same way.
                    rule.Element(name + "rule_objtype").Value = this.ruleDetailsEditControl1.TlEditObjektTypeItem.SelectedIndex == 0 ? "100" : "1000";
                    // Categories are stored one-based: combo index 0 becomes category "1".
                    rule.Element(name + "rule_category").Value = (this.ruleDetailsEditControl1.IcbEditCategoryItem.SelectedIndex + 1).ToString();
                    rule.Element(name + "rule_script").Value = TestApp.Helpers.Tools.CreateDescription(this.ruleDetailsEditControl1.TxtDescription.Text, this.ruleDetailsEditControl1.SQLEditor.Text);
                    rule.Element(name + "rule_desc").Value = this.ruleDetailsEditControl1.TxtDescription.Text;
                    rule.Element(name + "rule_active").Value = "true";
                    // Severity index 0 and 1 are stored as-is, but index 2 (Low) is stored as "4";
                    // FillForm maps ID 4 back to index 2.
                    rule.Element(name + "rule_severity").Value = this.ruleDetailsEditControl1.IcbSeverity.SelectedIndex != 2 ? this.ruleDetailsEditControl1.IcbSeverity.SelectedIndex.ToString() : "4";
                    rule.Element(name + "rule_advice").Value = this.ruleDetailsEditControl1.TxtAdvice.Text;
                    rule.Element(name + "rule_script_lang").Value = this.ruleDetailsEditControl1.IcbEditLanguageItem.SelectedIndex.ToString();
                    // The creation date is taken from the loaded rule so editing keeps it; only
                    // the updated date moves to now. The "s" format gives a sortable ISO-like
                    // timestamp.
                    rule.Element(name + "rule_date_created").Value = string.Format("{0:s}", Rule.DateCreated);
                    rule.Element(name + "rule_date_updated").Value = string.Format("{0:s}", DateTime.Now);
                    rule.Element(name + "rule_sql2005").Value = this.ruleDetailsEditControl1.Ce2005.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2008").Value = this.ruleDetailsEditControl1.Ce2008.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2008R2").Value = this.ruleDetailsEditControl1.Ce2008R2.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2012").Value = this.ruleDetailsEditControl1.Ce2012.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2014").Value = this.ruleDetailsEditControl1.Ce2014.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2016").Value = this.ruleDetailsEditControl1.Ce2016.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2017").Value = this.ruleDetailsEditControl1.Ce2017.Checked.ToString().ToLower();
                    rule.Element(name + "rule_sql2019").Value = this.ruleDetailsEditControl1.Ce2019.Checked.ToString().ToLower();

                    // Older rule elements may lack the argument elements; Element then returns
                    // null and setting Value throws, so the catch appends the element instead. The
                    // same pattern repeats for the next two elements.
                    try
                    {
                        rule.Element(name + "rule_IsArguments").Value = this.ruleDetailsEditControl1.CeEnableArguments.Checked ? "true" : "";
                    }
                    catch
                    {
                        rule.Add(new XElement(name + "rule_IsArguments", this.ruleDetailsEditControl1.CeEnableArguments.Checked ? "true" : ""));
                    }


                    // When arguments are disabled, rule_Arguments is cleared to an empty string
                    // rather than left with its old list.
                    string args = "";
                    if (this.ruleDetailsEditControl1.CeEnableArguments.Checked)
                    {
                        args = DataProcesing();
                    }

                    try
                    {
                        rule.Element(name + "rule_Arguments").Value = args;
                    }
                    catch
                    {
                        rule.Add(new XElement(name + "rule_Arguments", args));
                    }

                    try
                    {
                        rule.Element(name + "rule_ArgDescription").Value = this.ruleDetailsEditControl1.TxtArgumentDescription.Text;
                    }
                    catch
                    {
                        rule.Add(new XElement(name + "rule_ArgDescription", this.ruleDetailsEditControl1.TxtArgumentDescription.Text));
                    }



                    // Rejects a name already used by another rule while allowing the rule to keep
                    // its own name.
                    foreach (var r in rules)
                    {
                        if (r.Name.Equals(this.ruleDetailsEditControl1.TxtName.Text) && r.Name != Rule.Name)
                        {
                            MetroMessage.Info(this, string.Format(Resources.RuleExists, this.ruleDetailsEditControl1.TxtName.Text));
                            return false;
                        }
                    }

                    try
                    {

                        // Rules with an ID below 1000 live in the encrypted file that GetData
                        // decrypted, so the edited document is encrypted again before writing;
                        // user rules are saved as plain XML.
                        if (Rule.ID < 1000)
                        {
                            byte[] dataToEncrypt = StringCipher.Encrypt(doc.ToString(), PASSPHRASE);
                            File.WriteAllBytes(path, dataToEncrypt);
                        }
                        else
                        {
                            doc.Save(path);
                        }


                        // Closing here, before btnOk_Click sets the same result again, means a
                        // successful edit ends the dialog even before telemetry runs.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    catch (Exception)
                    {
                        MetroMessage.Info(this, Resources.ProblemSavingRule);
                        return false;
                    }
                }
                else
                {
                    MetroMessage.Info(this, Resources.AllFieldsMustBeFilled);
                    return false;
                }
            }
            else
            {
                if (isValidated)
                {
                    // Raising any smaller ID to 999 makes user rules start at 1000, keeping them
                    // out of the range below 1000. For example, with no user file id is 0 and the
                    // new rule gets 1000; if the last user rule is 1004 the new one gets 1005.
                    if (id < 1000)
                        id = 999;
                    // The new element carries a fresh GUID and the "APX" prefix. Unlike the edit
                    // branch, the argument list is always built here, even when arguments are
                    // disabled.
                    XElement element = new XElement(name + "Rule",
                      new XElement(name + "rule_id", (id + 1).ToString()),
                      new XElement(name + "rule_guid", Guid.NewGuid()),
                      new XElement(name + "rule_name", this.ruleDetailsEditControl1.TxtName.Text),
                      new XElement(name + "rule_objtype", this.ruleDetailsEditControl1.TlEditObjektTypeItem.SelectedIndex == 0 ? "100" : "1000"),
                      new XElement(name + "rule_category", (this.ruleDetailsEditControl1.IcbEditCategoryItem.SelectedIndex + 1).ToString()),
                      new XElement(name + "rule_script", TestApp.Helpers.Tools.CreateDescription(this.ruleDetailsEditControl1.TxtDescription.Text, this.ruleDetailsEditControl1.SQLEditor.Text)),
                      new XElement(name + "rule_active", "true"),
                      new XElement(name + "rule_severity", this.ruleDetailsEditControl1.IcbSeverity.SelectedIndex != 2 ? this.ruleDetailsEditControl1.IcbSeverity.SelectedIndex.ToString() : "4"),
                      new XElement(name + "rule_advice", this.ruleDetailsEditControl1.TxtAdvice.Text),
                      new XElement(name + "rule_desc", this.ruleDetailsEditControl1.TxtDescription.Text),
                      new XElement(name + "rule_script_lang", this.ruleDetailsEditControl1.IcbEditLanguageItem.SelectedIndex.ToString()),
                      new XElement(name + "rule_date_created", string.Format("{0:s}", DateTime.Now)),
                      new XElement(name + "rule_date_updated", string.Format("{0:s}", DateTime.Now)),
                      new XElement(name + "rule_sql2005", this.ruleDetailsEditControl1.Ce2005.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2008", this.ruleDetailsEditControl1.Ce2008.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2008R2", this.ruleDetailsEditControl1.Ce2008R2.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2012", this.ruleDetailsEditControl1.Ce2012.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2014", this.ruleDetailsEditControl1.Ce2014.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2016", this.ruleDetailsEditControl1.Ce2016.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2017", this.ruleDetailsEditControl1.Ce2017.Checked.ToString().ToLower()),
                      new XElement(name + "rule_sql2019", this.ruleDetailsEditControl1.Ce2019.Checked.ToString().ToLower()),
                      new XElement(name + "rule_idprefix", "APX"),
                      new XElement(name + "rule_IsArguments", this.ruleDetailsEditControl1.CeEnableArguments.Checked ? "true" : ""),
                      new XElement(name + "rule_Arguments", DataProcesing()),
                      new XElement(name + "rule_ArgDescription", this.ruleDetailsEditControl1.TxtArgumentDescription.Text));

                    List<EnforceRulePrincipal> rules = Controller.Instance.Rules.ToList();
                    // For add and clone, any existing rule with the same name blocks the save,
                    // including the rule being cloned, so a clone needs a new name.
                    foreach (var rule in rules)
                        if (rule.Name.Equals(this.ruleDetailsEditControl1.TxtName.Text))
                        {
                            MetroMessage.Info(this, string.Format(Resources.RuleExists, this.ruleDetailsEditControl1.TxtName.Text));
                            return false;
                        }

                    // An existing file means GetData loaded it and set lastRule, so the element is
                    // inserted into that document. Otherwise the folder and a new document with an
                    // Application root are created around the element.
                    if (File.Exists(path))
                    {
                        lastRule.AddAfterSelf(element);
                    }
                    else
                    {
                        string folder = Utils.CommonDataFolder + "\\UserRules";
                        if (!Directory.Exists(folder))
                            Directory.CreateDirectory(folder);

                        var xmlDoc = new XElement("Application", new XAttribute("Name", "SelsaRen Manage"));
                        xmlDoc.Add(element);
                        doc = new XDocument(xmlDoc);
                    }

                    try
                    {
                        doc.Save(path);
                    }
                    catch (Exception ex)
                    {
                        // Taking the element back out of doc means a retried save does not insert
                        // the same rule twice.
                        element.Remove();
                        MetroMessage.Info(this, Resources.ProblemSavingRule + ex.Message);
                        return false;
                    }
                }
                else
                {
                    MetroMessage.Info(this, Resources.AllFieldsMustBeFilled);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Joins the non-empty entries of the argument list with commas. For example, ["a", "",
        /// "b"] first builds "a,b," and the trailing comma is cut to give "a,b". It returns "" when
        /// the list has no data source or holds only empty entries.
        /// </summary>
        private string DataProcesing()
        {
            string args = "";
            if (this.ruleDetailsEditControl1.ArgumentList.DataSource != null)
            {
                foreach (string item in (List<string>)this.ruleDetailsEditControl1.ArgumentList.DataSource)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        args += item + ",";
                    }
                }
                // Any non-empty result ends with a comma and is at least two characters long, so
                // this cut only removes that trailing comma.
                args = args.Length > 1 ? args.ToString().Substring(0, args.Length - 1) : args;
            }

            return args;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Telemetry is sent only after AddRule reports a successful save. Each mode logs its own
        /// event, and clone logs both the source and the new name.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            bool ruleSaved = this.AddRule();
            if (ruleSaved)
            {
                switch (this.Mode)
                {
                    case AddEditDeleteCloneEnums.Edit:
                        Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, string.Format(TelemetryStrings.EditRule, this.Rule.Name));
                        break;
                    case AddEditDeleteCloneEnums.Add:
                        Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, string.Format(TelemetryStrings.CreateNewRule, this.ruleDetailsEditControl1.TxtName.Text));
                        break;
                    case AddEditDeleteCloneEnums.Clone:
                        Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, string.Format(TelemetryStrings.CloneRule, this.Rule.Name, this.ruleDetailsEditControl1.TxtName.Text));
                        break;
                }
                // The OK button has no DialogResult of its own, so the result is set here once the
                // save succeeds.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Copies Rule into the editor control; it needs Rule set and FormLoad already run. The ID
        /// label is shown only in edit mode, so a clone looks like a new rule until it is saved
        /// with a fresh ID.
        /// </summary>
        private void FillForm(bool displaAll = true)
        {
            if (this.Mode == AddEditDeleteCloneEnums.Edit)
            {
                this.ruleDetailsEditControl1.LcIdValue.Text = "APX-" + Rule.ID;
            }
            this.ruleDetailsEditControl1.TxtName.Text = this.Rule.Name;
            this.ruleDetailsEditControl1.TxtDescription.Text = this.Rule.Description;
            this.ruleDetailsEditControl1.TlEditObjektTypeItem.SelectedIndex = this.Rule.ObjectType.ID == 100 ? 0 : 1;
            this.ruleDetailsEditControl1.IcbEditCategoryItem.SelectedIndex = this.Rule.Category.ID - 1;
            // Index 0 is "C#" and index 1 is "VB", matching the item order added in FormLoad.
            this.ruleDetailsEditControl1.IcbEditLanguageItem.SelectedIndex = this.Rule.Language.Language.ToString().Equals("CSharp") ? 0 : 1;
            this.ruleDetailsEditControl1.LblCreated.Text = Rule.DateCreated.ToShortDateString() + " " + Rule.DateCreated.ToShortTimeString();
            // The updated label shows the current time, matching the rule_date_updated value that
            // AddRule writes.
            this.ruleDetailsEditControl1.LblUpdated.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            this.ruleDetailsEditControl1.SQLEditor.Text = TestApp.Helpers.Tools.ReturnScript(Rule.Condition);
            // This reverses AddRule's severity mapping: severity ID 4 selects index 2 (Low), and
            // IDs 0 and 1 select their own index.
            this.ruleDetailsEditControl1.IcbSeverity.SelectedIndex = Convert.ToInt16(this.Rule.SeverityValue.ID) == 4 ? 2 : Convert.ToInt16(this.Rule.SeverityValue.ID);
            this.ruleDetailsEditControl1.TxtAdvice.Text = Rule.Advice;
            this.ruleDetailsEditControl1.Ce2005.Checked = Rule.MSSQL2005;
            this.ruleDetailsEditControl1.Ce2008.Checked = Rule.MSSQL2008;
            this.ruleDetailsEditControl1.Ce2008R2.Checked = Rule.MSSQL2008R2;
            this.ruleDetailsEditControl1.Ce2012.Checked = Rule.MSSQL2012;
            this.ruleDetailsEditControl1.Ce2014.Checked = Rule.MSSQL2014;
            this.ruleDetailsEditControl1.Ce2016.Checked = Rule.MSSQL2016;
            this.ruleDetailsEditControl1.Ce2017.Checked = Rule.MSSQL2017;
            this.ruleDetailsEditControl1.Ce2019.Checked = Rule.MSSQL2019;
            this.ruleDetailsEditControl1.CeEnableArguments.Checked = Rule.ISARGUMENTS;
            if (Rule.ISARGUMENTS)
            {
                // Splitting an empty ARGUMENTS string yields one empty entry. That case leaves the
                // list's data source null, so ValidateRule treats the argument list as missing.
                var arglist = Rule.ARGUMENTS.Split(',').ToList();
                this.ruleDetailsEditControl1.ArgumentList.DataSource = string.IsNullOrEmpty(arglist[0]) ? null : arglist;
                this.ruleDetailsEditControl1.TxtArgumentDescription.Text = Rule.ARGUMENTDESCRIPTION;
            }

            // When the four main tabs are hidden, the argument checkbox and description are also
            // locked, so only the argument values can change.
            if (!displaAll)
            {
                this.ruleDetailsEditControl1.TabControl.TabPages[0].PageVisible = false;
                this.ruleDetailsEditControl1.TabControl.TabPages[1].PageVisible = false;
                this.ruleDetailsEditControl1.TabControl.TabPages[2].PageVisible = false;
                this.ruleDetailsEditControl1.TabControl.TabPages[3].PageVisible = false;
                this.ruleDetailsEditControl1.TxtArgumentDescription.Enabled = false;
                this.ruleDetailsEditControl1.CeEnableArguments.Enabled = false;
            }
        }

        /// <summary>
        /// Fills the fixed combo items. The order of each list is the encoding used elsewhere:
        /// category position + 1 is the stored category ID, and the severity and language indexes
        /// are mapped in AddRule and FillForm.
        /// </summary>
        private void FormLoad()
        {
            this.ruleDetailsEditControl1.IcbEditLanguageItem.Properties.Items.Add(new ImageComboBoxItem("C#"));
            this.ruleDetailsEditControl1.IcbEditLanguageItem.Properties.Items.Add(new ImageComboBoxItem("VB"));
            this.ruleDetailsEditControl1.IcbEditLanguageItem.SelectedIndex = 0;
            this.ruleDetailsEditControl1.TlEditObjektTypeItem.Properties.Items.Add(new ImageComboBoxItem("Server"));
            this.ruleDetailsEditControl1.TlEditObjektTypeItem.Properties.Items.Add(new ImageComboBoxItem("Database"));
            List<string> categories = new List<string>()
            {
                "Configuration",
                "Databases",
                "Hardware requirements",
                "Maintenance",
                "ModelDB",
                "Security",
                "SQL server agent",
                "TempDB",
                "Updates"
            };
            foreach (var cat in categories)
            {
                this.ruleDetailsEditControl1.IcbEditCategoryItem.Properties.Items.Add(new ImageComboBoxItem(cat));
            }
            this.ruleDetailsEditControl1.LblCreated.Text = DateTime.Now.ToString();
            this.ruleDetailsEditControl1.LblUpdated.Text = DateTime.Now.ToString();
            this.ruleDetailsEditControl1.IcbSeverity.Properties.Items.Add(new ImageComboBoxItem(@"High"));
            this.ruleDetailsEditControl1.IcbSeverity.Properties.Items.Add(new ImageComboBoxItem(@"Medium"));
            this.ruleDetailsEditControl1.IcbSeverity.Properties.Items.Add(new ImageComboBoxItem(@"Low"));
        }

        /// <summary>
        /// Chooses path and loads doc. For add and clone it also reads the last user rule and its
        /// ID, which AddRule uses to place and number the new rule.
        /// </summary>
        private void GetData(int ruleId, AddEditDeleteCloneEnums mode)
        {
            // Only editing a rule below ID 1000 uses the encrypted rules file. Add, clone and
            // edits of higher IDs all use the plain user rules file.
            if (ruleId < 1000 && mode == AddEditDeleteCloneEnums.Edit)
            {
                path = Path.Combine(Utils.CommonDataFolder, "Rules.axrb");
                if (File.Exists(path))
                {
                    byte[] bytesDecrypted = File.ReadAllBytes(path);
                    var res = StringCipher.Decrypt(bytesDecrypted, PASSPHRASE);
                    doc = XDocument.Parse(res);
                }
            }
            else
            {
                path = Path.Combine(Utils.CommonDataFolder, "UserRules", "UserRules.axrb");
                if (File.Exists(path))
                {
                    doc = XDocument.Load(path);
                }

            }



            // In add and clone mode the user file is parsed again to find the last Rule. If
            // parsing fails, or the file has no Rule element (Last throws), the file is deleted,
            // and AddRule then starts a new document.
            if (this.Mode != AddEditDeleteCloneEnums.Edit)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        doc = XDocument.Load(path);
                        this.lastRule = doc.Descendants(this.name + "Rule").Last();
                        this.id = Convert.ToInt32(this.lastRule.Element(this.name + "rule_id").Value);
                    }
                }
                catch (Exception)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when every required field is filled. With arguments enabled, it also needs
        /// an argument description and, unless test is true, a non-null argument list.
        /// </summary>
        public bool ValidateRule(bool test = false)
        {


            bool isValidated = true;
            bool allFieldsFilled = !string.IsNullOrEmpty(this.ruleDetailsEditControl1.TxtName.Text) &&
             !string.IsNullOrEmpty(this.ruleDetailsEditControl1.TxtDescription.Text) &&
             this.ruleDetailsEditControl1.TlEditObjektTypeItem.SelectedIndex != -1 &&
             this.ruleDetailsEditControl1.IcbEditCategoryItem.SelectedIndex != -1 &&
             this.ruleDetailsEditControl1.IcbEditLanguageItem.SelectedIndex != -1 &&
             !string.IsNullOrEmpty(this.ruleDetailsEditControl1.LblCreated.Text) &&
             this.ruleDetailsEditControl1.IcbSeverity.SelectedIndex >= 0 && !string.IsNullOrEmpty(this.ruleDetailsEditControl1.TxtAdvice.Text);

            bool argumentsPass = !this.ruleDetailsEditControl1.CeEnableArguments.Checked || !string.IsNullOrEmpty(this.ruleDetailsEditControl1.TxtArgumentDescription.Text);

            if (!test)
            {
                isValidated = !this.ruleDetailsEditControl1.CeEnableArguments.Checked || this.ruleDetailsEditControl1.ArgumentList.DataSource != null;
            }

            return allFieldsFilled && argumentsPass && isValidated;
        }

        /// <summary>
        /// Checks that the editor still shows the values of Rule, including the argument
        /// description when arguments are enabled. Like FillForm, it needs Rule set by the
        /// two-argument constructor.
        /// </summary>
        public bool ValidateRuleTest()
        {
            var testPass = this.Rule.Name.Equals(this.ruleDetailsEditControl1.TxtName.Text) &&
                this.Rule.Description.Equals(this.ruleDetailsEditControl1.TxtDescription.Text) &&
                this.ruleDetailsEditControl1.TlEditObjektTypeItem.EditValue.Equals(this.Rule.ObjectType.ToString()) &&
                this.ruleDetailsEditControl1.IcbEditCategoryItem.SelectedIndex == this.Rule.Category.ID - 1 &&
                this.ruleDetailsEditControl1.IcbEditLanguageItem.EditValue.Equals(this.Rule.Language.ToString()) &&
                this.Rule.DateCreated.ToString("g").Equals(this.ruleDetailsEditControl1.LblCreated.Text) &&
                this.ruleDetailsEditControl1.IcbSeverity.EditValue.Equals(this.Rule.SeverityValue.ToString()) &&
                this.Rule.Advice.Equals(this.ruleDetailsEditControl1.TxtAdvice.Text);

            // Passes when arguments are enabled and the description matches, or when arguments are
            // disabled and the rule has no argument list.
            bool argTestPass = (this.ruleDetailsEditControl1.CeEnableArguments.Checked && this.Rule.ARGUMENTDESCRIPTION.Equals(this.ruleDetailsEditControl1.TxtArgumentDescription.Text)) ||
                (!this.ruleDetailsEditControl1.CeEnableArguments.Checked && string.IsNullOrEmpty(this.Rule.ARGUMENTS));


            return testPass && argTestPass;
        }

        private void ruleDetailsEditControl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: the rule editor above and the OK and Cancel buttons bottom right.
        /// Cancel returns DialogResult.Cancel and is the form's CancelButton, so Esc also closes
        /// the dialog without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.ruleDetailsEditControl1 = new SelsaRen.Manage.UI.Controls.RuleDetailsEditControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOkbtn = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOkbtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.btnOk);
            this.lcRoot.Controls.Add(this.btnCancel);
            this.lcRoot.Controls.Add(this.ruleDetailsEditControl1);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(576, 383);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(404, 349);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(489, 349);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcRoot;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ruleDetailsEditControl1
            // 
            this.ruleDetailsEditControl1.Location = new System.Drawing.Point(12, 12);
            this.ruleDetailsEditControl1.Name = "ruleDetailsEditControl1";
            this.ruleDetailsEditControl1.Size = new System.Drawing.Size(552, 325);
            this.ruleDetailsEditControl1.TabIndex = 4;
            this.ruleDetailsEditControl1.Load += new System.EventHandler(this.ruleDetailsEditControl1_Load);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciControl,
            this.emptySpaceItem1,
            this.lciCancel,
            this.lciOkbtn});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(576, 383);
            this.Root.TextVisible = false;
            // 
            // lciControl
            // 
            this.lciControl.Control = this.ruleDetailsEditControl1;
            this.lciControl.Location = new System.Drawing.Point(0, 0);
            this.lciControl.Name = "lciControl";
            this.lciControl.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
            this.lciControl.ShowInCustomizationForm = false;
            this.lciControl.Size = new System.Drawing.Size(556, 337);
            this.lciControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciControl.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 337);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(392, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.Location = new System.Drawing.Point(471, 337);
            this.lciCancel.MaxSize = new System.Drawing.Size(85, 26);
            this.lciCancel.MinSize = new System.Drawing.Size(85, 26);
            this.lciCancel.Name = "lciCancel";
            this.lciCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            this.lciCancel.Size = new System.Drawing.Size(85, 26);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // lciOkbtn
            // 
            this.lciOkbtn.Control = this.btnOk;
            this.lciOkbtn.Location = new System.Drawing.Point(392, 337);
            this.lciOkbtn.MaxSize = new System.Drawing.Size(79, 26);
            this.lciOkbtn.MinSize = new System.Drawing.Size(79, 26);
            this.lciOkbtn.Name = "lciOkbtn";
            this.lciOkbtn.Size = new System.Drawing.Size(79, 26);
            this.lciOkbtn.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOkbtn.TextSize = new System.Drawing.Size(0, 0);
            this.lciOkbtn.TextVisible = false;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(576, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 383);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(576, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 383);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(576, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 383);
            // 
            // CreateNewRuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(576, 383);
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.Name = "CreateNewRuleForm";
            this.Text = "Create rule";
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOkbtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        // Here lays all controls used in form CreateNewRuleForm
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        /// <summary>
        /// Hosts every rule field the form reads and writes, so all of the form's data access goes
        /// through this control.
        /// </summary>
        private SelsaRen.Manage.UI.Controls.RuleDetailsEditControl ruleDetailsEditControl1;
        private DevExpress.XtraLayout.LayoutControlItem lciControl;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciOkbtn;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Owns the designer-created components and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        

        #endregion
    }
}
