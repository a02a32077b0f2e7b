/*
 * Builds a lazily loaded tree of drives, folders and visible .sql files in a DevExpress tree list.
 * The constructor sets up the icons and two columns, then adds a root node filled with the logical
 * drives reported by WMI. Each drive or folder node keeps its full path in the hidden second
 * column. A node that may have content gets an expander and a non-null Tag, and BeforeExpand uses
 * that Tag to load its children once. SelectedNodesPaths reads the hidden path column back, and a
 * custom draw handler paints the focused cell in colors chosen from the active skin.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.ComponentModel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Helpers;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Properties;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace SelsaRen.Refactor.Controls
{
  /// <summary>
  /// Displays TreeView of files in Batch Formatter mode window Add or Files section
  /// </summary>
  public class BatchFormatterExplorerTreeDX : DevExpress.XtraEditors.XtraUserControl
  {
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraTreeList.TreeList treeList1;
    private DevExpress.XtraLayout.LayoutControl BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem treeList1item;

    #region  Init
    public BatchFormatterExplorerTreeDX()
    {
      InitializeComponent();

      CreateImages();
      // Must run before InitData, because every AppendNode passes a two-element array that maps
      // onto these two columns.
      CreateColumns();
      InitData();

      this.treeList1.CustomDrawNodeCell += treeList1_CustomDrawNodeCell;
    }
    /// <summary>
    /// Gets selected node paths from list control
    /// </summary>
    public List<string> SelectedNodesPaths
    {
      get
      {
        List<string> pathslist = new List<string>();
        // Column 1 holds the hidden path; the root computer node was appended with null there, so
        // it yields no real path.
        foreach (TreeListNode node in treeList1.Selection)
          pathslist.Add(node.GetDisplayText(1));
        return pathslist;
      }
    }

    /// <summary>
    /// Gets the tree list control
    /// </summary>
    public TreeList TreeList
    {
      get
      {
        return treeList1;
      }
    }

    /// <summary>
    /// Creates columns on load
    /// </summary>
    private void CreateColumns()
    {
      treeList1.BeginUpdate();
      TreeListColumn col1 = treeList1.Columns.Add();
      col1.Caption = "Customer";
      col1.VisibleIndex = 0;

      TreeListColumn col2 = treeList1.Columns.Add();
      col2.Caption = "Path";
      col2.VisibleIndex = 1;

      treeList1.EndUpdate();
      // Hidden only from view; the values stay in the nodes so GetDisplayText(1) still returns
      // them.
      treeList1.Columns[1].Visible = false;
    }
    /// <summary>
    /// Creates images on load
    /// </summary>
    private void CreateImages()
    {
      DevExpress.Utils.ImageCollection images = new DevExpress.Utils.ImageCollection();
      Bitmap image = IconsExtensions.Small(Icons.Ascending);
      // The collection's image size is taken from one small icon, and every state image below is
      // added at that size.
      images.ImageSize = new Size(image.Width, image.Height);

      //node collapsed, expanded, file icon, computer icon, drive icon
      images.Images.Add(IconsExtensions.Small(Icons.FolderClosed));//0
      images.Images.Add(IconsExtensions.Small(Icons.FolderOpen));//1
      images.Images.Add(IconsExtensions.Small(Icons.FileSql));//2
      images.Images.Add(IconsExtensions.Small(Icons.MyComputer));//3
      images.Images.Add(IconsExtensions.Small(Icons.HardDisk));//4

      // Nodes pick these through StateImageIndex, which the expand and collapse handlers swap
      // between 0 and 1.
      this.treeList1.StateImageList = images;                        
    }
    /// <summary>
    /// Holding active colors
    /// </summary>
    /// <returns>List of 3 colors: 0. Form and node background color; 1. Selected node color; 2.Caption and node text color </returns>
    private List<Color> GetCurrentColors()
    {
      List<Color> colors = new List<Color>();

      // Only the two exact skin names are matched; any other skin falls through to the last
      // branch.
      string skinName = DevExpress.Skins.CommonSkins.GetSkin(
        DevExpress.LookAndFeel.UserLookAndFeel.Default).Name;

      if (skinName == "Visual Studio 2013 Dark")
      {
        colors.Add(Color.FromArgb(37, 37, 38));
        colors.Add(Color.FromArgb(0, 122, 204));
        colors.Add(Color.FromArgb(255, 255, 255));
      }
      else if (skinName == "Visual Studio 2013 Light")
      {
        colors.Add(Color.FromArgb(255, 255, 255));
        colors.Add(Color.FromArgb(201, 222, 245));
        colors.Add(Color.FromArgb(30, 30, 30));
      }
      else //Visual Studio 2013 Blue                  
      {
        colors.Add(Color.FromArgb(255, 255, 255));
        colors.Add(Color.FromArgb(253, 244, 191));
        colors.Add(Color.FromArgb(30, 30, 30));
      }
      // Every branch adds exactly three colors, so the indices 0 to 2 used in the custom draw
      // handler always exist.
      return colors;
    }
    /// <summary>
    /// Gets drives from system using Windows Management Instrumentation
    /// </summary>
    /// <returns></returns>
    private ManagementObjectCollection GetDrives()
    {
      // Each returned object's Name, such as "C:", is later suffixed with "/" to form the drive
      // root path.
      ManagementObjectSearcher Disks = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
      ManagementObjectCollection MOC = Disks.Get();                     
      return MOC;
    }
    /// <summary>
    /// Checks if given path has accessble files
    /// </summary>
    /// <param name="path">Path to check</param>
    /// <returns>True if path contains folders or visible sql files</returns>
    private bool HasFiles(string path)
    {
      // Any exception, such as a drive that is not ready or a denied folder, ends in false, so
      // that node shows no expander.
      try
      {
        //check if has subfolder
        if (Directory.GetDirectories(path).Length > 0)
          return true;

        DirectoryInfo subdir = new DirectoryInfo(path);
        FileInfo[] files = subdir.GetFiles();

        //check if has visible sql
        List<FileInfo> visibleFiles = files.Where(o => (o.Attributes & FileAttributes.Hidden) == 0 && o.Extension.
          Equals(".sql", StringComparison.InvariantCultureIgnoreCase)).ToList();

        if (visibleFiles.Count > 0)
          return true;        
      }
      catch { }
      return false;
    }
    /// <summary>
    /// Initializes control data on load
    /// </summary>
    private void InitData()
    {
      this.Cursor = Cursors.WaitCursor;
      this.treeList1.Nodes.Clear();
      TreeListNode computerNode = this.treeList1.AppendNode(
        new object[] { GuiStrings.BatchFormatting_MyComputerNodeTitle, null }, null);

      computerNode.StateImageIndex = 3;
      this.InitFolders(string.Empty, computerNode);
    }
    /// <summary>
    /// Initializes node files for selected path
    /// </summary>
    /// <param name="path">Folder path</param>
    /// <param name="pNode">Parent node</param>
    private void InitFiles(string path, TreeListNode pNode)
    {
      TreeListNode node;

      // The root computer node is loaded with an empty path and has no files of its own.
      if (path == "")
        return;

      DirectoryInfo dir = new DirectoryInfo(path);
      string upgradedPath = string.Empty;
      // Drive roots from WMI already end in "/", so "C:/" plus "a.sql" gives "C:/a.sql", while a
      // subfolder "C:/Data" gives "C:/Data\a.sql".
      if (path.EndsWith("/"))
        upgradedPath = path;
      else
        upgradedPath = path + "\\";

      List<FileInfo> visibleFiles = dir.GetFiles().Where(o => (o.Attributes & FileAttributes.Hidden) == 0 && o.Extension.
        Equals(".sql", StringComparison.InvariantCultureIgnoreCase)).ToList();

      visibleFiles.ForEach(o =>
        {
          node = this.treeList1.AppendNode(new object[] { o.Name, upgradedPath + o.Name }, pNode);
          node.StateImageIndex = 2;
          // Files are leaves, so they never get a Tag and are never expanded.
          node.HasChildren = false;
        });
    }
    /// <summary>
    /// Initializes subfolders and filest for selected path
    /// </summary>
    /// <param name="path">Folder path</param>
    /// <param name="pNode">Parent node</param>
    private void InitFolders(string path, TreeListNode pNode)
    {
      //begin laod to prevent loading all nodes
      this.treeList1.BeginUnboundLoad();      
      // When listing fails, the outer catch still lets the file step below run.
      try
      {
        TreeListNode node;
        DirectoryInfo dir;

        //if path is empty load computer drives
        if (path == string.Empty)
        {
          String[] drives = System.IO.Directory.GetLogicalDrives();

          // This path is taken only for the root node; every drive becomes a child with its root
          // path in column 1.
          foreach (ManagementObject managementDrive in GetDrives())
          {
            dir = new DirectoryInfo(managementDrive["Name"].ToString() + "/");
            node = this.treeList1.AppendNode(
              new object[] { dir.Name, managementDrive["Name"].ToString() + "/" }, pNode);
            node.StateImageIndex = 4;

            // A non-null Tag marks a node whose children have not been loaded yet; nodes with
            // nothing to show never get one.
            node.HasChildren = this.HasFiles(managementDrive["Name"].ToString() + "/");
            //to prevent of duplicating rows on expand with 0 rows
            if (node.HasChildren)
              node.Tag = true;
          }
        }//if not load folders
        else
        {
          string[] subElements = Directory.GetDirectories(path);

          foreach (string subEl in subElements)
            try
            {
              dir = new DirectoryInfo(subEl);
              if (!((dir.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden))
              {
                node = this.treeList1.AppendNode(new object[] { dir.Name, subEl }, pNode);
                node.StateImageIndex = 0;

                node.HasChildren = this.HasFiles(subEl);
                //to prevent of duplicating rows on expand with 0 rows
                if (node.HasChildren)
                  node.Tag = true;
              }
            }
            catch { }
        }
      }
      catch { }

      //show files
      try
      {
        // Files are appended after the subfolders, so folders come first under each node.
        this.InitFiles(path, pNode);
      }
      catch { }

      // Pairs with BeginUnboundLoad above, and is reached even when listing or file loading
      // throws, because both are caught.
      this.treeList1.EndUnboundLoad();
    }

    #endregion

    #region  Events

    /// <summary>
    /// Handles after collapse event 
    /// </summary>
    /// <param name="sender">Object that sent event</param>
    /// <param name="e">Node event</param>
    private void treeList1_AfterCollapse(object sender, NodeEventArgs e)
    {        
      // Only the folder images 0 and 1 are swapped; drive and computer icons stay unchanged.
      if (e.Node.StateImageIndex == 1)
        e.Node.StateImageIndex = 0;
    }
    /// <summary>
    /// Handles after expand event
    /// </summary>
    /// <param name="sender">Object that sent event</param>
    /// <param name="e">Node event</param>
    private void treeList1_AfterExpand(object sender, NodeEventArgs e)
    {  
      if (e.Node.StateImageIndex == 0)
        e.Node.StateImageIndex = 1;
    }
    /// <summary>
    /// Handles before expand event to load child nodes of a node not expanded before
    /// </summary>
    /// <param name="sender">Object that sent event</param>
    /// <param name="e">Node event</param>
    private void treeList1_BeforeExpand(object sender, BeforeExpandEventArgs e)
    {
      //if not previously expanded
      if (e.Node.Tag != null)
      {
        Cursor prevCursor = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;
        // Loads children using the node's own path from the hidden column.
        this.InitFolders(e.Node.GetDisplayText(1), e.Node);
        // Clearing the Tag after loading keeps later expands from appending the same children
        // again.
        e.Node.Tag = null;
        Cursor.Current = prevCursor;
      }   
    }
    /// <summary>
    /// Custom paint on selected node
    /// </summary>
    /// <param name="sender">Object that sent event</param>
    /// <param name="e">Custom paint event</param>
    private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
    {
      TreeList tree = sender as TreeList;
      // Colors are looked up on every cell paint, so a skin change takes effect at the next
      // redraw.
      List<Color> colors = GetCurrentColors();

      // Only the focused node is painted here; all other cells keep the default drawing.
      if (e.Node == tree.FocusedNode)
      {
        // First fills the whole cell with the background color so the default focus highlight is
        // covered.
        e.Graphics.FillRectangle(new SolidBrush(colors[0]), e.Bounds);
        // The highlight spans only the measured text width plus one pixel, starting at the
        // content's left edge, not the full cell.
        Rectangle r = new Rectangle(e.EditViewInfo.ContentRect.Left, e.EditViewInfo.ContentRect.Top,
            Convert.ToInt32(e.Graphics.MeasureString(e.CellText, e.Appearance.Font).Width + 1),
            e.EditViewInfo.ContentRect.Height);
        e.Graphics.FillRectangle(new SolidBrush(colors[1]), r);

        // Assumes a text editor cell, whose text box rectangle is where the label is drawn.
        r = ((TextEditViewInfo)e.EditViewInfo).MaskBoxRect;
        AppearanceObject paintAppearance = e.EditViewInfo.PaintAppearance;
        paintAppearance.DrawString(e.Cache, e.CellText, r, new SolidBrush(colors[2]),
            paintAppearance.GetTextOptions().GetStringFormat(e.EditViewInfo.DefaultTextOptions));

        // Stops the tree list from painting the cell again over this drawing.
        e.Handled = true;
      }
    }

    #endregion

    #region Component Designer generated code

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

    private void InitializeComponent()
    {
      this.treeList1 = new DevExpress.XtraTreeList.TreeList();
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.treeList1item = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout)).BeginInit();
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList1item)).BeginInit();
      this.SuspendLayout();
      // 
      // treeList1
      // 
      this.treeList1.Location = new System.Drawing.Point(2, 2);
      this.treeList1.Name = "treeList1";
      this.treeList1.OptionsBehavior.Editable = false;
      this.treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.treeList1.OptionsView.ShowColumns = false;
      this.treeList1.OptionsView.ShowHorzLines = false;
      this.treeList1.OptionsView.ShowIndicator = false;
      this.treeList1.OptionsView.ShowVertLines = false;
      this.treeList1.Size = new System.Drawing.Size(273, 269);
      this.treeList1.TabIndex = 0;
      this.treeList1.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
      this.treeList1.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeList1_AfterExpand);
      this.treeList1.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.treeList1_AfterCollapse);
      // 
      // BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout
      // 
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.AllowCustomization = false;
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.Controls.Add(this.treeList1);
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.Name = "BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout";
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(277, 273);
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.TabIndex = 1;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.treeList1item});
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(277, 273);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // treeList1item
      // 
      this.treeList1item.Control = this.treeList1;
      this.treeList1item.Location = new System.Drawing.Point(0, 0);
      this.treeList1item.Name = "treeList1item";
      this.treeList1item.Size = new System.Drawing.Size(277, 273);
      this.treeList1item.TextSize = new System.Drawing.Size(0, 0);
      this.treeList1item.TextVisible = false;
      // 
      // BatchFormatterExplorerTreeDX
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout);
      this.Name = "BatchFormatterExplorerTreeDX";
      this.Size = new System.Drawing.Size(277, 273);
      ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout)).EndInit();
      this.BatchFormatterExplorerTreeDXlayoutControl1ConvertedLayout.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList1item)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
