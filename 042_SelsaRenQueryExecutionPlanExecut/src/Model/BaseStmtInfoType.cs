using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model {
	[Serializable]
	[XmlInclude(typeof(StmtReceiveType))]
	[XmlInclude(typeof(StmtCursorType))]
	[XmlInclude(typeof(StmtCondType))]
	[XmlInclude(typeof(StmtUseDbType))]
	[XmlInclude(typeof(StmtSimpleType))]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class BaseStmtInfoType {

		private SetOptionsType statementSetOptionsField;
		
		private int statementCompIdField;
		
		private bool statementCompIdFieldSpecified;
		
		private double statementEstRowsField;
		
		private bool statementEstRowsFieldSpecified;
		
		private int statementIdField;
		
		private bool statementIdFieldSpecified;
		
		private string statementOptmLevelField;
		
		private BaseStmtInfoTypeStatementOptmEarlyAbortReason statementOptmEarlyAbortReasonField;
		
		private bool statementOptmEarlyAbortReasonFieldSpecified;
		
		private string cardinalityEstimationModelVersionField;
		
		private double statementSubTreeCostField;
		
		private bool statementSubTreeCostFieldSpecified;
		
		private string statementTextField;
		
		private string statementTypeField;
		
		private string templatePlanGuideDBField;
		
		private string templatePlanGuideNameField;
		
		private string planGuideDBField;
		
		private string planGuideNameField;
		
		private string parameterizedTextField;
		
		private string parameterizedPlanHandleField;
		
		private string queryHashField;
		
		private string queryPlanHashField;
		
		private string retrievedFromCacheField;
		
		private string statementSqlHandleField;
		
		private ulong databaseContextSettingsIdField;
		
		private bool databaseContextSettingsIdFieldSpecified;
		
		private ulong parentObjectIdField;
		
		private bool parentObjectIdFieldSpecified;
		
		private string batchSqlHandleField;
		
		private int statementParameterizationTypeField;
		
		private bool statementParameterizationTypeFieldSpecified;
		
		private bool securityPolicyAppliedField;
		
		private bool securityPolicyAppliedFieldSpecified;
		
		private bool _batchModeOnRowStoreUsed;
		
		private bool _batchModeOnRowStoreUsedSpecified;

		public SetOptionsType StatementSetOptions {
			get {
				return this.statementSetOptionsField;
			}
			set {
				this.statementSetOptionsField = value;
			}
		}
		
		[XmlAttribute()]
		public int StatementCompId {
			get {
				return this.statementCompIdField;
			}
			set {
				this.statementCompIdField = value;
			}
		}
		
		[XmlIgnore()]
		public bool StatementCompIdSpecified {
			get {
				return this.statementCompIdFieldSpecified;
			}
			set {
				this.statementCompIdFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public double StatementEstRows {
			get {
				return this.statementEstRowsField;
			}
			set {
				this.statementEstRowsField = value;
			}
		}
		
		[XmlIgnore()]
		public bool StatementEstRowsSpecified {
			get {
				return this.statementEstRowsFieldSpecified;
			}
			set {
				this.statementEstRowsFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public int StatementId {
			get {
				return this.statementIdField;
			}
			set {
				this.statementIdField = value;
			}
		}
		
		[XmlIgnore()]
		public bool StatementIdSpecified {
			get {
				return this.statementIdFieldSpecified;
			}
			set {
				this.statementIdFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public string StatementOptmLevel {
			get {
				return this.statementOptmLevelField;
			}
			set {
				this.statementOptmLevelField = value;
			}
		}

		[XmlIgnore]
		public string StatementOptmEarlyAbortReasonString
		{
			get
			{
				if (!StatementOptmEarlyAbortReasonSpecified)
					return string.Empty;

				switch (StatementOptmEarlyAbortReason)
				{
					case BaseStmtInfoTypeStatementOptmEarlyAbortReason.TimeOut:
						return "Time out";
					case BaseStmtInfoTypeStatementOptmEarlyAbortReason.MemoryLimitExceeded:
						return "Memory limit exceeded";
					case BaseStmtInfoTypeStatementOptmEarlyAbortReason.GoodEnoughPlanFound:
						return "Good enough plan found";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		[XmlAttribute()]
		public BaseStmtInfoTypeStatementOptmEarlyAbortReason StatementOptmEarlyAbortReason {
			get {
				return this.statementOptmEarlyAbortReasonField;
			}
			set {
				this.statementOptmEarlyAbortReasonField = value;
			}
		}
		
		[XmlIgnore()]
		public bool StatementOptmEarlyAbortReasonSpecified {
			get {
				return this.statementOptmEarlyAbortReasonFieldSpecified;
			}
			set {
				this.statementOptmEarlyAbortReasonFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public string CardinalityEstimationModelVersion {
			get {
				return this.cardinalityEstimationModelVersionField;
			}
			set {
				this.cardinalityEstimationModelVersionField = value;
			}
		}
		
		[XmlAttribute()]
		public double StatementSubTreeCost {
			get {
				return this.statementSubTreeCostField;
			}
			set {
				this.statementSubTreeCostField = value;
			}
		}
		
		[XmlIgnore()]
		public bool StatementSubTreeCostSpecified {
			get {
				return this.statementSubTreeCostFieldSpecified;
			}
			set {
				this.statementSubTreeCostFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public string StatementText {
			get {
				return this.statementTextField;
			}
			set {
				this.statementTextField = value;
			}
		}
		
		[XmlAttribute()]
		public string StatementType {
			get {
				return this.statementTypeField;
			}
			set {
				this.statementTypeField = value;
			}
		}
		
		[XmlAttribute()]
		public string TemplatePlanGuideDB {
			get {
				return this.templatePlanGuideDBField;
			}
			set {
				this.templatePlanGuideDBField = value;
			}
		}
		
		[XmlAttribute()]
		public string TemplatePlanGuideName {
			get {
				return this.templatePlanGuideNameField;
			}
			set {
				this.templatePlanGuideNameField = value;
			}
		}
		
		[XmlAttribute()]
		public string PlanGuideDB {
			get {
				return this.planGuideDBField;
			}
			set {
				this.planGuideDBField = value;
			}
		}
		
		[XmlAttribute()]
		public string PlanGuideName {
			get {
				return this.planGuideNameField;
			}
			set {
				this.planGuideNameField = value;
			}
		}
		
		[XmlAttribute()]
		public string ParameterizedText {
			get {
				return this.parameterizedTextField;
			}
			set {
				this.parameterizedTextField = value;
			}
		}
		
		[XmlAttribute()]
		public string ParameterizedPlanHandle {
			get {
				return this.parameterizedPlanHandleField;
			}
			set {
				this.parameterizedPlanHandleField = value;
			}
		}
		
		[XmlAttribute()]
		public string QueryHash {
			get {
				return this.queryHashField;
			}
			set {
				this.queryHashField = value;
			}
		}
		
		[XmlAttribute()]
		public string QueryPlanHash {
			get {
				return this.queryPlanHashField;
			}
			set {
				this.queryPlanHashField = value;
			}
		}
		
		[XmlAttribute()]
		public string RetrievedFromCache {
			get {
				return this.retrievedFromCacheField;
			}
			set {
				this.retrievedFromCacheField = value;
			}
		}
		
		[XmlAttribute()]
		public string StatementSqlHandle {
			get {
				return this.statementSqlHandleField;
			}
			set {
				this.statementSqlHandleField = value;
			}
		}
		
		[XmlAttribute()]
		public ulong DatabaseContextSettingsId {
			get {
				return this.databaseContextSettingsIdField;
			}
			set {
				this.databaseContextSettingsIdField = value;
			}
		}
		
		[XmlIgnore()]
		public bool DatabaseContextSettingsIdSpecified {
			get {
				return this.databaseContextSettingsIdFieldSpecified;
			}
			set {
				this.databaseContextSettingsIdFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public ulong ParentObjectId {
			get {
				return this.parentObjectIdField;
			}
			set {
				this.parentObjectIdField = value;
			}
		}
		
		[XmlIgnore()]
		public bool ParentObjectIdSpecified {
			get {
				return this.parentObjectIdFieldSpecified;
			}
			set {
				this.parentObjectIdFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public string BatchSqlHandle {
			get {
				return this.batchSqlHandleField;
			}
			set {
				this.batchSqlHandleField = value;
			}
		}
		
		[XmlAttribute()]
		public int StatementParameterizationType {
			get {
				return this.statementParameterizationTypeField;
			}
			set {
				this.statementParameterizationTypeField = value;
			}
		}
		
		[XmlIgnore()]
		public bool StatementParameterizationTypeSpecified {
			get {
				return this.statementParameterizationTypeFieldSpecified;
			}
			set {
				this.statementParameterizationTypeFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool SecurityPolicyApplied {
			get {
				return this.securityPolicyAppliedField;
			}
			set {
				this.securityPolicyAppliedField = value;
			}
		}
		
		[XmlIgnore()]
		public bool SecurityPolicyAppliedSpecified {
			get {
				return this.securityPolicyAppliedFieldSpecified;
			}
			set {
				this.securityPolicyAppliedFieldSpecified = value;
			}
		}

		[XmlAttribute]
		public bool BatchModeOnRowStoreUsed
		{
			get { return _batchModeOnRowStoreUsed; }
			set { _batchModeOnRowStoreUsed = value; }
		}

		[XmlIgnore]
		public bool BatchModeOnRowStoreUsedSpecified
		{
			get { return _batchModeOnRowStoreUsedSpecified; }
			set { _batchModeOnRowStoreUsedSpecified = value; }
		}

		[XmlIgnore]
		public string StatementSetOptionsString
		{
			get
			{
				var sb = new StringBuilder();
				if (StatementSetOptions?.ANSI_NULLSSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.ANSI_NULLS)}: {StatementSetOptions?.ANSI_NULLS}, ");
				if (StatementSetOptions?.ANSI_PADDINGSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.ANSI_PADDING)}: {StatementSetOptions?.ANSI_PADDING}, ");
				if (StatementSetOptions?.ANSI_WARNINGSSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.ANSI_WARNINGS)}: {StatementSetOptions?.ANSI_WARNINGS}, ");
				if (StatementSetOptions?.ARITHABORTSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.ARITHABORT)}: {StatementSetOptions?.ARITHABORT}, ");
				if (StatementSetOptions?.CONCAT_NULL_YIELDS_NULLSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.CONCAT_NULL_YIELDS_NULL)}: {StatementSetOptions?.CONCAT_NULL_YIELDS_NULL}, ");
				if (StatementSetOptions?.NUMERIC_ROUNDABORTSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.NUMERIC_ROUNDABORT)}: {StatementSetOptions?.NUMERIC_ROUNDABORT}, ");
				if (StatementSetOptions?.QUOTED_IDENTIFIERSpecified ?? false)
					sb.AppendLine($"{nameof(StatementSetOptions.QUOTED_IDENTIFIER)}: {StatementSetOptions?.QUOTED_IDENTIFIER}, ");

				return sb.ToString().TrimEnd().TrimEnd(',');
			}
		}

		public double EstimatedOpCost { get; set; }

		private double m_estimatedTotalSubtreeCost;
		public double EstimatedTotalSubtreeCost
		{
			get { return StatementSubTreeCostSpecified ? StatementSubTreeCost : m_estimatedTotalSubtreeCost; }
			set { m_estimatedTotalSubtreeCost = value; }
		}

		public virtual IEnumerable<RelOpType> GetRelOps()
		{
		    return Enumerable.Empty<RelOpType>();
		}
	}
}
