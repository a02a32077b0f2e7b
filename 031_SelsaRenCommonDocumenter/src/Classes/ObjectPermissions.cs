using System.Text;

using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Permissions class holds permission info about all permission related objects for SQL Server;
    /// contain all necessary conditions for possible permission types for all objects,
    /// by preference trough: Select, Update, References columns, as well as all permissions related objects.
    /// Also, holds capability for setting the conditions for options, by objects and its permissions,
    /// as well as creating html code templates for pre-defined rows/columns for Permission reports to be created. 
    /// </summary>
    public class ObjectPermissions
    {
        /// <summary>
        /// Every Granted, WGranted and Denied flag starts false, so an object whose flags are never
        /// set renders every cell as the unchecked checkbox.
        /// </summary>
        public ObjectPermissions(SqlVersion versionDB, PermissionObjectSet permissionSet)
        {
            // The version decides which columns MakeRow and MakeColumnsRow emit.
            VersionDB = versionDB;

            // PermissionSet is read without a null check in MakeRow whenever a column's flag is
            // tested, so it must be non-null before MakeRow is called.
            PermissionSet = permissionSet;

            //SELECT Permissions
            SelectGranted = false;
            SelectWGranted = false;
            SelectDenied = false;

            //INSERT Permissions
            InsertGranted = false;
            InsertWGranted = false;
            InsertDenied = false;

            //UPDATE Permissions
            UpdateGranted = false;
            UpdateWGranted = false;
            UpdateDenied = false;

            //Delete Permissions
            DeleteGranted = false;
            DeleteWGranted = false;
            DeleteDenied = false;

            //Execute Permissions
            ExecuteGranted = false;
            ExecuteWGranted = false;
            ExecuteDenied = false;

            //REFERENCS Permissions
            ReferencesGranted = false;
            ReferencesWGranted = false;
            ReferencesDenied = false;

            //ALTER Permissions - 2005 or later
            AlterGranted = false;
            AlterWGranted = false;
            AlterDenied = false;

            //CONTROL Permissions - 2005 or later
            ControlGranted = false;
            ControlWGranted = false;
            ControlDenied = false;

            //TAKE OWNERSHIP Permissions - 2005 or later
            TakeOwnershipGranted = false;
            TakeOwnershipWGranted = false;
            TakeOwnershipDenied = false;

            //View Definition Permissions - 2005 or later
            ViewDefinitionGranted = false;
            ViewDefinitionWGranted = false;
            ViewDefinitionDenied = false;

            //Send Permissions - 2005 or later
            SendGranted = false;
            SendWGranted = false;
            SendDenied = false;

            //Receive Permissions - 2005 or later
            ReceiveGranted = false;
            ReceiveWGranted = false;
            ReceiveDenied = false;

            //SELECT Column Permissions
            SelectColumnsGranted = false;
            SelectColumnsWGranted = false;
            SelectColumnsDenied = false;

            //UPDATE Column Permissions
            UpdateColumnsGranted = false;
            UpdateColumnsWGranted = false;
            UpdateColumnsDenied = false;

            //REFERENCES Column Permissions
            ReferencesColumnsGranted = false;
            ReferencesColumnsWGranted = false;
            ReferencesColumnsDenied = false;
        }

        /// <summary>
        /// Gets or sets markup Alter indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool AlterDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Alter indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool AlterGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Alter indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool AlterWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Control indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ControlDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Control indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ControlGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Control indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ControlWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Delete indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool DeleteDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Delete indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool DeleteGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Delete indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool DeleteWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Execute indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ExecuteDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Execute indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ExecuteGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Execute indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ExecuteWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Insert indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool InsertDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Insert indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool InsertGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Insert indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool InsertWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup object Id.
        /// Describes permission type for specific object.
        /// </summary>
        public int ObjectId { get; set; }
        /// <summary>
        /// Gets or sets markup object name.
        /// Describes permission type for specific object.
        /// </summary>
        public string ObjectName { get; set; }
        /// <summary>
        /// Gets or sets markup object owner.
        /// Describes permission type for specific object.
        /// </summary>
        public string ObjectOwner { get; set; }
        /// <summary>
        /// Gets or sets markup object type.
        /// Describes permission type for specific object.
        /// </summary>
        public ObjectType ObjectType { get; set; }

        /// <summary>
        /// Gets or sets permission object.
        /// </summary>
        public PermissionObjectSet PermissionSet { get; set; }

        /// <summary>
        /// Gets or sets markup Receive indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReceiveDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Receive indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReceiveGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Receive indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReceiveWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup References indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReferencesColumnsDenied { get; set; }
        /// <summary>
        /// Gets or sets markup References indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReferencesColumnsGranted { get; set; }
        /// <summary>
        /// Gets or sets markup References indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReferencesColumnsWGranted { get; set; }
        /// <summary>
        /// Gets or sets markup References indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReferencesDenied { get; set; }
        /// <summary>
        /// Gets or sets markup References indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReferencesGranted { get; set; }
        /// <summary>
        /// Gets or sets markup References indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ReferencesWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Select Columns indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SelectColumnsDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Select Columns indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SelectColumnsGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Select Columns indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SelectColumnsWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Select indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SelectDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Select indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SelectGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Select indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SelectWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Send indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SendDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Send indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SendGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Send indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool SendWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup TakeOwnership indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool TakeOwnershipDenied { get; set; }
        /// <summary>
        /// Gets or sets markup TakeOwnership indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool TakeOwnershipGranted { get; set; }
        /// <summary>
        /// Gets or sets markup TakeOwnership indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool TakeOwnershipWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Update Columns indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool UpdateColumnsDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Update Columns indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool UpdateColumnsGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Update Columns indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool UpdateColumnsWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup Update indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool UpdateDenied { get; set; }
        /// <summary>
        /// Gets or sets markup Update indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool UpdateGranted { get; set; }
        /// <summary>
        /// Gets or sets markup Update indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool UpdateWGranted { get; set; }

        /// <summary>
        /// Gets or sets markup database version.
        /// </summary>
        public SqlVersion VersionDB { get; set; }

        /// <summary>
        /// Gets or sets markup ViewDefinition indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ViewDefinitionDenied { get; set; }
        /// <summary>
        /// Gets or sets markup ViewDefinition indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ViewDefinitionGranted { get; set; }
        /// <summary>
        /// Gets or sets markup ViewDefinition indicator.
        /// Describes permission type for specific object.
        /// </summary>
        public bool ViewDefinitionWGranted { get; set; }

        /// <summary>
        /// Creates html code with specific style and behavior of objects that describe specific permission state
        /// for html templates for specific permissions tables.
        /// </summary>
        /// <returns>Returns html string with specific options</returns>
        public string MakeColumnsRow(string valueFirst)
        {
            string image;

            StringBuilder builder = new StringBuilder("<TR>\n");

            // An empty valueFirst omits the label cell entirely, and a null value throws when
            // Length is read.
            if(valueFirst.Length != 0)
                builder.Append("<TD>" + ((valueFirst.Length == 0) ? "&nbsp;" : valueFirst) + "</TD>\n");

            // Here SELECT ignores column-level flags and shows only the object-level state. If
            // both the grant and the deny are set, the grant wins in this method.
            if(!SelectGranted &&
               !SelectDenied)
                image = "CHECKBOX_UNCHECKED_NEW.gif";
            else
            {
                // In this method a set grant hides a deny, and no mixed image is used.
                image = (SelectGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
            }

            builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>\n");

            // UPDATE likewise shows only its object-level state, and a grant takes precedence over
            // a deny.
            if(!UpdateGranted &&
               !UpdateDenied)
                image = "CHECKBOX_UNCHECKED_NEW.gif";
            else
            {
                // Reaching this line means the grant or the deny is set, so the ternary picks
                // between them and a grant wins when both are set.
                image = (UpdateGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
            }
            builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>\n");

            // The REFERENCES cell is added only for Sql09 or later and Azure, so older versions
            // get a row one cell shorter. Unlike MakeRow, this method does not consult
            // PermissionSet.
            if(VersionDB >= SqlVersion.Sql09 || VersionDB == SqlVersion.SqlAzure)
            {
                if(!ReferencesGranted &&
                   !ReferencesDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (ReferencesGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>\n");
            }

            // Each cell here ends with a newline, unlike the cells in MakeRow.
            builder.Append("</TR>\n");

            return builder.ToString();
        }

        /// <summary>
        /// Creates html code with specific style and behavior of objects that describe specific permission state
        /// for html templates for specific permissions tables.
        /// </summary>
        /// <returns>Returns html string with specific options</returns>
        public string MakeRow(string valueFirst)
        {
            // The empty string means the row gets no trailing cell.
            return MakeRow(valueFirst, string.Empty);
        }

        /// <summary>
        /// Creates html code with specific style and behavior of objects that describe specific permission state
        /// for html templates for specific permissions tables.
        /// </summary>
        /// <returns>Returns html string with specific options</returns>
        public string MakeRow(string valueFirst, string valueLast)
        {
            // The image variable is shared across all cells. The mixed-state chains keep its
            // current value when no line matches, so each chain must stay exhaustive or it would
            // repeat the previous cell's image.
            string image = string.Empty;

            StringBuilder builder = new StringBuilder("<TR>\n");

            // An empty valueFirst adds no leading cell at all, which shortens the row by one. A
            // null value throws here because Length is read.
            if (valueFirst.Length != 0)
                builder.Append("<TD>" + ((valueFirst.Length == 0) ? "&nbsp;" : valueFirst) + "</TD>");

            //ALTER
            if(VersionDB >= SqlVersion.Sql09 || (VersionDB == SqlVersion.SqlAzure && PermissionSet.Alter))
            {
                if(!AlterGranted &&
                   !AlterDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (AlterGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //CONTROL
            if(VersionDB >= SqlVersion.Sql09 || (VersionDB == SqlVersion.SqlAzure && PermissionSet.Control))
            {
                if(!ControlGranted &&
                   !ControlDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (ControlGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
               
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");

            }

            

            //SELECT
            if(PermissionSet.Select)
            {
                if (!SelectGranted &&
                   !SelectDenied)
                {
                    // These four assignments cover every combination of SelectColumnsGranted and
                    // SelectColumnsDenied, so exactly one of them sets the image. Because each one
                    // falls back to the current value, the image left from an earlier cell is
                    // always replaced here. With no object-level grant or deny, only column-level
                    // grants or denials can give a mixed image.
                    image = SelectColumnsGranted && SelectColumnsDenied ? "cross-column-empty-grant-deny.gif" : image;

                    image = !SelectColumnsGranted && !SelectColumnsDenied ? "CHECKBOX_UNCHECKED_NEW.gif" : image;

                    image = !SelectColumnsGranted && SelectColumnsDenied ? "cross-column-empty-deny.gif" : image;

                    image = SelectColumnsGranted && !SelectColumnsDenied ? "cross-column-empty-grant.gif" : image;

                }
                else
                {
                    // At least one of SelectGranted and SelectDenied is true in this branch, so at
                    // least one line below sets the image. Order matters because later lines
                    // override earlier ones. If both object-level flags are true, the denied lines
                    // run last and win. For example, with SelectGranted, SelectDenied and
                    // SelectColumnsGranted all true and SelectColumnsDenied false, line 493 picks
                    // CHECK_OUT.png and line 499 replaces it with cross-column-grant.gif.
                    image = SelectGranted && !SelectColumnsDenied ? "CHECK_OUT.png" : image;

                    image = SelectGranted && SelectColumnsDenied ? "cross-column-deny.gif" : image;

                    // An object-level deny shows plainly only when no column is granted. A column
                    // grant under an object deny gives the mixed grant image.
                    image = SelectDenied && !SelectColumnsGranted ? "CHECKBOX_DENIED.gif" : image;

                    image = SelectDenied && SelectColumnsGranted ? "cross-column-grant.gif" : image;

                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //INSERT
            if(PermissionSet.Insert)
            {
                if(!InsertGranted &&
                   !InsertDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (InsertGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //UPDATE
            if(PermissionSet.Update)
            {
                if (!UpdateGranted &&
                   !UpdateDenied)
                {
                    // This is the same exhaustive four-way choice as for SELECT, driven by the
                    // UPDATE column flags. Exactly one line matches, so the image from the
                    // previous cell never leaks into this one.
                    image = UpdateColumnsGranted && UpdateColumnsDenied ? "cross-column-empty-grant-deny.gif" : image;

                    image = !UpdateColumnsGranted && !UpdateColumnsDenied ? "CHECKBOX_UNCHECKED_NEW.gif" : image;

                    image = !UpdateColumnsGranted && UpdateColumnsDenied ? "cross-column-empty-deny.gif" : image;

                    image = UpdateColumnsGranted && !UpdateColumnsDenied ? "cross-column-empty-grant.gif" : image;
                }
                else
                {
                    // This follows the same override order as SELECT. When UpdateGranted and
                    // UpdateDenied are both true, the deny lines come last and decide the image.
                    image = UpdateGranted && !UpdateColumnsDenied ? "CHECK_OUT.png" : image;

                    image = UpdateGranted && UpdateColumnsDenied ? "cross-column-deny.gif" : image;

                    image = UpdateDenied && !UpdateColumnsGranted ? "CHECKBOX_DENIED.gif" : image;

                    image = UpdateDenied && UpdateColumnsGranted ? "cross-column-grant.gif" : image;

                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //DELETE
            if(PermissionSet.Delete)
            {
                if(!DeleteGranted &&
                   !DeleteDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (DeleteGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //EXECUTE
            if(PermissionSet.Execute)
            {
                if(!ExecuteGranted &&
                   !ExecuteDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (ExecuteGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //REFERENCS
            if(PermissionSet.DRI)
            {
                if(VersionDB >= SqlVersion.Sql09 || VersionDB == SqlVersion.SqlAzure)
                {
                    if (!ReferencesGranted &&
                       !ReferencesDenied)
                    {
                        // Column-level REFERENCES states are only considered on Sql09 or later and
                        // on Azure. On other versions only the object-level flags count, and the
                        // column flags are ignored.
                        image = ReferencesColumnsGranted && ReferencesColumnsDenied ? "cross-column-empty-grant-deny.gif" : image;

                        image = !ReferencesColumnsGranted && !ReferencesColumnsDenied ? "CHECKBOX_UNCHECKED_NEW.gif" : image;

                        image = !ReferencesColumnsGranted && ReferencesColumnsDenied ? "cross-column-empty-deny.gif" : image;

                        image = ReferencesColumnsGranted && !ReferencesColumnsDenied ? "cross-column-empty-grant.gif" : image;

                    }
                    else
                    {
                        // The later lines win when both object-level flags are set, so a deny
                        // overrides a grant. A grant combined with any denied column shows
                        // cross-column-deny.gif instead of the plain check.
                        image = ReferencesGranted && !ReferencesColumnsDenied ? "CHECK_OUT.png" : image;

                        image = ReferencesGranted && ReferencesColumnsDenied ? "cross-column-deny.gif" : image;

                        image = ReferencesDenied && !ReferencesColumnsGranted ? "CHECKBOX_DENIED.gif" : image;

                        image = ReferencesDenied && ReferencesColumnsGranted ? "cross-column-grant.gif" : image;
                    }
                }
                else
                {
                    // On versions before Sql09 that are not Azure, the REFERENCES cell shows only
                    // the plain checked, denied or unchecked image.
                    if(!ReferencesGranted &&
                       !ReferencesDenied)
                        image = "CHECKBOX_UNCHECKED_NEW.gif";
                    else
                    {
                        image = (ReferencesGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                    }
                }

                // This single append serves both version branches above, so each branch must leave
                // a complete image name.
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //TAKE OWNERSHIP
            if(VersionDB >= SqlVersion.Sql09 || (VersionDB == SqlVersion.SqlAzure && PermissionSet.Take))
            {
                if(!TakeOwnershipGranted &&
                   !TakeOwnershipDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (TakeOwnershipGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            //VIEW DEFINITION
            if(VersionDB >= SqlVersion.Sql09 || (VersionDB == SqlVersion.SqlAzure && PermissionSet.View))
            {
                if(!ViewDefinitionGranted &&
                   !ViewDefinitionDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (ViewDefinitionGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");

            }

            //SEND
            if( VersionDB >= SqlVersion.Sql09 || (VersionDB == SqlVersion.SqlAzure && PermissionSet.Send))
            {
                if(!SendGranted &&
                   !SendDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image = (SendGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");

            }

            //RECEIVE
            if(VersionDB >= SqlVersion.Sql09 || (VersionDB == SqlVersion.SqlAzure && PermissionSet.Receive))
            {
                if(!ReceiveGranted &&
                   !ReceiveDenied)
                    image = "CHECKBOX_UNCHECKED_NEW.gif";
                else
                {
                    image =  (ReceiveGranted) ? "CHECK_OUT.png" : "CHECKBOX_DENIED.gif";
                }
                builder.Append("<TD CLASS=\"centered\">" + HtmlHelper.MakeImageString(image) + "</TD>");
            }

            // An empty valueLast adds no trailing cell, which is the default when the
            // single-argument overload is used. A null value throws.
            if(valueLast.Length != 0)
                builder.Append("<TD>" + ((valueLast.Length == 0) ? "&nbsp;" : valueLast) + "</TD>");

            // Cells in MakeRow are appended without newlines, and only the row end adds one.
            builder.Append("</TR>\n");

            return builder.ToString();
        }

    }
}
