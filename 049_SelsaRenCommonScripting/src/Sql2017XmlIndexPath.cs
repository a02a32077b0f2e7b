/*
 * Holds one path of a selective XML index together with the type details of the path, and writes
 * the path's "name='path' AS ..." entry that the parent index places in its FOR list. PathType
 * selects the form: 0 gives an XQuery type, 1 gives a SQL type built by TypeHelper. The object's
 * key is rebuilt from Id whenever Id is set, so two paths with equal ids get equal keys.
 */
namespace SelsaRen.Common.Scripting
{
    using SelsaRen.Common.Scripting.Types;
    using System;
    using System.IO;
    using System.Globalization;

    public class Sql2017XmlIndexPath : SqlSubObject
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string sqlTypeDescription = string.Empty;

        private int id;

        private string path;

        private byte pathType;

        private string xqueryTypeDescription;

        private int xqueryMaxLength;

        private bool isNode;

        private byte systemTypeId;

        private byte userTypeId;

        private short maxLength;

        private byte precision;

        private byte scale;

        private bool isSingleton;

        private int parentId;

        private int parentOwnerId;

        [XmlSerializable]
        public bool IsSingleton
        {
            get { return isSingleton; }
            set { isSingleton = value; }
        }

        [XmlSerializable]
        public byte Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [XmlSerializable]
        public byte Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        [XmlSerializable]
        public short MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        [XmlSerializable]
        public byte UserTypeId
        {
            get { return userTypeId; }
            set { userTypeId = value; }
        }

        [XmlSerializable]
        public byte SystemTypeId
        {
            get { return systemTypeId; }
            set { systemTypeId = value; }
        }

        [XmlSerializable]
        public virtual string SqlTypeDescription
        {
            get { return sqlTypeDescription; }
            set { sqlTypeDescription = value; }
        }

        [XmlSerializable]
        public bool IsNode
        {
            get { return isNode; }
            set { isNode = value; }
        }

        /// <summary>
        /// XML query max length
        /// </summary>
        [XmlSerializable]
        public int XqueryMaxLength
        {
            get { return xqueryMaxLength; }
            set { xqueryMaxLength = value; }
        }

        /// <summary>
        /// XML query type description
        /// </summary>
        [XmlSerializable]
        public string XqueryTypeDescription
        {
            get { return xqueryTypeDescription; }
            set { xqueryTypeDescription = value; }
        }

        /// <summary>
        /// Path type
        /// </summary>
        [XmlSerializable]
        public byte PathType
        {
            get { return pathType; }
            set { pathType = value; }
        }

        /// <summary>
        /// Path
        /// </summary>
        [XmlSerializable]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Path identifier
        /// </summary>
        [XmlSerializable]
        public int Id
        {
            get { return id; }
            // Keeps the key in step with the id; Id 3 gives key "3".
            set
            {
                id = value;
                RebuildKey();
            }
        }

        private SqlDataType SystemType { get; set; }

        private SqlDataType UserType { get; set; }

        public int ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        public int ParentOwnerId
        {
            get { return parentOwnerId; }
            set { parentOwnerId = value; }
        }

        /// <summary>
        /// Class name
        /// </summary>
        public override string ObjectClassName
        {
            get { return "XmlIndexPath"; }
        }

        public override void RebuildKey()
        {
            key = string.Format(CultureInfo.InvariantCulture, "{0}", Id);
        }

        /// <summary>
        /// Writes CREATE script to the output stream
        /// </summary>
        /// <param name="script">object to store the script</param>
        /// <returns>Whether the operation ended successfully</returns>
        public override bool ScriptCreate(StreamWriter script)
        {
            string type = string.Empty;
            string maxLength = string.Empty;
            string singleton = string.Empty;

            // SINGLETON is appended whatever the path type and whether or not a type is written.
            if (IsSingleton)
            {
                singleton = " SINGLETON";
            }
            // XQuery paths write MAXLENGTH only when the length is positive, and a node path
            // writes 'node()' in place of any type description.
            if (PathType == 0)
            {
                if (XqueryMaxLength > 0)
                {
                    maxLength = string.Format(" MAXLENGTH({0})", XqueryMaxLength);
                }
                if (IsNode)
                {
                    type = " 'node()'";
                }
                else if (!string.IsNullOrEmpty(XqueryTypeDescription))
                {
                    // The description is put between quotes as it stands, with no quote doubling.
                    type = string.Format(" '{0}'", XqueryTypeDescription);
                }
            }
            if (PathType == 1)
            {
                // SQL paths build their type from the description, precision, scale and MaxLength;
                // the XQuery MAXLENGTH is not used here.
                type = TypeHelper.BuildTypeStatement(Formater, SqlTypeDescription, Precision, Scale, MaxLength);
            }
            
            // Any PathType other than 0 maps to " AS SQL", but a type other than 0 or 1 leaves the
            // type empty, so the next check drops the AS part.
            string asSql = PathType == 0 ? " AS XQUERY" : " AS SQL";

            // Without a type, the AS keyword is omitted while MAXLENGTH and SINGLETON can still
            // follow; PathType 0, no node flag, empty description, XqueryMaxLength 10 and
            // singleton give "p1='/a' MAXLENGTH(10) SINGLETON".
            if (string.IsNullOrEmpty(type))
            {
                asSql = null;
            }

            // The name is written unquoted and quotes in the path are doubled; name "p1", path
            // "/a/b", PathType 0 with IsNode give "p1='/a/b' AS XQUERY 'node()'".
            script.Write("{0}='{1}'{2}{3}{4}{5}", Name, (Path ?? string.Empty).Replace("'", "''"), asSql, type, maxLength, singleton);

            return true;
        }
    }
}
