/*
 * Describes a partition function for script generation: a range side, a parameter type given by
 * system type name, length, precision, scale and collation, and a set of boundary values. Boundary
 * values read from XML arrive through the collection's OnAddToCollection2 handler, which is wired
 * in the constructor. Each value is obtained, filled from the reader, has its type applied and is
 * stored under its boundary id. TypeStatement turns the type fields into the parameter type text,
 * and ScriptCreate combines it with the range side and the boundary list into a CREATE PARTITION
 * FUNCTION statement.
 */
using System.Xml;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Summary description for Sql2005PartitionFunction.
    /// </summary>
    public class Sql2005PartitionFunction : SqlObject, ISql2005Object
    {
        string functionType = "R";
        int fanout = 0;
        bool boundaryValueOnRight = false;
        int parameterId = 0;
        int systemTypeId = 0;
        string systemTypeName = string.Empty;
        /// <summary>
        /// For nchar and nvarchar GetTypeStatement halves this value, so 40 is scripted as a length
        /// of 20.
        /// </summary>
        int maxLength = 0;
        int typePrecision = 0;
        int typeScale = 0;
        string collationName = string.Empty;
        /// <summary>
        /// Filled through AddBoundaryValue keyed by boundary id; ScriptCreate writes its ColList
        /// inside FOR VALUES.
        /// </summary>
        readonly ColumnsCollection boundaryValues = new ColumnsCollection();

        internal Sql2005PartitionFunction()
        {
            objectClass = SqlObjClass.PartitionFunction;

            // Wired in the constructor so that values added to the collection from XML pass
            // through BoundaryValuesOnAddToCollection, which builds and types them.
            BoundaryValues.OnAddToCollection2 += BoundaryValuesOnAddToCollection;

            InitOrder();
        }

        /// <summary>
        /// Adds the boundary value.
        /// </summary>
        /// <param name="boundaryValue">The boundary value.</param>
        public void AddBoundaryValue(Sql2005PartitionFunctionValue boundaryValue)
        {
            // The value's BoundaryId is the collection key.
            BoundaryValues.Add(boundaryValue.BoundaryId, boundaryValue);
        }

        [XmlSerializableMember]
        public ColumnsCollection BoundaryValues => boundaryValues;

        [XmlSerializable]
        public string FunctionType
        {
            get => functionType;
            set => functionType = value;
        }

        [XmlSerializable]
        public int Fanout
        {
            get => fanout;
            set => fanout = value;
        }

        [XmlSerializable]
        public bool BoundaryValueOnRight
        {
            get => boundaryValueOnRight;
            set => boundaryValueOnRight = value;
        }

        [XmlSerializable]
        public int ParameterId
        {
            get => parameterId;
            set => parameterId = value;
        }

        [XmlSerializable]
        public int SystemTypeId
        {
            get => systemTypeId;
            set => systemTypeId = value;
        }

        [XmlSerializable]
        public string SystemTypeName
        {
            get => systemTypeName;
            set => systemTypeName = value;
        }

        [XmlSerializable]
        public int MaxLength
        {
            get => maxLength;
            set => maxLength = value;
        }

        [XmlSerializable]
        public int TypePrecision
        {
            get => typePrecision;
            set => typePrecision = value;
        }

        [XmlSerializable]
        public int TypeScale
        {
            get => typeScale;
            set => typeScale = value;
        }

        [XmlSerializable]
        public string CollationName
        {
            get => collationName;
            set => collationName = value;
        }

        public string TypeStatement
        {
            get
            {
                // Azure V11 targets get no type text, so ScriptCreate writes empty parentheses
                // after the name.
                if (IsScriptForAzureV11)
                    return string.Empty;

                string outStr;
                // decimal and numeric always take precision and scale, and this branch never adds
                // a COLLATE clause.
                if (SystemTypeName == "decimal" || SystemTypeName == "numeric")
                    outStr = Formater.BuildTypeStatement(SystemTypeName, TypePrecision, TypeScale);
                else
                {
                    // Other types get a length only when MaxLength is positive; zero gives the
                    // bare type name, e.g. int.
                    outStr = MaxLength > 0 ? GetTypeStatement() : SystemTypeName;

                    // COLLATE is added only when a collation name is stored and the target is
                    // Sql2000 or later; IgnoreCollations suppresses it unless IgnoreOptions is
                    // also set.
                    if (CollationName.Length > 0 && Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
                    {
                        if (!Formater.Options.IgnoreCollations || Formater.Options.IgnoreOptions)
                            outStr = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                   "{0} COLLATE {1}", outStr, CollationName);
                    }
                }
                return outStr;
            }
        }

        public override string ObjectClassName => "Partition Function";

        public override SqlObjClass ObjectClass => SqlObjClass.PartitionFunction;

        /// <summary>
        /// Scripts the create.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // Levels above None but below Sql2005 write nothing and report success; None itself
            // still scripts.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 &&
                Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            ScriptCheckBeforeCreate(script);

            script.Write("CREATE PARTITION FUNCTION {0} ({1})", QualifiedName, TypeStatement);
            // BoundaryValueOnRight selects RANGE RIGHT; false gives RANGE LEFT.
            script.Write("{0}{1}AS RANGE {2}", Formater.Cr, Formater.Tab, BoundaryValueOnRight ? "RIGHT" : "LEFT");
            script.Write("{0}{1}FOR VALUES ({2})", Formater.Cr, Formater.Tab, BoundaryValues.ColList);
            script.Write(Formater.Delimiter);
            script.Flush();

            // The base ScriptCreate runs after the statement is written and its result is
            // returned.
            return base.ScriptCreate(script);
        }

        /// <summary>
        /// Matches on the unqualified Name only.
        /// </summary>
        public override string ExistsStatement =>
            $"EXISTS(SELECT * FROM sys.partition_functions WHERE [name] = N{Formater.SqlQuoted(Name)})";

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

            // The compatibility check precedes the base call, so an old target returns true
            // without the base running; a base failure returns false with nothing written.
            if (!base.ScriptDrop(script))
                return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);
            script.Write("DROP PARTITION FUNCTION {0}", QualifiedName);
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }

        /// <summary>
        /// Used by the XML handler when the incoming object is not already a partition function
        /// value; an override can supply a derived value type.
        /// </summary>
        internal virtual Sql2005PartitionFunctionValue CreatePartitionFunctionValue()
        {
            return new Sql2005PartitionFunctionValue();
        }

        /// <summary>
        /// Gets the type statement.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetTypeStatement()
        {
            // nchar and nvarchar pass half of MaxLength, e.g. 40 becomes 20; every other type
            // passes MaxLength unchanged, along with TypeScale.
            if (SystemTypeName == "nchar" || SystemTypeName == "nvarchar")
                return Formater.BuildTypeStatement(SystemTypeName, MaxLength / 2, TypeScale);
            return Formater.BuildTypeStatement(SystemTypeName, MaxLength, TypeScale);
        }

        private object BoundaryValuesOnAddToCollection(object objectToAdd, XmlReader xmlReader)
        {
            // Reuses the incoming object when it is a Sql2005PartitionFunctionValue, otherwise
            // creates one through the virtual factory.
            var p = objectToAdd as Sql2005PartitionFunctionValue ?? CreatePartitionFunctionValue();
            // The value is given this function's formatter before FromXml and ApplyType run.
            p.Formater = Formater;
            p.FromXml(xmlReader);
            p.ApplyType();

            // The value is added only after it has been read and typed, so its BoundaryId key is
            // taken from the loaded value.
            AddBoundaryValue(p);

            return p;
        }
    }
}
