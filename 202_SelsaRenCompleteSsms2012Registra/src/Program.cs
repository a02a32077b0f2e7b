using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Globalization;
using Microsoft.Win32;

namespace SelsaRen.Complete.Ssms2012Registrator
{
	class Program
	{
		private const string REG_KEY_ADDIN_LOCATION_SSMS2012 = @"Software\Microsoft\SQL Server Management Studio\11.0_Config\AutomationOptions\LookInFolders";
		private const string REG_KEY_ADDIN_LOCATION_SSMS2014 = @"Software\Microsoft\SQL Server Management Studio\12.0_Config\AutomationOptions\LookInFolders";
		private const string SSMS_XML_TEMPLATE = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\r\n<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n\t<HostApplication>\r\n\t\t<Name>Microsoft SQL Server Management Studio</Name>\r\n\t\t<Version>*</Version>\r\n\t</HostApplication>\r\n\t<Addin>\r\n\t\t<FriendlyName>SelsaRen Complete</FriendlyName>\r\n\t\t<Description>The SelsaRen Complete for SSMS</Description>\r\n\t\t<Assembly>{0}\\SelsaRen.Complete.SsmsLoader.dll</Assembly>\r\n\t\t<FullClassName>SelsaRen.Complete.Ssms.SsmsCommandTargetLoader</FullClassName>\r\n\t\t<LoadBehavior>1</LoadBehavior>\r\n\t\t<CommandPreload>0</CommandPreload>\r\n\t\t<CommandLineSafe>0</CommandLineSafe>\r\n\t</Addin>\r\n</Extensibility>";
		/// <summary>
		/// This is static rather than const because Main appends the chosen version blocks and the
		/// footer to it, so it is only valid for a single pass through Main.
		/// </summary>
		private static string MSVS_XML_TEMPLATE = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\r\n\t\t\t\t<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">";
		private const string MSVS2005_XML_TEMPLATE = "\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio Macros</Name>\r\n\t\t\t\t\t<Version>8.0</Version>\r\n\t\t\t\t</HostApplication>\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio</Name>\r\n\t\t\t\t\t<Version>8.0</Version>\r\n\t\t\t\t</HostApplication>";
		private const string MSVS2008_XML_TEMPLATE = "\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio Macros</Name>\r\n\t\t\t\t\t<Version>9.0</Version>\r\n\t\t\t\t</HostApplication>\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio</Name>\r\n\t\t\t\t\t<Version>9.0</Version>\r\n\t\t\t\t</HostApplication>";
		private const string MSVS2010_XML_TEMPLATE = "\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio Macros</Name>\r\n\t\t\t\t\t<Version>10.0</Version>\r\n\t\t\t\t</HostApplication>\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio</Name>\r\n\t\t\t\t\t<Version>10.0</Version>\r\n\t\t\t\t</HostApplication>";
		private const string MSVS2012_XML_TEMPLATE = "\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio Macros</Name>\r\n\t\t\t\t\t<Version>11.0</Version>\r\n\t\t\t\t</HostApplication>\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio</Name>\r\n\t\t\t\t\t<Version>11.0</Version>\r\n\t\t\t\t</HostApplication>";
		private const string MSVS2013_XML_TEMPLATE = "\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio Macros</Name>\r\n\t\t\t\t\t<Version>12.0</Version>\r\n\t\t\t\t</HostApplication>\r\n\t\t\t\t<HostApplication>\r\n\t\t\t\t\t<Name>Microsoft Visual Studio</Name>\r\n\t\t\t\t\t<Version>12.0</Version>\r\n\t\t\t\t</HostApplication>";
		private const string MSVS_FOOTER_XML_TEMPLATE = "\r\n\t\t\t\t<Addin>\r\n\t\t\t\t\t<FriendlyName>SelsaRen Complete</FriendlyName>\r\n\t\t\t\t\t<Description>The SelsaRen Complete for MSVS</Description>\r\n\t\t\t\t\t<Assembly>{0}\\SelsaRen.Complete.MsvsLoader.dll</Assembly>\r\n\t\t\t\t\t<FullClassName>SelsaRen.Complete.Msvs.MsvsCommandTargetLoader</FullClassName>\r\n\t\t\t\t\t<LoadBehavior>1</LoadBehavior>\r\n\t\t\t\t\t<CommandPreload>0</CommandPreload>\r\n\t\t\t\t\t<CommandLineSafe>0</CommandLineSafe>\r\n\t\t\t\t</Addin>\r\n\t\t\t\t</Extensibility>";
		private const string XML_FILE_PATH = "Microsoft\\MSEnvShared\\AddIns";
		private const string SSMS_XML_FILE_NAME = "SelsaRen.Complete.SsmsLoader.Addin";
		private const string MSVS_XML_FILE_NAME = "SelsaRen.Complete.MsvsLoader.Addin";

