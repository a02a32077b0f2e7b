/*
 * Sets the images for the control's ribbon buttons, small tool buttons, status-bar labels and
 * object buttons, and fills two image collections. The IconsExtensions helpers turn an Icons entry
 * into an image for a given place: Ribbon, Button, Status and Grid take only the icon, while Large
 * also puts an overlay on a base icon. imcObjectFilter gets 51 images at positions 0 to 50, and
 * each one also gets a string key. icLayout gets three images, and the layout combo box items
 * point to them by position 0 to 2, so the order of insertions and the combo items must stay in
 * step.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

using SelsaRen.Common.UI;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.UI;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;



namespace SelsaRen.Common.DependencyExplorer.UI
{
    /// <summary>
    /// Dependency control
    /// </summary>
    public partial class DependencyExplorerControl : XtraUserControl
    {
        #region Private functions and procedures

        /// <summary>
        /// Sets icons for controls
        /// </summary>
        private void SetIcons()
        {
            //Buttons
            NewButton.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.document_16xLG);
            // Most ribbon buttons get a Ribbon-helper image in the LargeImage slot, which is the
            // one a large ribbon button shows.
            btnOpen.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.open_16xLG);
            btnEdit.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.OfflineEdit_16x);
            btnSave.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.Save_16x);
            // btnSaveAs, btnRefresh and btnExportPart get their Ribbon image in the small Image
            // slot rather than LargeImage, so they show the small image.
            btnSaveAs.ImageOptions.Image = IconsExtensions.Ribbon(Icons.SaveAs_16xLG);
            btnRefresh.ImageOptions.Image = IconsExtensions.Ribbon(Icons.refresh_16xLG);
            ExportButton.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.Export_16x);
            // Like btnSaveAs above, this item takes the small Image slot.
            btnExportPart.ImageOptions.Image = IconsExtensions.Ribbon(Icons.ExportData_16x);
            ExportButtonPdf.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.PDFFile_16x);
            // Large builds a composite: the Word icon with the export overlay docked at the bottom
            // right, at the default overlay size, on the Ribbon background type.
            btnExportDocx.ImageOptions.LargeImage = IconsExtensions.Large(Icons.Word_16x, Overlays.DocuemntExportHorizontal, OverlayDock.BottomRight, OverlaySize.Default, BackColorType.Ribbon);
            btnExportXml.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.XMLFile_16x);
            btnBack.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.back_16xLG);
            btnForward.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.forward_16xLG);
            btnHideUnreferenced.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.Filter_16x);
            btnShowHidden.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.ShowUnreferencedObjects);
            ShowColumns.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.ColumnFilter_16x);
            // This button uses the same composite scheme as btnExportDocx, but with
            // OverlaySize.Large, so the overlay on the column icon is drawn at the larger size.
            ColumnDependencies.ImageOptions.LargeImage = IconsExtensions.Large(Icons.Column_16x, Overlays.FindReferencies, OverlayDock.BottomRight, OverlaySize.Large, BackColorType.Ribbon);
            btnShowConstraints.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.CheckConstraint_16x);
            ShowLabels.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.LabelFilter_16x);
            btnObjectFilter.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.ObjectFilters_16x);
            btnGraphPreview.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.DependencyExplorer_16x_32bit);
            btnDependencies.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.dependency_16xLG);
            btnOptions.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.Options_16x);
            PrintButton.ImageOptions.LargeImage = IconsExtensions.Ribbon(Icons.PrintFileReport_16x);

            // These four small buttons use the Button helper and the Image slot, not the ribbon
            // scheme.
            btnExpand.ImageOptions.Image = IconsExtensions.Button(Icons.ExpandAll_16x);
            btnCollapse.ImageOptions.Image = IconsExtensions.Button(Icons.collapse_16x);
            btnFitToWindow.ImageOptions.Image = IconsExtensions.Button(Icons.fittowindow_16x);
            btnFullScreen.ImageOptions.Image = IconsExtensions.Button(Icons.fullScreen_16x);

            // Each InsertImage call passes the image, its name, typeof(Icons) as the owner type,
            // and a target index. The indices run 0 to 50 with no gaps, so each image lands at the
            // current end of the collection. Anything that picks imcObjectFilter images by number
            // refers to these positions.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.AppRole_16x), "AppRole_16x", typeof(Icons), 0);
            // SetKeyName gives the image at the same index a string key, so the image can be found
            // by name as well as by position. The key must match the name passed to InsertImage
            // just above.
            imcObjectFilter.Images.SetKeyName(0, "AppRole_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Assemblies_16x), "Assemblies_16x", typeof(Icons), 1);
            imcObjectFilter.Images.SetKeyName(1, "Assemblies_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.AsymmetricKey_16x), "AsymmetricKey_16x", typeof(Icons), 2);
            imcObjectFilter.Images.SetKeyName(2, "AsymmetricKey_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.BulletPanel_16x), "BulletPanel_16x", typeof(Icons), 3);
            imcObjectFilter.Images.SetKeyName(3, "BulletPanel_16x");
            // The key here is "Certificate16x" with no underscore before 16x. Lookups by key need
            // this exact spelling, as they do for Default16x, DbTrigger16x, Queue16x, Route16x,
            // Schema16x and SearchProp16x.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Certificate_16x), "Certificate16x", typeof(Icons), 4);
            imcObjectFilter.Images.SetKeyName(4, "Certificate16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ClassMember_16x), "ClassMember_16x", typeof(Icons), 5);
            imcObjectFilter.Images.SetKeyName(5, "ClassMember_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Column_16x), "Column_16x", typeof(Icons), 6);
            imcObjectFilter.Images.SetKeyName(6, "Column_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Contract_16x), "Contract_16x", typeof(Icons), 7);
            imcObjectFilter.Images.SetKeyName(7, "Contract_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Credential_16x), "Credential_16x", typeof(Icons), 8);
            imcObjectFilter.Images.SetKeyName(8, "Credential_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Database_16x), "Database_16x", typeof(Icons), 9);
            imcObjectFilter.Images.SetKeyName(9, "Database_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.DbRoles_16x), "DbRoles_16x", typeof(Icons), 10);
            imcObjectFilter.Images.SetKeyName(10, "DbRoles_16x");
            // Key "DbTrigger16x" at index 11 holds the SQLTrigger_16x picture. Index 36 holds the
            // same picture under key "SQLTrigger_16x", so both keys show the same image.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.SQLTrigger_16x), "DbTrigger16x", typeof(Icons), 11);
            imcObjectFilter.Images.SetKeyName(11, "DbTrigger16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Default16x), "Default16x", typeof(Icons), 12);
            imcObjectFilter.Images.SetKeyName(12, "Default16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.EventNotification_16x), "EventNotification_16x", typeof(Icons), 13);
            imcObjectFilter.Images.SetKeyName(13, "EventNotification_16x");
            // The ExpandAll icon at index 14 is the same one btnExpand gets through the Button
            // helper above, but here it comes from the Grid helper.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ExpandAll_16x), "ExpandAll_16x", typeof(Icons), 14);
            imcObjectFilter.Images.SetKeyName(14, "ExpandAll_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ExternalDatabaseSource_16x), "ExternalDatabaseSource_16x", typeof(Icons), 15);
            imcObjectFilter.Images.SetKeyName(15, "ExternalDatabaseSource_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ExternalFileFormat_16x), "ExternalFileFormat_16x", typeof(Icons), 16);
            imcObjectFilter.Images.SetKeyName(16, "ExternalFileFormat_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Folder_16x), "Folder_16x", typeof(Icons), 17);
            imcObjectFilter.Images.SetKeyName(17, "Folder_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ForeignKey_16x), "ForeignKey_16x", typeof(Icons), 18);
            imcObjectFilter.Images.SetKeyName(18, "ForeignKey_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.FullTextCatalog_16x), "FullTextCatalog_16x", typeof(Icons), 19);
            imcObjectFilter.Images.SetKeyName(19, "FullTextCatalog_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.FullTextStopList_16x), "FullTextStopList_16x", typeof(Icons), 20);
            imcObjectFilter.Images.SetKeyName(20, "FullTextStopList_16x");
            // The Indexer icon at index 21 is also used for the "Orthogonal" layout image in
            // icLayout below.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Indexer_16x), "Indexer_16x", typeof(Icons), 21);
            imcObjectFilter.Images.SetKeyName(21, "Indexer_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Key_16x), "Key_16x", typeof(Icons), 22);
            imcObjectFilter.Images.SetKeyName(22, "Key_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.MessageType_16x), "MessageType_16x", typeof(Icons), 23);
            imcObjectFilter.Images.SetKeyName(23, "MessageType_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.PartitionFunction_16x), "PartitionFunction_16x", typeof(Icons), 24);
            imcObjectFilter.Images.SetKeyName(24, "PartitionFunction_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.PartitionScheme_16x), "PartitionScheme_16x", typeof(Icons), 25);
            imcObjectFilter.Images.SetKeyName(25, "PartitionScheme_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Procedure_16x), "Procedure_16x", typeof(Icons), 26);
            imcObjectFilter.Images.SetKeyName(26, "Procedure_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Process_16x), "Process_16x", typeof(Icons), 27);
            imcObjectFilter.Images.SetKeyName(27, "Process_16x");
            // Queue16x and Route16x, at indices 28 and 30, also use keys without an underscore.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Queue16x), "Queue16x", typeof(Icons), 28);
            imcObjectFilter.Images.SetKeyName(28, "Queue16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.RemoteServiceBinding_16x), "RemoteServiceBinding_16x", typeof(Icons), 29);
            imcObjectFilter.Images.SetKeyName(29, "RemoteServiceBinding_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Route16x), "Route16x", typeof(Icons), 30);
            imcObjectFilter.Images.SetKeyName(30, "Route16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Rule_16x), "Rule_16x", typeof(Icons), 31);
            imcObjectFilter.Images.SetKeyName(31, "Rule_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ScalarFunction_16x), "ScalarFunction_16x", typeof(Icons), 32);
            imcObjectFilter.Images.SetKeyName(32, "ScalarFunction_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Schema16x), "Schema16x", typeof(Icons), 33);
            imcObjectFilter.Images.SetKeyName(33, "Schema16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.SearchProp16x), "SearchProp16x", typeof(Icons), 34);
            imcObjectFilter.Images.SetKeyName(34, "SearchProp16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Sequence_16x), "Sequence_16x", typeof(Icons), 35);
            imcObjectFilter.Images.SetKeyName(35, "Sequence_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.SQLTrigger_16x), "SQLTrigger_16x", typeof(Icons), 36);
            imcObjectFilter.Images.SetKeyName(36, "SQLTrigger_16x");
            // The key "Statistcs_16x" is spelled the same way as the Icons member it comes from.
            // Lookups by key must use this spelling.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Statistcs_16x), "Statistcs_16x", typeof(Icons), 37);
            imcObjectFilter.Images.SetKeyName(37, "Statistcs_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.SymmetricKey_16x), "SymmetricKey_16x", typeof(Icons), 38);
            imcObjectFilter.Images.SetKeyName(38, "SymmetricKey_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Synonyms_16x), "Synonyms_16x", typeof(Icons), 39);
            imcObjectFilter.Images.SetKeyName(39, "Synonyms_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Table_16x), "Table_16x", typeof(Icons), 40);
            imcObjectFilter.Images.SetKeyName(40, "Table_16x");
            // Key "TableFunction_16x" at index 41 gets the ScalarFunction_16x image. This is the
            // same picture as index 32, so scalar and table functions look the same in this
            // collection.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ScalarFunction_16x), "TableFunction_16x", typeof(Icons), 41);
            imcObjectFilter.Images.SetKeyName(41, "TableFunction_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Type_16x), "Type_16x", typeof(Icons), 42);
            imcObjectFilter.Images.SetKeyName(42, "Type_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.UniqueKey_16x), "UniqueKey_16x", typeof(Icons), 43);
            imcObjectFilter.Images.SetKeyName(43, "UniqueKey_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.Unknown_16x), "Unknown_16x", typeof(Icons), 44);
            imcObjectFilter.Images.SetKeyName(44, "Unknown_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.User_16x), "User_16x", typeof(Icons), 45);
            imcObjectFilter.Images.SetKeyName(45, "User_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.View_16x), "View_16x", typeof(Icons), 46);
            imcObjectFilter.Images.SetKeyName(46, "View_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.XMLSchema_16x), "XMLSchema_16x", typeof(Icons), 47);
            imcObjectFilter.Images.SetKeyName(47, "XMLSchema_16x");
            // Indices 48 to 50 are added after the alphabetical run. An image added at a lower
            // index would move every later image up one place, so new entries go after 50.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.CheckConstraint_16x), "CheckConstraint_16x", typeof(Icons), 48);
            imcObjectFilter.Images.SetKeyName(48, "CheckConstraint_16x");
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.ProcessModel_16x), "ProcessModel_16x", typeof(Icons), 49);
            imcObjectFilter.Images.SetKeyName(49, "ProcessModel_16x");
            // Index 50 is the last object-filter entry, which gives 51 images in all.
            imcObjectFilter.InsertImage((Image)IconsExtensions.Grid(Icons.DefaultConstraint_16x), "DefaultConstraint_16x", typeof(Icons), 50);
            imcObjectFilter.Images.SetKeyName(50, "DefaultConstraint_16x");


            //Status labels
            DatabaseLabel.ImageOptions.Image = IconsExtensions.Status(Icons.Database_16x);
            // The status-bar labels use the Status helper, which is separate from the ribbon and
            // button image styles.
            LabelServer.ImageOptions.Image = IconsExtensions.Status(Icons.ServerMinimized);
            LabelObjectNumber.ImageOptions.Image = IconsExtensions.Status(Icons.Group_byDepth);
            // barSubItem1 and barSubItem3 use the Button helper instead of Status, even though
            // they sit among the status items.
            barSubItem1.ImageOptions.Image = IconsExtensions.Button(Icons.ArrowDown);
            barSubItem3.ImageOptions.Image = IconsExtensions.Button(Icons.add_16xLG);
            //Object buttons
            btnHideObject.ImageOptions.Image = IconsExtensions.Button(Icons.Hide_16x);
            // btnHideObject and btnShowScript are object buttons and get Button-style images in
            // the small Image slot.
            btnShowScript.ImageOptions.Image = IconsExtensions.Button(Icons.ShowScript_16x);

            //Layout images
            icLayout.InsertImage((Image)IconsExtensions.Grid(Icons.FlowDiagram_16x), "Organic", typeof(Icons), 0);
            // The keys "Organic", "Circular" and "Orthogonal" at positions 0, 1 and 2 match the
            // descriptions and values of the combo items added below.
            icLayout.Images.SetKeyName(0, "Organic");
            icLayout.InsertImage((Image)IconsExtensions.Grid(Icons.PipingDiagram_16x), "Circular", typeof(Icons), 1);
            icLayout.Images.SetKeyName(1, "Circular");
            // Orthogonal reuses the Indexer icon, which is also imcObjectFilter index 21.
            icLayout.InsertImage((Image)IconsExtensions.Grid(Icons.Indexer_16x), "Orthogonal", typeof(Icons), 2);
            icLayout.Images.SetKeyName(2, "Orthogonal");

            // Each ImageComboBoxItem takes a description, a value and an image index, and here the
            // value is the same string as the description. Indices 0, 1 and 2 match the icLayout
            // positions above, so moving one without the other gives an item the wrong picture.
            // AddRange adds to any items already present, and InsertImage adds to the image
            // collections, so each call to this method adds another three items and another set of
            // images.
            repositoryItemComboBox2.Items.AddRange(new object[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Organic", "Organic", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circular", "Circular", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Orthogonal", "Orthogonal", 2)});
        }

        #endregion
    }
}
