/*
 * Sets up the visuals of the main control. It gives each ribbon and toolbar button its image,
 * fills two image collections with keyed icons, and links the layout combo box items to the layout
 * images by index. All images come from the SelsaRen.Common.UI.IconsExtensions helpers, whose
 * Ribbon, Large, Button, Grid and Status methods pick the rendering used for each kind of element.
 * The code only writes into controls that are fields of the partial class, so it must run after
 * those controls exist. Two smaller helpers follow: one replaces the static XPaint painter through
 * reflection, and one attaches a one-line SuperToolTip to a bar item.
 */
namespace DependencyExplorer.UI
{
    using System.Reflection;
    using DevExpress.XtraBars;

    /// <summary>
    /// The main UI (user control) of the application
    /// </summary>
    public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Methods

        #region Icons

        /// <summary>
        /// Assigns images in three styles. Ribbon buttons get LargeImage, or Image for a few
        /// entries such as Save as, Refresh and Export current. Plain buttons get Button-sized
        /// images, and the image collections get Grid-sized ones. The DOCX export and Column
        /// dependencies buttons use IconsExtensions.Large to put an overlay, docked bottom left, on
        /// a base icon; the second one also passes a medium overlay size. Call this once per
        /// control instance: the button assignments simply overwrite, but each InsertImage call
        /// below adds a new entry at its index, so a second run would shift the keyed images.
        /// </summary>
        private void SetIcons()
        {
            // New button
            NewButton.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.add_database);
            // Open button
            btnOpen.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.Database_server);
            // Edit button
            btnEdit.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.binocular);
            // Save button
            btnSave.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.save);
            // Save as button
            btnSaveAs.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.save_3);
            // Refresh button
            btnRefresh.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.refresh);
            // Export 
            ExportButton.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.Export_2);
            // Export current
            btnExportPart.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.Excel);
            // Export PDF
            ExportButtonPdf.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.PDF);
            // Export DOCX
            btnExportDocx.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Large(SelsaRen.Common.UI.Icons.Word, SelsaRen.Common.UI.Overlays.doc_word, SelsaRen.Common.UI.OverlayDock.BottomLeft);
            // Export XML
            btnExportXml.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.xml);
            // Back
            btnBack.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.back);
            // Forward
            btnForward.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.forward);
            // Hide unreferenced objects
            btnHideUnreferenced.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.DragFilter);
            // Show hidden objects
            btnShowHidden.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.showhide);
            // Show columns
            ShowColumns.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.selecrows);
            // Column dependencies
            ColumnDependencies.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Large(SelsaRen.Common.UI.Icons.Column, SelsaRen.Common.UI.Overlays.link, SelsaRen.Common.UI.OverlayDock.BottomLeft,
                SelsaRen.Common.UI.OverlaySize.Medium);
            // Show all constraints
            btnShowConstraints.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.CheckConstraint);
            // Show labels
            ShowLabels.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.rename);
            // Object filter
            btnObjectFilter.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.filter);
            // Preview graph
            btnGraphPreview.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.arrowinout);
            // Cross database dependencies
            btnDependencies.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.layers);
            // Options
            btnOptions.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.Options);
            // Print button
            PrintButton.ImageOptions.LargeImage = SelsaRen.Common.UI.IconsExtensions.Ribbon(SelsaRen.Common.UI.Icons.print);
            // Expand all
            btnExpand.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.ExpandAll);
            // Collapse all
            btnCollapse.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.CollapseAll);
            // Fit to window
            btnFitToWindow.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.xsaveadvancedpivot);
            // Full screen mode
            btnFullScreen.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.zoom);

            #region Object filter buttons icons

            #region Hidden buttons icons

            // Each object-type icon is added with InsertImage(image, name, resource type, index)
            // and then keyed with SetKeyName at the same index. The pairs run from 0 upward, so
            // each insert lands within the range already built, and index N holds the N-th icon
            // listed here.
            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.AppRole), 
                "AppRole_16x",
                typeof(SelsaRen.Common.UI.Icons),  0);
            // SetKeyName gives the entry a lookup key. Code that fetches images by name from
            // imcObjectFilter must use these exact strings, and code that uses indices depends on
            // this insertion order. When adding or reordering an icon, keep both index arguments
            // of the pair in step.
            imcObjectFilter.Images.SetKeyName(0, "AppRole_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Assemblies), 
                "Assemblies_16x",
                typeof(SelsaRen.Common.UI.Icons),  1);
            // Example of the pairing: Assemblies is inserted at 1 and keyed "Assemblies_16x" at 1.
            // If the SetKeyName index were 2 instead, the key would land on whatever image sits at
            // 2, not on the assemblies icon.
            imcObjectFilter.Images.SetKeyName(1, "Assemblies_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.AsymmetricKey), 
                "AsymmetricKey_16x",
                typeof(SelsaRen.Common.UI.Icons),  2);
            imcObjectFilter.Images.SetKeyName(2, "AsymmetricKey_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.BulletPanel), 
                "BulletPanel_16x",
                typeof(SelsaRen.Common.UI.Icons),  3);
            imcObjectFilter.Images.SetKeyName(3, "BulletPanel_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Certificate16x),
                "Certificate16x", 
                typeof(SelsaRen.Common.UI.Icons),  4);
            // Keys are not uniform. Most end in "_16x", but some, like "Certificate16x", have no
            // underscore, so a lookup must copy the key exactly rather than build it from a
            // pattern.
            imcObjectFilter.Images.SetKeyName(4,  "Certificate16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.ClassMember),
                "ClassMember_16x", 
                typeof(SelsaRen.Common.UI.Icons),  5);
            imcObjectFilter.Images.SetKeyName(5,  "ClassMember_16x");

            // The Column icon here is the Grid-sized form. The Column dependencies ribbon button
            // uses the same icon member, composed with a link overlay through Large.
            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Column),
                "Column_16x", 
                typeof(SelsaRen.Common.UI.Icons),  6);
            imcObjectFilter.Images.SetKeyName(6,  "Column_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Contract),
                "Contract_16x", 
                typeof(SelsaRen.Common.UI.Icons),  7);
            imcObjectFilter.Images.SetKeyName(7,  "Contract_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Credential),
                "Credential_16x", 
                typeof(SelsaRen.Common.UI.Icons),  8);
            imcObjectFilter.Images.SetKeyName(8,  "Credential_16x");

            // The Database icon also appears on the status panel's DatabaseLabel, rendered there
            // through Status rather than Grid.
            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Database),
                "Database_16x", 
                typeof(SelsaRen.Common.UI.Icons),  9);
            imcObjectFilter.Images.SetKeyName(9,  "Database_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.DbRoles),
                "DbRoles_16x", 
                typeof(SelsaRen.Common.UI.Icons),  10);
            imcObjectFilter.Images.SetKeyName(10, "DbRoles_16x");

            // Same naming caveat: "DbTrigger16x" has no underscore. Here the image and key
            // arguments share one line, but the argument order matches the other calls.
            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.DbTrigger),"DbTrigger16x", 
                typeof(SelsaRen.Common.UI.Icons),  11);
            imcObjectFilter.Images.SetKeyName(11, "DbTrigger16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Default), 
                "Default16x",
                typeof(SelsaRen.Common.UI.Icons),  12);
            imcObjectFilter.Images.SetKeyName(12, "Default16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.EventNotification), 
                "EventNotification_16x",
                typeof(SelsaRen.Common.UI.Icons), 13);
            imcObjectFilter.Images.SetKeyName(13, "EventNotification_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.ExpandAll),
                "ExpandAll_16x", 
                typeof(SelsaRen.Common.UI.Icons), 14);
            imcObjectFilter.Images.SetKeyName(14, "ExpandAll_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.ExternalDataSource),
                "ExternalDatabaseSource_16x", 
                typeof(SelsaRen.Common.UI.Icons), 15);
            imcObjectFilter.Images.SetKeyName(15, "ExternalDatabaseSource_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.ExternalFile),
                "ExternalFileFormat_16x", 
                typeof(SelsaRen.Common.UI.Icons), 16);
            imcObjectFilter.Images.SetKeyName(16, "ExternalFileFormat_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Folder),
                "Folder_16x", 
                typeof(SelsaRen.Common.UI.Icons), 17);
            imcObjectFilter.Images.SetKeyName(17, "Folder_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.ForeignKey),
                "ForeignKey_16x", 
                typeof(SelsaRen.Common.UI.Icons), 18);
            imcObjectFilter.Images.SetKeyName(18, "ForeignKey_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.FullTextCatalog),
                "FullTextCatalog_16x", 
                typeof(SelsaRen.Common.UI.Icons), 19);
            imcObjectFilter.Images.SetKeyName(19, "FullTextCatalog_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.FullTextStopList),
                "FullTextStopList_16x", 
                typeof(SelsaRen.Common.UI.Icons), 20);
            imcObjectFilter.Images.SetKeyName(20, "FullTextStopList_16x");

            // The key need not match the icon member's name: the Inefxer icon is stored under
            // "Indexer_16x". The same icon member is used again later for the Orthogonal layout
            // image.
            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Inefxer),
                "Indexer_16x", 
                typeof(SelsaRen.Common.UI.Icons), 21);
            imcObjectFilter.Images.SetKeyName(21, "Indexer_16x");

            imcObjectFilter.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Key),
                "Key_16x", typeof(SelsaRen.Common.UI.Icons),
                22);
            imcObjectFilter.Images.SetKeyName(22, "Key_16x");

            // From here on, the image argument sits on the same line as the InsertImage call; only
            // the layout changes, not the argument order.
            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.MessageType),
                "MessageType_16x", 
                typeof(SelsaRen.Common.UI.Icons), 23);
            imcObjectFilter.Images.SetKeyName(23, "MessageType_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.PartitionFunction),
                "PartitionFunction_16x", 
                typeof(SelsaRen.Common.UI.Icons), 24);
            imcObjectFilter.Images.SetKeyName(24, "PartitionFunction_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.PartitionScheme),
                "PartitionScheme_16x", 
                typeof(SelsaRen.Common.UI.Icons), 25);
            imcObjectFilter.Images.SetKeyName(25, "PartitionScheme_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Procedure),
                "Procedure_16x", 
                typeof(SelsaRen.Common.UI.Icons), 26);
            imcObjectFilter.Images.SetKeyName(26, "Procedure_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Process),
                "Process_16x", 
                typeof(SelsaRen.Common.UI.Icons), 27);
            imcObjectFilter.Images.SetKeyName(27, "Process_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Queue16x),
                "Queue16x", 
                typeof(SelsaRen.Common.UI.Icons), 28);
            imcObjectFilter.Images.SetKeyName(28, "Queue16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.RemoteServiceBinding),
                "RemoteServiceBinding_16x", 
                typeof(SelsaRen.Common.UI.Icons), 29);
            imcObjectFilter.Images.SetKeyName(29, "RemoteServiceBinding_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Route16x),
                "Route16x", 
                typeof(SelsaRen.Common.UI.Icons), 30);
            imcObjectFilter.Images.SetKeyName(30, "Route16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Rule),
                "Rule_16x", 
                typeof(SelsaRen.Common.UI.Icons), 31);
            imcObjectFilter.Images.SetKeyName(31, "Rule_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.TableFunction),
                "ScalarFunction_16x", 
                typeof(SelsaRen.Common.UI.Icons), 32);
            imcObjectFilter.Images.SetKeyName(32, "ScalarFunction_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Schema16x),
                "Schema16x", 
                typeof(SelsaRen.Common.UI.Icons), 33);
            imcObjectFilter.Images.SetKeyName(33, "Schema16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.SearchProp),
                "SearchProp16x", 
                typeof(SelsaRen.Common.UI.Icons), 34);
            imcObjectFilter.Images.SetKeyName(34, "SearchProp16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Sequence),
                "Sequence_16x", 
                typeof(SelsaRen.Common.UI.Icons), 35);
            imcObjectFilter.Images.SetKeyName(35, "Sequence_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.DbTrigger),
               "SQLTrigger_16x", 
               typeof(SelsaRen.Common.UI.Icons), 36);
            imcObjectFilter.Images.SetKeyName(36, "SQLTrigger_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Statistcs),
                "Statistcs_16x", 
                typeof(SelsaRen.Common.UI.Icons), 37);
            imcObjectFilter.Images.SetKeyName(37, "Statistcs_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.SymmetricKey),
                "SymmetricKey_16x", 
                typeof(SelsaRen.Common.UI.Icons), 38);
            imcObjectFilter.Images.SetKeyName(38, "SymmetricKey_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Synonym),
                "Synonyms_16x", 
                typeof(SelsaRen.Common.UI.Icons), 39);
            imcObjectFilter.Images.SetKeyName(39, "Synonyms_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Table),
                "Table_16x", 
                typeof(SelsaRen.Common.UI.Icons), 40);
            imcObjectFilter.Images.SetKeyName(40, "Table_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.TableFunction),
                "TableFunction_16x", 
                typeof(SelsaRen.Common.UI.Icons), 41);
            imcObjectFilter.Images.SetKeyName(41, "TableFunction_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Type),
                "Type_16x", 
                typeof(SelsaRen.Common.UI.Icons), 42);
            imcObjectFilter.Images.SetKeyName(42, "Type_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.UniqueKey),
                "UniqueKey_16x", 
                typeof(SelsaRen.Common.UI.Icons), 43);
            imcObjectFilter.Images.SetKeyName(43, "UniqueKey_16x");

            // The QuestionMark icon is stored under the key "Unknown_16x". The key, not the icon
            // member name, is what identifies the entry in the collection.
            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.QuestionMark),
                "Unknown_16x", 
                typeof(SelsaRen.Common.UI.Icons), 44);
            imcObjectFilter.Images.SetKeyName(44, "Unknown_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.User),
                "User_16x", 
                typeof(SelsaRen.Common.UI.Icons), 45);
            imcObjectFilter.Images.SetKeyName(45, "User_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.View),
                "View_16x", 
                typeof(SelsaRen.Common.UI.Icons), 46);
            imcObjectFilter.Images.SetKeyName(46, "View_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.XMLSchema),
                "XMLSchema_16x", 
                typeof(SelsaRen.Common.UI.Icons), 47);
            imcObjectFilter.Images.SetKeyName(47, "XMLSchema_16x");

            // CheckConstraint also supplies the Show all constraints ribbon button, which uses the
            // Ribbon rendering instead of Grid.
            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.CheckConstraint),
                "CheckConstraint_16x", 
                typeof(SelsaRen.Common.UI.Icons), 48);
            imcObjectFilter.Images.SetKeyName(48, "CheckConstraint_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.ProcessModel),
                "ProcessModel_16x", 
                typeof(SelsaRen.Common.UI.Icons), 49);
            imcObjectFilter.Images.SetKeyName(49, "ProcessModel_16x");

            imcObjectFilter.InsertImage(SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.DefaultConstraint),
                "DefaultConstraint_16x", 
                typeof(SelsaRen.Common.UI.Icons), 50);
            // This is the last entry, so one run adds 51 icons at indices 0 through 50. A new icon
            // placed after it at 51 leaves every earlier index unchanged; inserting one in the
            // middle shifts all later indices by one.
            imcObjectFilter.Images.SetKeyName(50, "DefaultConstraint_16x");

            #endregion

            #region Status panel icons

            // The status panel labels use the Status rendering from IconsExtensions, separate from
            // the Ribbon, Button and Grid renderings used elsewhere.
            DatabaseLabel.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Status(SelsaRen.Common.UI.Icons.Database);
            LabelServer.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Status(SelsaRen.Common.UI.Icons.Server_2);
            LabelObjectNumber.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Status(SelsaRen.Common.UI.Icons.diagram);

            #endregion

            #region Layout buttons icons

            // Only these two sub items get images in this region, both Button-sized like the small
            // toolbar commands.
            barSubItem1.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.linkstolinks);
            barSubItem3.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Layer);

            #endregion

            #region Hide object/Show script

            // The hide-object and show-script buttons use Button-sized images, like the expand,
            // collapse, fit-to-window and full-screen buttons set earlier.
            btnHideObject.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Hide);
            btnShowScript.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.script_npq);

            #endregion

            #region Layout icons

            // The layout collection uses the same insert-then-key pattern as the object filter
            // collection. It has three entries at indexes 0, 1 and 2, each keyed by the layout
            // name itself.
            this.icLayout.InsertImage(
                 SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Tag),
                 "Organic",
                 typeof(SelsaRen.Common.UI.Icons), 0);
            this.icLayout.Images.SetKeyName(0, "Organic");

            this.icLayout.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.circle),
                "Circular",
                typeof(SelsaRen.Common.UI.Icons), 1);
            this.icLayout.Images.SetKeyName(1, "Circular");

            // Orthogonal reuses the Inefxer icon, which is also stored under "Indexer_16x" in
            // imcObjectFilter.
            this.icLayout.InsertImage(
                SelsaRen.Common.UI.IconsExtensions.Grid(SelsaRen.Common.UI.Icons.Inefxer),
                "Orthogonal",
                typeof(SelsaRen.Common.UI.Icons), 2);
            this.icLayout.Images.SetKeyName(2, "Orthogonal");

            // Each ImageComboBoxItem is built as (description, value, image index). The shown text
            // and the stored value are both the layout name, and the image index equals that
            // name's position in icLayout above. So choosing "Circular" stores the string
            // "Circular" and shows image 1. If either list is reordered, update the indices here
            // to match icLayout's order.
            this.repositoryItemComboBox2.Items.AddRange(new object[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Organic", "Organic", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circular", "Circular", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Orthogonal", "Orthogonal", 2)});

            #endregion

            #endregion
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Sets controller MyGraphics for all controllers. The graphics (TreeListStyle.TreeListStyle) are
        /// used to display styled inline editor images.
        /// </summary>
        private void SetMyGraphics()
        {
            //use reflection to set controller graphics
            FieldInfo fieldInfo = typeof(DevExpress.Utils.Paint.XPaint).GetField("graphics", BindingFlags.NonPublic | BindingFlags.Static);
            // GetField looks up the non-public static field "graphics" on
            // DevExpress.Utils.Paint.XPaint. If no such field is found, GetField returns null and
            // the SetValue call throws a NullReferenceException. Because the field is static,
            // SetValue ignores its first argument, so the TreeListStyle instance becomes the value
            // for the XPaint type as a whole, not just for ObjectBrowsertreeList.
            fieldInfo.SetValue(ObjectBrowsertreeList, new DependencyExplorer.View.Styles.TreeListStyle.TreeListStyle());
        }

        /// <summary>
        /// Sets tooltip for bar item.
        /// </summary>
        /// <param name="bi">The bar item object the tooltip will be used for.</param>
        /// <param name="text">The tooltip description.</param>
        private void SetToolTip(BarItem bi, string text)
        {
            //creates the outer container of the SuperTooltip
            DevExpress.Utils.SuperToolTip st = new DevExpress.Utils.SuperToolTip();

            //creates the ToolTipItem item
            DevExpress.Utils.ToolTipItem ti = new DevExpress.Utils.ToolTipItem();
            // The SuperToolTip holds exactly one ToolTipItem whose Text is the given string, with
            // no title item. Assigning it to bi.SuperTip replaces any tooltip the item already
            // had, so calling this twice for the same item keeps only the second text.
            ti.Text = text;

            //add ToolTipItems to the container
            st.Items.Add(ti);

            //assign the SuperTooltip to the BarItem
            bi.SuperTip = st;
        }

        #endregion

        #endregion
    }
}
