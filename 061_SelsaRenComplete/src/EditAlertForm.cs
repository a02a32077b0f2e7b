/*
 * Edits one alert rule: its name, its description, a list of basic conditions in the gridRules
 * grid, and the servers and databases it covers, shown as a checkable tree. The constructor copies
 * the rule into the controls, fills the lookup lists that pair each enum value with its display
 * text, builds the tree from the server collection and the rule's stored connection parts, and
 * binds the grid to the rule's BasicRules. Grid cells are edited through shared combo boxes and an
 * edit box that InitCustomEdit hands out and EndCustomEdit reads back, while UpdateRow repaints
 * the text cells from the lookup lists. The newRule field carries the grid's new-record row
 * between LoadingRow, InitCustomEdit, EndCustomEdit and GetNewRow. Name, description and
 * connection parts are written back into the rule only when OK passes validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using SelsaRen.Complete.Types;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Complete.Properties;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Logging;


namespace SelsaRen.Complete
{
	public partial class EditAlertForm : Common.Metro.MetroForm
	{
		/// <summary>
		/// Loaded from storage in the constructor.
		/// </summary>
		private TimeDateFormat m_timeDateFormat;
		private readonly ExistsAlertHandler m_existsAlertHandler;
		/// <summary>
		/// Captured once at construction and never reassigned, so it still holds the name the rule
		/// had when the form opened after OK has overwritten m_rule.Name.
		/// </summary>
		private readonly string m_oldName;
		/// <summary>
		/// Rule being edited; the grid is bound directly to its BasicRules, so grid edits change it
		/// at once, while name, description and connection parts are copied into it only on OK.
		/// </summary>
		private Rule m_rule;
		private ServerCollector m_servers;
		/// <summary>
		/// Looked up by key after binding; the keys come from the grid layout stored in the form
		/// resources.
		/// </summary>
		private GridEXColumn columnType;
		private GridEXColumn columnCondition;
		private GridEXColumn columnItem;

		/// <summary>
		/// Conditions offered for SqlStatement rules: Is and Is not.
		/// </summary>
		List<Tuple<AlertRuleCondition, string>> listCondition1 = new List<Tuple<AlertRuleCondition, string>>();
		/// <summary>
		/// Conditions offered for all other rule types: Contains and Doesn't contain.
		/// </summary>
		List<Tuple<AlertRuleCondition, string>> listCondition2 = new List<Tuple<AlertRuleCondition, string>>();
		/// <summary>
		/// Union of the two lists above, used by UpdateRow so that any stored condition has a
		/// display text whatever the rule type.
		/// </summary>
		List<Tuple<AlertRuleCondition, string>> listCondition3 = new List<Tuple<AlertRuleCondition, string>>();

		/// <summary>
		/// Display texts for statement, clause and data-type values; UpdateRow calls First on
		/// these, so every value a BasicRule can hold in those properties needs an entry or the
		/// lookup throws.
		/// </summary>
		List<Tuple<AlretRuleStatement, string>> listStatements = new List<Tuple<AlretRuleStatement, string>>();
		List<Tuple<AlretRuleClause, string>> listClause = new List<Tuple<AlretRuleClause, string>>();
		List<Tuple<AlretRuleDataType, string>> listDataTypes = new List<Tuple<AlretRuleDataType, string>>();

		/// <summary>
		/// Order matters: EndCustomEdit tests index 3 of the type combo box, which is CustomText
		/// only while this list keeps its order.
		/// </summary>
		List<Tuple<AlertType, string>> listTypes = new List<Tuple<AlertType, string>>();
		/// <summary>
		/// Shared editor for the condition column and for the item column of every type except
		/// CustomText; it is refilled on each edit.
		/// </summary>
		UIComboBox m_editComboBox;
		/// <summary>
		/// Editor for the type column; its SelectedIndexChanged handler reads the row it edits from
		/// its Tag.
		/// </summary>
		UIComboBox m_editComboBoxType;
        /// <summary>
        /// Text editor for the item column of CustomText rules.
        /// </summary>
        EditBox m_editBox;
		/// <summary>
		/// Pending BasicRule behind the grid's new-record row; it is created on demand and handed
		/// to the grid and cleared in gridRules_GetNewRow.
		/// </summary>
		BasicRule newRule;
        
        /// <summary>
        /// Only builds the controls; m_rule and m_servers stay unset, so the grid is not bound and
        /// the tree is not filled.
        /// </summary>
        public EditAlertForm()
		{
			InitializeComponent();
            Icon = Properties.Resources.Icon;
		}

		/// <summary>
		/// Opens the form for editing an existing alert
		/// </summary>
		internal  EditAlertForm(Rule rule, ExistsAlertHandler existsAlertHandler, ServerCollector servers)
			: this(rule, existsAlertHandler, GuiStrings.CAPTION_EDIT_ALERT, servers)
		{
		}

		/// <summary>
		/// Opens the form for creating a new alert
		/// </summary>
		internal EditAlertForm( ExistsAlertHandler existsAlertHandler, ServerCollector servers)
			: this(new Rule(), existsAlertHandler, GuiStrings.MIT_NEW_ALERT, servers )
		{
		}
		/// <summary>
		/// Shared by both public constructors; a new alert passes a fresh Rule, so the name boxes
		/// start with whatever that object holds.
		/// </summary>
		EditAlertForm(Rule rule, ExistsAlertHandler existsAlertHandler, string caption, ServerCollector servers)
		{
			InitializeComponent();
            Icon = Properties.Resources.Icon;
			// m_rule and m_servers have to be set before FillConnectionTree below, which reads
			// both.
			m_rule = rule;
			// Taken before any editing, so OldName keeps the original even if the user renames the
			// rule.
			m_oldName = rule.Name;
			textName.Text = rule.Name;
			textDescription.Text = rule.Description;
			m_servers = servers;
			Text = caption;
			// Loads the stored time and date format.
			m_timeDateFormat = TimeDateFormat.LoadTimeDateFormat();
			m_existsAlertHandler = existsAlertHandler;
            btnAdd.TitleImage = CommonIcons.Add_16;
            btnDelete.TitleImage = CommonIcons.Delete_16;
            
            // Enables OK unconditionally; emptiness and duplicate checks happen only when OK is
            // clicked.
            UpdateEnablingButtonOk();
            FillConnectionTree();
			// The lookup lists are filled before DataSource is set, since UpdateRow, reached from
			// the grid's row events, looks every cell text up in them.
			listTypes.Add(new Tuple <AlertType,string >(AlertType.SqlStatement, "Statement context"));
			listTypes.Add(new Tuple<AlertType, string>(AlertType.SpecificClause, "Specific caluse"));
			listTypes.Add(new Tuple<AlertType, string>(AlertType.Data, "Data"));
			listTypes.Add(new Tuple<AlertType, string>(AlertType.CustomText, "Custom text"));

			listCondition1.Add(new Tuple<AlertRuleCondition, string>(AlertRuleCondition.Is, "Is"));
			listCondition1.Add(new Tuple<AlertRuleCondition, string>(AlertRuleCondition.IsNot, "Is not"));
			listCondition2.Add(new Tuple<AlertRuleCondition, string>(AlertRuleCondition.Contains, "Contains"));
			listCondition2.Add(new Tuple<AlertRuleCondition, string>(AlertRuleCondition.DoesntContain, "Doesn't contains"));
            // Built from the two lists above in order, giving Is, Is not, Contains, Doesn't
            // contain.
            listCondition3.AddRange(listCondition1);
            listCondition3.AddRange(listCondition2);

			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Select, "Select"));
			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Update, "Update"));
			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Insert, "Insert"));
			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Delete, "Delete"));
			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Create, "Create"));
			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Drop, "Drop"));
			listStatements.Add(new Tuple<AlretRuleStatement, string>(AlretRuleStatement.Truncate, "Truncate"));

			listClause.Add(new Tuple<AlretRuleClause, string>(AlretRuleClause.Where, "Where"));
			listClause.Add(new Tuple<AlretRuleClause, string>(AlretRuleClause.OnPrimary, "[ON PRIMARY]"));

			listDataTypes.Add(new Tuple<AlretRuleDataType, string>(AlretRuleDataType.TemporaryTables, "Temporary tables"));

            
            // Binds the grid to the rule's own collection object, so rows added or removed through
            // the grid change the rule itself.
            gridRules.DataSource = rule.BasicRules;
            columnType = gridRules.RootTable.Columns["TypeText"];
            columnCondition = gridRules.RootTable.Columns["ConditionText"];
            columnItem = gridRules.RootTable.Columns["RuleItem"];
            // Wired here rather than in the designer; this handler keeps parents and children in
            // the tree consistent after each click.
            tvConnections.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvConnections_NodeMouseClick);
        }

        private void gridRules_AddingRecord(object sender, CancelEventArgs e)
        {
            GridEX g = (GridEX)sender;
            if (g.CurrentRow.DataRow != null)
                e.Cancel = false;
            var newRule = g.CurrentRow.DataRow as BasicRule;
            if (newRule != null && newRule.Type == AlertType.CustomText && String.IsNullOrEmpty(newRule.CustomText))
            {
                e.Cancel = true;
                AddinMessage.Instance.Info("Rule's cutsom text cannot be empty");
            }
        }
		/// <summary>
		/// Sets Checked on every descendant depth-first, for example all databases under a server,
		/// or all servers and databases under the root. Setting Checked in code does not raise
		/// NodeMouseClick, so this does not re-enter the click handler.
		/// </summary>
		void ChangeChildNodes(TreeNode node, bool val)
		{
			for (int i = 0; i < node.Nodes.Count; i++)
			{
				node.Nodes[i].Checked = val;
					ChangeChildNodes(node.Nodes[i],val);
			}
		}

		/// <summary>
		/// Runs after a click, when the node already shows its new state. Checking or unchecking
		/// the root (level 0) or a server (level 1) copies the state down to every descendant;
		/// database nodes (level 2) do not cascade. Each ancestor is then recomputed: it is checked
		/// if any of its direct children is checked, unchecked if none are. Example: a server with
		/// databases A and B both checked; unchecking A leaves the server checked because B still
		/// is, while unchecking B as well unchecks the server.
		/// </summary>
		void tvConnections_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node.Checked)
			{

				// Levels 0 and 1 are the root and the servers, the only nodes with children of
				// their own.
				if (e.Node.Level <= 1)
				{
					ChangeChildNodes(e.Node, true);
				}
				// The root has no parent, so the walk up is skipped for it.
				if (e.Node.Level >= 1)
				{
					for (TreeNode t = e.Node.Parent; t != null; t = t.Parent)
					{
						// Holds true while no checked child has been found, so true means every
						// child is unchecked.
						bool allChild = true;
						foreach (TreeNode node in t.Nodes)
						{
							if (node.Checked == true)
							{
								allChild = false;
							}
						}
						if (allChild == true)
						{
							t.Checked = false;
						}
						else
						{
							t.Checked = true;
						}
					}
				}
			}
			else
			{
				// The unchecked branch has no level test before the walk up; for the root the loop
				// simply ends at once because Parent is null.
				if (e.Node.Level <= 1)
				{
					ChangeChildNodes(e.Node, false);
				}
				for (TreeNode t = e.Node.Parent; t != null; t = t.Parent)
				{
					bool allChild = true;
					foreach (TreeNode node in t.Nodes)
					{
						if (node.Checked == true)
						{
							allChild = false;
						}
					}
					if (allChild == true)
					{
						t.Checked = false;
					}
					else
					{
						t.Checked = true;
					}
				}
			}

		}
		/// <summary>
		/// Supplies the help topic the base form opens for its help button.
		/// </summary>
		protected override string GetFullHelpUrl()
		{
			return HelpUrls.TOPIC_ALERTS;
		}

		#region Public properties

		/// <summary>
		/// Returns m_rule.Name, which is updated only by a successful OK; before that it is the
		/// name the rule had on opening.
		/// </summary>
		internal string AlertName
		{
			get
			{
				return m_rule.Name;
			}
		}

        internal string OldName
        {
            get
            {
                return m_oldName;
            }
        }
		internal string AlertDescription
		{
			get
			{
				return m_rule.Description;
			}
		}
		internal Rule AlertRule
		{
			get
			{
				return m_rule;
			}
		}
		#endregion


		#region Private methodes

		/// <summary>
		/// The server image is added first and the database image second, matching index 0 for
		/// server nodes and index 1 for database nodes in FillConnectionTree.
		/// </summary>
		private void EditAlertFormLoad(object sender, EventArgs e)
		{
            imgList.Images.Add(CommonIcons.Server_16);
            imgList.Images.Add(SqlIcons.Database_16);
            ctxCheckAll.Image = CommonIcons.Check_all_16;
            ctxUncheckAll.Image = CommonIcons.Uncheck_all_16;
			
            // Puts keyboard focus on the name box once the window exists, so typing starts in the
            // name.
            NativeMethods.SetFocus(textName.Handle);
		}
		private void EditAlertFormFormClosing(object sender, FormClosingEventArgs e)
		{
		}
		private void UpdateEnablingButtonOk()
		{
			btnOk.Enabled = true;
		}
		private void TextNameTextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs when focus leaves the name box. Comment sequences only warn and keep the text;
		/// forbidden characters warn, clear the box and return focus to it. Because "-" is itself
		/// forbidden, a name such as "a--b" shows both warnings and is then cleared. e.Cancel is
		/// never set, so the check does not by itself hold focus in the box.
		/// </summary>
		private void TextNameValidating(object sender, CancelEventArgs e)
		{
			if (AlertContainsCommentCharacters(textName.Text))
			{
				AddinMessage.Instance.Warning(string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.WARNING_ALERT_NAME_CONTAINS_COMMENT_SYNTAX), MessageBoxButtons.OK);
			}
			if (ForbiddenCharacters(textName.Text))
			{
				AddinMessage.Instance.Warning(string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.WARNING_ALERT_NAME_CONTAINS_FORBIDDEN_CHARACTERS), MessageBoxButtons.OK);
				textName.Text = string.Empty;
				textName.Focus();
			}
		}

		/// <summary>
		/// Checks for forbidden user inputs while a user is creating new alert and then saves it.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void ButtonOkClick(object sender, EventArgs e)
		{


			// OK proceeds only with a non-empty name and at least one basic condition; otherwise
			// the else branch reports each missing part on its own.
			if (!String.IsNullOrEmpty(textName.Text)&&m_rule.BasicRules.Count>0)
			{
                string alertName = textName.Text;

				// The duplicate lookup is skipped when the name is unchanged ignoring case, so
				// renaming "Drop" to "drop" never finds the rule itself as a duplicate.
				if (!string.Equals(m_rule.Name, alertName, System.StringComparison.OrdinalIgnoreCase) && ExistsAlert(alertName))
				{
					AddinMessage.Instance.Warning(string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.WARNING_DUPLICATE_ALERT, alertName), MessageBoxButtons.OK);
					return;
				}
                // Checked here as well as in the grid editor, because a CustomText rule can be
                // added with Add and never edited, leaving its text empty.
                foreach (BasicRule r in m_rule.BasicRules)
                {
                    if (r.Type == AlertType.CustomText && String.IsNullOrEmpty(r.CustomText))
                    {
                        AddinMessage.Instance.Info("Rule's cutsom text cannot be empty");
                        return;
                    }
                }
				// Name and description reach the rule only after every check has passed, so
				// leaving with Close keeps the rule's name and description unchanged.
				m_rule.Name = textName.Text;
				m_rule.Description = textDescription.Text;
                // Connection parts are rebuilt from the tree each time. A checked root yields only
                // "*"; otherwise each checked server yields "server,*" and its databases are
                // skipped, and each checked database under an unchecked server yields
                // "server,database". Example: SRV1 checked and database Sales checked under an
                // unchecked SRV2 give ["SRV1,*", "SRV2,Sales"].
                m_rule.RuleConnectionPart.Clear();
                // Node 0 is the all-servers root that FillConnectionTree adds as the only
                // top-level node.
                TreeNode n=tvConnections.Nodes[0];
                if (n.Checked)
                    m_rule.RuleConnectionPart.Add("*");
                else
                    foreach(TreeNode node in n.Nodes)
                    {
                        if (node.Checked)
                            m_rule.RuleConnectionPart.Add(String.Format("{0},*", node.Text));
                        else
                            foreach (TreeNode node1 in node.Nodes)
                            {
                                if (node1.Checked)
                                    m_rule.RuleConnectionPart.Add(String.Format("{0},{1}", node.Text,node1.Text));
                            }

                    }
				// Sets the result before closing so the caller sees OK; btnOk has no DialogResult
				// of its own in the designer.
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				// Both tests run, so a form with no name and no conditions shows two warnings in a
				// row.
				if(String.IsNullOrEmpty(textName.Text))
                    AddinMessage.Instance.Warning(string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.WARNING_ALERT_NAME_MISSING), MessageBoxButtons.OK);
				if (m_rule.BasicRules.Count == 0)
					AddinMessage.Instance.Warning(string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.WARNING_ALERT_CONDITION_MISSING), MessageBoxButtons.OK);
			}

		}
		/// <summary>
		/// With no handler supplied, every name counts as free.
		/// </summary>
		bool ExistsAlert(string alertName)
		{
			if (m_existsAlertHandler == null)
				return false;

			return m_existsAlertHandler(alertName);
		}
		private bool AlertContainsCommentCharacters(string alertName)
		{
			return alertName.Contains("/*") || alertName.Contains("*/") || alertName.Contains("--");
		}

		/// <summary>
		/// Cannot be: apostrophes('), open brackets(<), at sign(@), comma(,), double quotation marks("), ampersand(&), 
		/// exclamation point(!), back tick(`), number sign(#), tilde(~), dollar sign($), caret(^), percentage sign(%), parentheses( ( ) ), plus sign(+), equals sign(=), 
		/// closed brackets(>), dot(.), semicolon(;), colon(:), brackets( [ ] ), curly brackets ( { } ), question mark(?), slash( / ), backslash( \ ), bar( | ), minus(-) and underscore(_).
		/// </summary>
		/// <param name="alertName"> Alert name </param>
		/// <returns>If name contains some of forbidden characters returns true, otherwise returns false.</returns>
		private bool ForbiddenCharacters(string alertName)
		{
			// Ordinal substring tests, one per character; space and "*" are not in the set, so "a
			// b" and "a*b" pass.
			return alertName.Contains("'") || alertName.Contains("@") || alertName.Contains(",") || alertName.Contains("\"") ||
				alertName.Contains("!") || alertName.Contains("#") || alertName.Contains("$") || alertName.Contains("%") ||
				alertName.Contains("(") || alertName.Contains(")") || alertName.Contains("+") || alertName.Contains("=") ||
				alertName.Contains("`") || alertName.Contains("~") || alertName.Contains("^") || alertName.Contains("&") ||
				alertName.Contains(".") || alertName.Contains(";") || alertName.Contains(":") || alertName.Contains("[") ||
				alertName.Contains("]") || alertName.Contains("{") || alertName.Contains("}") ||
				alertName.Contains("<") || alertName.Contains(">") ||
				alertName.Contains("/") || alertName.Contains("\\") || alertName.Contains("|") || alertName.Contains("?") ||
				alertName.Contains("-") || alertName.Contains("_");
		}

		#endregion
        #region Faketable alert's methode

		private void btnTimeDateFormat_Click(object sender, EventArgs e)
		{
			m_timeDateFormat = TimeDateFormat.LoadTimeDateFormat();
			TimeDateFormatForm form = new TimeDateFormatForm(m_timeDateFormat);

			if (form.ShowDialog() == DialogResult.OK)
			{
				m_timeDateFormat = form.TimeDateFormat;
				m_timeDateFormat.SaveTimeDateFormatToXml();
			}
		}

		/// <summary>
		/// Builds a single root, then one node per server holding its non-system databases, and
		/// then restores the checks stored in m_rule.RuleConnectionPart. Every part except "*" is
		/// split at ',' into a server name and either "*" or a database name. Servers named in the
		/// rule but missing from m_servers are added as extra nodes so that their stored checks are
		/// still shown. The root is added to the tree only after all parts are processed, and any
		/// exception is logged, while EndUpdate in finally always resumes drawing.
		/// </summary>
		private void FillConnectionTree()
		{
			try
			{
				// Compared with List.Contains, so only these exact lower-case names are left out.
				List<string> systemDatabases = new List<string>() { "master", "model", "msdb", "tempdb" };
				tvConnections.BeginUpdate();
				tvConnections.Nodes.Clear();
				// Level 0 node; OK and the context menu both reach it as Nodes[0].
				TreeNode allserver = new TreeNode(GuiStrings.ALERT_EDIT_ALL_SERVERS);
				foreach (DatabaseCollector server in m_servers.ServerList)
				{
					List<TreeNode> DbList = new List<TreeNode>();
					foreach (string database in server.Databases)
					{
						if (!systemDatabases.Contains(database))
						{
							// Name is set so that Nodes.Find can locate the database by its text
							// when restoring checks; image index 1 is the database icon added in
							// Load.
							DbList.Add(new TreeNode(database, 1, 1) { Name = database });
						}
					}
					// Server nodes get image 0, the server icon, and a Name equal to the server
					// name for Nodes.Find.
					TreeNode node = new TreeNode(server.ServerName, DbList.ToArray());
					node.Name = server.ServerName;
					node.ImageIndex = 0;
					node.SelectedImageIndex = 0;
					allserver.Nodes.Add(node);
				}
				foreach (string connection in m_rule.RuleConnectionPart)
				{
					// "*" means every server; it is checked on the root alone and ends the loop,
					// so any other parts are not shown.
					if (connection.Equals( "*"))
					{
						allserver.Checked = true;
						break;
					}
					else
					{
						allserver.Expand();
						// For "SRV1,*", x[0] is "SRV1" and x[1] is "*", meaning the whole server;
						// for "SRV1,Sales", x[1] is the database.
						string[] x = connection.Split(new Char[] { ',' });
						// Matches on the node Name, which is set to the server name above and on
						// the nodes added later in this loop for unknown servers.
						TreeNode[] nodes = allserver.Nodes.Find(x[0], false);
						// Known server: check the whole node for "*", otherwise check the named
						// database or add it as a checked child when the server no longer lists
						// it.
						if (nodes.Count() > 0)
						{
							if (x[1].Equals("*"))
							{
								nodes[0].Checked = true;
							}
							else
							{
								TreeNode[] childNodes = nodes[0].Nodes.Find(x[1], false);
								if (childNodes.Count() > 0)
								{
									childNodes[0].Checked = true;
								}
								else
								{
									// This child gets no Name, unlike the database nodes built
									// above.
									TreeNode newNode = new TreeNode(x[1]);
									newNode.Checked = true;
									nodes[0].Nodes.Add(newNode);
								}
								nodes[0].Expand();
							}
						}
						else
						{
							// Unknown server: it is created with a Name so later parts for the
							// same server find it through Nodes.Find above.
							TreeNode noveNodebase = new TreeNode(x[0]) { Name = x[0] };
							if (x[1].Equals("*"))
							{
								noveNodebase.Checked = true;

							}
							else
							{
								TreeNode novoNode = new TreeNode(x[1]);
								novoNode.Checked = true;
								noveNodebase.Nodes.Add(novoNode);
							}
							allserver.Nodes.Add(noveNodebase);

						}

					}
				}
                // Added after all parts are processed, so an exception in the loop leaves the tree
                // without the root.
                tvConnections.Nodes.Add(allserver);
                
            }
			catch (Exception e) { AddinLogger.Instance.Exception(e); }
			finally
			{
				tvConnections.EndUpdate();
			}
		}


        private void gridRules_CellEdited(object sender, ColumnActionEventArgs e)
        {
        }
       
        private void gridRules_SelectionChanged(object sender, EventArgs e)
        {
            if (gridRules.CurrentRow ==  null)
                return;
            var basicRule =gridRules.CurrentRow.DataRow as BasicRule;
            UpdateConditionColumn(basicRule);

        }
        private void UpdateConditionColumn(BasicRule r)
        {
        }

        private void gridRules_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            var basicRule = gridRules.CurrentRow.DataRow as BasicRule;
            UpdateConditionColumn(basicRule);

        }
        
        /// <summary>
        /// Hands the grid an editor for the cell about to be edited. Column 0 edits the type,
        /// column 1 the condition and column 2 the item, whose editor depends on the type:
        /// statements, clauses or data types in a combo box, or free text for CustomText. Each
        /// combo box is refilled from the matching lookup list and preselected on the rule's
        /// current value; a value not in the list leaves index -1, so nothing is selected.
        /// </summary>
        private void gridRules_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            // The three editors are created together on the first edit and then reused for every
            // cell.
            if (m_editComboBox == null)
            {
                m_editComboBox = new UIComboBox();
                m_editComboBoxType = new UIComboBox();
                m_editComboBoxType.SelectedIndexChanged += new EventHandler(m_editComboBoxType_SelectedIndexChanged);
                m_editBox = new EditBox();

            }
            // The new-record row has no data object yet, so the pending newRule stands in for it
            // and is created and painted here if LoadingRow has not done so.
            var basicRule = e.Row.DataRow as BasicRule;
            if (basicRule == null)
            {
                if (newRule == null)
                {
                    newRule = new BasicRule();
                    UpdateRow(e.Row, newRule);
                }
                basicRule = newRule;
            }
            int i = -1;
            int j = 0;
            switch (e.Column.Index)
            {
                // Items are added with the display text and the enum value, so
                // SelectedItem.DataRow later returns the enum.
                case 0:
                    m_editComboBoxType.Items.Clear();
                    i = -1;
                    j = 0;
                    foreach (var v in listTypes)
                    {
                        m_editComboBoxType.Items.Add(v.Item2, v.Item1);
                        if (basicRule != null && v.Item1 == basicRule.Type)
                            i = j;
                        j++;
                    }
                    // Tag is set before SelectedIndex, so the SelectedIndexChanged raised by that
                    // assignment already reads the row being edited.
                    m_editComboBoxType.Tag = e.Row;
                    m_editComboBoxType.SelectedIndex = i;
                    e.EditControl = m_editComboBoxType;
                    break;
                // SqlStatement rules get Is and Is not; the other types get Contains and Doesn't
                // contain.
                case 1:
                    {
                        List<Tuple<AlertRuleCondition, string>> list = null;
                        switch (basicRule.Type)
                        {
                            case AlertType.SqlStatement:
                                list = listCondition1;
                                break;
                            case AlertType.SpecificClause:
                                list = listCondition2;
                                break;
                            case AlertType.Data:
                                list = listCondition2;
                                break;
                            case AlertType.CustomText:
                                list = listCondition2;
                                break;
                        }
                        m_editComboBox.Items.Clear();
                        i = -1;
                        j = 0;
                        foreach (var v in list)
                        {
                            m_editComboBox.Items.Add(v.Item2, v.Item1);
                            if (v.Item1 == basicRule.RuleCondition)
                                i = j;
                            j++;
                        }
                        m_editComboBox.SelectedIndex = i;
                        e.EditControl = m_editComboBox;
                    }
                    break;
                // At most one of the four type tests below matches, so each branch fills and
                // returns a single editor.
                case 2:
                    if (basicRule.Type == AlertType.SqlStatement)
                    {
                        m_editComboBox.Items.Clear();
                        i = -1;
                        j = 0;
                        foreach (var v in listStatements)
                        {
                            m_editComboBox.Items.Add(v.Item2, v.Item1);
                            if (v.Item1 == basicRule.Statement)
                                i = j;
                            j++;
                        }
                        m_editComboBox.SelectedIndex = i;
                        e.EditControl = m_editComboBox;
                    }
                    if (basicRule.Type == AlertType.SpecificClause)
                    {
                        m_editComboBox.Items.Clear();
                        i = -1;
                        j = 0;
                        foreach (var v in listClause)
                        {
                            m_editComboBox.Items.Add(v.Item2, v.Item1);
                            if (v.Item1 == basicRule.SpecificClause)
                                i = j;
                            j++;
                        }
                        m_editComboBox.SelectedIndex = i;
                        e.EditControl = m_editComboBox;
                    }
                    if (basicRule.Type == AlertType.Data)
                    {
                        m_editComboBox.Items.Clear();
                        i = -1;
                        j = 0;
                        foreach (var v in listDataTypes)
                        {
                            m_editComboBox.Items.Add(v.Item2, v.Item1);
                            if (v.Item1 == basicRule.DataType)
                                i = j;
                            j++;
                        }
                        m_editComboBox.SelectedIndex = i;
                        e.EditControl = m_editComboBox;
                    }
                    // Custom text is edited as plain text, not picked from a list.
                    if (basicRule.Type == AlertType.CustomText)
                    {
                        m_editBox.Text = basicRule.CustomText;
                        e.EditControl = m_editBox;
                    }
                    break;
              
            }
        }

        /// <summary>
        /// Applies a type change to an existing row while the drop-down selection moves and
        /// repaints its cells; the new-record row is left to gridRules_EndCustomEdit.
        /// </summary>
        void m_editComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var row = m_editComboBoxType.Tag as GridEXRow;
            var rule = row.DataRow as BasicRule;
            if (rule == null) //new line
                return;
            // The type is changed before EndCustomEdit runs, so its comparison there can find the
            // type already equal and leave DataChanged false.
            rule.Type = (AlertType)m_editComboBoxType.SelectedItem.DataRow;
            UpdateRow(row, rule);
        }

        /// <summary>
        /// Copies the editor's value into the BasicRule when a cell edit ends, repaints the row
        /// through UpdateRow, and reports the change to the grid through e.DataChanged and e.Value.
        /// An edit with no selection falls back to the first list entry, for example SqlStatement
        /// in the type column.
        /// </summary>
        private void gridRules_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
          
            // For the new-record row the value goes into the pending newRule, the same object
            // InitCustomEdit used.
            var basicRule = e.Row.DataRow as BasicRule;
            if (basicRule == null)
            {
                basicRule = newRule;
            }
            switch (e.Column.Index)
            {
                case 0:
                    if (m_editComboBoxType.SelectedItem==null)
                        m_editComboBoxType.SelectedIndex=0;
                    if (!m_editComboBoxType.SelectedItem.DataRow.Equals(basicRule.Type))
                    {
                        e.DataChanged = true;
                        basicRule.Type = (AlertType)m_editComboBoxType.SelectedItem.DataRow;
                        UpdateRow(e.Row, basicRule);
                    }
                    break;
                case 1:
                    if (m_editComboBox.SelectedItem == null)
                        m_editComboBox.SelectedIndex = 0;
                    if (!m_editComboBox.SelectedItem.DataRow.Equals(basicRule.RuleCondition))
                    {
                        e.DataChanged = true;
                        basicRule.RuleCondition = (AlertRuleCondition)m_editComboBox.SelectedItem.DataRow;
                        UpdateRow(e.Row, basicRule);
                    }
                    break;
                case 2:
                     // Index 3 in the type list is CustomText, whose item column uses the edit
                     // box, so no combo box default is forced for it.
                     if (m_editComboBox.SelectedItem == null && m_editComboBoxType.SelectedIndex != 3)
                        m_editComboBox.SelectedIndex = 0;
                    if (basicRule.Type == AlertType.SqlStatement && !m_editComboBox.SelectedItem.DataRow.Equals(basicRule.Statement))
                    {
                        e.DataChanged = true;
                        basicRule.Statement = (AlretRuleStatement)m_editComboBox.SelectedItem.DataRow;
                        UpdateRow(e.Row, basicRule);
                    }
                    if (basicRule.Type == AlertType.SpecificClause && !m_editComboBox.SelectedItem.DataRow.Equals(basicRule.SpecificClause))
                    {
                        e.DataChanged = true;
                        basicRule.SpecificClause = (AlretRuleClause)m_editComboBox.SelectedItem.DataRow;
                        UpdateRow(e.Row, basicRule);
                    }
                    if (basicRule.Type == AlertType.Data && !m_editComboBox.SelectedItem.DataRow.Equals(basicRule.DataType))
                    {
                        e.DataChanged = true;
                        basicRule.DataType = (AlretRuleDataType)m_editComboBox.SelectedItem.DataRow;
                        UpdateRow(e.Row, basicRule);
                    }
                    // CompareTo against the stored text: a non-null string compares greater than
                    // null, so any text typed into a rule with no text yet counts as a change.
                    if (basicRule.Type == AlertType.CustomText && m_editBox.Text.CompareTo(basicRule.CustomText) != 0)
                    {
                        // Empty custom text is refused: the grid update is cancelled, the rule
                        // keeps its old text and the method ends before e.Value is set.
                        if (String.IsNullOrEmpty(m_editBox.Text))
                        {
                            e.CancelUpdate = true;
                            AddinMessage.Instance.Info("Rule's cutsom text cannot be empty");
                            return;
                        }
                        e.DataChanged = true;
                        basicRule.CustomText = m_editBox.Text;
                        UpdateRow(e.Row, basicRule);
                    }
                    break;
            }
           
            // For the new-record row the grid receives the whole pending BasicRule as the value;
            // for an existing row it receives the enum value or the custom text of the edited
            // column.
            if (e.DataChanged)
            {
                if (e.Row.RowType == RowType.NewRecord)
                {
                   e.Value = newRule;
                }
                else
                    if (e.Column.Index == 0)
                        e.Value = m_editComboBoxType.SelectedItem.DataRow;
                    else if (e.Column.Index == 2 && basicRule.Type == AlertType.CustomText)
                        e.Value = m_editBox.Text;
                    else
                        e.Value = m_editComboBox.SelectedItem.DataRow;
            }
        }
        /// <summary>
        /// Writes display texts into the three text cells of a row from the rule's values. First
        /// throws when a value has no entry in its lookup list, so the lists filled in the
        /// constructor must cover every value a rule can hold.
        /// </summary>
        void UpdateRow(GridEXRow row, BasicRule rule)
        {
            var rc = rule.RuleCondition;
            // Uses the combined list so that a condition shows its text even when it does not
            // belong to the list offered for the rule's current type.
            var cond = listCondition3.First(v => v.Item1 == rc);
            row.Cells["ConditionText"].Text = cond.Item2;
            row.Cells["TypeText"].Text = listTypes.First(v => v.Item1 == rule.Type).Item2;

            // Only the item text depends on the type; CustomText shows the rule's own text.
            switch (rule.Type)
            {
                case AlertType.SqlStatement:
                    row.Cells["RuleItem"].Text = listStatements.First(v => v.Item1 == rule.Statement).Item2;
                    break;
                case AlertType.SpecificClause:
                    row.Cells["RuleItem"].Text = listClause.First(v => v.Item1 == rule.SpecificClause).Item2;
                    break;
                case AlertType.Data:
                    row.Cells["RuleItem"].Text = listDataTypes.First(v => v.Item1 == rule.DataType).Item2;
                    break;
                case AlertType.CustomText:
                    row.Cells["RuleItem"].Text = rule.CustomText;
                    break;
            }
           
        }

        /// <summary>
        /// Paints the text cells of each row as the grid loads it, since those cells are filled
        /// only through UpdateRow.
        /// </summary>
        private void gridRules_LoadingRow(object sender, RowLoadEventArgs e)
        {
            if (e.Row.RowType == RowType.Record)
            {
                UpdateRow(e.Row, e.Row.DataRow as BasicRule);
            }
            // The new-record row is painted from the pending newRule, which is created here if no
            // edit has made it yet, so the placeholder shows the defaults of a fresh BasicRule.
            if (e.Row.RowType == RowType.NewRecord)
            {
                if (newRule == null)
                    newRule = new BasicRule();
                UpdateRow(e.Row, newRule);
            }
        }

        /// <summary>
        /// Called when the grid commits its new-record row: the pending rule becomes the row's
        /// object.
        /// </summary>
        private void gridRules_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            e.NewRow = newRule;
            // Cleared so that the next new-record row starts from a fresh BasicRule instead of
            // reusing the one just added.
            newRule = null;
           
        }

        /// <summary>
        /// Appends a BasicRule with default values straight to the rule, then rebinds so the grid
        /// shows it as a new row.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            m_rule.BasicRules.Add(new BasicRule());
            // Setting DataSource to null first makes the grid drop its binding and read the
            // collection again when it is reassigned.
            gridRules.DataSource = null;
            gridRules.DataSource = m_rule.BasicRules;
        }

        private void btnAdd_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the current row's rule from the collection; with no current row, nothing
        /// happens.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridRules.CurrentRow==null)
                return;
            var rule = gridRules.CurrentRow.DataRow as BasicRule;
            // The grid is detached before the collection changes and rebound afterwards, so it is
            // not bound while the item is removed.
            gridRules.DataSource = null;
            m_rule.BasicRules.Remove(rule);
            gridRules.DataSource = m_rule.BasicRules;
        }
		#endregion

        /// <summary>
        /// Check all and Uncheck all apply to the root and every server and database under it, the
        /// same states a click on the root produces.
        /// </summary>
        private void ContextMenuTreeView_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (ctxCheckAll == e.ClickedItem)
            {
                tvConnections.Nodes[0].Checked = true;
                ChangeChildNodes(tvConnections.Nodes[0], true);
            }
            else
                if (ctxUncheckAll == e.ClickedItem)
                {
                    tvConnections.Nodes[0].Checked = false;
                    ChangeChildNodes(tvConnections.Nodes[0], false);
                }
        }


	}
}
