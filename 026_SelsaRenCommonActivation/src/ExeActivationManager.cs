using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using Licensing = SelsaRen.Activation;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// The base of the per-product managers (it stood in the native module, which is not here): 001's activation
	/// manager of the product a manager's class names ("DataDiff2008ActivationManager": "SelsaRen Data Diff"), found
	/// by that name among 001's products. A product 001 does not hold is refused (InvalidOperationException), as
	/// 001's factory refuses it.
	/// </summary>
	public abstract class ExeActivationManager : ActivationManager
	{
		private readonly Licensing.ActivationManager m_manager;

		protected ExeActivationManager()
		{
			m_manager = new Licensing.ActivationManager(FindProduct(GetType().Name));
		}

		private static Licensing.SelsaRenProducts FindProduct(string managerName)
		{
			string name = "SelsaRen " + Regex.Replace(Regex.Replace(managerName, @"(\d{4})?ActivationManager$", ""), "(?<=[a-z])(?=[A-Z])", " ");
			foreach (FieldInfo field in typeof(Licensing.SelsaRenProducts).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				var description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
				if (description != null && string.Equals(description.Description, name, StringComparison.OrdinalIgnoreCase))
					return (Licensing.SelsaRenProducts)field.GetValue(null);
			}
			throw new InvalidOperationException(string.Format("No licensed product is named by {0}.", managerName));
		}

		/// <summary>
		/// 001's states by name; a state 001 holds beyond these four counts as an ended evaluation.
		/// </summary>
		public override ActivationState State
		{
			get
			{
				switch (m_manager.State)
				{
					case Licensing.ActivationState.Activated: return ActivationState.Activated;
					case Licensing.ActivationState.Evaluation: return ActivationState.Evaluation;
					case Licensing.ActivationState.ExtendedEvaluation: return ActivationState.ExtendedEvaluation;
					default: return ActivationState.EvaluationEnded;
				}
			}
		}

		public override string ProductName { get { return m_manager.ProductName; } }
		public override int ProductId { get { return m_manager.ProductId; } }
		public override string MajorBuildVersion { get { return m_manager.MajorBuildVersion; } }
		public override int TotalTrialDays { get { return m_manager.TotalTrialDays; } }
		public override int TrialDaysLeft { get { return m_manager.TrialDaysLeft; } }
		public override string HardwareId { get { return m_manager.HardwareId; } }
		public override string ProductKey { get { return m_manager.ProductKey; } }
		public override string ActivationInformation { get { return m_manager.RegistrationInformation; } }
		public override DateTime ExpirationDate { get { return m_manager.ExpirationDate; } }
		public override DateTime KeyExpirationDate { get { return m_manager.KeyExpirationDate; } }
		public override bool ActivationCodeIsValid { get { return m_manager.ActivationCodeIsValid; } }
		public override bool ActivationDataWasDeleted { get { return m_manager.ActivationDataWasDeleted; } }

		/// <summary>
		/// 001 activates from its signed activation response only; a key with a code is refused.
		/// </summary>
		public override void WriteActivationInformation(string productKey, string activationCode)
		{
			throw new ActivationException("The product is activated from its activation response, not from a key and code.");
		}
	}
}
