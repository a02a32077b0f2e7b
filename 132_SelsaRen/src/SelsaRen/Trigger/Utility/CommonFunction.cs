using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Resources;

using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Trigger.Utility
{
    public class CommonFunction
    {
         /// <summary>
        /// Delete desired file
        /// </summary>
        /// <param name="FileName">Path to file for deletion</param>
        /// <returns>Return true if file is successfully deleted, otherwise false</returns>
        public static bool DeleteFile(string FileName)
        {
            try
            {
                // A missing file counts as success: the method returns true.
                if (File.Exists(FileName))
                {
                    // Clears read-only and other attributes first, because File.Delete fails on
                    // read-only files.
                    File.SetAttributes(FileName, FileAttributes.Normal);
                    File.Delete(FileName);
                }

                return true;
            }
            catch
            {
                // Any failure, including access denied or a locked file, is swallowed and reported
                // only as false.
                return false;
            }
        }

        /// <summary>
        /// Delete desired file
        /// </summary>
        /// <param name="FileName">Path to file for deletion</param>
        /// <returns>Return true if file is successfully deleted, otherwise false</returns>
        public static bool DeleteFileWithCheckAttributes(string FileName)
        {
            try
            {
                if (File.Exists(FileName))
                {
                    FileAttributes attribute = File.GetAttributes(FileName);
                    if ((attribute & FileAttributes.ReadOnly) != 0 || (attribute & FileAttributes.System) != 0 || (attribute & FileAttributes.Hidden) != 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        if ((attribute & FileAttributes.ReadOnly) != 0)
                            sb.Append("Read only");

                        if ((attribute & FileAttributes.System) != 0)
                        {
                            if (sb.Length != 0) sb.Append(", ");
                            sb.Append("System");
                        }

                        if ((attribute & FileAttributes.Hidden) != 0)
                        {
                            if (sb.Length != 0) sb.Append(", ");
                            sb.Append("Hidden");
                        }

                        string message = string.Format("File '{0}' has {1} attribute(s).{2}Do you want to ignore the attribute(s) and continue?", FileName, sb.ToString(), Environment.NewLine);
                        // Only Yes deletes. No and Cancel leave the file, so the final existence
                        // check returns false.
                        if (MetroMessage.Question(null, message, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                        {
                            // DeleteFile hides its own errors; success is decided afterwards by
                            // checking whether the file still exists.
                            DeleteFile(FileName);
                        }
                    }
                    else
                    {
                        DeleteFile(FileName);
                    }
                }

                // True when the file is gone, including when it never existed.
                return !File.Exists(FileName);
            }
            catch (Exception e)
            {
                MetroMessage.Warning(null, e.Message, MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Get bool from string value
        /// </summary>
        /// <param name="stringValue">String to being checked as true or false</param>
        /// <returns>Return true if string is true or yes, otherwhise false</returns>
        public static bool GetBooleanValue(string stringValue)
        {
            // A null argument throws. Matching is case-insensitive, so "Yes", "true" and "TRUE"
            // all give true, while "1" gives false.
            switch (stringValue.ToUpper())
            {
                case @"TRUE" :
                case @"YES" :
                    return true;
                default :
                    return false;
            }
        }         
        
        /// <summary>
        /// Find child node with exact name
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="name">Child node name</param>
        /// <returns>Returns child node, otherwise returns null</returns>
        public static XmlNode GetChildNodeByName(XmlNode parent, string name)
        {
            foreach (XmlNode child in parent.ChildNodes)
            {
                // Ordinal, case-sensitive name match; only direct children are searched and the
                // first hit wins.
                if (child.Name == name)
                    return child;
            }

            return null;
        }
        
        /// <summary>
        /// Retrieves an embeded XML resource
        /// </summary>
        /// <param name="assembly">Assembly containing the resource</param>
        /// <param name="Resource">Name of resource to retrieved</param>
        /// <returns>Returns embeded stream or null</returns>
        public static Stream GetEmbeddedResource(Assembly assembly, string Resource)
        {
            // Returns null when no resource has this exact manifest name, which includes the
            // namespace prefix.
            return assembly.GetManifestResourceStream(Resource);
        }

        /// <summary>
        /// Retrieves an embeded XML resource as string
        /// </summary>
        /// <param name="assembly">Assembly containing the resource</param>
        /// <param name="Resource">Name of resource to retrieved</param>
        /// <returns>Returns content of embeded resource</returns>
        public static string GetEmbeddedResourceString(Assembly assembly, string Resource)
        {
            // A null stream makes the StreamReader constructor throw ArgumentNullException. The
            // reader is not disposed here.
            var reader = new StreamReader(GetEmbeddedResource(assembly, Resource));
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Get XML attribute value
        /// </summary>
        /// <param name="strAttributeName">Name of attribute that inside XML</param>
        /// <param name="blnMustExist">Must attribute be in XML file or not</param>
        /// <returns>Attribute value</returns>
        public static string GetXmlAttributeValue(XmlNode objXmlNode, string strAttributeName, bool blnMustExist)
        {
            XmlAttribute objXmlAttribute;
            try
            {
                // Attributes is null for non-element nodes, which causes a NullReferenceException
                // here.
                objXmlAttribute = objXmlNode.Attributes[strAttributeName];
                if (objXmlAttribute is XmlAttribute)
                    return XmlConvert.DecodeName(objXmlAttribute.Value);
                // Missing and optional gives an empty string, so callers cannot tell it apart from
                // an attribute that is present but empty.
                if (blnMustExist)
                    throw new ApplicationException(string.Format("Attribute '{0}' is required in XML Declaration", strAttributeName));
                return string.Empty;
            }
            finally
            {
                objXmlAttribute = null;
            }
        }

        /// <summary>
        /// Replace string inside of string 
        /// </summary>
        /// <param name="original">Desired string for change</param>
        /// <param name="pattern">Pattern that must change</param>
        /// <param name="replacement">Replacement string to replace pattern</param>
        /// <returns>String with replaced pattern</returns>
        public static string ReplaceEx(string original, string pattern, string replacement)
        {
            int count, position0, position1;
            count = position0 = position1 = 0;
            string upperString = original.ToUpper();
            string upperPattern = pattern.ToUpper();
            // Reserves room assuming the most matches that could fit. For example, "aXa" with
            // pattern "x" and replacement "yy" gives 3/1*(2-1)=3 extra characters, a buffer of 6,
            // and the result "ayya". An empty pattern throws DivideByZeroException here.
            int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
            // When the replacement is shorter, inc is negative and the buffer stays at the
            // original length.
            char[] chars = new char[original.Length + Math.Max(0, inc)];
            // Matching uses upper-cased copies, but the text copied out comes from the original,
            // so unmatched text keeps its case.
            while ((position0 = upperString.IndexOf(upperPattern, position1)) != -1)
            {
                for (int i = position1; i < position0; ++i)
                    chars[count++] = original[i];
                for (int i = 0; i < replacement.Length; ++i)
                    chars[count++] = replacement[i];
                position1 = position0 + pattern.Length;
            }
            // position1 stays 0 only when nothing matched, so the original instance is returned
            // unchanged.
            if (position1 == 0) return original;
            for (int i = position1; i < original.Length; ++i)
                chars[count++] = original[i];
            return new string(chars, 0, count);
        }

        /// <summary>
        /// Show desired file in shell
        /// </summary>
        /// <param name="FileName">Path to file which must be shown in shell</param>
        public static void ShowFileShell(string FileName)
        {
            try
            {
                // Opens the path with its shell-associated program, not necessarily as an
                // executable.
                System.Diagnostics.Process.Start(FileName);
            }
            catch(Exception ex)
            {
                // Failures are logged and shown to the user, never rethrown.
                Logger.Exception(ex);
                MetroMessage.Exception(null, ex);
            }
        }
    }
}
