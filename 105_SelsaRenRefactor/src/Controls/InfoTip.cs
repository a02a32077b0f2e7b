using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace SelsaRen.Refactor.Controls
{
  /// <summary>
  /// Tooltip control with button for more details and different sources
  /// </summary>
  public class InfoTip : DevExpress.XtraEditors.XtraUserControl
  {
    private string m_itemText;
    private bool m_warningIcon;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBox1;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private bool m_visible = true;

    #region Constructor and destructor

    /// <summary>
    /// Constructor
    /// </summary>
    public InfoTip()
    {
      this.InitializeComponent();

      // The informational icon is set again after the designer code; WarningIcon can later replace
      // it.
      pictureBox1.Image = IconsExtensions.Small(Icons.Informational);      
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets tooltip text
    /// </summary>
    public string GetDescription
    {
      get
      {
        return this.m_itemText;
      }
    }
    /// <summary>
    /// Gets or sets value that hide or show tooltip 
    /// </summary>
    public bool Visibility
    {
      get
      {
        return m_visible;
      }
      set
      {
        m_visible = value;
        this.pictureBox1.Visible = value;
      }
    }
    /// <summary>
    /// Gets or sets value that sets warning or informational tooltip source, true if warning
    /// </summary>
    public bool WarningIcon
    {
      get
      {
        return m_warningIcon;
      }
      set
      {
        m_warningIcon = value;
        // Setting false does not restore the informational icon; once set to warning it stays
        // until the control is rebuilt.
        if(value)
          pictureBox1.Image = IconsExtensions.Small(Icons.Warning);        
      }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Sets tooltip and description for each info text box button
    /// </summary>
    /// <param name="title">Tootip title</param>
    /// <param name="description">Description from Help file</param>
    public void SetTooltip(string title, string description)
    {
      SuperToolTip superToolTip1 = new SuperToolTip();
      ToolTipTitleItem toolTipTitleItem = new ToolTipTitleItem(); 
      toolTipTitleItem.Text = title;
      ToolTipItem toolTipItem = new ToolTipItem();   
      toolTipItem.Text = description;
      // The description is kept even when empty, so GetDescription returns what was last passed.
      this.m_itemText = description;
      // The title item is added only for non-empty titles, so a null or empty title shows the
      // description alone.
      if (title != null && title != "")
        superToolTip1.Items.Add(toolTipTitleItem);
      superToolTip1.Items.Add(toolTipItem);
      // Each call replaces the tooltip on the icon instead of adding another.
      this.toolTipController1.SetSuperTip(this.pictureBox1, superToolTip1);
    }

    #endregion

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox1.ErrorImage = null;
      this.pictureBox1.Image = IconsExtensions.Small(Icons.Informational);
      this.pictureBox1.Location = new System.Drawing.Point(0, 0);
      this.pictureBox1.MaximumSize = new System.Drawing.Size(16, 16);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(16, 16);
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      // 
      // InfoTip
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.pictureBox1);
      this.Name = "InfoTip";
      this.Size = new System.Drawing.Size(16, 16);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
