namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using System.Text;
    using SelsaRen.Comply.Shared.Helpers;
    using SelsaRen.Comply.Shared.Packages;

    /// <summary>
    /// Represents audit event monitor which tracks if some event meets some condition.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(OperationType))]
    public class AuditEventMonitor : AlertsMonitor
    {
        /// <summary>
        /// A compiled delegate cannot be serialized; after restore it is null and CheckCondition
        /// builds it again from Conditions.
        /// </summary>
        [NonSerialized]
        private Func<AuditEvent, bool> m_condition;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEventMonitor"/> class 
        /// with the supplied expression for condition which should be met.
        /// </summary>
        /// <param name="condition">Expression for condition which should be met.</param>
        public AuditEventMonitor(Expression<Func<AuditEvent, bool>> condition)
        {
            // When the monitor is made from an expression, Conditions stays null, so the delegate
            // is lost once the monitor is serialized and restored.
            m_condition = condition.Compile();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEventMonitor" /> class.
        /// </summary>
        public AuditEventMonitor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEventMonitor"/> class with the specified conditions.
        /// </summary>
        /// <param name="conditions">The conditions.</param>
        public AuditEventMonitor(IEnumerable<Condition> conditions)
            :this()
        {
            // Allows at most one report per minute.
            Conditions = conditions;

            // Throttle for at least once a minute.
            Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// Gets or sets the audit event part which was the cause of triggering
        /// of the alert. 
        /// </summary>
        [DataMember]
        public AuditEventData AuditEventData { get; set; }

        /// <summary>
        /// Gets or sets the conditions for this monitor. 
        /// </summary>
        [DataMember]
        public IEnumerable<Condition> Conditions { get; set; }

        /// <summary>
        /// Checks whether the condition this monitor is defined for has been met by supplied audit event.
        /// </summary>
        /// <param name="auditEvent">The audit event which should be checked against the condition.</param>
        /// <returns>True if condition has been met, false otherwise.</returns>
        public bool CheckCondition(AuditEvent auditEvent)
        {
            // Create the expression out of conditions
            if (m_condition == null)
            {
                // Built only once and then reused; changing Conditions later has no effect on a
                // monitor that has already compiled them.
                m_condition = ExpressionHelper.CreateExpression(Conditions).Compile();
            }

            // Throws if both the delegate and Conditions are missing.
            bool result = m_condition.Invoke(auditEvent);

            // Only a match overwrites the stored event; a miss leaves the data from the last match
            // for the report.
            if (result)
                AuditEventData = new AuditEventData(auditEvent);

            return result;
        }

        /// <summary>
        /// Builds subject for report of monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Subject for report.</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return "Important data event was detected on instance '$FriendlyServerName$'.";
        }

        /// <summary>
        /// Converts the monitor to human readable string.
        /// </summary>
        /// <returns>If monitor has not been configured will return empty string.
        /// Otherwise will return sentence in which this monitor is described.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("Trigger a {0} severity alert for the following servers:",
                ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine();

            // Each server is on its own line, indented eight spaces.
            Servers.Select(p => Alert.GetFriendlyName(p))
                .Foreach(p =>
                    {
                        sb.AppendLine(" ".PadRight(8) + p);
                    });
            sb.Append(Environment.NewLine);
            sb.AppendLine("When the following conditions are met:");

            sb.Append(BuildConditionsDescription());

            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine("Notify me via email to:");

                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds report body for the monitor. 
        /// </summary>
        /// <param name="toggle">True if the monitor is in toggled mode.</param>
        /// <returns>Report body.</returns>
        public override string BuildDefaultReportBody(bool toggle = false)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(
                "Alert '$AlertName$' was triggered on instance '$FriendlyServerName$'. Alert type: '$AlertType$'");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Login name: '$LoginName$'.");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Preview:");
            sb.Append(Environment.NewLine);
            sb.Append("'$TextData$'");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Time: $StartTime$");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Active database context: '$DatabaseName$'");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Condition for this alert:");
            sb.Append(Environment.NewLine);
            sb.Append("'$AlertCondition$'");

            return sb.ToString();
        }

        /// <summary>
        /// Each condition gets its own line, indented eight spaces, with its values below indented
        /// sixteen; values of the Operation property are written in upper case.
        /// </summary>
        private string BuildConditionsDescription()
        {
            StringBuilder sb = new StringBuilder();
            Conditions.Foreach(c =>
                {
                    sb.AppendLine(" ".PadRight(8) +
                                  "When {0} {1}:".FormatWith(Alert.GetDescription(c).ToLower(),
                                      Alert.GetDescription(c.MatchingOperation)));
                    // Compares property names, not values, to choose how the values of this
                    // condition are written.
                    if (Meta.Property<Condition>(c, x => x.PropertyName).Name ==
                        @_<AuditEvent>.Property(p => p.Operation).Name)
                    {
                        c.Values.CastToBase<object>()
                            .Foreach(v => sb.AppendLine(" ".PadRight(16) + Alert.GetDescription(v).ToUpper()));
                        // Returns from the lambda only, so the loop goes on with the next
                        // condition.
                        return;
                    }
                    c.Values.CastToBase<object>()
                                .Foreach(v => sb.AppendLine(" ".PadRight(16) + Alert.GetDescription(v)));
                });
            return sb.ToString();
        }


        /// <summary>
        /// Every public property of AuditEventData becomes a "$Name$" key; renaming a property
        /// there also changes the placeholder that templates must use.
        /// </summary>
        internal override void AddAlertSpecificFieldsToMap(ref System.Collections.Generic.Dictionary<string, string> input)
        {
            // Throws when no event has matched yet, so this must only run after CheckCondition has
            // returned true.
            AuditEventData auditEventData = AuditEventData;

            System.Reflection.PropertyInfo[] propertyInfos = auditEventData.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos)
            {
                string property = "$" + propertyInfo.Name + "$";
                object value = propertyInfo.GetValue(auditEventData, null);

                input.Add(property, GetStringValue(value));
            }
        }


    }
}
