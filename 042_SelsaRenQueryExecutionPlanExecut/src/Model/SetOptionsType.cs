using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model {
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class SetOptionsType {
		
		private bool aNSI_NULLSField;
		
		private bool aNSI_NULLSFieldSpecified;
		
		private bool aNSI_PADDINGField;
		
		private bool aNSI_PADDINGFieldSpecified;
		
		private bool aNSI_WARNINGSField;
		
		private bool aNSI_WARNINGSFieldSpecified;
		
		private bool aRITHABORTField;
		
		private bool aRITHABORTFieldSpecified;
		
		private bool cONCAT_NULL_YIELDS_NULLField;
		
		private bool cONCAT_NULL_YIELDS_NULLFieldSpecified;
		
		private bool nUMERIC_ROUNDABORTField;
		
		private bool nUMERIC_ROUNDABORTFieldSpecified;
		
		private bool qUOTED_IDENTIFIERField;
		
		private bool qUOTED_IDENTIFIERFieldSpecified;
		
		[XmlAttribute()]
		public bool ANSI_NULLS {
			get {
				return this.aNSI_NULLSField;
			}
			set {
				this.aNSI_NULLSField = value;
			}
		}
		
		[XmlIgnore()]
		public bool ANSI_NULLSSpecified {
			get {
				return this.aNSI_NULLSFieldSpecified;
			}
			set {
				this.aNSI_NULLSFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool ANSI_PADDING {
			get {
				return this.aNSI_PADDINGField;
			}
			set {
				this.aNSI_PADDINGField = value;
			}
		}
		
		[XmlIgnore()]
		public bool ANSI_PADDINGSpecified {
			get {
				return this.aNSI_PADDINGFieldSpecified;
			}
			set {
				this.aNSI_PADDINGFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool ANSI_WARNINGS {
			get {
				return this.aNSI_WARNINGSField;
			}
			set {
				this.aNSI_WARNINGSField = value;
			}
		}
		
		[XmlIgnore()]
		public bool ANSI_WARNINGSSpecified {
			get {
				return this.aNSI_WARNINGSFieldSpecified;
			}
			set {
				this.aNSI_WARNINGSFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool ARITHABORT {
			get {
				return this.aRITHABORTField;
			}
			set {
				this.aRITHABORTField = value;
			}
		}
		
		[XmlIgnore()]
		public bool ARITHABORTSpecified {
			get {
				return this.aRITHABORTFieldSpecified;
			}
			set {
				this.aRITHABORTFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool CONCAT_NULL_YIELDS_NULL {
			get {
				return this.cONCAT_NULL_YIELDS_NULLField;
			}
			set {
				this.cONCAT_NULL_YIELDS_NULLField = value;
			}
		}
		
		[XmlIgnore()]
		public bool CONCAT_NULL_YIELDS_NULLSpecified {
			get {
				return this.cONCAT_NULL_YIELDS_NULLFieldSpecified;
			}
			set {
				this.cONCAT_NULL_YIELDS_NULLFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool NUMERIC_ROUNDABORT {
			get {
				return this.nUMERIC_ROUNDABORTField;
			}
			set {
				this.nUMERIC_ROUNDABORTField = value;
			}
		}
		
		[XmlIgnore()]
		public bool NUMERIC_ROUNDABORTSpecified {
			get {
				return this.nUMERIC_ROUNDABORTFieldSpecified;
			}
			set {
				this.nUMERIC_ROUNDABORTFieldSpecified = value;
			}
		}
		
		[XmlAttribute()]
		public bool QUOTED_IDENTIFIER {
			get {
				return this.qUOTED_IDENTIFIERField;
			}
			set {
				this.qUOTED_IDENTIFIERField = value;
			}
		}
		
		[XmlIgnore()]
		public bool QUOTED_IDENTIFIERSpecified {
			get {
				return this.qUOTED_IDENTIFIERFieldSpecified;
			}
			set {
				this.qUOTED_IDENTIFIERFieldSpecified = value;
			}
		}
	}
}
