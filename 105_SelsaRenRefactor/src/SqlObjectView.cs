using System;
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// SqlObject Wrapper class
    /// </summary>
    public class SqlObjectView
    {
        /// <summary>
        /// One image list is shared by every view and built on first use. Its image order fixes the
        /// indexes that ImageIndex and the static index properties return.
        /// </summary>
        private static DevExpress.Utils.ImageCollection m_imgList;
        private FormatState m_formatState;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sqlObject"></param>
        public SqlObjectView(ISqlCommentedObject sqlObject)
        {
            // New views start selected in the objects grid.
            SqlObject = sqlObject;
            Checked = true;
        }

        /// <summary>
        /// SqlObjectView holder.
        /// </summary>
        public ISqlCommentedObject SqlObject { get; set; }

        /// <summary>
        /// Object name.
        /// </summary>
        public string Name => SqlObject.Name;

        /// <summary>
        /// Object schema.
        /// </summary>
        public string Schema => SqlObject.Owner;

        /// <summary>
        /// Object type.
        /// </summary>
        public string Type => SqlObject.ObjectClassName;

        /// <summary>
        /// List index of the icon image from the SPObjClasses.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                // The lookup key is the enum name of the object class, so it only finds images
                // added under that same name in GetImagesFromResource.
                int index = GetImagesFromResource().Images.Keys.IndexOf(SqlObject.ObjectClass.ToString());
                return index;
            }
        }

        /// <summary>
        /// Format state of the object.
        /// </summary>
        public FormatState FormatState
        {
            get { return m_formatState; }
        }

        /// <summary>
        /// String representation of the format state.
        /// </summary>
        public string FormatStateString
        {
            get
            {
                if (FormatState == FormatState.Formatted)
                    return "✓";
                
                // Formatted shows a check mark and NotFormatted shows a cross. Any other state,
                // such as NotChecked after ResetFormattedState, shows a question mark.
                return FormatState == FormatState.NotFormatted ? "✕" : "?";
            }
        }

        /// <summary>
        /// Indicates if the object is selected or not in the objects grid.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Return the image for schema
        /// </summary>
        public static int SchemaIndex
        {
            get
            {
                int res = GetImagesFromResource().Images.Keys.IndexOf(SqlObjClass.Schema.ToString());

                return res;
            }
        }

        /// <summary>
        /// Return the image for script
        /// </summary>
        public static int ScriptIndex
        {
            get
            {
                int index = GetImagesFromResource().Images.Keys.IndexOf("Script");

                return index;
            }
        }

        /// <summary>
        /// Return the quetion mark
        /// </summary>
        public static int QuestionIndex
        {
            get
            {
                int index = GetImagesFromResource().Images.Keys.IndexOf("Question");

                return index;
            }
        }

        /// <summary>
        /// Return the check mark
        /// </summary>
        public static int CheckIndex
        {
            get
            {
                int index = GetImagesFromResource().Images.Keys.IndexOf("Check");

                return index;
            }
        }

        /// <summary>
        /// Return the cross mark.
        /// </summary>
        public static int CrossIndex
        {
            get
            {
                int index = GetImagesFromResource().Images.Keys.IndexOf("Cross");
                return index;
            }
        }

        /// <summary>
        /// Check the format state of the object based on the 'formattingOptions'
        /// </summary>
        /// <param name="formattingOptions">Formattingn options.</param>
        public FormatState CheckFormatState(SelsaRen.Common.Formatting.Formatting.FormattingOptions formattingOptions)
        {
            // Formats the body with the given options and compares the result with the stored
            // body. Leading and trailing whitespace on both sides is ignored, but the rest of the
            // comparison is ordinal and case-sensitive.
            try
            {
                string objectBodySql = SqlObject.Body.Body;

                string tempSql = SelsaRen.Common.Formatting.Formatting.FormattingRules.FormatSql(objectBodySql, formattingOptions).Trim();

                // An object counts as formatted only when formatting would leave its trimmed text
                // unchanged.
                if (string.Equals(objectBodySql.Trim(), tempSql))
                {
                    m_formatState = FormatState.Formatted;
                }
                else
                {
                    m_formatState = FormatState.NotFormatted;
                }
            }
            catch
            {
            }

            // If reading or formatting the body throws, the state is left as it was, so this
            // returns the previous state.
            return FormatState;
        }

        /// <summary>
        /// Get all the image icons.
        /// Return the image collection .
        /// </summary>
        public static DevExpress.Utils.ImageCollection GetImagesFromResource()
        {
            // Built once, on first call; later calls return the same collection.
            if (m_imgList == null)
            {
                m_imgList = new DevExpress.Utils.ImageCollection();

                Bitmap tabImage = IconsExtensions.Small(Icons.TableImage, BackColorType.Light);
                // The size comes from the small table icon and is set before any image is added,
                // so every entry shares that size.
                m_imgList.ImageSize = new Size(tabImage.Width, tabImage.Height);
                // Each image is keyed by an object class enum name or a fixed word ("Question",
                // "Check", "Cross"). Lookups must use the same strings.
                m_imgList.Images.Add(Icons.TableImage.Small(BackColorType.Light), SqlObjClass.ScriptTable.ToString());
                m_imgList.Images.Add(Icons.Synonym.Small(BackColorType.Light), SqlObjClass.Synonym.ToString());
                m_imgList.Images.Add(Icons.Script.Small(BackColorType.Light), SqlObjClass.Function.ToString());
                m_imgList.Images.Add(Icons.DocumentGear.Small(BackColorType.Light), SqlObjClass.StoredProc.ToString());
                m_imgList.Images.Add(Icons.ZoomLock.Small(BackColorType.Light), SqlObjClass.Constraint.ToString());
                m_imgList.Images.Add(Icons.UserSettings.Small(BackColorType.Light), SqlObjClass.Trigger.ToString());
                m_imgList.Images.Add(Icons.SynonymDocument.Small(BackColorType.Light), SqlObjClass.Index.ToString());
                m_imgList.Images.Add(Icons.QuestionMark.Small(BackColorType.Light), "Question");
                m_imgList.Images.Add(Icons.ValidTemplate.Small(BackColorType.Light), "Check");
                m_imgList.Images.Add(Icons.DeleteFile.Small(BackColorType.Light), "Cross");

            }
            return m_imgList;
        }

        /// <summary>
        /// Reset the check mark 
        /// </summary>
        public void ResetFormattedState()
        {
            // After a reset, FormatStateString shows "?" until CheckFormatState runs again.
            m_formatState = FormatState.NotChecked;
        }
    }
}
