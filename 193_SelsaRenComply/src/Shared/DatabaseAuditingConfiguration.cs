using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Class for holding Comply configuration.
    /// </summary>
    /// <remarks>
    /// Since auditing service stores it into service Registry hive, which registry view is VISTA (x64 or x32) dependent,
    /// it might store some objects in transparent way for the .NET code. To enable this and also class that has .NET
    /// serializable attribute (and thus different view of the same registry key expected) we should add Obfuscation to
    /// make it work transparently.
    /// </remarks>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [KnownType(typeof(List<SqlOperationCategory>))]
    [KnownType(typeof(FilterOption))]
    [KnownType(typeof(System.Collections.Generic.Dictionary<SqlObjectName, FilterOption>))]
    public sealed class DatabaseAuditingConfiguration : ISerializable
    {
        // 0. Option member was serialized as 'a' in the Beta layout
        public const string SN_DatabaseFilterOption = "DatabaseFilterOption";

        // 1. TraceAuditedCategories member was serialized as 'c' in the Beta layout
        public const string SN_TraceAuditedCategories = "TraceAuditedCategories";

        // 2. ObjectNameFilters member was serialized as 'd' in the Beta layout
        public const string SN_ObjectNameFilters = "ObjectNameFilters";

        // 3. FilterChangeable was serialized as 'b' in the Beta layout
        public const string SN_FilterChangeable = "FilterChangeable";

        private FilterOption m_option;

        private bool m_filterChangeable;

        private readonly List<SqlOperationCategory> m_traceAuditedCategories;

        private readonly Dictionary<SqlObjectName, FilterOption> m_objectNameFilters;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAuditingConfiguration"/> class.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public DatabaseAuditingConfiguration(DatabaseAuditingConfigurationBuilder builder)
        {
            m_option = builder.DatabaseFilterOption;
            // The builder's list and dictionary are stored by reference. Changing the builder
            // after BuildConfiguration also changes this configuration.
            m_traceAuditedCategories = builder.TraceAuditedCategories;
            m_objectNameFilters = builder.ObjectNameFilters;
            m_filterChangeable = builder.FilterChangeable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAuditingConfiguration"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        public DatabaseAuditingConfiguration(SerializationInfo info, StreamingContext context)
        {
            // When it is being converted from the Beta layout of configuration, we should read number of members, and
            // those SN_ values we have defined after.
            if (context.Context != null && context.Context is Tuple<string, InstanceId, Configuration> &&
                ((Tuple<string, InstanceId, Configuration>)context.Context).Item1 == "TryFromBetaObfuscated")
            {
                // Read Beta-obfuscation values
                m_option = (FilterOption)info.GetValue("a", typeof(FilterOption));
                // Beta-layout field names map as follows: a is the option, b is changeable, c is
                // the categories and d is the object filters, as listed on the SN_ constants.
                m_traceAuditedCategories = (List<SqlOperationCategory>)info.GetValue("c", typeof(List<SqlOperationCategory>));
                m_objectNameFilters = (Dictionary<SqlObjectName, FilterOption>)info.GetValue("d", typeof(Dictionary<SqlObjectName, FilterOption>));
                m_filterChangeable = info.GetBoolean("b");
                // All good, we are done here, skipping real layout in below code
                return;
            }

            // Read current version
            m_option = (FilterOption)info.GetValue(SN_DatabaseFilterOption, typeof(FilterOption));
            // Any SN_ key missing from the info makes GetValue throw SerializationException; there
            // is no fallback to defaults.
            m_traceAuditedCategories = (List<SqlOperationCategory>)info.GetValue(SN_TraceAuditedCategories, typeof(List<SqlOperationCategory>));
            m_objectNameFilters = (Dictionary<SqlObjectName, FilterOption>)info.GetValue(SN_ObjectNameFilters, typeof(Dictionary<SqlObjectName, FilterOption>));
            m_filterChangeable = info.GetBoolean(SN_FilterChangeable);
        }

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These names must stay the same as the ones read in the deserializing constructor, or
            // stored configurations will no longer load.
            info.AddValue(SN_DatabaseFilterOption, m_option);
            info.AddValue(SN_TraceAuditedCategories, m_traceAuditedCategories);
            info.AddValue(SN_ObjectNameFilters, m_objectNameFilters);
            info.AddValue(SN_FilterChangeable, m_filterChangeable);
        }

        /// <summary>
        /// Gets object name filters deep copied.
        /// </summary>
        /// <returns>Dictionary for the copied object name filters.</returns>
        public Dictionary<SqlObjectName, FilterOption> GetDeepCopyObjectNameFilters()
        {
            // Copies only the dictionary; keys and values are shared. FilterOption is a value
            // type, so only the SqlObjectName keys could be shared instances.
            return new Dictionary<SqlObjectName, FilterOption>(m_objectNameFilters);
        }

        /// <summary>
        /// Gets the database filter option.
        /// </summary>
        /// <value>The database filter option.</value>
        public FilterOption DatabaseFilterOption
        {
            get
            {
                return m_option;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the option is changeable or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is allowed to change database filter option; otherwise, <c>false</c>.
        /// </value>
        public bool FilterChangeable
        {
            get
            {
                return m_filterChangeable;
            }
        }

        /// <summary>
        /// Gets the trace audited categories.
        /// </summary>
        /// <value>The trace audited categories.</value>
        public ReadOnlyCollection<SqlOperationCategory> TraceAuditedCategories
        {
            get
            {
                // This is a read-only wrapper over the live list, not a snapshot.
                return m_traceAuditedCategories.AsReadOnly();
            }
        }

        /// <summary>
        /// Example: if the old categories are {Dml, Query} and the new ones are {Query, Ddl}, it
        /// reports Dml changed to Exclude and Ddl changed to Include.
        /// </summary>
        internal static string GenerateDifference(string databaseName, DatabaseAuditingConfiguration oldDbConfig, DatabaseAuditingConfiguration newDbConfig)
        {
            var diff = new StringBuilder();
            if (oldDbConfig.DatabaseFilterOption != newDbConfig.DatabaseFilterOption)
            {
                diff.AppendLine(String.Format("Database audit changed to {0}", newDbConfig.DatabaseFilterOption));
            }
            // Except also removes duplicates, so a category listed twice is reported once.
            foreach (var category in oldDbConfig.m_traceAuditedCategories.Except(newDbConfig.m_traceAuditedCategories))
            {
                diff.AppendLine(String.Format("Database auditing option {0} changed to Exclude", category.ToString()));
            }

            foreach (var category in newDbConfig.m_traceAuditedCategories.Except(oldDbConfig.m_traceAuditedCategories))
            {
                diff.AppendLine(String.Format("Database auditing option {0} changed to Include", category.ToString()));
            }

            FilterOption filterOption;
            // Only keys present in both configurations are compared. Added or removed object
            // filters produce no line.
            foreach (var item in newDbConfig.m_objectNameFilters)
            {
                if (oldDbConfig.m_objectNameFilters.TryGetValue(item.Key, out filterOption))
                {
                    if (item.Value != filterOption)
                    {
                        diff.AppendLine(String.Format("Object {0} filter changed to {1}", item.Key, item.Value.ToString()));
                    }
                }
            }
            // The header is added only when something changed, so unchanged configurations give
            // the empty string.
            if (diff.Length > 0)
            {
                diff.Insert(0, String.Format("Database {0} changes:{1}", databaseName, Environment.NewLine));
            }
            return diff.ToString();
        }
    }


    /// <summary>
    /// Filter option.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum FilterOption
    {
        /// <summary>
        /// These numbers are part of the serialized form and must not be renumbered.
        /// </summary>
        Exclude = 0,
        Include = 1,
    }

    /// <summary>
    /// Builder that should be used to crate or modify Configuration instance
    /// which is available by using BuildConfiguration method.
    /// </summary>
    public sealed class DatabaseAuditingConfigurationBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAuditingConfigurationBuilder"/> class.
        /// </summary>
        public DatabaseAuditingConfigurationBuilder()
        {
            DatabaseFilterOption = FilterOption.Include;
            FilterChangeable = true;
            // A new database starts with the default categories, included and changeable.
            TraceAuditedCategories = DefaultConfigurationValues.AUDITED_SQL_OPERATION_CATEGORIES.ToList();
            ObjectNameFilters = new Dictionary<SqlObjectName, FilterOption>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAuditingConfigurationBuilder"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        public DatabaseAuditingConfigurationBuilder(DatabaseAuditingConfiguration config)
        {
            DatabaseFilterOption = config.DatabaseFilterOption;
            FilterChangeable = config.FilterChangeable;
            // Copies the read-only view into a new list, so this builder can edit it separately.
            TraceAuditedCategories = config.TraceAuditedCategories.ToList();
            ObjectNameFilters = config.GetDeepCopyObjectNameFilters();
        }

        /// <summary>
        /// Gets or sets the database filter option.
        /// </summary>
        /// <value>The database filter option.</value>
        public FilterOption DatabaseFilterOption
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter option could be changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if filter changeable; otherwise, <c>false</c>.
        /// </value>
        public bool FilterChangeable
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the trace audited categories.
        /// </summary>
        /// <value>The trace audited categories.</value>
        public List<SqlOperationCategory> TraceAuditedCategories
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the object name filters.
        /// </summary>
        /// <value>The object name filters.</value>
        public Dictionary<SqlObjectName, FilterOption> ObjectNameFilters
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the configuration based on current values in builder data members.
        /// </summary>
        /// <returns>Built DatabaseAuditingConfiguration instance</returns>
        public DatabaseAuditingConfiguration BuildConfiguration()
        {
            return new DatabaseAuditingConfiguration(this);
        }
    }

    /// <summary>
    /// A general single item tuple.
    /// </summary>
    /// <typeparam name="T1">The type of the item.</typeparam>
    public class Tuple<T1>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tuple{T1}"/> class.
        /// </summary>
        /// <param name="item1">The first item.</param>
        public Tuple(T1 item1)
        {
            this.Item1 = item1;
        }

        /// <summary>
        /// Gets or sets the first item.
        /// </summary>
        public T1 Item1
        {
            get;
            set;
        }
    }
}
