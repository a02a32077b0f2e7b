/*
 * Builds, once per process, a shared WinForms ImageList of small icons for SQL object kinds, plus
 * lookup tables that map each kind to its icon and to its position in that list. The static
 * constructor appends each icon to the list. It records the same icon and a hand-written position
 * in four dictionaries per family: keyed by the SqlObjClass or SqlSubObjectClass enum value, and
 * keyed by that value's lowercase name. Callers bind controls to SqlObjectsImageList, then ask for
 * an index or Image by enum or by free-text type name; FixTypeString normalizes the text first.
 * GetSqlImage and GetSqlIndex try the object tables, then the sub-object tables, then return a
 * default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;

namespace SelsaRen.Complete.Helpers
{
    /// <summary>
    /// Holds only static state, so the CLR runs the static constructor once, before the first
    /// access to any member, and all callers share one list and one set of tables. An exception
    /// thrown during that run surfaces as TypeInitializationException, and the type stays unusable
    /// for the rest of the process.
    /// </summary>
    public static class SqlObjectsImagesHelper
    {
        #region Fields

        /// <summary>
        /// The shared list that every returned index points into. An index here is a position in
        /// its Images collection, fixed by the order of the Add calls in the static constructor,
        /// not by anything stored in the dictionaries.
        /// </summary>
        private static ImageList s_imageList;
        /// <summary>
        /// Image per SqlObjClass value, filled in the same step as the list. It is read through the
        /// enum overload of GetSqlObjectImage, which throws KeyNotFoundException for a value that
        /// was never added.
        /// </summary>
        private static readonly Dictionary<SqlObjClass, Image> s_sqlObjectImage = new Dictionary
            <SqlObjClass, Image>();

        /// <summary>
        /// List position per SqlObjClass value. Each stored number has to equal the position its
        /// icon actually took in s_imageList, or a control bound to the list would show the icon of
        /// a different kind.
        /// </summary>
        private static readonly Dictionary<SqlObjClass, int> s_sqlObjectImageIndex = new Dictionary
            <SqlObjClass, int>();

        /// <summary>
        /// The same images keyed by the enum name lowercased with ToLowerInvariant, for example
        /// "checkconstraint". A string lookup succeeds only when FixTypeString turns the caller's
        /// text into exactly such a key.
        /// </summary>
        private static readonly Dictionary<string, Image> s_sqlObjectImageString = new Dictionary
            <string, Image>();

        /// <summary>
        /// Lowercase-name counterpart of the position table; GetSqlIndex reaches it first, through
        /// the string overload of GetSqlImageObjectIndex.
        /// </summary>
        private static readonly Dictionary<string, int> s_sqlObjectImageIndexString = new Dictionary
            <string, int>();

        /// <summary>
        /// Images for the SqlSubObjectClass kinds, kept apart from the object tables and consulted
        /// by GetSqlImage only after an object lookup misses.
        /// </summary>
        private static readonly Dictionary<SqlSubObjectClass, Image> s_sqlSubObjectImage = new Dictionary
            <SqlSubObjectClass, Image>();

        /// <summary>
        /// Positions for the sub-object kinds; their numbering continues after the last object
        /// kind, starting at 43, because they are appended to the same list.
        /// </summary>
        private static readonly Dictionary<SqlSubObjectClass, int> s_sqlSubObjectImageIndex = new Dictionary
            <SqlSubObjectClass, int>();

        /// <summary>
        /// Sub-object images keyed by lowercase enum name, such as "computedcolumn" or
        /// "linkedserver".
        /// </summary>
        private static readonly Dictionary<string, Image> s_sqlSubObjectImageString = new Dictionary
            <string, Image>();

        /// <summary>
        /// Lowercase-name positions for the sub-object kinds; GetSqlIndex falls back to this table
        /// when the object table has no such key.
        /// </summary>
        private static readonly Dictionary<string, int> s_sqlSubObjectImageIndexString = new Dictionary
            <string, int>();

        /// <summary>
        /// The not-found result of GetSqlIndex. The static constructor assigns the other three
        /// index fields but not this one.
        /// </summary>
        public static readonly int SELSAREN_IMAGE_INDEX;
        /// <summary>
        /// Position of the icon added under the key "Folder". A static readonly field can only be
        /// set in the static constructor, which sets it to 51 right after adding that icon.
        /// </summary>
        public static readonly int FOLDER_IMAGE_INDEX;
        /// <summary>
        /// Position of the icon added under the key "Server", 52. No dictionary holds that entry,
        /// so callers read this field to show it.
        /// </summary>
        public static readonly int SERVER_IMAGE_INDEX;
        /// <summary>
        /// Position of the icon added under the key "Database", 53. This differs from the
        /// SqlObjClass.Database entry at position 0, which is what a string lookup of "Database"
        /// returns.
        /// </summary>
        public static readonly int DATABASE_IMAGE_INDEX;
        #endregion

        #region Constructors

        /// <summary>
        /// Fills the list and all eight dictionaries in one pass. The order of the Images.Add calls
        /// is the contract: the n-th call lands at position n-1, and the literal passed to each
        /// index table repeats that count by hand. Moving, inserting or removing a block shifts
        /// every later position, so the later literals and the three public index fields must be
        /// renumbered with it.
        /// </summary>
        static SqlObjectsImagesHelper()
        {
            // s_imageList has no field initializer, so it is null on the constructor's single run
            // and the whole body executes.
            if (s_imageList == null)
            {
                // Created with default settings; only ImageSize is changed before icons are added.
                s_imageList = new ImageList();
                // A sample icon used only to read a width and height; this instance itself is not
                // added to the list.
                Image sqlImage = Icons.EncryptionKey.Small(BackColor: BackColorType.SemiTransparent);
                // Set before the first Add so that all icons are stored at this one size.
                // ImageList scales each added image to ImageSize, so an icon of another size is
                // resized rather than rejected.
                s_imageList.ImageSize = new Size(sqlImage.Width,
                                                 sqlImage.Height);

                /* Server */
                s_imageList.Images.Add(SqlObjClass.Database.ToString().ToLowerInvariant(),
                                       Icons.Server.Small(BackColor: BackColorType.SemiTransparent));

                // First kind: the enum image table, the enum position table and both string tables
                // each get an entry, and the list entry just above is keyed by the same lowercase
                // name, "database".
                s_sqlObjectImage.Add(SqlObjClass.Database,
                                     Icons.Server.Small(BackColor: BackColorType.SemiTransparent));
                // 0 because the Add just above is the first call on the new, empty list.
                s_sqlObjectImageIndex.Add(SqlObjClass.Database, 0);

                // Key "database": caller text "Database" or "DATABASE" normalizes to it, so
                // GetSqlIndex returns 0 for that text, not DATABASE_IMAGE_INDEX.
                s_sqlObjectImageString.Add(SqlObjClass.Database.ToString().ToLowerInvariant(),
                                           Icons.Server.Small(BackColor: BackColorType.SemiTransparent));

                // Mirrors the 0 stored under the enum key; for each kind, the enum and string
                // position tables must agree.
                s_sqlObjectImageIndexString.Add(SqlObjClass.Database.ToString().ToLowerInvariant(),
                                                0);

                /* Assembly */
                s_imageList.Images.Add(SqlObjClass.Assembly.ToString().ToLowerInvariant(),
                                       Icons.Assembly.Small(BackColor: BackColorType.SemiTransparent));

                // Enum-keyed image for Assembly, read by the enum overload of GetSqlObjectImage.
                s_sqlObjectImage.Add(SqlObjClass.Assembly,
                                     Icons.Assembly.Small(BackColor: BackColorType.SemiTransparent));
                // Second Add on the list, so position 1. Each later block counts up by one in the
                // same way.
                s_sqlObjectImageIndex.Add(SqlObjClass.Assembly, 1);

                // Key "assembly"; for a one-word name, FixTypeString changes nothing but the
                // letter case.
                s_sqlObjectImageString.Add(SqlObjClass.Assembly.ToString().ToLowerInvariant(),
                                           Icons.Assembly.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Assembly.ToString().ToLowerInvariant(),
                                                1);

                /* Check constraint */
                s_imageList.Images.Add(SqlObjClass.CheckConstraint.ToString().ToLowerInvariant(),
                                       Icons.CheckConstraint.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.CheckConstraint,
                                     Icons.CheckConstraint.Small(BackColor: BackColorType.SemiTransparent));
                // Position 2. Traced: GetSqlIndex("Check Constraint") lowers the text to "check
                // constraint", removes the space, and finds "checkconstraint" here on the first
                // try.
                s_sqlObjectImageIndex.Add(SqlObjClass.CheckConstraint, 2);

                // The mixed-case enum name collapses to one lowercase key, so "CheckConstraint"
                // and "check constraint" reach the same entry.
                s_sqlObjectImageString.Add(SqlObjClass.CheckConstraint.ToString().ToLowerInvariant(),
                                           Icons.CheckConstraint.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.CheckConstraint.ToString().ToLowerInvariant(),
                                                2);

                /* Filegroup */
                s_imageList.Images.Add(SqlObjClass.Filegroup.ToString().ToLowerInvariant(),
                                       Icons.Filegroups.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Filegroup,
                                     Icons.Filegroups.Small(BackColor: BackColorType.SemiTransparent));
                // Position 3. The enum member is Filegroup with a lowercase g, so the key is
                // "filegroup"; the input "File Group" also normalizes to it once its space is
                // removed.
                s_sqlObjectImageIndex.Add(SqlObjClass.Filegroup, 3);

                // Key "filegroup", the same lowercase string used as the list key two statements
                // above.
                s_sqlObjectImageString.Add(SqlObjClass.Filegroup.ToString().ToLowerInvariant(),
                                           Icons.Filegroups.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Filegroup.ToString().ToLowerInvariant(),
                                                3);

                /* Function */

                s_imageList.Images.Add(SqlObjClass.Function.ToString().ToLowerInvariant(),
                                       Icons.FN.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Function,
                                     Icons.FN.Small(BackColor: BackColorType.SemiTransparent));
                // Position 4. "User Defined Function" loses "user defined" and then its leading
                // space, leaving "function", so user-defined functions share this position.
                s_sqlObjectImageIndex.Add(SqlObjClass.Function, 4);

                // Key "function". Longer names such as "inlinedtablefunction" have their own
                // entries, because dictionary lookup matches the whole key only.
                s_sqlObjectImageString.Add(SqlObjClass.Function.ToString().ToLowerInvariant(),
                                           Icons.FN.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Function.ToString().ToLowerInvariant(),
                                                4);

                /* Index */
                s_imageList.Images.Add(SqlObjClass.Index.ToString().ToLowerInvariant(),
                                       Icons.Index.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Index,
                                     Icons.Index.Small(BackColor: BackColorType.SemiTransparent));
                // Position 5. "Full Text Index" does not land here: removing its spaces gives
                // "fulltextindex", a separate key at 21.
                s_sqlObjectImageIndex.Add(SqlObjClass.Index, 5);

                s_sqlObjectImageString.Add(SqlObjClass.Index.ToString().ToLowerInvariant(),
                                           Icons.Index.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Index.ToString().ToLowerInvariant(),
                                                5);

                /* Master key (encryption) */
                s_imageList.Images.Add(SqlObjClass.MasterKey.ToString().ToLowerInvariant(),
                                       Icons.MasterKey.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.MasterKey,
                                     Icons.MasterKey.Small(BackColor: BackColorType.SemiTransparent));
                // Position 6; "Master Key" normalizes to "masterkey" and matches here.
                s_sqlObjectImageIndex.Add(SqlObjClass.MasterKey, 6);

                s_sqlObjectImageString.Add(SqlObjClass.MasterKey.ToString().ToLowerInvariant(),
                                           Icons.MasterKey.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.MasterKey.ToString().ToLowerInvariant(),
                                                6);

                /* Partitions */
                s_imageList.Images.Add(SqlObjClass.Partition_scheme.ToString().ToLowerInvariant(),
                                       Icons.Partitions.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Partition_scheme,
                                     Icons.Partitions.Small(BackColor: BackColorType.SemiTransparent));
                // Position 7. FixTypeString removes spaces but not underscores, so the input has
                // to keep the underscore to match the key "partition_scheme".
                s_sqlObjectImageIndex.Add(SqlObjClass.Partition_scheme, 7);

                s_sqlObjectImageString.Add(SqlObjClass.Partition_scheme.ToString().ToLowerInvariant(),
                                           Icons.Partitions.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Partition_scheme.ToString().ToLowerInvariant(),
                                                7);

                /* Procedure */
                s_imageList.Images.Add(SqlObjClass.Procedure.ToString().ToLowerInvariant(),
                                       Icons.SP.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Procedure,
                                     Icons.SP.Small(BackColor: BackColorType.SemiTransparent));
                // Position 8. "Stored Procedure" becomes "stored procedure", loses "stored ", and
                // matches "procedure" here. "User Stored Procedure" loses "user " and then "stored
                // ", and ends at the same key.
                s_sqlObjectImageIndex.Add(SqlObjClass.Procedure, 8);

                // Key "procedure", which is the normalized form of several caller spellings, as
                // traced on the position line above.
                s_sqlObjectImageString.Add(SqlObjClass.Procedure.ToString().ToLowerInvariant(),
                                           Icons.SP.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Procedure.ToString().ToLowerInvariant(),
                                                8);

                /* Schema */
                s_imageList.Images.Add(SqlObjClass.Schema.ToString().ToLowerInvariant(),
                                       Icons.Schema.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Schema,
                                     Icons.Schema.Small(BackColor: BackColorType.SemiTransparent));
                // Position 9. "XML Schema" does not match here: with its space removed it becomes
                // "xmlschema", the key at 32.
                s_sqlObjectImageIndex.Add(SqlObjClass.Schema, 9);

                s_sqlObjectImageString.Add(SqlObjClass.Schema.ToString().ToLowerInvariant(),
                                           Icons.Schema.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Schema.ToString().ToLowerInvariant(),
                                                9);

                /* Symmetric key (encryption) */
                s_imageList.Images.Add(SqlObjClass.SymmetricKey.ToString().ToLowerInvariant(),
                                       Icons.EncryptionKey.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.SymmetricKey,
                                     Icons.EncryptionKey.Small(BackColor: BackColorType.SemiTransparent));
                // Position 10; "Symmetric Key" normalizes to "symmetrickey".
                s_sqlObjectImageIndex.Add(SqlObjClass.SymmetricKey, 10);

                s_sqlObjectImageString.Add(SqlObjClass.SymmetricKey.ToString().ToLowerInvariant(),
                                           Icons.EncryptionKey.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.SymmetricKey.ToString().ToLowerInvariant(),
                                                10);

                /* Table */
                s_imageList.Images.Add(SqlObjClass.Table.ToString().ToLowerInvariant(),
                                       Icons.Table.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Table,
                                     Icons.Table.Small(BackColor: BackColorType.SemiTransparent));
                // Position 11. "System Table" loses "system " and matches "table" here; "User
                // Table" loses "user " in the same way.
                s_sqlObjectImageIndex.Add(SqlObjClass.Table, 11);

                // Key "table", the target of each prefixed table name that FixTypeString strips
                // down to this one word.
                s_sqlObjectImageString.Add(SqlObjClass.Table.ToString().ToLowerInvariant(),
                                           Icons.Table.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Table.ToString().ToLowerInvariant(),
                                                11);

                /* System Db */
                s_imageList.Images.Add(SqlObjClass.SystemDb.ToString().ToLowerInvariant(),
                                       Icons.System.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.SystemDb,
                                     Icons.System.Small(BackColor: BackColorType.SemiTransparent));
                // Position 12 under the key "systemdb". FixTypeString removes "system " together
                // with its space, so only text without that space, such as "SystemDb", reaches
                // this entry.
                s_sqlObjectImageIndex.Add(SqlObjClass.SystemDb, 12);

                s_sqlObjectImageString.Add(SqlObjClass.SystemDb.ToString().ToLowerInvariant(),
                                           Icons.System.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.SystemDb.ToString().ToLowerInvariant(),
                                                12);

                /* Trigger */
                s_imageList.Images.Add(SqlObjClass.Trigger.ToString().ToLowerInvariant(),
                                       Icons.Trigger.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Trigger,
                                     Icons.Trigger.Small(BackColor: BackColorType.SemiTransparent));
                // Position 13, key "trigger". It stays separate from the ClrTrigger entry at 26,
                // because lookup matches the exact normalized string.
                s_sqlObjectImageIndex.Add(SqlObjClass.Trigger, 13);

                s_sqlObjectImageString.Add(SqlObjClass.Trigger.ToString().ToLowerInvariant(),
                                           Icons.Trigger.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Trigger.ToString().ToLowerInvariant(),
                                                13);

                /* Unique constraint */

                s_imageList.Images.Add(SqlObjClass.UniqueConstraint.ToString().ToLowerInvariant(),
                                       Icons.UQ.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.UniqueConstraint,
                                     Icons.UQ.Small(BackColor: BackColorType.SemiTransparent));
                // Position 14; "Unique Constraint" normalizes to "uniqueconstraint".
                s_sqlObjectImageIndex.Add(SqlObjClass.UniqueConstraint, 14);

                s_sqlObjectImageString.Add(SqlObjClass.UniqueConstraint.ToString().ToLowerInvariant(),
                                           Icons.UQ.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.UniqueConstraint.ToString().ToLowerInvariant(),
                                                14);

                /* User */

                s_imageList.Images.Add(SqlObjClass.User.ToString().ToLowerInvariant(),
                                       Icons.Users.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.User,
                                     Icons.Users.Small(BackColor: BackColorType.SemiTransparent));
                // Position 15. Plain "User" survives normalization, because the "user " pattern
                // needs a trailing space; "user" followed by more words loses that word instead.
                s_sqlObjectImageIndex.Add(SqlObjClass.User, 15);

                // Key "user". It is reached only by text that is just this word once lowercased
                // and stripped of spaces.
                s_sqlObjectImageString.Add(SqlObjClass.User.ToString().ToLowerInvariant(),
                                           Icons.Users.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.User.ToString().ToLowerInvariant(),
                                                15);

                /* Table type */
                s_imageList.Images.Add(SqlObjClass.TableType.ToString().ToLowerInvariant(),
                                       Icons.TableType.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.TableType,
                                     Icons.TableType.Small(BackColor: BackColorType.SemiTransparent));
                // Position 16. "User Defined Table Type" drops "user defined" and then all spaces,
                // giving "tabletype".
                s_sqlObjectImageIndex.Add(SqlObjClass.TableType, 16);

                s_sqlObjectImageString.Add(SqlObjClass.TableType.ToString().ToLowerInvariant(),
                                           Icons.TableType.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.TableType.ToString().ToLowerInvariant(),
                                                16);

                /* Rule */
                s_imageList.Images.Add(SqlObjClass.Rule.ToString().ToLowerInvariant(),
                                       Icons.TableType.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Rule,
                                     Icons.TableType.Small(BackColor: BackColorType.SemiTransparent));
                // Position 17. The icon call repeats the one in the table-type block, but this is
                // a separate Add call, so the entry takes its own position 17 rather than reusing
                // 16.
                s_sqlObjectImageIndex.Add(SqlObjClass.Rule, 17);

                s_sqlObjectImageString.Add(SqlObjClass.Rule.ToString().ToLowerInvariant(),
                                           Icons.TableType.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Rule.ToString().ToLowerInvariant(),
                                                17);

                /* Default constraint */

                s_imageList.Images.Add(SqlObjClass.Default.ToString().ToLowerInvariant(),
                                       Icons.DF.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Default,
                                     Icons.DF.Small(BackColor: BackColorType.SemiTransparent));
                // Position 18 under the key "default". GetSqlImage's not-found result is built
                // separately from Icons.Default, not read from this entry.
                s_sqlObjectImageIndex.Add(SqlObjClass.Default, 18);

                s_sqlObjectImageString.Add(SqlObjClass.Default.ToString().ToLowerInvariant(),
                                           Icons.DF.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Default.ToString().ToLowerInvariant(),
                                                18);

                /* Primary Key */

                s_imageList.Images.Add(SqlObjClass.PrimaryKey.ToString().ToLowerInvariant(),
                                       Icons.View.Small(Overlay: Overlays.picImage2_required,
                                                        Dock: OverlayDock.BottomRight,
                                                        OverlaySize: OverlaySize.Half,
                                                        BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.PrimaryKey,
                                     Icons.View.Small(Overlay: Overlays.picImage2_required,
                                                      Dock: OverlayDock.BottomRight,
                                                      OverlaySize: OverlaySize.Half,
                                                      BackColor: BackColorType.SemiTransparent));

                // Position 19. "Primary Key" normalizes to "primarykey", while "Primary Key
                // Constraint" gives "primarykeyconstraint", the entry at 28.
                s_sqlObjectImageIndex.Add(SqlObjClass.PrimaryKey,
                                          19);

                s_sqlObjectImageString.Add(SqlObjClass.PrimaryKey.ToString().ToLowerInvariant(),
                                           Icons.View.Small(Overlay: Overlays.picImage2_required,
                                                            Dock: OverlayDock.BottomRight,
                                                            OverlaySize: OverlaySize.Half,
                                                            BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.PrimaryKey.ToString().ToLowerInvariant(),
                                                19);

                /* Foreign Key */

                s_imageList.Images.Add(SqlObjClass.ForeignKey.ToString().ToLowerInvariant(),
                                       Icons.FK.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ForeignKey,
                                     Icons.FK.Small(BackColor: BackColorType.SemiTransparent));
                // Position 20. "Foreign Key" becomes "foreignkey"; the longer "Foreign Key
                // Constraint" is a different key, at 27.
                s_sqlObjectImageIndex.Add(SqlObjClass.ForeignKey,
                                          20);

                s_sqlObjectImageString.Add(SqlObjClass.ForeignKey.ToString().ToLowerInvariant(),
                                           Icons.FK.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ForeignKey.ToString().ToLowerInvariant(),
                                                20);

                /* Full text index */
                s_imageList.Images.Add(SqlObjClass.FullTextIndex.ToString().ToLowerInvariant(),
                                       Icons.FTI.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.FullTextIndex,
                                     Icons.FTI.Small(BackColor: BackColorType.SemiTransparent));
                // Position 21, key "fulltextindex", reached by "Full Text Index" once its spaces
                // are removed.
                s_sqlObjectImageIndex.Add(SqlObjClass.FullTextIndex,
                                          21);

                s_sqlObjectImageString.Add(SqlObjClass.FullTextIndex.ToString().ToLowerInvariant(),
                                           Icons.FTI.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.FullTextIndex.ToString().ToLowerInvariant(),
                                                21);

                /* Fulltext catalog */

                s_imageList.Images.Add(SqlObjClass.FullTextCatalog.ToString().ToLowerInvariant(),
                                       Icons.SSDT.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.FullTextCatalog,
                                     Icons.SSDT.Small(BackColor: BackColorType.SemiTransparent));
                // Position 22; "Full Text Catalog" normalizes to "fulltextcatalog".
                s_sqlObjectImageIndex.Add(SqlObjClass.FullTextCatalog,
                                          22);

                s_sqlObjectImageString.Add(SqlObjClass.FullTextCatalog.ToString().ToLowerInvariant(),
                                           Icons.SSDT.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.FullTextCatalog.ToString().ToLowerInvariant(),
                                                22);

                /* Clr scalar function */

                s_imageList.Images.Add(SqlObjClass.ClrScalarfunction.ToString().ToLowerInvariant(),
                                       Icons.FS.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ClrScalarfunction,
                                     Icons.FS.Small(BackColor: BackColorType.SemiTransparent));
                // Position 23. ToLowerInvariant flattens the enum's mixed casing, so the key is
                // "clrscalarfunction" and the input "CLR Scalar Function" matches it.
                s_sqlObjectImageIndex.Add(SqlObjClass.ClrScalarfunction,
                                          23);

                s_sqlObjectImageString.Add(SqlObjClass.ClrScalarfunction.ToString().ToLowerInvariant(),
                                           Icons.FS.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ClrScalarfunction.ToString().ToLowerInvariant(),
                                                23);

                /* Clr stored procedure */

                s_imageList.Images.Add(SqlObjClass.ClrStoredProcedure.ToString().ToLowerInvariant(),
                                       Icons.PC.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ClrStoredProcedure,
                                     Icons.PC.Small(BackColor: BackColorType.SemiTransparent));
                // Position 24 under the key "clrstoredprocedure". The "stored " pattern needs a
                // trailing space, so the unspaced enum name keeps its "stored".
                s_sqlObjectImageIndex.Add(SqlObjClass.ClrStoredProcedure,
                                          24);

                s_sqlObjectImageString.Add(SqlObjClass.ClrStoredProcedure.ToString().ToLowerInvariant(),
                                           Icons.PC.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ClrStoredProcedure.ToString().ToLowerInvariant(),
                                                24);

                /* Atomic clr stored procedure */

                s_imageList.Images.Add(SqlObjClass.AtomicClrStoredProcedure.ToString().ToLowerInvariant(),
                                       Icons.FT.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.AtomicClrStoredProcedure,
                                     Icons.FT.Small(BackColor: BackColorType.SemiTransparent));
                // Position 25, key "atomicclrstoredprocedure".
                s_sqlObjectImageIndex.Add(SqlObjClass.AtomicClrStoredProcedure,
                                          25);

                s_sqlObjectImageString.Add(SqlObjClass.AtomicClrStoredProcedure.ToString().ToLowerInvariant(),
                                           Icons.FT.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.AtomicClrStoredProcedure.ToString().ToLowerInvariant(),
                                                25);

                /* Clr trigger */

                s_imageList.Images.Add(SqlObjClass.ClrTrigger.ToString().ToLowerInvariant(),
                         Icons.Triggers.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ClrTrigger,
                                     Icons.Triggers.Small(BackColor: BackColorType.SemiTransparent));
                // Position 26, key "clrtrigger", reached by "CLR Trigger".
                s_sqlObjectImageIndex.Add(SqlObjClass.ClrTrigger,
                                          26);

                s_sqlObjectImageString.Add(SqlObjClass.ClrTrigger.ToString().ToLowerInvariant(),
                                           Icons.Triggers.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ClrTrigger.ToString().ToLowerInvariant(),
                                                26);

                /* Foreign key constarint */

                s_imageList.Images.Add(SqlObjClass.ForeignKeyConstraint.ToString().ToLowerInvariant(),
                                       Icons.ForeignKey.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ForeignKeyConstraint,
                                     Icons.ForeignKey.Small(BackColor: BackColorType.SemiTransparent));
                // Position 27, key "foreignkeyconstraint".
                s_sqlObjectImageIndex.Add(SqlObjClass.ForeignKeyConstraint,
                                          27);

                s_sqlObjectImageString.Add(SqlObjClass.ForeignKeyConstraint.ToString().ToLowerInvariant(),
                                           Icons.ForeignKey.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ForeignKeyConstraint.ToString().ToLowerInvariant(),
                                                27);

                /* PrimaryKeyConstraint  */

                s_imageList.Images.Add(SqlObjClass.PrimaryKeyConstraint.ToString().ToLowerInvariant(),
                       Icons.PrimaryKeyIndex.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.PrimaryKeyConstraint,
                                     Icons.PrimaryKeyIndex.Small(BackColor: BackColorType.SemiTransparent));

                // Position 28, key "primarykeyconstraint".
                s_sqlObjectImageIndex.Add(SqlObjClass.PrimaryKeyConstraint,
                                          28);

                s_sqlObjectImageString.Add(SqlObjClass.PrimaryKeyConstraint.ToString().ToLowerInvariant(),
                                           Icons.PrimaryKeyIndex.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.PrimaryKeyConstraint.ToString().ToLowerInvariant(),
                                                28);

                /* Sequence */

                s_imageList.Images.Add(SqlObjClass.Sequence.ToString().ToLowerInvariant(),
                                       Icons.Sequence.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Sequence,
                                     Icons.Sequence.Small(BackColor: BackColorType.SemiTransparent));
                // Position 29, key "sequence".
                s_sqlObjectImageIndex.Add(SqlObjClass.Sequence,
                                          29);

                s_sqlObjectImageString.Add(SqlObjClass.Sequence.ToString().ToLowerInvariant(),
                                           Icons.Sequence.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Sequence.ToString().ToLowerInvariant(),
                                                29);

                /* View column */

                s_imageList.Images.Add(SqlObjClass.ViewColumn.ToString().ToLowerInvariant(),
                                       Icons.ViewColumn.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ViewColumn,
                                     Icons.ViewColumn.Small(BackColor: BackColorType.SemiTransparent));
                // Position 30. "View Column" normalizes to "viewcolumn", which is distinct from
                // "view" at 40.
                s_sqlObjectImageIndex.Add(SqlObjClass.ViewColumn,
                                          30);

                s_sqlObjectImageString.Add(SqlObjClass.ViewColumn.ToString().ToLowerInvariant(),
                                           Icons.ViewColumn.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ViewColumn.ToString().ToLowerInvariant(),
                                                30);

                /* TableView */

                s_imageList.Images.Add(SqlObjClass.TableView.ToString().ToLowerInvariant(),
                                       Icons.TableView.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.TableView,
                                     Icons.TableView.Small(BackColor: BackColorType.SemiTransparent));
                // Position 31, key "tableview".
                s_sqlObjectImageIndex.Add(SqlObjClass.TableView,
                                          31);

                s_sqlObjectImageString.Add(SqlObjClass.TableView.ToString().ToLowerInvariant(),
                                           Icons.TableView.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.TableView.ToString().ToLowerInvariant(),
                                                31);

                /* XML Schema */

                s_imageList.Images.Add(SqlObjClass.XmlSchema.ToString().ToLowerInvariant(),
                                       Icons.SchemaXML.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.XmlSchema,
                                     Icons.SchemaXML.Small(BackColor: BackColorType.SemiTransparent));
                // Position 32; "XML Schema" normalizes to "xmlschema".
                s_sqlObjectImageIndex.Add(SqlObjClass.XmlSchema,
                                          32);

                s_sqlObjectImageString.Add(SqlObjClass.XmlSchema.ToString().ToLowerInvariant(),
                                           Icons.SchemaXML.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.XmlSchema.ToString().ToLowerInvariant(),
                                                32);

                /* Inlined table function */

                s_imageList.Images.Add(SqlObjClass.InlinedTableFunction.ToString().ToLowerInvariant(),
                                       Icons.IF.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.InlinedTableFunction,
                                     Icons.IF.Small(BackColor: BackColorType.SemiTransparent));
                // Position 33, key "inlinedtablefunction", reached by "Inlined Table Function".
                s_sqlObjectImageIndex.Add(SqlObjClass.InlinedTableFunction,
                                          33);

                s_sqlObjectImageString.Add(SqlObjClass.InlinedTableFunction.ToString().ToLowerInvariant(),
                                           Icons.IF.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.InlinedTableFunction.ToString().ToLowerInvariant(),
                                                33);

                /* Message type */

                s_imageList.Images.Add(SqlObjClass.MessageType.ToString().ToLowerInvariant(),
                                       Icons.Message.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.MessageType,
                       Icons.Message.Small(BackColor: BackColorType.SemiTransparent));
                // Position 34; "Message Type" normalizes to "messagetype".
                s_sqlObjectImageIndex.Add(SqlObjClass.MessageType,
                                          34);

                s_sqlObjectImageString.Add(SqlObjClass.MessageType.ToString().ToLowerInvariant(),
                                           Icons.Message.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.MessageType.ToString().ToLowerInvariant(),
                                                34);

                /* Queue */

                s_imageList.Images.Add(SqlObjClass.Queue.ToString().ToLowerInvariant(),
                                       Icons.Queue.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Queue,
                       Icons.Queue.Small(BackColor: BackColorType.SemiTransparent));
                // Position 35, key "queue". "Queue Processor" goes to 42 instead, because the
                // dictionaries do no prefix matching.
                s_sqlObjectImageIndex.Add(SqlObjClass.Queue,
                                          35);

                s_sqlObjectImageString.Add(SqlObjClass.Queue.ToString().ToLowerInvariant(),
                                           Icons.Queue.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Queue.ToString().ToLowerInvariant(),
                                                35);

                /* Login */

                s_imageList.Images.Add(SqlObjClass.Login.ToString().ToLowerInvariant(),
                                       Icons.Login.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Login,
                                     Icons.Login.Small(BackColor: BackColorType.SemiTransparent));
                // Position 36, key "login".
                s_sqlObjectImageIndex.Add(SqlObjClass.Login,
                                          36);

                s_sqlObjectImageString.Add(SqlObjClass.Login.ToString().ToLowerInvariant(),
                                           Icons.Login.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Login.ToString().ToLowerInvariant(),
                                                36);

                /* Password */

                s_imageList.Images.Add(SqlObjClass.Password.ToString().ToLowerInvariant(),
                                       Icons.Password.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Password,
                                     Icons.Password.Small(BackColor: BackColorType.SemiTransparent));
                // Position 37, key "password".
                s_sqlObjectImageIndex.Add(SqlObjClass.Password,
                                          37);

                s_sqlObjectImageString.Add(SqlObjClass.Password.ToString().ToLowerInvariant(),
                                           Icons.Password.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Password.ToString().ToLowerInvariant(),
                                                37);

                /* ExtendedStoredProceture */

                s_imageList.Images.Add(SqlObjClass.ExtendedStoreProcedure.ToString().ToLowerInvariant(),
                                       Icons.Default.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ExtendedStoreProcedure,
                                     Icons.Default.Small(BackColor: BackColorType.SemiTransparent));
                // Position 38. "Extended Store Procedure" normalizes to "extendedstoreprocedure"
                // and keeps "store", because only "stored " is a removed pattern.
                s_sqlObjectImageIndex.Add(SqlObjClass.ExtendedStoreProcedure,
                                          38);

                s_sqlObjectImageString.Add(SqlObjClass.ExtendedStoreProcedure.ToString().ToLowerInvariant(),
                                           Icons.Default.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ExtendedStoreProcedure.ToString().ToLowerInvariant(),
                                                38);

                /* Service */

                s_imageList.Images.Add(SqlObjClass.Service.ToString().ToLowerInvariant(),
               Icons.Service.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.Service,
                       Icons.Service.Small(BackColor: BackColorType.SemiTransparent));

                // Position 39, key "service".
                s_sqlObjectImageIndex.Add(SqlObjClass.Service,
                                          39);

                s_sqlObjectImageString.Add(SqlObjClass.Service.ToString().ToLowerInvariant(),
                                           Icons.Service.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.Service.ToString().ToLowerInvariant(),
                                                39);

                /* View */

                s_imageList.Images.Add(SqlObjClass.View.ToString().ToLowerInvariant(),
                                       Icons.View.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.View,
                                     Icons.View.Small(BackColor: BackColorType.SemiTransparent));
                // Position 40, key "view".
                s_sqlObjectImageIndex.Add(SqlObjClass.View,
                                          40);

                s_sqlObjectImageString.Add(SqlObjClass.View.ToString().ToLowerInvariant(),
                                           Icons.View.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.View.ToString().ToLowerInvariant(),
                                                40);

                /* Application role */

                s_imageList.Images.Add(SqlObjClass.ApplicationRole.ToString().ToLowerInvariant(),
                                       Icons.ApplicationRole.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.ApplicationRole,
                       Icons.ApplicationRole.Small(BackColor: BackColorType.SemiTransparent));

                // Position 41; "Application Role" normalizes to "applicationrole".
                s_sqlObjectImageIndex.Add(SqlObjClass.ApplicationRole,
                                          41);

                s_sqlObjectImageString.Add(SqlObjClass.ApplicationRole.ToString().ToLowerInvariant(),
                                           Icons.ApplicationRole.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.ApplicationRole.ToString().ToLowerInvariant(),
                                                41);

                /* Queue Processor */

                s_imageList.Images.Add(SqlObjClass.QueueProcessor.ToString().ToLowerInvariant(),
                                       Icons.QueueProcessor.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImage.Add(SqlObjClass.QueueProcessor,
                       Icons.QueueProcessor.Small(BackColor: BackColorType.SemiTransparent));

                // Position 42, the last object kind; the sub-object blocks continue from here.
                s_sqlObjectImageIndex.Add(SqlObjClass.QueueProcessor,
                                          42);

                s_sqlObjectImageString.Add(SqlObjClass.QueueProcessor.ToString().ToLowerInvariant(),
                                           Icons.QueueProcessor.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlObjectImageIndexString.Add(SqlObjClass.QueueProcessor.ToString().ToLowerInvariant(),
                                                42);

                /* Statistic */

                s_imageList.Images.Add(SqlSubObjectClass.Statistic.ToString().ToLowerInvariant(),
                                       Icons.Default.Small(BackColor: BackColorType.SemiTransparent));

                // From here on, entries go to the four sub-object tables but are still appended to
                // the same list, so their positions continue the shared count.
                s_sqlSubObjectImage.Add(SqlSubObjectClass.Statistic,
                                        Icons.Default.Small(BackColor: BackColorType.SemiTransparent));
                // Position 43, key "statistic"; the object tables do not hold it, so string
                // lookups find it only on the fallback attempt.
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Statistic,
                                             43);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Statistic.ToString().ToLowerInvariant(),
                                              Icons.Default.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Statistic.ToString().ToLowerInvariant(),
                                                   43);

                /* Computed column */

                s_imageList.Images.Add(SqlSubObjectClass.ComputedColumn.ToString().ToLowerInvariant(),
                                       Icons.ComputedColumn.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.ComputedColumn,
                                        Icons.ComputedColumn.Small(BackColor: BackColorType.SemiTransparent));
                // Position 44. "Computed Column" misses the object table, then matches
                // "computedcolumn" here, so GetSqlIndex returns 44.
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.ComputedColumn,
                                             44);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.ComputedColumn.ToString().ToLowerInvariant(),
                                              Icons.ComputedColumn.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.ComputedColumn.ToString().ToLowerInvariant(),
                                                   44);

                /* Calendar */

                s_imageList.Images.Add(SqlSubObjectClass.Calendar.ToString().ToLowerInvariant(),
                       Icons.Calendar.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.Calendar,
                                        Icons.Calendar.Small(BackColor: BackColorType.SemiTransparent));
                // Position 45, key "calendar".
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Calendar,
                                             45);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Calendar.ToString().ToLowerInvariant(),
                                              Icons.Calendar.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Calendar.ToString().ToLowerInvariant(),
                                                   45);

                /* Publication */

                s_imageList.Images.Add(SqlSubObjectClass.Publication.ToString().ToLowerInvariant(),
                                       Icons.ReplicationPublisher.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.Publication,
                                        Icons.ReplicationPublisher.Small(BackColor: BackColorType.SemiTransparent));
                // Position 46, key "publication".
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Publication,
                                             46);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Publication.ToString().ToLowerInvariant(),
                                              Icons.ReplicationPublisher.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Publication.ToString().ToLowerInvariant(),
                                                   46);

                /* None */

                s_imageList.Images.Add(SqlSubObjectClass.None.ToString().ToLowerInvariant(),
                                       Icons.None.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.None,
                                        Icons.None.Small(BackColor: BackColorType.SemiTransparent));
                // Position 47. "None" is a real entry, so the text "None" resolves to 47 rather
                // than to the not-found fallback.
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.None,
                                             47);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.None.ToString().ToLowerInvariant(),
                                              Icons.None.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.None.ToString().ToLowerInvariant(),
                                                   47);

                /* Linked server */

                s_imageList.Images.Add(SqlSubObjectClass.LinkedServer.ToString().ToLowerInvariant(),
                                       Icons.LS.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.LinkedServer,
                                        Icons.LS.Small(BackColor: BackColorType.SemiTransparent));
                // Position 48; "Linked Server" normalizes to "linkedserver".
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.LinkedServer,
                                             48);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.LinkedServer.ToString().ToLowerInvariant(),
                                              Icons.LS.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.LinkedServer.ToString().ToLowerInvariant(),
                                                   48);

                /* Named pipe */
                s_imageList.Images.Add(SqlSubObjectClass.NamedPipe.ToString().ToLowerInvariant(),
                                       Icons.NamedPipeS.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.NamedPipe,
                                        Icons.NamedPipeS.Small(BackColor: BackColorType.SemiTransparent));
                // Position 49; "Named Pipe" normalizes to "namedpipe".
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.NamedPipe,
                                             49);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.NamedPipe.ToString().ToLowerInvariant(),
                                              Icons.NamedPipeS.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.NamedPipe.ToString().ToLowerInvariant(),
                                                   49);

                /* Permission set */

                s_imageList.Images.Add(SqlSubObjectClass.PermisionSet.ToString().ToLowerInvariant(),
                                       Icons.PermissionSet.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImage.Add(SqlSubObjectClass.PermisionSet,
                                        Icons.PermissionSet.Small(BackColor: BackColorType.SemiTransparent));
                // Position 50, under the enum name as spelled, lowercased to "permisionset".
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.PermisionSet,
                                             50);

                s_sqlSubObjectImageString.Add(SqlSubObjectClass.PermisionSet.ToString().ToLowerInvariant(),
                                              Icons.PermissionSet.Small(BackColor: BackColorType.SemiTransparent));

                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.PermisionSet.ToString().ToLowerInvariant(),
                                                   50);

                // List-only entry with no dictionary record; it is reached by FOLDER_IMAGE_INDEX
                // or by the ImageList key.
                s_imageList.Images.Add("Folder",
                                       Icons.Folder.Small(BackColor: BackColorType.SemiTransparent));

                // 51 = 43 object entries plus 8 sub-object entries added before it.
                FOLDER_IMAGE_INDEX = 51;

                s_imageList.Images.Add("Server",
                                       Icons.Server1.Small(BackColor: BackColorType.SemiTransparent));

                // Follows the folder icon, so 52.
                SERVER_IMAGE_INDEX = 52;

                s_imageList.Images.Add("Database",
                                       Icons.Database.Small(BackColor: BackColorType.SemiTransparent));

                // Last Add, so 53; the list ends up with 54 images, at positions 0 to 53.
                DATABASE_IMAGE_INDEX = 53;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the single list built by the static constructor; the indexes from GetSqlIndex
        /// and the public index fields are positions in it.
        /// </summary>
        public static ImageList SqlObjectsImageList
        {
            get { return s_imageList; }
        }
        #endregion

        #region Methods

        ///<summary>
        ///<para>Gets the sql image by the provided type string</para>
        ///<para>If not found <see cref="Icons.Default"/> is returned</para>
        ///</summary>
        public static Image GetSqlImage(string sqlObjType)
        {
            // Normalized once here. A null argument throws from String.Copy before either try
            // block is entered, so the Default fallback does not cover null.
            string type = FixTypeString(sqlObjType);

            // Built before the lookups so it is still in result when both of them throw.
            Image result = Icons.Default.Small(BackColor: BackColorType.SemiTransparent);

            try
            {
                // The string overload normalizes again, but the text is already lowercase with no
                // spaces, so the second pass leaves it unchanged. A missing key makes the
                // Dictionary indexer throw KeyNotFoundException, which moves control to the
                // sub-object attempt.
                result = GetSqlObjectImage(type);
            }
            catch (Exception)
            {
                try
                {
                    // Tried only after the object table misses, so a name present in both enums
                    // resolves to its object-kind icon.
                    result = GetSqlSubObjectImage(type);
                }
                catch (Exception)
                {
                    // Both tables missed, so the Default icon set before the lookups is returned.
                    return result;
                }
            }

            // Reached after either lookup succeeds; result then holds that table's image.
            return result;
        }

        ///<summary>
        ///<para>Gets the sql image index by the provided type string</para>
        ///<para>If not found <see cref="SqlObjectsImagesHelper.SELSAREN_IMAGE_INDEX"/> is returned</para>
        ///</summary>
        public static int GetSqlIndex(string sqlObjType)
        {
            // Same normalization, and the same behaviour on null, as GetSqlImage.
            string type = FixTypeString(sqlObjType);

            // The fallback is SELSAREN_IMAGE_INDEX, which is 0 here. Callers cannot tell an
            // unknown kind from the first real entry by position alone.
            int result = SELSAREN_IMAGE_INDEX;

            try
            {
                // Example: "Stored Procedure" becomes "procedure" and returns 8 here, without
                // touching the sub-object table.
                result = GetSqlImageObjectIndex(type);
            }
            catch (Exception)
            {
                try
                {
                    // Example: "Computed Column" misses the object table, then returns 44 here.
                    result = GetSqlSubObjectImageIndex(type);
                }
                catch (Exception)
                {
                    // Both tables missed, for example for "Folder": the list-only entries at 51 to
                    // 53 are in no dictionary, so the fallback field's value is returned.
                    return result;
                }
            }

            // Holds the position found by whichever table matched first.
            return result;
        }

        /// <summary>
        /// No normalization and no fallback: an enum value without an entry throws
        /// KeyNotFoundException to the caller.
        /// </summary>
        public static Image GetSqlObjectImage(SqlObjClass sqlObjClass)
        {
            return s_sqlObjectImage[sqlObjClass];
        }

        /// <summary>
        /// Normalizes, then indexes. Unknown text throws KeyNotFoundException and null throws
        /// ArgumentNullException; the fallbacks live only in GetSqlImage and GetSqlIndex.
        /// </summary>
        public static Image GetSqlObjectImage(string sqlObjClass)
        {
            string newInput = FixTypeString(sqlObjClass);
            return s_sqlObjectImageString[newInput];
        }

        /// <summary>
        /// Returns the hand-assigned position for the kind; for example, SqlObjClass.Table gives
        /// 11.
        /// </summary>
        public static int GetSqlImageObjectIndex(SqlObjClass sqlObjClass)
        {
            return s_sqlObjectImageIndex[sqlObjClass];
        }

        /// <summary>
        /// String form; for example, "System Table" normalizes to "table" and returns 11.
        /// </summary>
        public static int GetSqlImageObjectIndex(string sqlObjClass)
        {
            string newInput = FixTypeString(sqlObjClass);
            return s_sqlObjectImageIndexString[newInput];
        }

        /// <summary>
        /// Sub-object image by enum value; throws KeyNotFoundException for a value that was never
        /// added.
        /// </summary>
        public static Image GetSqlSubObjectImage(SqlSubObjectClass sqlSubObjClass)
        {
            return s_sqlSubObjectImage[sqlSubObjClass];
        }

        /// <summary>
        /// GetSqlImage calls this with already normalized text; normalizing again does not change
        /// it.
        /// </summary>
        public static Image GetSqlSubObjectImage(string sqlObjClass)
        {
            string newInput = FixTypeString(sqlObjClass);
            return s_sqlSubObjectImageString[newInput];
        }

        /// <summary>
        /// Example: SqlSubObjectClass.LinkedServer gives 48.
        /// </summary>
        public static int GetSqlSubObjectImageIndex(SqlSubObjectClass sqlSubObjClass)
        {
            return s_sqlSubObjectImageIndex[sqlSubObjClass];
        }

        /// <summary>
        /// Example: "Named Pipe" normalizes to "namedpipe" and returns 49.
        /// </summary>
        public static int GetSqlSubObjectImageIndex(string sqlObjClass)
        {
            string newInput = FixTypeString(sqlObjClass);
            return s_sqlSubObjectImageIndexString[newInput];
        }

        /// <summary>
        /// Turns display text into a table key. The order of the replacements matters: "user
        /// defined" is removed before "user ", so "user defined function" loses the whole phrase.
        /// If "user " ran first, "defined function" would remain and end as "definedfunction",
        /// which no table holds. Spaces are removed last so that the patterns containing spaces can
        /// still match.
        /// </summary>
        private static string FixTypeString(string type)
        {
            // Trace for "User Defined Table Type": lowercased to "user defined table type", then "
            // table type" after the first pattern; the next three patterns find nothing, and
            // removing the spaces gives "tabletype", the key at 16.
            return
                String.Copy(type)
                      .ToLowerInvariant()
                      .Replace("user defined", String.Empty)
                      .Replace("user ", String.Empty)
                      .Replace("system ", String.Empty)
                      .Replace("stored ", String.Empty)
                      .Replace(" ", String.Empty);
        }
        #endregion
    }
}