		/// <summary>
		/// a - Addin type(Ssms or Vs) i - Install or Uninstall(uninstall on not provided) and list of MSVS versions used for deployment e.g. si0ttt12
		/// Type, obligatory - si|sii|vi|vii
		/// MSVS versions, optional
		/// Use t for register, any other character for skip, and first digit for MSVS2005, second digit for MSVS2008, third digit for MSVS2010, fourth digit for MSVS2012 and fifth digit for MSVS2013.
		/// </summary>
		/// <param name="args"></param>
		static void Main(string[] args)
		{
			//Args
			bool isActionInstall = false;
			bool isSSMSrequest = false;

			//Validate args
			if (args.Length > 0)
			{
				// The argument is parsed by position: [0] is the type, [1] is 'i' for install, and
				// [2]..[6] select MSVS2005..MSVS2013.
				var argsResult = args[0];
				//Validate length
				if (argsResult.Length >= 2)
				{
					//Validate type
					char type = argsResult[0];
					// Only "s" selects SSMS. Any other first character, or no argument at all,
					// takes the MSVS branch, and that branch always deploys whatever the second
					// character is.
					if (type.ToString().Equals("s")) //Type resulted for SSMS request
					{
						isSSMSrequest = true;
						// Any second character other than 'i' leaves the action as uninstall.
						if (argsResult[1].ToString().Equals("i")) //Install
						{
							isActionInstall = true;
						}
					}
				}
			}

			//Xml
			var xmlElement = string.Empty;

			//Xml SSMS
			if (isSSMSrequest)
			{
				// {0} becomes the folder of this executable, so the loader DLL is expected to sit
				// next to it.
				xmlElement = string.Format(CultureInfo.InvariantCulture, SSMS_XML_TEMPLATE, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
			}
			else //MSVS
			{
				//Size
				var size = args.Length > 0 ? args[0] : string.Empty;
				//Verify are all addins to be register or just some specific ones
				if (size.Length >= 3 && size[2] == 't') //MSVS2005
				{
					// Index 2 is the first version flag. For example, "vi0ttt" skips MSVS2005 and
					// registers 2008, 2010 and 2012. MSVS2013 is not registered because the string
					// stops at index 5.
					MSVS_XML_TEMPLATE += MSVS2005_XML_TEMPLATE;
				}
				if (size.Length >= 4 && size[3] == 't') //MSVS2008
				{
					MSVS_XML_TEMPLATE += MSVS2008_XML_TEMPLATE;
				}
				if (size.Length >= 5 && size[4] == 't') //MSVS2010
				{
					MSVS_XML_TEMPLATE += MSVS2010_XML_TEMPLATE;
				}
				if (size.Length >= 6 && size[5] == 't') //MSVS2012
				{
					MSVS_XML_TEMPLATE += MSVS2012_XML_TEMPLATE;
				}
				if (size.Length >= 7 && size[6] == 't') //MSVS2013
				{
					MSVS_XML_TEMPLATE += MSVS2013_XML_TEMPLATE;
				}
				// The footer closes the Extensibility element, so it must be appended after every
				// version block. With no 't' flags, the file has an Addin but no HostApplication.
				MSVS_XML_TEMPLATE += MSVS_FOOTER_XML_TEMPLATE;

				//Xml
				xmlElement = string.Format(CultureInfo.InvariantCulture, MSVS_XML_TEMPLATE, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
			}

			//File name
			var fileName = isSSMSrequest ? SSMS_XML_FILE_NAME : MSVS_XML_FILE_NAME;

			// Only SSMS supports removal and the AddinFiles.txt record. The MSVS branch always
			// writes to the shared folder.
			if (isSSMSrequest)
			{
				//Read registry
				var addinLocations = GetAddinFileLocations(new[] { REG_KEY_ADDIN_LOCATION_SSMS2012, REG_KEY_ADDIN_LOCATION_SSMS2014 });
				// This collects one deployed folder per line, for AddinFiles.txt.
				var paths = string.Empty;

				//Loop through all addin locations
				if (addinLocations != null)
				{
					foreach (var location in addinLocations)
					{
						//Install or remove
						if (isActionInstall)
						{
							//Deploy addin
							DeployAddin(location, fileName, xmlElement);

							//Add path
							paths += location + "\r\n";
						}
						else
						{
							RemoveAddin(location, fileName);
						}
					}
				}
				else //Path can not be read, use the shared addin folder
				{
					//Addin location path
					string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), XML_FILE_PATH);

					//Install or remove
					if (isActionInstall)
					{
						//Deploy addin
						DeployAddin(xmlPath, fileName, xmlElement);

						//Add path
						paths = xmlPath;
					}
					else
					{

						RemoveAddin(xmlPath, fileName);
					}
				}

				//Save Addin locations
				if (isActionInstall)
				{
					// The path is relative, so the file lands in the current working directory and
					// replaces any earlier record.
					System.IO.StreamWriter file = System.IO.File.CreateText("AddinFiles.txt");
					using (file)
					{
						file.Write(paths);
					}
				}
			}
			else
			{
				//Addin location path
				string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), XML_FILE_PATH);

