/*
 * Describes an external resource pool through serializable limit properties and an optional
 * affinity sub-object, and turns them into CREATE and DROP statements written to a StreamWriter.
 * ScriptCreate reads every property and joins the chosen clauses with ", " into one WITH list,
 * while ScriptDrop needs only the qualified name. Both methods return true without writing
 * anything when the target compatibility level is below Sql2016 and is not Azure12-compatible.
 * Both rely on Formater for summaries, tabs and the statement delimiter. The affinity class only
 * carries values, and the pool decides how they are rendered.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;


namespace SelsaRen.Common.Scripting
{
    public class Sql2016ExternalResourcePool : SqlObject, ISql2016Object
    {        
        /// <summary>
        /// Zero, the default, leaves MAX_PROCESSES out of the script; only values above zero are
        /// written.
        /// </summary>
        private int maxProcesses;
		private Sql2016ExternalResourcePoolAffinity affinity;
		/// <summary>
		/// Defaults to 100, which writes no MAX_CPU_PERCENT clause; only values below 100 are
		/// scripted.
		/// </summary>
		private int maxCpuPercent = 100;
		/// <summary>
		/// Defaults to 20 and, unlike the other limits, is written on every create.
		/// </summary>
		private int maxMemoryPercent = 20;

        public override string ObjectClassName
        {
            get { return "ExternalResourcePool"; }
        }

        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.ExternalResourcePool; }
        }

        [XmlSerializable]
        public int MaxCpuPercent
        {
            get { return maxCpuPercent; }
            set { maxCpuPercent = value; }
        }
        [XmlSerializable]
        public int MaxMemoryPercent
        {
            get { return maxMemoryPercent; }
            set { maxMemoryPercent = value; }
        }
        [XmlSerializable]
        public int MaxProcesses
        {
            get { return maxProcesses; }
            set { maxProcesses = value; }
        }
        /// <summary>
        /// May be null, in which case ScriptCreate writes no affinity clause.
        /// </summary>
        [XmlSerializableMember()]
        public Sql2016ExternalResourcePoolAffinity Affinity
        {
            get { return affinity; }
            set { affinity = value; }
        }
        public override bool ScriptCreate(StreamWriter script)
        {
            // Returning true here counts as success, so callers move on with nothing written for
            // older targets.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016 && !Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility))
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            // Runs after the summary and before the statement text is built, so whatever it writes
            // comes before CREATE.
            ScriptCheckBeforeCreate(script);

            StringBuilder sbusql = new StringBuilder();
            sbusql.AppendFormat("CREATE EXTERNAL RESOURCE POOL {0}", QualifiedName);
            string sWithOptions = "";
            if (MaxCpuPercent < 100)
            {
                sWithOptions = string.Format(CultureInfo.InvariantCulture, "MAX_CPU_PERCENT = {0}", MaxCpuPercent);
            }
            if (Affinity != null)
            {
                // A separator is added here only when one of the affinity branches writes a value.
                if (!string.IsNullOrEmpty(sWithOptions) && (Affinity.CpuMask != 0 || Affinity.ProcessorGroup != 0))
                {
                    sWithOptions += ", ";
                }
                // CpuMask wins when both values are non-zero, and ProcessorGroup is used only with
                // a zero mask. Example: MaxCpuPercent 50 and CpuMask 4, with default memory and
                // processes, give "MAX_CPU_PERCENT = 50, AFFINITY CPU = (3), MAX_MEMORY_PERCENT =
                // 20".
                if (Affinity.CpuMask != 0)
                {
                    sWithOptions += string.Format(CultureInfo.InvariantCulture, "AFFINITY CPU = ({0})", Affinity.CpuMask - 1);
                }
                else if (Affinity.ProcessorGroup != 0)
                {
                    sWithOptions += string.Format(CultureInfo.InvariantCulture, "AFFINITY NUMANODE  = ({0})", Affinity.ProcessorGroup);
                }
            }
            if (!string.IsNullOrEmpty(sWithOptions))
            {
                sWithOptions += ", ";
            }
            sWithOptions += string.Format(CultureInfo.InvariantCulture, "MAX_MEMORY_PERCENT = {0}", MaxMemoryPercent);
            if (MaxProcesses > 0)
            {
                if (!string.IsNullOrEmpty(sWithOptions))
                {
                    sWithOptions += ", ";
                }
                sWithOptions += string.Format(CultureInfo.InvariantCulture, "MAX_PROCESSES = {0}", MaxProcesses);
            }
            if (!string.IsNullOrEmpty(sWithOptions))
            {
                sbusql.AppendFormat(CultureInfo.InvariantCulture, "{0}WITH ({1})", Formater.Tab, sWithOptions);
            }
            // Formater.Delimiter ends the statement, and the whole builder is then written in one
            // call and flushed.
            sbusql.AppendFormat("{0}", Formater.Delimiter);
            
            script.Write(sbusql.ToString());
            script.Flush();

            // The base implementation runs only after this statement is flushed, and its result
            // becomes this method's result.
            return base.ScriptCreate(script);
        }

        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM [sys].[resource_governor_external_resource_pools] WHERE [name] = N{0})", Formater.SqlQuoted(Name));
            }
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016 && !Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility))
                return true;

            // A false result from the base stops the drop before any text is written here.
            if (!base.ScriptDrop(script))
                return false;

            // System pools are never dropped, but the call still reports success.
            if (IsSystemObject)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);

            // Passing an argument makes Write treat the text as a format string, with
            // QualifiedName filling {0}.
            script.Write("DROP EXTERNAL RESOURCE POOL {0};", QualifiedName);
            script.Write(Formater.Delimiter);

            script.Flush();

            return true;
        }
    }

    /// <summary>
    /// Plain value holder serialized under the pool. The pool's ScriptCreate reads CpuMask first
    /// and falls back to ProcessorGroup, and it treats zero in either one as unset.
    /// </summary>
    public class Sql2016ExternalResourcePoolAffinity : SqlSubObject
    {
        private short processorGroup;
        private long cpuMask;

        public override string ObjectClassName
        {
            get { return "ExternalResourcePoolAffinity"; }
        }
        [XmlSerializable]
        public short ProcessorGroup
        {
            get
            {
                return processorGroup;
            }
            set
            {
                processorGroup = value;
            }
        }
        [XmlSerializable]
        public long CpuMask
        {
            get
            {
                return cpuMask;
            }
            set
            {
                cpuMask = value;
            }
        }

        public override bool ScriptCreate(StreamWriter script)
        {
            throw new System.NotImplementedException();
        }

        public override bool ScriptAlter(object anotherObject, StreamWriter script)
        {
            throw new System.NotImplementedException();
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            throw new System.NotImplementedException();
        }
    }
}
