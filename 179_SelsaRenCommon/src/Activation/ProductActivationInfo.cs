using System;
using SC = System.Collections.Generic;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// This class exposes products-specific internal information about
	/// activation subsystem.
	/// </summary>
	public sealed class ProductActivationInfo
	{
		/// <summary>
		/// One instance per product name for the whole process. Keys compare ordinally, so names
		/// that differ only in case get separate entries.
		/// </summary>
		private static readonly SC::Dictionary<string, ProductActivationInfo> items
			= new SC::Dictionary<string, ProductActivationInfo>( StringComparer.Ordinal );

		private readonly string productName;
		private bool activationDataWasDeleted;
		private bool canAccessRealActivationManager;

		internal ProductActivationInfo( string productName )
		{
			this.productName = productName;
		}

		public string ProductName
		{
			get { return this.productName; }
		}

		/// <summary>
		/// If activation data were deleted by an independent entity, it turns to true.
		/// This property could be read only by real activation manager responsible for
		/// the product.
		/// </summary>
		public bool ActivationDataWasDeleted
		{
			get { return this.activationDataWasDeleted; }
			set { this.activationDataWasDeleted = value; }
		}

		/// <summary>
		/// This property is true if product's activation manager can access its internal information.
		/// </summary>
		public bool CanAccessRealActivationManager
		{
			get { return this.canAccessRealActivationManager; }
			set { this.canAccessRealActivationManager = value; }
		}

		/// <summary>
		/// Creates and registers the entry on first request, so every later caller shares the same
		/// flags. A null name throws ArgumentNullException from the dictionary.
		/// </summary>
		public static ProductActivationInfo GetInfo( string productName )
		{
			ProductActivationInfo result;
			if( !items.TryGetValue( productName, out result ) )
			{
				result = new ProductActivationInfo( productName );
				items.Add( result.ProductName, result );
			}
			return result;
		}
	}
}
