/*
 * Base for SQL objects whose definition is held in SqlBody parts and that can carry parameters, as
 * SqlDefault and SqlFunction do. The constructor subscribes the XML handlers, so reading the
 * Bodies and Parameters collections creates, configures and registers SqlBody and SqlParameter
 * objects through AddBody and AddParameter. Create scripts emit the ANSI SET options, a summary,
 * each body's script and then the base part. Drop scripts emit the base part and then a DROP
 * statement built from the class name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public abstract class SqlCommentedObject : SqlObject, ISqlCommentedObject
    {
        /// <summary>
        /// Keyed by body Number; the first body added is also kept in Body.
        /// </summary>
        readonly ObjectsCollection bodies = new ObjectsCollection("Bodies");
        readonly ColumnsCollection parameters = new ColumnsCollection();
        /// <summary>
        /// A second index of the parameters by ColumnId, kept in step with Parameters by
        /// AddParameter, RemoveParameter and ClearParameters.
        /// </summary>
        protected SubObjectsByIdCollection columnsById = new SubObjectsByIdCollection();
        bool isEncrypted = false;
        SqlBody body = null;
        /// <summary>
        /// Becomes true as soon as either ANSI property is assigned; only then does ScriptAnsi
        /// write anything.
        /// </summary>
        bool isAnsiOptionsUsed = false;
        bool isAnsiNullsOn = false;
        bool isQuotedIdentifierOn = false;

        internal SqlCommentedObject()
            : base()
        {
            Parameters.OnAddToCollection2 += new OnAddToCollectionDelegate2(AddToParameters);
            Bodies.OnAddToCollection2 += new OnAddToCollectionDelegate2(AddToBodies);
        }

        [XmlSerializableMember]
        public ObjectsCollection Bodies
        {
            get { return bodies; }
        }

        public SqlBody Body
        {
            get 
            {
                return body;
            }
            set
            {
                body = value;
            }
        }

        [XmlSerializableMember("Parameters")]
        public ColumnsCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// A parameter whose ColumnId is already present is not added again, so the first parameter
        /// per id stays in each index.
        /// </summary>
        public void AddParameter(SqlParameter parameter)
        {
            if (!Parameters.Contains(parameter.ColumnId))
                Parameters.Add(parameter.ColumnId, parameter);

            if (!columnsById.Contains(parameter.ColumnId))
                columnsById.Add(parameter.ColumnId, parameter);
        }

        public void RemoveParameter(SqlParameter parameter)
        {
            if (Parameters.Contains(parameter.ColumnId))
                Parameters.Remove(parameter.ColumnId);

            if (columnsById.Contains(parameter.ColumnId))
                columnsById.Remove(parameter.ColumnId);
        }
        
        /// <summary>
        /// Handler for Bodies.FromXml: uses the passed object when it is a SqlBody and a new one
        /// otherwise. The body gets this object's formatter, reads itself from the reader and is
        /// then registered.
        /// </summary>
        public virtual object AddToBodies(object objectToAdd, XmlReader xmlReader)
        {
            SqlBody body = objectToAdd as SqlBody ?? new SqlBody();
            body.Formater = Formater;
            body.FromXml(xmlReader);
            body.Parent = this;
            this.AddBody(body);

            return body;
        }

        /// <summary>
        /// A duplicate Number is not stored a second time, but its IsEncrypted still ORs into the
        /// flag, which never returns to false here. For body 1 (plain) and body 2 (encrypted), the
        /// object ends up encrypted and Body stays body 1.
        /// </summary>
        internal object AddBody(SqlBody obj)
        {
            if (Body == null)
                Body = obj;

            if (!Bodies.Contains(obj.Number))
                Bodies.Add(obj.Number, obj);

            isEncrypted |= obj.IsEncrypted;

            return obj;
        }

        /// <summary>
        /// Same pattern as AddToBodies, except that Parent is set before the parameter reads
        /// itself; CreateParameter lets subclasses supply their own parameter type.
        /// </summary>
        public virtual object AddToParameters(object objectToAdd, XmlReader xmlReader)
        {
            SqlParameter parameter = (objectToAdd as SqlParameter) ?? CreateParameter();
            parameter.Formater = Formater;
            parameter.Parent = this;
            parameter.FromXml(xmlReader);
            AddParameter(parameter);

            return parameter;
        }

        internal virtual SqlParameter CreateParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// Same collection as Parameters, exposed under a column-oriented name.
        /// </summary>
        public ColumnsCollection Columns
        {
            get { return Parameters; }
        }

        /// <summary>
        /// Returns null both when the id is unknown and when the stored value is not a
        /// SqlParameter.
        /// </summary>
        public SqlParameter GetColumnById(int id)
        {
            if (!columnsById.Contains(id))
                return null;
            return columnsById[id] as SqlParameter;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is ansi nulls on].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is ansi nulls on]; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializableAttribute]
        public bool IsAnsiNullsOn
        {
            get
            {
                return isAnsiNullsOn;
            }
            set
            {
                isAnsiNullsOn = value;
                isAnsiOptionsUsed = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is quoted identifier on].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is quoted identifier on]; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializableAttribute]
        public bool IsQuotedIdentifierOn
        {
            get
            {
                return isQuotedIdentifierOn;
            }
            set
            {
                isQuotedIdentifierOn = value;
                isAnsiOptionsUsed = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is ansi options used].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is ansi options used]; otherwise, <c>false</c>.
        /// </value>
        [XmlSerializableAttribute]
        public bool IsAnsiOptionsUsed
        {
            get
            {
                return isAnsiOptionsUsed;
            }
            // Can switch ANSI output off again after the ANSI properties were set.
            set
            {
                isAnsiOptionsUsed = value;
            }
        }

        [XmlSerializableAttribute]
        public bool IsEncripted
        {
            get
            {
                return isEncrypted;
            }
            set
            {
                isEncrypted = value;
            }
        }

        public void ClearParameters()
        {
            parameters.Clear();
            this.columnsById.Clear();
        }

        /// <summary>
        /// Calls this class's GetColumnById even when a subclass declares a method of the same
        /// name, because that method is not virtual.
        /// </summary>
        public virtual ITopObjectColumn GetTopObjectColumnById(int id)
        {
            return GetColumnById(id);
        }

        /// <summary>
        /// Skipped objects still return true. Otherwise the order is ANSI options, summary, body
        /// scripts and finally base.ScriptCreate, with flushes in between.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            // On create and on drop, DDL triggers are also skipped under
            // DontScriptTriggersAndProcedures.
            if (StopScriptSystemObject || (this.Formater.Options.DontScriptTriggersAndProcedures && (ObjectClass == SqlObjClass.Trigger || ObjectClass == SqlObjClass.DDLTrigger || ObjectClass == SqlObjClass.Procedure)))
                return true;

            if (IsScriptForAzureV11 && (ObjectClass == SqlObjClass.Rule || ObjectClass == SqlObjClass.Default))
                return true;

            ScriptAnsi(script);
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            script.Flush();
            
            Bodies.ScriptCreate(script);
            base.ScriptCreate(script);
            script.Flush();

            return true;
        }

        /// <summary>
        /// Unlike create, this runs base.ScriptDrop first. The class name is upper-cased into the
        /// statement, so a SqlDefault yields DROP DEFAULT followed by its QualifiedName and the
        /// delimiter.
        /// </summary>
        public override bool ScriptDrop(StreamWriter script)
        {
            if (StopScriptSystemObject || (this.Formater.Options.DontScriptTriggersAndProcedures && (ObjectClass == SqlObjClass.Trigger || ObjectClass == SqlObjClass.DDLTrigger || ObjectClass == SqlObjClass.Procedure)))
                return true;

            if (IsScriptForAzureV11 && (ObjectClass == SqlObjClass.Rule || ObjectClass == SqlObjClass.Default))
                return true;

            base.ScriptDrop(script);

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);

            script.Write(string.Format(CultureInfo.InvariantCulture, "DROP {0} {1}", ObjectClassName.ToUpperInvariant(), QualifiedName));

            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Writes when ANSI options are not ignored or when all options are ignored; with
        /// IgnoreANSIOptions true and IgnoreOptions false, nothing is written. The output is SET
        /// ANSI_NULLS ON or OFF, a line break, SET QUOTED_IDENTIFIER ON or OFF and the delimiter.
        /// </summary>
        public virtual void ScriptAnsi(StreamWriter script)
        {
            if (!this.Formater.Options.IgnoreANSIOptions || this.Formater.Options.IgnoreOptions)
            {
                if (isAnsiOptionsUsed)
                {
                    script.Write(string.Format(CultureInfo.InvariantCulture, "SET ANSI_NULLS {0}\r\n", (isAnsiNullsOn ? "ON" : "OFF")));
                    script.Write(string.Format(CultureInfo.InvariantCulture, "SET QUOTED_IDENTIFIER {0}", (isQuotedIdentifierOn ? "ON" : "OFF")));
                    script.Write(Formater.Delimiter);
                    script.Flush();
                }
            }
        }

    }
}
