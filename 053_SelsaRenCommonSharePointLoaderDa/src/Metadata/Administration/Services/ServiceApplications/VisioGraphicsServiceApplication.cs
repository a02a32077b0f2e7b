/*
 * Reads Visio Graphics Service settings by reflection from the Office Visio Server assembly that
 * matches the local farm's build. It builds a non-public ConfigStore over the wrapped object and
 * reads six scalar settings from the result of GetServiceSettings. It then fills
 * TrustedDataProviders from GetDataProviders. Everything runs in one try block, so the first
 * failure ends loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Visio;

using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class VisioGraphicsServiceApplication : IisWebServiceApplication
    {
        public VisioGraphicsServiceApplication( object spObject ) : base( spObject )
        {
            // The dictionary is created before the try, so it exists, possibly empty, even when
            // loading fails.
            TrustedDataProviders = new Dictionary<Guid , TrustedDataProvider>();

            try
            {
                string AssemblyString = "Microsoft.Office.Visio.Server, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";

                SPFarm farm = SPFarm.Local;

                int BuildVersion = farm.BuildVersion.Major;

                Type configStoreType = Assembly.Load(string.Format(AssemblyString, BuildVersion))
                                               .GetType("Microsoft.Office.Visio.Server.Administration.ConfigStore");

                // The constructor being called is non-public and takes the wrapped object as its
                // one argument.
                object configStore = Activator.CreateInstance(configStoreType , BindingFlags.Instance | BindingFlags.NonPublic , null ,
                                                         new object[] { spObject }, null );

                object serviceSettings = configStoreType.GetMethod( "GetServiceSettings" , BindingFlags.Instance | BindingFlags.NonPublic )
                                                        .Invoke( configStore , null );

                // A null value becomes an empty string; if any read below throws, the whole block
                // stops, and any scalar settings not yet read keep their default values.
                DefaultSecureStoreTargetApplicationId = Convert.ToString( serviceSettings.GetType().GetProperty( "DefaultSecureStoreTargetApplicationId" ).GetValue( serviceSettings , null ) );

                MaxCacheSize = Convert.ToInt64 (serviceSettings.GetType().GetProperty( "MaxCacheSize").GetValue( serviceSettings , null ) );

                MaxDiagramCacheAge = Convert.ToInt32( serviceSettings.GetType().GetProperty( "MaxDiagramCacheAge").GetValue( serviceSettings , null ) );

                MaxDiagramSize = Convert.ToInt64( serviceSettings.GetType().GetProperty( "MaxDiagramSize" ).GetValue( serviceSettings , null ) );

                MaxRecalcDuration = Convert.ToInt32( serviceSettings.GetType().GetProperty( "MaxRecalcDuration" ).GetValue( serviceSettings , null ) );

                MinDiagramCacheAge = Convert.ToInt32( serviceSettings.GetType().GetProperty( "MinDiagramCacheAge" ).GetValue( serviceSettings , null ) );

                IEnumerable Providers = (IEnumerable) configStoreType.GetMethod( "GetDataProviders" , BindingFlags.Instance | BindingFlags.NonPublic )
                                            .Invoke( configStore, null );

                // Each provider item is read through its Key and Value properties, as with a
                // key-value pair.
                foreach ( object Provider in Providers )
                {
                    Type providerType = Provider.GetType();

                    PropertyInfo Key = providerType.GetProperty( "Key" );

                    PropertyInfo Value = providerType.GetProperty( "Value" );

                    object objKey = Key.GetValue( Provider , null );

                    object objValue = Value.GetValue( Provider , null );

                    // The key's text must parse as a Guid, or FormatException is thrown; a
                    // repeated key makes Add throw. Either way the loop stops, and later providers
                    // are skipped.
                    TrustedDataProviders.Add( new Guid(objKey.ToString()) , new TrustedDataProvider( objValue ) );
                }
            }
            catch ( Exception Ex )
            {

            }
        }

 #region Properties

	    public string DefaultSecureStoreTargetApplicationId
	    {
		    get;
		    internal set;
	    }

	    public long MaxCacheSize
	    {
		    get;
		    internal set;
	    }

	    public int MaxDiagramCacheAge
	    {
		    get;
		    internal set;
	    }

	    public long MaxDiagramSize
	    {
		    get;
		    internal set;
	    }

	    public int MaxRecalcDuration
	    {
		    get;
		    internal set;
	    }

	    public int MinDiagramCacheAge
	    {
		    get;
		    internal set;
	    }

 	    /// <summary>
 	    /// Keyed by the Guid parsed from each provider's Key, and empty when loading fails before
 	    /// the loop.
 	    /// </summary>
 	    public Dictionary<Guid , TrustedDataProvider> TrustedDataProviders
	    {
		    get;
		    internal set;
	    }

	    #endregion




    }
}
