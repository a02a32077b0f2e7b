/*
 * Holds the product, version, license and update details that WebMessagingController serializes to
 * JSON as its request body.
 */
namespace SelsaRen.Common.WebMessaging
{
	using System;


	public class WebMessagingRequest
	{
		public bool Updated
		{
			get;
			set;
		}


		public DateTime LicenceExpiration
		{
			get;
			set;
		}


		public int NumberOfLicences
		{
			get;
			set;
		}


		public long ProductAppId
		{
			get;
			set;
		}


		public string ProductAppVersion
		{
			get;
			set;
		}


		public ProductState State
		{
			get;
			set;
		}
	}
}
