/*
 * Describes a partition scheme for script generation: the partition function it maps through and
 * the filegroups that hold the partitions. It writes these as CREATE and DROP PARTITION SCHEME
 * statements. The function's name and fanout come from an attached partition function object when
 * present, and otherwise from stored values whose setters are ignored while an object is attached.
 * Filegroups live in one list that may hold SqlFileGroup objects or plain names, and
 * FileGroupsList turns it into a quoted, comma-separated list. A second ScriptCreate overload
 * renders the same output into a string through a memory stream.
 */
using System.Collections;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    public class Sql2005PartitionScheme : Sql2005DataSpace
    {
        int functionId;
        Sql2005PartitionFunction partitionFunction;
        /// <summary>
        /// Stored fallbacks, read only while no PartitionFunction object is attached.
        /// </summary>
        [XmlSerializable] string partitionFunctionName;
        [XmlSerializable] int partitionFunctionFanout;

        /// <summary>
        /// Scheme filegroups.
        /// </summary>
        readonly ArrayList fileGroups = new ArrayList();

        /// <summary>
        /// Scheme filegroup ids.
        /// </summary>
        readonly ArrayList fileGroupIds = new ArrayList();

		internal Sql2005PartitionScheme()
		{
			objectClass = SqlObjClass.PartitionScheme;

			InitOrder();
		}

        [XmlSerializable]
        public int FunctionId
        {
            get => functionId;
            set => functionId = value;
        }

        public Sql2005PartitionFunction PartitionFunction
        {
            get => partitionFunction;
            set => partitionFunction = value;
        }

        public string PartitionFunctionName
        {
            get => PartitionFunction != null ? PartitionFunction.Name : partitionFunctionName ?? string.Empty;
            set
            {
                if (PartitionFunction == null)
                    partitionFunctionName = value;
            }
        }

        /// <summary>
        /// Only the function name is passed, with no schema part.
        /// </summary>
        internal string PartitionFunctionQualifiedName => Formater.BuildQualifiedName(PartitionFunctionName);

        internal int PartitionFunctionFanout
        {
            // Reads the attached function's Fanout when present, otherwise the stored value.
            get => PartitionFunction == null ? partitionFunctionFanout : PartitionFunction.Fanout;
            set
            {
                if(PartitionFunction == null)
                    partitionFunctionFanout = value;
            }
        }

		public ArrayList FileGroups => fileGroups;

        /// <summary>
        /// Returns the same list as FileGroups, so AddFilegroup and AddFilegroupName append to one
        /// sequence in call order and objects and names can be mixed.
        /// </summary>
        public ArrayList FileGroupNames => fileGroups;

        /// <summary>
        /// A separate list from the filegroups, serialized as ints.
        /// </summary>
        [XmlSerializableList(typeof(int))]
        public ArrayList FileGroupIds => fileGroupIds;

        public void AddFilegroup(SqlFileGroup filegroup)
        {
            FileGroups.Add(filegroup);
        }

        public void AddFilegroupName(string filegroupName)
        {
            FileGroupNames.Add(filegroupName);
        }

        public string FileGroupsList
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < FileGroups.Count; i++)
                {
                    // An entry that is a SqlFileGroup contributes its Name, otherwise the entry is
                    // read as a string; e.g. a group named FG1 followed by the name "FG2" yields
                    // both square-quoted names joined by ", ".
                    var sFilegroup = FileGroups[i] as SqlFileGroup;
                    var fgName = sFilegroup != null ? sFilegroup.Name : FileGroupNames[i] as string;
                    // The separator precedes every entry but the first, so there is no trailing
                    // comma; an empty list gives an empty string and the statement ends in TO ().
                    if (i > 0)
                        builder.Append(", ");
                    builder.Append(Formater.SquareQuoted(fgName));
                }
                return builder.ToString();
            }
        }

        public override SqlObjClass ObjectClass => SqlObjClass.PartitionScheme;

        public override string ObjectClassName => "Partition Scheme";

        /// <summary>
        /// Scripts the create.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // Levels above None but below Sql2005 write nothing and report success.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 &&
                Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            ScriptCheckBeforeCreate(script);

            script.Write("CREATE PARTITION SCHEME {0}", QualifiedName);
            script.Write("{0}{1}AS PARTITION {2}", Formater.Cr, Formater.Tab, PartitionFunctionQualifiedName);
            script.Write("{0}{1}TO ({2})", Formater.Cr, Formater.Tab, FileGroupsList);
            script.Write(Formater.Delimiter);
            script.Flush();

            // The base result is returned after the statement is written.
            return base.ScriptCreate(script);
        }

        /// <summary>
        /// Scripts the create.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptCreate(out string script)
        {
            // Starts empty so a failed create leaves the out value as an empty string.
            script = string.Empty;
            MemoryStream stream = new MemoryStream();
            // Uses the configured ScriptEncoding for the in-memory rendering.
            var sStream = new StreamWriter(stream, Formater.Options.ScriptEncoding);
            bool res = ScriptCreate(sStream);
            if (res)
            {
                // The stream is rewound so the conversion reads from the first byte; the writer's
                // Flush calls in ScriptCreate have already pushed the text into the stream.
                stream.Flush();
                stream.Seek(0, SeekOrigin.Begin);
                ScriptFormatProvider.MemoryStreamToString(stream, out script);
            }

            // Runs on both outcomes, after any text has been copied out; closing the writer also
            // closes the memory stream.
            sStream.Close();

            return res;
        }

        /// <summary>
        /// Matches on the unqualified Name only.
        /// </summary>
        public override string ExistsStatement =>
            string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                "EXISTS(SELECT * FROM sys.partition_schemes WHERE [name] = N{0})",
                Formater.SqlQuoted(Name));

        /// <summary>
        /// Scripts the drop.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptDrop(System.IO.StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 &&
                Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
                return true;

            // The compatibility check comes before the base call; a base failure returns false
            // with nothing written.
            if (!base.ScriptDrop(script))
                return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);
            script.Write("DROP PARTITION SCHEME {0}", QualifiedName);
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }
    }
}
