namespace SelsaRen.DataDiff.Engine
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using SelsaRen.DataDiff.Engine.Model;
    using SelsaRen.DataDiff.Properties;
   
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class OptionsDataSynchronization : OptionGroup, IBatchingOptions
    {
        #region Fields

        /// <summary>
        /// Sample value used both to test formats and to preview them; it is set once per process,
        /// so previews show the load time, not the current time.
        /// </summary>
        private static DateTime dateTimeToFormat = DateTime.Now;
        private const int DefaultRowsPerBatch = 1000;

        #endregion

        #region Properties

        public string ActualDateTimeFormat { get; private set; } = strings.DefaultDateFormatString;

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public OptionsDataSynchronization()
        {
            // Each option is registered here with its default; the properties below read and write
            // it by this exact name, so renaming one side alone breaks the lookup.
            CreateBooleanOption("DisableFKs", defaultValue: true);
            CreateBooleanOption("DisableDMLTriggers", defaultValue: true);
            CreateBooleanOption("DisableDDLTriggers", defaultValue: true);

            CreateBooleanOption("DropPKsIndexesAndUniques", defaultValue: false);
            CreateBooleanOption("DropUniqueIndexes", defaultValue: false);

            CreateBooleanOption("DisableChecks", defaultValue: true);
            CreateBooleanOption("ReenableChecksWithCheck", defaultValue: false);

            CreateBooleanOption("CheckBeforeInsert", defaultValue: false);

            CreateStringOption("DateTimeFormat", strings.DefaultDateFormatString);
            CreateBooleanOption("FormatDateTime", defaultValue: false);

            CreateIntegerOption("Batching", defaultValue: 2);

            CreateIntegerOption("RowsPerBatch", defaultValue: DefaultRowsPerBatch);

            CreateBooleanOption("SynchronizeDifferentRecords", defaultValue: true);
            CreateBooleanOption("SynchronizeMasterOnlyRecords", defaultValue: true);
            CreateBooleanOption("SynchronizeTargetOnlyRecords", defaultValue: true);

            CreateBooleanOption("IgnorePreProcessingScriptFailure", defaultValue: true);
        }

        #endregion

        #region Option declarations

        /// <summary>Check that the row to be inserted will not violate primary key</summary>
        public bool CheckBeforeInsert
        {
            get => GetOptionAsBoolean("CheckBeforeInsert");
            set => GetOption("CheckBeforeInsert").AsBoolean = value;
        }

        /// <summary>Format used to format the DatetTime in the synchronization script.</summary>
        public string DateTimeFormat
        {
            get => GetOptionAsString("DateTimeFormat");
            set
            {
                // A format that fails to render the sample date is replaced by the default, so
                // the stored option never holds an unusable format.
                string validFormat = IsDateTimeFormatValid(value) ? value : strings.DefaultDateFormatString;
                if (FormatDateTime)
                {
                    ActualDateTimeFormat = validFormat;
                }
                else
                {
                    // While formatting is off the actual format is the default, but a valid
                    // format is still stored for when FormatDateTime is turned on later.
                    ActualDateTimeFormat = strings.DefaultDateFormatString;
                }

                // The stored option receives the validated format, not the raw value, so reading
                // DateTimeFormat back can differ from what was assigned.
                GetOption("DateTimeFormat").AsString = validFormat;
            }
        }

        public bool DisableChecks
        {
            get => GetOptionAsBoolean("DisableChecks");
            set => GetOption("DisableChecks").AsBoolean = value;
        }
        /// <summary>
        /// Disable DDL triggers on target database before synchronization
        /// </summary>
        public bool DisableDDLTriggers
        {
            get => GetOptionAsBoolean("DisableDDLTriggers");
            set => GetOption("DisableDDLTriggers").AsBoolean = value;
        }
        /// <summary>
        /// Disable DML triggers on target database before synchronization
        /// </summary>
        public bool DisableDMLTriggers
        {
            get => GetOptionAsBoolean("DisableDMLTriggers");
            set => GetOption("DisableDMLTriggers").AsBoolean = value;
        }
        /// <summary>
        /// Disable FK constraints on target database before synchronization
        /// </summary>
        public bool DisableFKs
        {
            get => GetOptionAsBoolean("DisableFKs");
            set => GetOption("DisableFKs").AsBoolean = value;
        }

        /// <summary>
        /// Drop primary keys, indexes and unique constraints before synchronization
        /// </summary>
        public bool DropPKsIndexesAndUniques
        {
            get => GetOptionAsBoolean("DropPKsIndexesAndUniques");
            set => GetOption("DropPKsIndexesAndUniques").AsBoolean = value;
        }

        /// <summary>
        /// Drop Unique indexes and constraints before syncrhonization
        /// </summary>
        public bool DropUniqueIndexes
        {
            get => GetOptionAsBoolean("DropUniqueIndexes");
            set => GetOption("DropUniqueIndexes").AsBoolean = value;
        }

        /// <summary>Format DateTime values using DateTimeFormat</summary>
        public bool FormatDateTime
        {
            get => GetOptionAsBoolean("FormatDateTime");
            set
            {
                GetOption("FormatDateTime").AsBoolean = value;

                // Reads the stored DateTimeFormat, so setting this before DateTimeFormat pairs it
                // with whatever format was stored earlier; turning formatting off never changes
                // the stored format.
                if (value && IsDateTimeFormatValid(DateTimeFormat))
                {
                    ActualDateTimeFormat = DateTimeFormat;
                }
                else
                {
                    ActualDateTimeFormat = strings.DefaultDateFormatString;
                }
            }
        }

        /// <summary>
        /// Pre-/post- synchroniosation scripts: ignore exections on pre-synchronization scripts and continue execution
        /// </summary>
        public bool IgnorePreProcessingScriptFailure
        {
            get => GetOptionAsBoolean("IgnorePreProcessingScriptFailure");
            set => GetOption("IgnorePreProcessingScriptFailure").AsBoolean = value;
        }

        public bool ReenableChecksWithCheck
        {
            get => GetOptionAsBoolean("ReenableChecksWithCheck");
            set => GetOption("ReenableChecksWithCheck").AsBoolean = value;
        }

        /// <summary>
        /// Synchronize different records
        /// </summary>
        public bool SynchronizeDifferentRecords
        {
            get => GetOptionAsBoolean("SynchronizeDifferentRecords");
            set => GetOption("SynchronizeDifferentRecords").AsBoolean = value;
        }

        /// <summary>
        /// Synchronize Master only records
        /// </summary>
        public bool SynchronizeMasterOnlyRecords
        {
            get => GetOptionAsBoolean("SynchronizeMasterOnlyRecords");
            set => GetOption("SynchronizeMasterOnlyRecords").AsBoolean = value;
        }
        /// <summary>
        /// Synchronize Target only records
        /// </summary>
        public bool SynchronizeTargetOnlyRecords
        {
            get => GetOptionAsBoolean("SynchronizeTargetOnlyRecords");
            set => GetOption("SynchronizeTargetOnlyRecords").AsBoolean = value;
        }

        /// <summary>
        /// Determines type of batching for generated synchronization script
        /// </summary>
        public BatchingType Batching
        {
            // The stored integer is cast without a range check, so a value with no matching
            // BatchingType member passes through unchanged; the default is 2.
            get => (BatchingType)GetOptionAsInteger("Batching");
            set => GetOption("Batching").AsInteger = (int)value;
        }

        /// <summary>
        /// Number of rows per batch if batching type is by number of rows
        /// </summary>
        public int RowsPerBatch
        {
            get
            {
                var value = GetOptionAsInteger("RowsPerBatch");

                // Any stored value below 1, including one loaded directly into the option, reads
                // as 1000 so a batch never holds zero or a negative number of rows.
                if (value < 1)
                {
                    return DefaultRowsPerBatch;
                }

                return value;
            }
            set
            {
                // Zero or negative input stores 1000 instead, keeping the stored value consistent
                // with what the getter returns.
                if (value <= 0)
                {
                    GetOption("RowsPerBatch").AsInteger = DefaultRowsPerBatch;
                    return;
                }

                GetOption("RowsPerBatch").AsInteger = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Formats a sample date time value with the given format,
        /// falling back to the default format if the given one is invalid
        /// </summary>
        /// <param name="format">The format to be used</param>
        /// <returns>The formatted date time</returns>
        public static string FomattedDateTime(string format)
        {
            // An invalid format falls back to the default format instead of throwing, so callers
            // always get a preview string.
            if(IsDateTimeFormatValid(format))
            {
                return dateTimeToFormat.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                return dateTimeToFormat.ToString(strings.DefaultDateFormatString, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Checks if date time format is valid by iterating the sting char by char 
        /// with some symbols that are valid also for .NET
        /// </summary>
        /// <param name="format">Date time format</param>
        /// <returns></returns>
        public static bool IsDateTimeFormatValidHeavy(string format)
        {
            // Only checks that every character is in the allowed set; it does not check order or
            // repetition. An empty string returns true, and a null argument throws on enumeration.
            foreach (var c in format)
            {
                // After lowering, the upper-case comparisons below can only match characters whose
                // lower form is still upper case, so in practice the allowed set is the lower-case
                // letters plus the listed separators.
                char lowerChar = char.ToLower(c, CultureInfo.InvariantCulture);

                if (lowerChar != 'd'
                    && lowerChar != 'D'
                    && lowerChar != 'y'
                    && lowerChar != 'Y'
                    && lowerChar != 'm'
                    && lowerChar != 'M'
                    && lowerChar != 'f'
                    && lowerChar != 'F'
                    && lowerChar != 'h'
                    && lowerChar != 'H'
                    && lowerChar != 's'
                    && lowerChar != 'S'
                    && lowerChar != '.'
                    && lowerChar != '/'
                    && lowerChar != '\\'
                    && lowerChar != ' '
                    && lowerChar != ':'
                    && lowerChar != '-')
                {
                    return false;
                }
            }

            return true;
        }

        
        /// <summary>
        /// Checks if the format is valid by trying to format a
        /// sample DateTime value
        /// </summary>
        /// <param name="format">The short date time format</param>
        /// <returns>True if format is valid</returns>
        internal static bool IsDateTimeFormatValid(string format)
        {
            try
            {
                // The result is discarded; only whether formatting throws matters. With the
                // invariant culture, "yyyy-MM-dd" renders and returns true, while a lone "%"
                // throws and returns false.
                dateTimeToFormat.ToString(format, CultureInfo.InvariantCulture);
            }
            catch
            {
                // Any exception counts as invalid, so no error escapes to the property setters
                // that call this.
                return false;
            }

            return true;
        }


        #endregion
    }
}