				//Deploy addin
				DeployAddin(xmlPath, fileName, xmlElement);
			}
		}

		/// <summary>
		/// Deploys an addin
		/// </summary>
		/// <param name="location">Location</param>
		/// <param name="fileName">File name</param>
		/// <param name="xmlContent">Xml content</param>
		private static void DeployAddin(string location, string fileName, string xmlContent)
		{
			//Create full path
			var fullPath = Path.Combine(location, fileName);

			//If directory not exists create
			if (!Directory.Exists(location))
			{
				// A failure here is only logged. The CreateText below then fails as well and logs
				// its own error.
				try
				{
					Directory.CreateDirectory(location);
				}
				catch (Exception ex)
				{
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Directory '{0}' creation error: {1}", location, ex.Message));
				}
			}

			//Create file
			try
			{
				// CreateText overwrites an existing file and writes UTF-8, which matches the
				// encoding declared in the XML header.
				using (StreamWriter file = File.CreateText(fullPath))
				{
					file.Write(xmlContent);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "File '{0}' creation error: {1}", fullPath, ex.Message));
			}
		}

		/// <summary>
		/// Get addin file locations from registry. Reads the locations from HKCU registry
		/// </summary>
		/// <param name="ssmsVersions">SSMS versions</param>
		/// <returns>Locations</returns>
		private static string[] GetAddinFileLocations(string[] ssmsVersions)
		{
			// Any failure outside the per-key try returns null, so the caller falls back to the
			// shared folder.
			try
			{
				//Addin locations
				//Locations will be read from HKCU registry only.
				List<string> addinLocations = new List<string>();

				//HKCU
				var currenUserRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

				//Check key
				if (currenUserRegistryKey != null)
				{
					//Registry key
					RegistryKey registryKey;

					//Value
					var value = string.Empty;

					//Ssms
					foreach (var ssmsVersion in ssmsVersions)
					{
						// A key that cannot be read is skipped silently, so the other SSMS version
						// is still read.
						try
						{
							//Open key
							registryKey = currenUserRegistryKey.OpenSubKey(ssmsVersion);

							//Check sub key
							if (registryKey != null)
							{
								// The folder paths are stored as value names, not as value data.
								foreach (var valueName in registryKey.GetValueNames())
								{
									if (!string.IsNullOrEmpty(valueName))
									{
										//Value
										value = valueName;

										//Check for % and resolve all variables
										if (value.Contains("%"))
										{
											// ExpandEnvironmentVariables leaves unknown variables
											// unchanged. An unchanged result therefore means the
											// path could not be resolved, and it is dropped.
											value = Environment.ExpandEnvironmentVariables(valueName);
											if (value.Equals(valueName))
											{
												//Path not resolved
												continue;
											}
										}

										//Add
										if (!addinLocations.Contains(value))
										{
											addinLocations.Add(value);
										}
									}
								}

							}
						}
						catch
						{ }
					}
				}

				//Check results
				if (addinLocations.Count > 0)
				{
					return addinLocations.ToArray();
				}
				else
				{
					// An empty list becomes null so that the caller has a single fallback case.
					return null;
				}

			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Removes an addin
		/// </summary>
		/// <param name="addinLocation">Addin location to remove</param>
		/// <param name="fileName">File name</param>
		private static void RemoveAddin(string addinLocation, string fileName)
		{
			//Create full path
			var fullPath = Path.Combine(addinLocation, fileName);

			//Check if files exists
			if (File.Exists(fullPath))
			{
				// Delete is not wrapped in a try, so an access failure here ends the run with an
				// exception.
				File.Delete(fullPath);
			}
		}
	}
}
