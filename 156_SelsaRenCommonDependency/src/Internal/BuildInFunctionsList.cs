/*
 * Classifies names met while analysing T-SQL object dependencies. It decides whether a name is a
 * built-in function, a date-time function, an internal variable, a type method, a table hint, a
 * temporary table or a system object. Each lookup list is a static field built on first use,
 * either from names written inline or from embedded resource files parsed into SystemName entries.
 * Every lookup is a binary search, so each list must be sorted by the comparer its search uses.
 * ResortIfNeed sorts the system object catalogs and Methods by whichever IdComparer a caller
 * passes, so lookups on those lists call it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
namespace SelsaRen.Common.Dependency.Internal
{
    internal class BuildInFunctionsList
    {
        /// <summary>
        /// The constructor does nothing. Every member is static, so the checks are called on the
        /// type and share one set of lists.
        /// </summary>
        public BuildInFunctionsList()
        { }

        /// <summary>
        /// Outcome codes of FindSysObject: a name match that passes the type and qualification
        /// checks, a name match that fails them, and no entry with that name. The callers here only
        /// test for the first code.
        /// </summary>
        private const int SEARCH_RESULT_FOUND_SYSTEM_OBJECT = 0;
        private const int SEARCH_RESULT_FOUND_NOT_SYSTEM_OBJECT = 1;
        private const int SEARCH_RESULT_NOT_FOUND = 2;

        static private List<string> dateTimeFunctions = null;
        /// <summary>
        /// This list is never sorted. IsDateTimeFunction binary-searches it with the caller's
        /// comparer, so it relies on the entries being added in ascending order; a new entry must
        /// go in its sorted place.
        /// </summary>
        static private List<string> DateTimeFunctions
        {
            get
            {
                if (dateTimeFunctions == null)
                {
                    dateTimeFunctions = new List<string>();
                    dateTimeFunctions.Add("DATEADD");
                    dateTimeFunctions.Add("DATEDIFF");
                    dateTimeFunctions.Add("DATENAME");
                    dateTimeFunctions.Add("DATEPART");
                }
                return dateTimeFunctions;
            }
        }
        static private List<string> internalVariable = null;
        /// <summary>
        /// Sorted with caseInsensetiveComparer right after it is filled. That matches the comparer
        /// IsInternalVariable searches with, so entries can be added in any order.
        /// </summary>
        static private List<string> InternalVariable
        {
            get
            {
                if (internalVariable == null)
                {
                    internalVariable = new List<string>();
                    internalVariable.Add("CURRENT_TIMESTAMP");
                    internalVariable.Add("CURRENT_USER");
                    internalVariable.Add("SESSION_USER");
                    internalVariable.Add("SYSTEM_USER");
                    internalVariable.Sort(caseInsensetiveComparer);
                }
                return internalVariable;

            }
        }
        static private List<string> methods = null;
        /// <summary>
        /// Filled here but not sorted. ResortIfNeed sorts it with the caller's IdComparer, and
        /// IsMethod searches with that same comparer. An entry that appears twice does not change
        /// whether a name is found.
        /// </summary>
        private static List<string> Methods
        {
            get
            {
                if (methods == null)
                {
                    methods = new List<string>();
                    methods.Add("query");
                    methods.Add("values");
                    methods.Add("exist");
                    methods.Add("modify");
                    methods.Add("nodes");
                    methods.Add("STArea");
                    methods.Add("STAsBinary");
                    methods.Add("STAsText");
                    methods.Add("STBuffer");
                    methods.Add("STCurveN");
                    methods.Add("STCurveToLine");
                    methods.Add("STDifference");
                    methods.Add("STDimension");
                    methods.Add("STDisjoint");
                    methods.Add("STDistance");
                    methods.Add("STEndpoint");
                    methods.Add("STEquals");
                    methods.Add("STGeometryN");
                    methods.Add("STGeometryType");
                    methods.Add("STIntersection");
                    methods.Add("STIntersects");
                    methods.Add("STIsClosed");
                    methods.Add("STIsEmpty");
                    methods.Add("STIsValid");
                    methods.Add("STLength");
                    methods.Add("STNumCurves");
                    methods.Add("STNumGeometries");
                    methods.Add("STNumPoints");
                    methods.Add("STPointN");
                    methods.Add("STSrid");
                    methods.Add("STStartPoint");
                    methods.Add("STSymDifference");
                    methods.Add("STUnion");
                    methods.Add("AsGml");
                    methods.Add("AsTextZM");
                    methods.Add("BufferWithCurves");
                    methods.Add("BufferWithTolerance");
                    methods.Add("CurveToLineWithTolerance");
                    methods.Add("EnvelopeAngle");
                    methods.Add("EnvelopeCenter");
                    methods.Add("Filter");
                    methods.Add("InstanceOf");
                    methods.Add("IsNull");
                    methods.Add("Lat");
                    methods.Add("Long");
                    methods.Add("M");
                    methods.Add("MakeValid");
                    methods.Add("MinDbCompatibilityLevel");
                    methods.Add("NumRing");
                    methods.Add("Reduce");
                    methods.Add("ReorientObject");
                    methods.Add("RingN");
                    methods.Add("ShortestLineTo");
                    methods.Add("ToString");
                    methods.Add("Z");
                    methods.Add("STBoundary");
                    methods.Add("STCentroid");
                    methods.Add("STContains");
                    methods.Add("STConvexHull");
                    methods.Add("STCrosses");
                    methods.Add("STCurveN");
                    methods.Add("STCurveToLine");
                    methods.Add("STDisjoint");
                    methods.Add("STEnvelope");
                    methods.Add("STExteriorRing");
                    methods.Add("STInteriorRingN");
                    methods.Add("STIsRing");
                    methods.Add("STIsSimple");
                    methods.Add("STNumInteriorRing");
                    methods.Add("STOverlaps");
                    methods.Add("STPointOnSurface");
                    methods.Add("STRelate");
                    methods.Add("STTouches");
                    methods.Add("STWithin");
                    methods.Add("STX");
                    methods.Add("STY");
                }
                return methods;
            }
        }

        static private List<string> names2000 = null;
        /// <summary>
        /// Sorted with caseInsensetiveComparer once filled, which is the comparer IsBuildInFunction
        /// searches with, so new names can go anywhere in the Add sequence.
        /// </summary>
        static private List<string> Names2000
        {
            get
            {
                if (names2000 == null)
                {
                    names2000 = new List<string>();
                    names2000.Add("DEFAULT");
                    names2000.Add("LTRIM");
                    names2000.Add("RTRIM");
                    names2000.Add("ASCII");
                    names2000.Add("NCHAR");
                    names2000.Add("SOUNDEX");
                    names2000.Add("CHAR");
                    names2000.Add("PATINDEX");
                    names2000.Add("SPACE");
                    names2000.Add("CHARINDEX");
                    names2000.Add("REPLACE");
                    names2000.Add("STR");
                    names2000.Add("DIFFERENCE");
                    names2000.Add("QUOTENAME");
                    names2000.Add("STUFF");
                    names2000.Add("LEFT");
                    names2000.Add("REPLICATE");
                    names2000.Add("SUBSTRING");
                    names2000.Add("LEN");
                    names2000.Add("REVERSE");
                    names2000.Add("UNICODE");
                    names2000.Add("LOWER");
                    names2000.Add("RIGHT");
                    names2000.Add("UPPER");
                    names2000.Add("OPENDATASOURCE");
                    names2000.Add("OPENXML");
                    names2000.Add("CONTAINSTABLE");
                    names2000.Add("FREETEXTTABLE");
                    names2000.Add("OPENQUERY");
                    names2000.Add("OPENROWSET");
                    names2000.Add("BINARY_CHECKSUM");
                    names2000.Add("CHECKSUM");
                    names2000.Add("CHECKSUM_AGG");
                    names2000.Add("COUNT_BIG");
                    names2000.Add("GROUPING ");
                    names2000.Add("VARP");
                    names2000.Add("STDEVP");
                    names2000.Add("AVG");
                    names2000.Add("MAX");
                    names2000.Add("MIN");
                    names2000.Add("COUNT");
                    names2000.Add("STDEV");
                    names2000.Add("VAR");
                    names2000.Add("SUM");
                    names2000.Add("CURSOR_STATUS");
                    names2000.Add("DAY");
                    names2000.Add("GETDATE");
                    names2000.Add("GETUTCDATE");
                    names2000.Add("MONTH");
                    names2000.Add("YEAR");
                    names2000.Add("DATEADD");
                    names2000.Add("DATEDIFF");
                    names2000.Add("DATENAME");
                    names2000.Add("DATEPART");
                    names2000.Add("ABS");
                    names2000.Add("DEGREES");
                    names2000.Add("RAND");
                    names2000.Add("ACOS");
                    names2000.Add("EXP");
                    names2000.Add("ROUND");
                    names2000.Add("ASIN");
                    names2000.Add("FLOOR");
                    names2000.Add("SIGN");
                    names2000.Add("ATAN");
                    names2000.Add("LOG");
                    names2000.Add("SIN");
                    names2000.Add("ATN2");
                    names2000.Add("LOG10");
                    names2000.Add("SQUARE");
                    names2000.Add("CEILING");
                    names2000.Add("PI");
                    names2000.Add("SQRT");
                    names2000.Add("COS");
                    names2000.Add("POWER");
                    names2000.Add("TAN");
                    names2000.Add("COT");
                    names2000.Add("RADIANS");
                    names2000.Add("COL_LENGTH");
                    names2000.Add("COL_NAME");
                    names2000.Add("FULLTEXTCATALOGPROPERTY");
                    names2000.Add("COLUMNPROPERTY");
                    names2000.Add("FULLTEXTSERVICEPROPERTY");
                    names2000.Add("DATABASEPROPERTY");
                    names2000.Add("INDEX_COL");
                    names2000.Add("DATABASEPROPERTYEX");
                    names2000.Add("INDEXKEY_PROPERTY");
                    names2000.Add("DB_ID");
                    names2000.Add("INDEXPROPERTY");
                    names2000.Add("DB_NAME");
                    names2000.Add("OBJECT_ID");
                    names2000.Add("FILE_ID");
                    names2000.Add("OBJECT_NAME");
                    names2000.Add("FILE_NAME");
                    names2000.Add("OBJECTPROPERTY");
                    names2000.Add("FILEGROUP_ID");
                    names2000.Add("FILEGROUP_NAME");
                    names2000.Add("SQL_VARIANT_PROPERTY");
                    names2000.Add("FILEGROUPPROPERTY");
                    names2000.Add("TYPEPROPERTY");
                    names2000.Add("FILEPROPERTY");
                    names2000.Add("IS_SRVROLEMEMBER");
                    names2000.Add("SUSER_SID");
                    names2000.Add("SUSER_SNAME");
                    names2000.Add("USER_ID");
                    names2000.Add("HAS_DBACCESS");
                    names2000.Add("USER");
                    names2000.Add("IS_MEMBER");
                    names2000.Add("SUSER_ID");
                    names2000.Add("SUSER_NAME");
                    names2000.Add("APP_NAME");
                    names2000.Add("CASE");
                    names2000.Add("CAST");
                    names2000.Add("CONVERT");
                    names2000.Add("COALESCE");
                    names2000.Add("COLLATIONPROPERTY");
                    names2000.Add("CURRENT_TIMESTAMP");
                    names2000.Add("CURRENT_USER");
                    names2000.Add("DATALENGTH");
                    names2000.Add("FORMATMESSAGE");
                    names2000.Add("GETANSINULL");
                    names2000.Add("HOST_ID");
                    names2000.Add("HOST_NAME");
                    names2000.Add("IDENT_CURRENT");
                    names2000.Add("IDENT_INCR");
                    names2000.Add("IDENT_SEED");
                    names2000.Add("IDENTITY");
                    names2000.Add("ISDATE");
                    names2000.Add("ISNULL");
                    names2000.Add("ISNUMERIC");
                    names2000.Add("NEWID");
                    names2000.Add("NULLIF");
                    names2000.Add("PARSENAME");
                    names2000.Add("PERMISSIONS");
                    names2000.Add("ROWCOUNT_BIG");
                    names2000.Add("SCOPE_IDENTITY");
                    names2000.Add("SERVERPROPERTY");
                    names2000.Add("SESSIONPROPERTY");
                    names2000.Add("SESSION_USER");
                    names2000.Add("STATS_DATE");
                    names2000.Add("SYSTEM_USER");
                    names2000.Add("USER_NAME");
                    names2000.Add("USER");
                    names2000.Add("SETUSER");
                    names2000.Add("PATINDEX");
                    names2000.Add("TEXTPTR");
                    names2000.Add("TEXTVALID");
                    names2000.Add("PWDENCRYPT");
                    names2000.Add("PWDCOMPARE");
                    names2000.Add("ENCRYPT");
                    names2000.Add("DECRYPT");
                    names2000.Add("GROUPING");
                    names2000.Add("char");
                    names2000.Add("binary");
                    names2000.Add("nchar");
                    names2000.Add("nvarchar");
                    names2000.Add("varbinary");
                    names2000.Add("varchar");
                    names2000.Add("decimal");
                    names2000.Add("dec");
                    names2000.Add("numeric");
                    names2000.Add("TRIGGER_NESTLEVEL");
                    names2000.Sort(caseInsensetiveComparer);
                }
                return names2000;
            }
        }
        static private List<string> names2005 = null;
        /// <summary>
        /// Same lazy pattern as Names2000. IsBuildInFunction searches this list after Names2000, so
        /// a name listed in both is found in the earlier list.
        /// </summary>
        static private List<string> Names2005
        {
            get
            {
                if (names2005 == null)
                {
                    names2005 = new List<string>();
                    names2005.Add("EVENTDATA");
                    names2005.Add("FILE_IDEX");
                    names2005.Add("OBJECTPROPERTYEX");
                    names2005.Add("TYPE_ID");
                    names2005.Add("TYPE_NAME");
                    names2005.Add("Has_perms_by_name");
                    names2005.Add("SCHEMA_ID");
                    names2005.Add("SCHEMA_NAME");
                    names2005.Add("DATABASE_PRINCIPAL_ID");
                    names2005.Add("COLUMNS_UPDATED");
                    names2005.Add("ERROR_LINE");
                    names2005.Add("ERROR_MESSAGE");
                    names2005.Add("ERROR_NUMBER");
                    names2005.Add("ERROR_PROCEDURE");
                    names2005.Add("ERROR_SEVERITY");
                    names2005.Add("ERROR_STATE");
                    names2005.Add("UPDATE");
                    names2005.Add("XACT_STATE");
                    names2005.Add("ROW_NUMBER");
                    names2005.Add("DENSE_RANK");
                    names2005.Add("Rank");
                    names2005.Add("NTILE");
                    names2005.Add("EncryptByKey");
                    names2005.Add("DecryptByKey");
                    names2005.Add("EncryptByPassPhrase");
                    names2005.Add("DecryptByPassPhrase");
                    names2005.Add("Key_ID");
                    names2005.Add("Key_GUID");
                    names2005.Add("EncryptByAsymKey");
                    names2005.Add("DecryptByAsymKey");
                    names2005.Add("EncryptByCert");
                    names2005.Add("DecryptByCert");
                    names2005.Add("Cert_ID");
                    names2005.Add("AsymKey_ID");
                    names2005.Add("CertProperty");
                    names2005.Add("SignByAsymKey");
                    names2005.Add("VerifySignedByAsymKey");
                    names2005.Add("SignByCert");
                    names2005.Add("VerifySignedByCert");
                    names2005.Add("DecryptByKeyAutoCert");
                    names2005.Add("ASSEMBLYPROPERTY");
                    names2005.Add("PUBLISHINGSERVERNAME");
                    names2005.Add("ORIGINAL_LOGIN");
                    names2005.Sort(caseInsensetiveComparer);
                }
                return names2005;
            }
        }

        static private List<string> names2008 = null;
        /// <summary>
        /// Built and sorted like Names2000. It is the third list IsBuildInFunction searches.
        /// </summary>
        static private List<string> Names2008
        {
            get
            {
                if (names2008 == null)
                {
                    names2008 = new List<string>();
                    names2008.Add("APPLOCK_MODE");
                    names2008.Add("APPLOCK_TEST");
                    names2008.Add("CONNECTIONPROPERTY");
                    names2008.Add("CONTEXT_INFO");
                    names2008.Add("CURRENT_REQUEST_ID");
                    names2008.Add("DecryptByKeyAutoAsymKey");
                    names2008.Add("GET_FILESTREAM_TRANSACTION_CONTEXT");
                    names2008.Add("GET_TRANSMISSION_STATUS");
                    names2008.Add("GROUPING_ID");
                    names2008.Add("HashBytes");
                    names2008.Add("KILL");
                    names2008.Add("LOGINPROPERTY");
                    names2008.Add("MIN_ACTIVE_ROWVERSION");
                    names2008.Add("NEWSEQUENTIALID");
                    names2008.Add("OBJECT_DEFINITION");
                    names2008.Add("OBJECT_SCHEMA_NAME");
                    names2008.Add("ORIGINAL_DB_NAME");
                    names2008.Add("PathName");
                    names2008.Add("Predicate");
                    names2008.Add("PRINT");
                    names2008.Add("RAISERROR");
                    names2008.Add("READTEXT");
                    names2008.Add("RECEIVE");
                    names2008.Add("RECONFIGURE");
                    names2008.Add("SWITCHOFFSET");
                    names2008.Add("SYSDATETIME");
                    names2008.Add("SYSDATETIMEOFFSET");
                    names2008.Add("SYSUTCDATETIME");
                    names2008.Add("TERTIARY_WEIGHTS");
                    names2008.Add("TODATETIMEOFFSET");
                    names2008.Add("UPDATETEXT");
                    names2008.Add("WITH XMLNAMESPACES");
                    names2008.Add("WRITETEXT");
                    names2008.Add("xml_schema_namespace");
                    names2008.Sort(caseInsensetiveComparer);
                }
                return names2008;
            }
        }
        static private List<string> names2012 = null;
        /// <summary>
        /// Built and sorted like Names2000. Several names here also appear in earlier lists; that
        /// is harmless, because IsBuildInFunction returns at the first hit.
        /// </summary>
        static private List<string> Names2012
        {
            get
            {
                if (names2012 == null)
                {
                    names2012 = new List<string>();
                    names2012.Add("FORMAT");
                    names2012.Add("CONCAT");
                    names2012.Add("COLLATIONPROPERTY");
                    names2012.Add("TERTIARY_WEIGHTS");
                    names2012.Add("HASHBYTES");
                    names2012.Add("APP_NAME");
                    names2012.Add("APPLOCK_MODE");
                    names2012.Add("APPLOCK_TEST");
                    names2012.Add("ORIGINAL_DB_NAME");
                    names2012.Add("PARSENAME");
                    names2012.Add("SCOPE_IDENTITY");
                    names2012.Add("SERVERPROPERTY");
                    names2012.Add("STATS_DATE");
                    names2012.Add("IS_ROLEMEMBER");
                    names2012.Add("MIN_ACTIVE_ROWVERSION");
                    names2012.Add("NEWSEQUENTIALID");
                    names2012.Add("GET_FILESTREAM_TRANSACTION_CONTEXT");
                    names2012.Add("CHECKSUM");
                    names2012.Add("CONNECTIONPROPERTY");
                    names2012.Add("CONTEXT_INFO");
                    names2012.Add("CURRENT_REQUEST_ID");
                    names2012.Add("BINARY_CHECKSUM");
                    names2012.Add("DATEFROMPARTS");
                    names2012.Add("DATETIME2FROMPARTS");
                    names2012.Add("DATETIMEFROMPARTS");
                    names2012.Add("DATETIMEOFFSETFROMPARTS");
                    names2012.Add("EOMONTH");
                    names2012.Add("SMALLDATETIMEFROMPARTS");
                    names2012.Add("TIMEFROMPARTS");
                    names2012.Add("CHOOSE");
                    names2012.Add("CUME_DIST");
                    names2012.Add("LAST_VALUE");
                    names2012.Add("PERCENTILE_DISC");
                    names2012.Add("FIRST_VALUE");
                    names2012.Add("LEAD");
                    names2012.Add("PERCENT_RANK");
                    names2012.Add("LAG");
                    names2012.Add("PERCENTILE_CONT");
                    names2012.Sort(caseInsensetiveComparer);
                }
                return names2012;
            }
        }
        static private List<SystemName> sysobjects2000 = null;
        /// <summary>
        /// Reads an embedded resource one line at a time, and each line becomes a SystemName
        /// through its tab-separated constructor. The list is left unsorted here; ResortIfNeed
        /// sorts it before any search. The field is assigned before the resource is opened, so if
        /// opening or reading throws, later calls return whatever was added before the failure.
        /// </summary>
        static private List<SystemName> Sysobjects2000
        {
            get
            {
                if (sysobjects2000 == null)
                {
                    sysobjects2000 = new List<SystemName>();
                    // If the resource name does not match, GetManifestResourceStream returns null
                    // and the StreamReader constructor throws ArgumentNullException.
                    StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Common.Dependency.Sysobjects.sysobjects2000"));
                    while (!sr.EndOfStream)
                    {
                        sysobjects2000.Add(new SystemName(sr.ReadLine()));
                    }
                    sr.Close();
                }
                return sysobjects2000;
            }
        }
        static private List<SystemName> sysobjects2005 = null;
        static private List<SystemName> Sysobjects2005
        {
            get
            {
                if (sysobjects2005 == null)
                {
                    sysobjects2005 = new List<SystemName>();
                    StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Common.Dependency.Sysobjects.sysobjects2005"));
                    while (!sr.EndOfStream)
                    {
                        // Adding through the property rather than the field still reaches this
                        // same list, because the field was set to it two lines earlier and the
                        // getter just returns it.
                        Sysobjects2005.Add(new SystemName(sr.ReadLine()));
                    }
                    sr.Close();
                }
                return sysobjects2005;
            }
        }
        static private List<SystemName> sysobjects2008 = null;
        static private List<SystemName> Sysobjects2008
        {
            get
            {
                if (sysobjects2008 == null)
                {
                    sysobjects2008 = new List<SystemName>();
                    StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Common.Dependency.Sysobjects.sysobjects2008"));
                    while (!sr.EndOfStream)
                    {
                        sysobjects2008.Add(new SystemName(sr.ReadLine()));
                    }
                    sr.Close();
                }
                return sysobjects2008;
            }
        }
        static private List<SystemName> sysobjects2012 = null;
        static private List<SystemName> Sysobjects2012
        {
            get
            {
                if (sysobjects2012 == null)
                {
                    sysobjects2012 = new List<SystemName>();
                    StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Common.Dependency.Sysobjects.sysobjects2012"));
                    while (!sr.EndOfStream)
                    {
                        sysobjects2012.Add(new SystemName(sr.ReadLine()));
                    }
                    sr.Close();
                }
                return sysobjects2012;
            }
        }
        static private List<string> tableHints = null;
        /// <summary>
        /// Sorted with caseInsensetiveComparer after filling, matching the comparer IsTableHint
        /// searches with.
        /// </summary>
        static private List<string> TableHints
        {
            get
            {
                if (tableHints == null)
                {
                    tableHints = new List<string>();
                    tableHints.Add("FASTFIRSTROW");
                    tableHints.Add("HOLDLOCK");
                    tableHints.Add("NOLOCK");
                    tableHints.Add("PAGLOCK");
                    tableHints.Add("READCOMMITTED");
                    tableHints.Add("READPAST");
                    tableHints.Add("READUNCOMMITTED");
                    tableHints.Add("REPEATABLEREAD");
                    tableHints.Add("ROWLOCK");
                    tableHints.Add("SERIALIZABLE");
                    tableHints.Add("TABLOCK");
                    tableHints.Add("TABLOCKX");
                    tableHints.Add("UPDLOCK");
                    tableHints.Add("XLOCK");
                    tableHints.Add("NOEXPAND");
                    tableHints.Add("KEEPIDENTITY");
                    tableHints.Add("KEEPDEFAULTS");
                    tableHints.Add("IGNORE_CONSTRAINTS");
                    tableHints.Add("IGNORE_TRIGGERS");
                    tableHints.Add("NOWAIT");
                    tableHints.Add("READCOMMITTEDLOCK");
                    tableHints.Add("FORCESEEK");
                    tableHints.Add("FORCESCAN");
                    tableHints.Sort(caseInsensetiveComparer);
                }
                return tableHints;
            }
        }
        static private List<SystemName> usersysobjects = null;
        /// <summary>
        /// Loaded like the version catalogs. IsSystemObject consults it only for dependencies that
        /// have no ScripterSqlObject.
        /// </summary>
        static private List<SystemName> Usersysobjects
        {
            get
            {
                if (usersysobjects == null)
                {
                    usersysobjects = new List<SystemName>();                  
                    StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Common.Dependency.Sysobjects.usersysobjects"));
                    while (!sr.EndOfStream)
                    {
                        // Works like the Sysobjects2005 loop: the field is already non-null, so
                        // the property returns it.
                        Usersysobjects.Add(new SystemName(sr.ReadLine()));
                    }
                    sr.Close();
                }
                return usersysobjects;
            }
        }

        /// <summary>
        /// Shared comparer for the function, variable and table hint lists. Each of those lists is
        /// both sorted and searched with it.
        /// </summary>
        static private readonly IdComparer caseInsensetiveComparer = new IdComparer(true);

        #region Comparer
        /// <summary>
        /// Shared by all callers. Its idComparer starts as null, so the first ResortIfNeed call
        /// always sorts. After each ResortIfNeed call, the catalogs are in the order this comparer
        /// gives.
        /// </summary>
        static private readonly SystemNameComparer currentComparer = new SystemNameComparer(null);

        /// <summary>
        /// Lets the SystemName catalogs be sorted and binary-searched with an IdComparer that can
        /// be swapped at run time.
        /// </summary>
        private class SystemNameComparer : IComparer<SystemName>
        {
            internal IdComparer idComparer;

            internal SystemNameComparer(IdComparer idComparer)
            {
                this.idComparer = idComparer;
            }

            /// <summary>
            /// Compares object names only, ignoring schema and database. A BinarySearch therefore
            /// lands on an entry by name alone, and FindSysObject checks the qualification
            /// afterwards with LastEqual. A null entry throws ArgumentNullException, and idComparer
            /// must be set first, which ResortIfNeed does.
            /// </summary>
            public int Compare(SystemName x, SystemName y)
            {
                if (x == null)
                    throw new ArgumentNullException("x");
                if (y == null)
                    throw new ArgumentNullException("y");
                return idComparer.Compare(x.name, y.name);
            }
        }
        #endregion

        /// <summary>
        /// One entry of a system object catalog, or the probe IsSystemObject builds from a
        /// dependency to search a catalog.
        /// </summary>
        private class SystemName
        {
            /// <summary>
            /// Used for probes. Their fields are filled in afterwards, and objectType keeps its
            /// default value.
            /// </summary>
            internal SystemName()
            { }

            /// <summary>
            /// Parses one catalog line: the first tab-separated field is a possibly qualified name
            /// that ObjectRef splits into object, schema and database names. For example, a name, a
            /// tab, "View", a tab and "Table" gives objectType View | Table.
            /// </summary>
            internal SystemName(string s)
            {
                string[] info = s.Split('\t');
                ObjectRef fullName = new ObjectRef();
                fullName.InitializeWithString(info[0]);
                name = fullName.ObjectName;
                schemaName = fullName.SchemaName;
                dbName = fullName.DatabaseName;
                // Each remaining field ORs one type flag into objectType. An unrecognised tag is
                // skipped, and a repeated tag changes nothing.
                for (int i = 1; i < info.Length; i++)
                {
                    switch (info[i])
                    {
                        case "Contract":
                            objectType |= ItemClass.Contract;
                            break;
                        case "Queue":
                            objectType |= ItemClass.Queue;
                            break;
                        case "Role":
                            objectType |= ItemClass.Role;
                            break;
                        case "User":
                            objectType |= ItemClass.User;
                            break;
                        case "Schema":
                            objectType |= ItemClass.Schema;
                            break;
                        case "Table":
                            objectType |= ItemClass.Table;
                            break;
                        case "View":
                            objectType |= ItemClass.View;
                            break;
                        case "Assembly":
                            objectType |= ItemClass.Assembly;
                            break;
                        case "Credential":
                            objectType |= ItemClass.Credential;
                            break;
                        case "Service":
                            objectType |= ItemClass.Service;
                            break;
                        case "UserFunc":
                            objectType |= ItemClass.UserFunc;
                            break;
                        case "MessageTypeObject":
                            objectType |= ItemClass.MessageTypeObject;
                            break;
                        case "StoredProc":
                            objectType |= ItemClass.StoredProc;
                            break;
                        case "UserType":
                            objectType |= ItemClass.UserType;
                            break;
                        case "Synonym":
                            objectType |= ItemClass.Synonym;
                            break;
                    }
                }
            }
            /// <summary>
            /// Readonly and set only by the parsing constructor. A probe never carries a type of
            /// its own; the dependency's type reaches FindSysObject as a separate argument.
            /// </summary>
            internal readonly ItemClass objectType;
          
            internal string dbName = string.Empty;
            internal string name = string.Empty;
            internal string schemaName = string.Empty;

            /// <summary>
            /// Joins the non-empty parts with dots and appends the type. For example, an empty
            /// database, schema "sys", name "objects" and type Table give "sys.objects : Table".
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder(); ;
                if (!string.IsNullOrEmpty(dbName))
                    sb.Append(dbName);
                if (!string.IsNullOrEmpty(schemaName))
                {
                    if (sb.Length > 0)
                        sb.Append(".");
                    sb.Append(schemaName);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    if (sb.Length > 0)
                        sb.Append(".");
                    sb.Append(name);
                }
                sb.Append(" : ");
                sb.Append(objectType);
                return sb.ToString();
            }

            /// <summary>
            /// Called on the catalog entry with the probe as sysObj. It decides whether the entry's
            /// own schema and database qualification fits the probe. Only the entry's non-empty
            /// parts constrain the match.
            /// </summary>
            internal bool LastEqual(SystemName sysObj, IdComparer comparer)
            {
                // A catalog entry with neither schema nor database matches a probe in any schema
                // or database.
                if (schemaName == string.Empty && dbName == string.Empty)
                    return true;
                else if (schemaName != string.Empty && comparer.CompareString(schemaName, sysObj.schemaName))
                {
                    // The schemas match; a database on the entry must also match, while an entry
                    // without one accepts any database. For example, an entry "sys.x" matches
                    // probes "sys.x" and "db.sys.x" but not "dbo.x".
                    if (dbName == string.Empty || comparer.CompareString(dbName, sysObj.dbName))
                        return true;
                }
                else if (schemaName == string.Empty)
                {
                    // Only a database is given on the entry, so only the databases are compared.
                    if (comparer.CompareString(dbName, sysObj.dbName))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true when the name appears in any of the four version lists. The comparer
        /// argument is used only by ResortIfNeed; the searches themselves always use
        /// caseInsensetiveComparer.
        /// </summary>
        internal static bool IsBuildInFunction(string name, IdComparer comparer)
        {
            ResortIfNeed(comparer);
            // The name is passed by ref, so the unquoted form replaces the local copy before every
            // search below.
            ObjectRef.UnqouteString(ref name);
            // BinarySearch gives a non-negative index on a hit and a negative value on a miss, so
            // "> -1" means the name was found.
            if (Names2000.BinarySearch(name, caseInsensetiveComparer) > -1)
                return true;
            if (Names2005.BinarySearch(name, caseInsensetiveComparer) > -1)
                return true;

            if (Names2008.BinarySearch(name, caseInsensetiveComparer) > -1)
                return true;

            if (Names2012.BinarySearch(name, caseInsensetiveComparer) > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Unquotes the name, then searches with the caller's comparer. The list is not resorted
        /// for that comparer, so the comparer has to agree with the list's insertion order.
        /// </summary>
        internal static bool IsDateTimeFunction(string name, IdComparer comparer)
        {
            ObjectRef.UnqouteString(ref name);
            if (DateTimeFunctions.BinarySearch(name, comparer) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// A name starting with "##", compared ordinally. For example, "##t" is global and "#t" is
        /// not.
        /// </summary>
        internal static bool IsGlobalTempName(ObjectRef name)
        {
            if (name.ObjectName.StartsWith("##", StringComparison.Ordinal))
                return true;
            return false;
        }

        /// <summary>
        /// The name is searched as given, without the unquoting that IsBuildInFunction applies.
        /// </summary>
        internal static bool IsInternalVariable(string name)
        {
            if (InternalVariable.BinarySearch(name, caseInsensetiveComparer) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// ResortIfNeed must run first, because Methods is ordered only by the comparer last passed
        /// to it, and the search below must use the same comparer.
        /// </summary>
        internal static bool IsMethod(string name, IdComparer comparer)
        {
            ResortIfNeed(comparer);
            if (Methods.BinarySearch(name, comparer) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// Same check as the overload below, for callers that do not need the matched object type.
        /// </summary>
        internal static bool IsSystemObject(Dependency dep, IdComparer comparator, string[] systemSchemas)
        {
            var objectType = ItemClass.None;
            return IsSystemObject(dep, comparator, systemSchemas, ref objectType);
        }

        /// <summary>
        /// Returns true when the dependency matches a version catalog entry, when its extended
        /// properties or the user catalog mark it, or when a retry under sys matches a message type
        /// or service. Otherwise it falls back to whether its schema is one of systemSchemas. When
        /// a catalog match succeeds, objectType receives the joined type.
        /// </summary>
        internal static bool IsSystemObject(Dependency dep, IdComparer comparer, string[] systemSchemas, ref ItemClass objectType)
        {
            // Computed up front but returned only when none of the catalog checks below succeed.
            bool res = IsSystemSchema(systemSchemas, dep.InternalSchemaName, comparer);
            ResortIfNeed(comparer);
            // The probe carries the dependency's database, internal schema and object name. Only
            // its name drives the binary search; the schema and database feed LastEqual.
            SystemName tempObj = new SystemName();
            tempObj.dbName = dep.DatabaseName;
            tempObj.schemaName = dep.InternalSchemaName;
            tempObj.name = dep.ObjectName;
            // Catalogs are tried from 2000 to 2012, and the first one giving a full match ends the
            // search.
            List<List<SystemName>> sysObjectsLists = new List<List<SystemName>> { Sysobjects2000, Sysobjects2005, Sysobjects2008, Sysobjects2012 };
            if (IsSystemObject(dep, comparer, tempObj, sysObjectsLists, ref objectType))
                return true;
            // A dependency backed by a scripted object is judged by its extended properties. One
            // without a scripted object is looked up in the user catalog instead.
            if (dep.ScripterSqlObject != null)
            {
                if (IsSystemObjectByExtProperties(dep.ScripterSqlObject, comparer))
                    return true;
            }
            else
            {
                List<List<SystemName>> sysObjectsList = new List<List<SystemName>> { Usersysobjects };
                if (IsSystemObject(dep, comparer, tempObj, sysObjectsList, ref objectType))
                    return true;
            }

            // A retry for dependencies whose schema was not written explicitly and whose type is a
            // message type or service. For those, a sys catalog entry may be matched without the
            // schema.
            if (NeedCheckWithSysSchema(dep))
            {
                // Requalifying the probe under sys makes LastEqual accept catalog entries
                // qualified with sys.
                tempObj.schemaName = "sys";
                if (IsSystemObject(dep, comparer, tempObj, sysObjectsLists, ref objectType))
                {
                    // Even when this test fails and the method falls through to res, objectType
                    // keeps the type from the sys match.
                    if (SysObjNotNeedSchema(objectType))
                    {
                        // Records the resolved schema on the dependency, so later code sees it as
                        // a sys object.
                        dep.SchemaName = "sys";
                        return true;
                    }
                }
            }
            return res;
        }

        internal static bool IsTableHint(string name)
        {
            if (TableHints.BinarySearch(name, caseInsensetiveComparer) > -1)
                return true;
            return false;
        }

        internal static bool IsTempName(ObjectRef name)
        {
            if (name.ObjectName.StartsWith("#", StringComparison.Ordinal)
                && !IsGlobalTempName(name))
                return true;
            return false;
        }

        /// <summary>
        /// Binary-searches one catalog by name. A name hit must then share a type flag with the
        /// dependency (or the dependency's type is 0) and pass LastEqual. Only the single entry the
        /// search lands on is examined; other entries with the same name are not checked.
        /// </summary>
        private static int FindSysObject(SystemName tempObj, ItemClass depObjectType, ref ItemClass objectType, List<SystemName> sysobjects, IdComparer comparer)
        {
            // Relies on ResortIfNeed having ordered this catalog with currentComparer. A search on
            // a list in another order can miss entries that are present.
            int i = sysobjects.BinarySearch(tempObj, currentComparer);
            if (i > -1)
            {
                // A dependency type of 0 accepts any catalog type. Otherwise at least one flag
                // must be shared: for example, a dependency typed Table matches an entry typed
                // View | Table but not one typed StoredProc.
                if (depObjectType == 0 || (depObjectType & sysobjects[i].objectType) > 0)
                {
                    if (sysobjects[i].LastEqual(tempObj, comparer))
                    {
                        // objectType is written only on a full match, so after a miss it keeps
                        // whatever value the caller passed in.
                        objectType = JoinObjectTypes(depObjectType, sysobjects[i].objectType);
                        return SEARCH_RESULT_FOUND_SYSTEM_OBJECT;
                    }
                }
                // The name exists in the catalog but the type or qualification does not fit.
                // Callers treat this the same as not found.
                return SEARCH_RESULT_FOUND_NOT_SYSTEM_OBJECT;
            }
            return SEARCH_RESULT_NOT_FOUND;
        }

        /// <summary>
        /// Tries each catalog in the order given and stops at the first full match. An empty
        /// sequence gives false.
        /// </summary>
        private static bool IsSystemObject(Dependency dep, IdComparer comparer, SystemName tempObj, IEnumerable<List<SystemName>> sysObjectsLists, ref ItemClass objectType)
        {
            foreach (var sysObjects in sysObjectsLists)
            {
                if (FindSysObject(tempObj, dep.ObjectType, ref objectType, sysObjects, comparer) == SEARCH_RESULT_FOUND_SYSTEM_OBJECT)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only SqlObject instances are inspected; any other ISqlObject implementation gives false.
        /// One extended property with the matching name is enough.
        /// </summary>
        private static bool IsSystemObjectByExtProperties(SelsaRen.Common.Scripting.ISqlObject scripterObj, IdComparer comparer)
        {
            if (scripterObj is SelsaRen.Common.Scripting.SqlObject)
            {
                foreach (SelsaRen.Common.Scripting.SqlExProperty prop in ((SelsaRen.Common.Scripting.SqlObject)scripterObj).ExProperties)
                {
                    if (comparer.CompareString(prop.Name, "microsoft_database_tools_support"))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear scan with the caller's comparer. An empty systemSchemas gives false.
        /// </summary>
        private static bool IsSystemSchema(IEnumerable<string> systemSchemas, string schemaName, IdComparer comparer)
        {
            foreach (string schema in systemSchemas)
            {
                if (comparer.CompareString(schemaName, schema))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Narrows the reported type to the flags both sides share. For example, own 0 and system
        /// View give View, and own View | Table with system View give View. With no overlap, the
        /// dependency's own type is returned unchanged.
        /// </summary>
        private static ItemClass JoinObjectTypes(ItemClass ownObjectType, ItemClass systemObjectType)
        {
            if (ownObjectType == 0)
                return systemObjectType;
            else if ((ownObjectType & systemObjectType) > 0)
                return ownObjectType & systemObjectType;
            else
                return ownObjectType;
        }

        private static bool NeedCheckWithSysSchema(Dependency dep)
        {
            // An explicitly written schema is taken as given and is not retried under sys.
            if (dep.IsParsedSchemaName) // sys.* not need to be double checked
                return false;
            // A ParsedObject whose ParsedObjectUses is anything other than none is also excluded
            // from the sys retry.
            if (dep is ParsedObject && (dep as ParsedObject).ParsedObjectUses != ParsedObjectUseType.none)
                return false;
            // Only message types and services qualify, matching the check IsSystemObject applies
            // after the retry.
            return SysObjNotNeedSchema(dep.ObjectType);
        }

        /// <summary>
        /// Keeps the shared catalogs and Methods sorted to match the comparer the caller searches
        /// with. When the comparer differs from the last one, it swaps it into currentComparer and
        /// resorts all six lists. The change is global, so a later caller with another comparer
        /// reorders them again.
        /// </summary>
        private static void ResortIfNeed(IdComparer comparer)
        {
            // The first call compares against the initial null and so always sorts. Later calls
            // sort only when the IdComparer does not equal the one last stored.
            if (!comparer.Equals(currentComparer.idComparer))
            {
                // Set before sorting, because the sorts below go through currentComparer. Touching
                // the properties also loads any catalog not yet read.
                currentComparer.idComparer = comparer;
                Sysobjects2000.Sort(currentComparer);
                Sysobjects2005.Sort(currentComparer);
                Sysobjects2008.Sort(currentComparer);
                Sysobjects2012.Sort(currentComparer);
                Usersysobjects.Sort(currentComparer);
                // Methods holds plain strings, so it is sorted with the IdComparer directly rather
                // than through the SystemName wrapper.
                Methods.Sort(comparer);
            }
        }

        /// <summary>
        /// True when the type includes the MessageTypeObject or Service flag. For example, Service
        /// | Queue gives true and Table gives false.
        /// </summary>
        private static bool SysObjNotNeedSchema(ItemClass type)
        {
            if ((type & ItemClass.MessageTypeObject) > 0)
                return true;
            if ((type & ItemClass.Service) > 0)
                return true;
            return false;
        }
    }
}
