// The process-wide product (ProductInfo.Instance) as the IProductInfo that LayoutStorage.Instance opens its file for.
using System;

namespace SelsaRen.Common.Misc
{
	internal class CurrentProductInfo : IProductInfo
	{
		public override string AdditionalInformation
		{
			get { return ProductInfo.Instance.AdditionalInformation; }
		}

		public override string ProductName
		{
			get { return ProductInfo.Instance.ProductName; }
		}

		public override Version Version
		{
			get { return ProductInfo.Instance.Version; }
		}

		public override string UpdateManifestLocation
		{
			get { return ProductInfo.Instance.UpdateManifestLocation; }
		}
	}
}
