using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields;
using Microsoft.SharePoint;
using System;
using System.Linq;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Provides common SPField helper methods
    /// </summary>
    public static class FieldHelper
    {
        /// <summary>
        /// Resolves the specified SPField field to correct typed metadata object 
        /// </summary>
        /// <param name="field">SPField to resolve</param>
        /// <returns>Field metadata object</returns>
        public static FieldMetadata ResolveField(SPField field)
        {
            // The short type name is used only for the TaxonomyField test. Any class with that
            // name matches, whatever its namespace.
            string strFieldType = field.GetType().Name;
            FieldMetadata fieldMetadata = null;

            /*SPField Type*/

            //User field type
            if (field is SPFieldUser)
            {
                // Order matters here. SPFieldUser derives from SPFieldLookup, so it must be tested
                // first, or user fields would become FieldLookup.
                fieldMetadata = new FieldUser(field);
            }
            //Lookup field type
            else if (field is SPFieldLookup || strFieldType.Equals("TaxonomyField"))
            {
                fieldMetadata = new FieldLookup(field);
            }
            //Date & time field type
            else if (field is SPFieldDateTime)
            {
                fieldMetadata = new FieldDateTime(field);
            }
            //Number field type
            else if (field is SPFieldNumber)
            {
                // Subclasses of SPFieldNumber, such as SPFieldCurrency, also land here.
                fieldMetadata = new FieldNumber(field);
            }
            //Multi line text field type
            else if (field is SPFieldMultiLineText)
            {
                fieldMetadata = new FieldMultiLineText(field);
            }
            //Url field type
            else if (field is SPFieldUrl)
            {
                fieldMetadata = new FieldUrl(field);
            }
            //Calculated field type
            else if (field is SPFieldCalculated)
            {
                fieldMetadata = new FieldCalculated(field);
            }
            //Choice field type
            else if (field is SPFieldChoice)
            {
                // SPFieldChoice derives from SPFieldMultiChoice, so single choice must be tested
                // before multi choice.
                fieldMetadata = new FieldChoice(field);
            }
            //Multi choice field type
            else if (field is SPFieldMultiChoice)
            {
                fieldMetadata = new FieldMultiChoice(field);
            }
            //Other
            else
            {
                // Any type not matched above gets the base FieldMetadata.
                fieldMetadata = new FieldMetadata(field);
            }

            return fieldMetadata;
        }
    }
}
