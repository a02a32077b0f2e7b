/*
 * Produces synthetic ids and names for SQL Server metadata objects from process-wide static state.
 * GetNextIdByType bumps a per-type counter, and GetNextId repeats that until IsCorrectId accepts
 * the value. For types in UniqueIdGroup1, an accepted value must not fall inside the id range
 * already claimed by another type in that group. GetCommonId builds on GetNextId to find one id
 * shared by two types, and GenerateSystemName turns a type, a name and an id into a hex-suffixed
 * name. The other methods answer lookups from lazily built tables of full-text languages and
 * default parameter precision and scale, and ResetIds puts the counters it lists back to their
 * seeds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
    /// <summary>
    /// Helps to generate object names and ids for SQL Server objects.
    /// </summary>
    internal class GeneratingHelper
    {
        #region Class Fields

        /// <summary>
        /// Keyed by the language text passed to GetFullTextLanguageId and filled on first use
        /// through the Languages property, never directly.
        /// </summary>
        private static readonly Dictionary<string, int> languages = new Dictionary<string, int>();

        /// <summary>
        /// Each counter holds the last id handed out for its type, and GetNextIdByType
        /// pre-increments it, so the first id is seed + 1 (assemblyId yields 65537, then 65538).
        /// The same seeds are written again in ResetIds, so a change to a seed here must be
        /// mirrored there.
        /// </summary>
        private static int assemblyId = 65536;
        private static int assemblyFileId = 1;
        private static int certificateId;
        private static int contractId = 65536;
        private static int credentialId = 65536;
        private static int eventNotificationId = 2137058648;
        private static int fulltextCatalogId;
        private static int fulltextStopListId = 4;
        private static int messageTypeId = 65536;
        private static int objectId = 15777;
        private static int partitionId;
        private static int dataSpaceId = 1;
        private static int principalId = 4;
        private static int queueId = 65536;
        private static int remoteServiceBindingId = 65536;
        private static int routeId = 65536;
        private static int schemaId = 5;
        private static int serviceId = 65536;
        private static int tableColumnId;
        private static int typeId = 256;
        private static int xmlIndexId = 256000;
        private static int xmlSchemsCollectionId = 65535;
        private static int roleMemberId = 4;
        private static int searchPropertyListId = 4;

        /// <summary>
        /// Id ranges that types in UniqueIdGroup1 must not overlap; built on first access through
        /// UniqueIdsGroup1 and consulted by IsCorrectId.
        /// </summary>
        private static readonly List<IdsRange> uniqueIdsGroup1 = new List<IdsRange>();

        /// <summary>
        /// Null until InitializeParameterTypeInfo first runs; after that, a case-insensitive table
        /// from type name to default precision and scale.
        /// </summary>
        private static Dictionary<string, ParameterPrecisionScale> parameterTypeInfo;

        #endregion

        #region Properties

        private static Dictionary<string, int> Languages
        {
            get
            {
                // Locks on the dictionary itself so that only one caller fills it; if the fill
                // adds nothing, Count stays 0 and the next access tries again.
                lock (languages)
                {
                    if (languages.Count == 0)
                        DataObjectsStore.InitializeLanguages(languages);
                }

                return languages;
            }
        }

        private static List<IdsRange> UniqueIdsGroup1
        {
            get
            {
                lock (uniqueIdsGroup1)
                {
                    // The ranges are built once, under the list's own lock, the first time
                    // IsCorrectId needs them.
                    if (uniqueIdsGroup1.Count == 0)
                        InitialUniqueIdsGroups();
                }

                return uniqueIdsGroup1;
            }
        }

        #endregion

        #region Uniq Ids Group Initialization

        private static void InitialUniqueIdsGroups()
        {
            
            // Bounds are read from serviceId and objectId as they stand when the list is first
            // built, so counter changes made before that first use shift where these ranges start
            // or end.
            uniqueIdsGroup1.Add(new IdsRange(SqlTypes.Schema, 0, 16393));
            uniqueIdsGroup1.Add(new IdsRange(SqlTypes.Service, 0, serviceId));
            // The two-argument constructor starts lastId at minId, so this range (and the
            // EventNotification one) covers a single id until IsCorrectId extends it.
            uniqueIdsGroup1.Add(new IdsRange(SqlTypes.Queue | SqlTypes.DdlTrigger | SqlTypes.Function, objectId));
            uniqueIdsGroup1.Add(new IdsRange(SqlTypes.EventNotification, eventNotificationId));
        }

        #endregion

        #region Generate Names

        /// <summary>
        /// Generating systemName.
        /// </summary>
        /// <param name="type">SqlObject type.</param>
        /// <param name="name">SqlObject name.</param>
        /// <param name="id">SqlObject id.</param>
        internal static string GenerateSystemName(string type, string name, int id)
        {
            // Ids are written in hex: ("T", "Foo", 255) gives "T_Foo_FF".
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2:X}", type, name, id);
        }

        /// <summary>
        /// Generating systemName.
        /// </summary>
        /// <param name="type">SqlObject type.</param>
        /// <param name="name">SqlObject name.</param>
        /// <param name="subName">SqlObject subName.</param>
        /// <param name="id">SqlObject id.</param>
        internal static string GenerateSystemName(string type, string name, string subName, int id)
        {
            // Double underscores separate the parts here: ("T", "Foo", "Bar", 255) gives
            // "T__Foo__Bar__FF".
            return string.Format(CultureInfo.InvariantCulture, "{0}__{1}__{2}__{3:X}", type, name, subName, id);
        }

        /// <summary>
        /// Generating systemName.
        /// </summary>
        /// <param name="type">SqlObject type.</param>
        /// <param name="name">SqlObject name.</param>
        /// <param name="subObject">SqlObject subObject.</param>
        /// <param name="id">SqlObject id.</param>
        internal static string GenerateSystemName(string type, string name, DataObject subObject, int id)
        {
            // A null subObject falls back to the three-part single-underscore form instead of a
            // four-part one.
            if (subObject != null)
                return GenerateSystemName(type, name, subObject.Name, id);

            return GenerateSystemName(type, name, id);
        }

        #endregion

        /// <summary>
        /// Gets the Id of the language identified by the specified language.
        /// </summary>
        /// <param name="language">Language to get. The language can be an Id, a language name, or a language alias.</param>
        /// <returns>The Id of the language, specified by the language parameter.</returns>
        internal static int GetFullTextLanguageId(string language)
        {
            int languageId;

            // A numeric string is taken as the id itself ("1033" returns 1033) without checking it
            // against the known languages.
            if (int.TryParse(language, out languageId))
                return languageId;

            // A name that is not numeric and not in the table yields 0; a null language fails
            // TryParse and then makes the dictionary lookup throw ArgumentNullException.
            if (!Languages.TryGetValue(language, out languageId))
                return 0;

            return languageId;
        }


        #region Ids Generation

        /// <summary>
        /// Gets next Id for type that has to be unique.
        /// </summary>
        /// <param name="type">Type for that uniq Id is searched.</param>
        internal static int GetNextId(SqlTypes type)
        {
            int nextId;

            // Every rejected candidate still consumes a counter value, so the loop keeps advancing
            // the same counter until IsCorrectId accepts one.
            do
            {
                nextId = GetNextIdByType(type);
            }
            while (!IsCorrectId(nextId, type));

            return nextId;
        }

        /// <summary>
        /// Checks if id is correct or not.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="type">Objects Ids type.(Type for that id was generated)</param>
        private static bool IsCorrectId(int id, SqlTypes type)
        {
            // Types with no UniqueIdGroup1 bit accept any id; for the others each range is visited
            // in list order.
            if ((SqlTypes.UniqueIdGroup1 & type) > 0)
            {
                foreach (IdsRange idRange in UniqueIdsGroup1)
                {
                    if (idRange.EqualType(type))
                    {
                        // A range of the caller's own type is stretched so that its upper bound
                        // becomes this id, which lets later candidates of other types see it as
                        // taken.
                        idRange.LastId = id;
                    }
                    else
                    {
                        // The candidate is rejected if it lies inside another type's inclusive
                        // range: with a range of 0..16393, the candidate 15778 fails and the
                        // caller keeps drawing until 16394. LastId updates on ranges earlier in
                        // the list are kept even when the candidate is rejected.
                        if (idRange.HasId(id))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Generates next ID for given type.
        /// </summary>
        /// <param name="type">Type</param>
        private static int GetNextIdByType(SqlTypes type)
        {
            // The checks run in fixed order and the first flag found wins, so a value carrying
            // several of these bits advances only the earliest matching counter; reordering them
            // changes which counter is used.
            if ((SqlTypes.Assembly & type) > 0) 
                return ++assemblyId;

            if ((SqlTypes.AssemblyFile & type) > 0) 
                return ++assemblyFileId;

            if ((SqlTypes.Certificate & type) > 0) 
                return ++certificateId;

            if ((SqlTypes.Contract & type) > 0) 
                return ++contractId;

            if ((SqlTypes.Credential & type) > 0) 
                return ++credentialId;

            if ((SqlTypes.EventNotification & type) > 0) 
                return ++eventNotificationId;

            if ((SqlTypes.FulltextCatalog & type) > 0) 
                return ++fulltextCatalogId;

            if ((SqlTypes.FulltextStopList & type) > 0) 
                return ++fulltextStopListId;

            if ((SqlTypes.SearchPropertyList & type) > 0) 
                return ++searchPropertyListId;

            if ((SqlTypes.MessageType & type) > 0) 
                return ++messageTypeId;

            if ((SqlTypes.Object & type) > 0) 
                return ++objectId;

            if ((SqlTypes.Partition & type) > 0) 
                return ++partitionId;

            if ((SqlTypes.DataSpace & type) > 0) 
                return ++dataSpaceId;

            if ((SqlTypes.Principal & type) > 0) 
                return ++principalId;

            if ((SqlTypes.Queue & type) > 0) 
                return ++queueId;

            if ((SqlTypes.RemoteServiceBinding & type) > 0) 
                return ++remoteServiceBindingId;

            if ((SqlTypes.Route & type) > 0) 
                return ++routeId;

            if ((SqlTypes.Schema & type) > 0) 
                return ++schemaId;

            if ((SqlTypes.DataType & type) > 0) 
                return ++typeId;

            if ((SqlTypes.TableColumn & type) > 0) 
                return ++tableColumnId;

            if ((SqlTypes.XmlIndex & type) > 0) 
                return ++xmlIndexId;

            if ((SqlTypes.XmlSchemaCollection & type) > 0) 
                return ++xmlSchemsCollectionId;

            if ((SqlTypes.RoleMember & type) > 0) 
                return ++roleMemberId;

            if ((SqlTypes.Service & type) > 0) 
                return ++serviceId;

            // A type with none of the listed bits gets 0 and bumps no counter.
            return 0;
        }

        /// <summary>
        /// Gets Id that has to be uniq across more types.
        /// </summary>
        /// <param name="type1">Type one.</param>
        /// <param name="type2">Type two.</param>
        internal static int GetCommonId(SqlTypes type1, SqlTypes type2)
        {
            // Both types draw one id; the larger becomes the target. With id1 = 10 and id2 = 14,
            // nextId is 14 and type1 is the one advanced.
            int id1 = GetNextId(type1), id2 = GetNextId(type2), nextId = Math.Max(id1, id2);

            SqlTypes type;

            // When the ids are equal, type2 is chosen with id1 = id2, so the loop below never runs
            // and that shared id is returned.
            if (id1 < nextId)
                type = type1;
            else
            {
                type = type2;
                id1 = id2;
            }

            // The lagging type keeps drawing: 11, 12, 13, 14, then it stops, so both counters have
            // now handed out 14.
            while (id1 < nextId)
                id1 = GetNextId(type);

            return nextId;
        }

        internal static void ResetIds()
        {
            assemblyId = 65536;
            assemblyFileId = 1;
            certificateId = 0;
            contractId = 65536;
            credentialId = 65536;
            eventNotificationId = 2137058648;
            fulltextCatalogId = 0;
            fulltextStopListId = 4;
            messageTypeId = 65536;
            objectId = 15777;
            partitionId = 0;
            dataSpaceId = 1;
            principalId = 4;
            queueId = 65536;
            remoteServiceBindingId = 65536;
            routeId = 65536;
            schemaId = 5;
            serviceId = 65536;
            tableColumnId = 0;
            typeId = 256;
            xmlIndexId = 256000;
            xmlSchemsCollectionId = 65535;
        }
        #endregion

        #region Default Type Precision/Scale

        internal static int GetDefaultParameterPrecision(string name)
        {
            // Ensures the table exists before the lookup; both getters depend on this call.
            InitializeParameterTypeInfo();

            ParameterPrecisionScale precisionScale;
            if (parameterTypeInfo.TryGetValue(name, out precisionScale))
                return precisionScale.Precision;

            // -1 marks a name missing from the table, unlike listed types stored as 0, which
            // return 0. Lookup ignores case, so "DECIMAL" returns 18.
            return -1;
        }

        internal static int GetDefaultParameterScale(string name)
        {
            InitializeParameterTypeInfo();

            ParameterPrecisionScale precisionScale;
            if (parameterTypeInfo.TryGetValue(name, out precisionScale))
                return precisionScale.Scale;

            // Same -1 convention as the precision getter; "money" returns scale 4 and "datetime"
            // returns 3.
            return -1;
        }

        private static void InitializeParameterTypeInfo()
        {
            // Built once; later calls return at once and reuse the existing table.
            if (parameterTypeInfo != null)
                return;

            // OrdinalIgnoreCase lets type names match in any casing.
            parameterTypeInfo = new Dictionary<string, ParameterPrecisionScale>(
                StringComparer.OrdinalIgnoreCase);

            AddParameterTypeInfo("bigint", 19, 0);
            AddParameterTypeInfo("binary", 0, 0);
            AddParameterTypeInfo("bit", 1, 0);
            AddParameterTypeInfo("char", 0, 0);
            AddParameterTypeInfo("date", 10, 0);
            AddParameterTypeInfo("datetime", 23, 3);
            AddParameterTypeInfo("datetime2", 27, 7);
            AddParameterTypeInfo("datetimeoffset", 34, 7);
            AddParameterTypeInfo("decimal", 18, 0);
            AddParameterTypeInfo("float", 53, 0);
            AddParameterTypeInfo("geography", 0, 0);
            AddParameterTypeInfo("geometry", 0, 0);
            AddParameterTypeInfo("hierarchyid", 0, 0);
            AddParameterTypeInfo("image", 0, 0);
            AddParameterTypeInfo("int", 10, 0);
            AddParameterTypeInfo("money", 19, 4);
            AddParameterTypeInfo("nchar", 0, 0);
            AddParameterTypeInfo("ntext", 0, 0);
            AddParameterTypeInfo("numeric", 18, 0);
            AddParameterTypeInfo("nvarchar", 0, 0);
            AddParameterTypeInfo("real", 24, 0);
            AddParameterTypeInfo("smalldatetime", 16, 0);
            AddParameterTypeInfo("smallint", 5, 0);
            AddParameterTypeInfo("smallmoney", 10, 4);
            AddParameterTypeInfo("sql_variant", 0, 0);
            AddParameterTypeInfo("sysname", 0, 0);
            AddParameterTypeInfo("text", 0, 0);
            AddParameterTypeInfo("time", 16, 7);
            AddParameterTypeInfo("timestamp", 0, 0);
            AddParameterTypeInfo("tinyint", 3, 0);
            AddParameterTypeInfo("uniqueidentifier", 0, 0);
            AddParameterTypeInfo("varbinary", 0, 0);
            AddParameterTypeInfo("varchar", 0, 0);
            AddParameterTypeInfo("xml", 0, 0);
        }

        private static void AddParameterTypeInfo(string name, int precision, int scale)
        {
            // Dictionary.Add throws on a repeated name, so each type name may be listed only once
            // above.
            parameterTypeInfo.Add(name, new ParameterPrecisionScale(precision, scale));
        }

        #endregion

        #region Nested Class

        /// <summary>
        /// An inclusive span [minId, lastId] of ids claimed by the object types whose bits are in
        /// objType; only lastId changes after construction.
        /// </summary>
        private class IdsRange
        {
            private readonly int minId;
            private int lastId;
            private readonly SqlTypes objType;

            internal IdsRange(SqlTypes objType, int minId)
            {
                this.minId = minId;
                this.lastId = minId;
                this.objType = objType;
            }

            internal IdsRange(SqlTypes objType, int minId, int lastId)
            {
                this.minId = minId;
                this.objType = objType;
                this.lastId = lastId;
            }

            internal bool HasId(int id)
            {
                return (minId <= id && id <= lastId);
            }

            internal bool EqualType(SqlTypes type)
            {
                // True when the type shares at least one bit with objType, so a combined flags
                // value matches every range it overlaps.
                return (type & objType) > 0;
            }

            internal int LastId
            {
                // Write-only setter, with no check that the value stays at or above minId.
                set { lastId = value; }
            }
        }

        private class ParameterPrecisionScale
        {
            private readonly int precision;
            private readonly int scale;

            internal ParameterPrecisionScale(int precision, int scale)
            {
                this.precision = precision;
                this.scale = scale;
            }

            internal int Scale
            {
                get { return scale; }
            }

            internal int Precision
            {
                get { return precision; }
            }
        }

        #endregion
    }
}
