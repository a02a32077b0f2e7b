using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ThreadStatType
	{
		[XmlElement("ThreadReservation")]
		public ThreadReservationType[] ThreadReservation
		{
			get { return threadReservationField; }
			set { threadReservationField = value; }
		}

		[XmlAttribute]
		public int Branches
		{
			get { return branchesField; }
			set { branchesField = value; }
		}

		[XmlAttribute]
		public int UsedThreads
		{
			get { return usedThreadsField; }
			set { usedThreadsField = value; }
		}

		[XmlIgnore]
		public bool UsedThreadsSpecified
		{
			get { return usedThreadsFieldSpecified; }
			set { usedThreadsFieldSpecified = value; }
		}

		private ThreadReservationType[] threadReservationField;

		private int branchesField;

		private int usedThreadsField;

		private bool usedThreadsFieldSpecified;
	}
}
