/*
 * Builds a temporary health-check rules file and runs those rules against each server in a
 * session. The rules file is made by decrypting the shipped rules into a temp XML file and
 * appending custom user rules to it. The controller then loads that file to produce the rule list.
 * RunRules connects the controller to each server in turn and runs the rules, with an after-rule
 * handler that can stop a run early based on health settings. The resultsets are kept in shared
 * fields and also turned into one view model per server.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Defrag.Shared.Services;
using Logger = SelsaRen.Common.Logging.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SelsaRen.Manage.Shared.RunRules
{
    /// <summary>
    /// Used as a lazily created singleton, so the health-setting fields below are read from
    /// ManageOptions once, when Instance is first touched, and later setting changes are not seen.
    /// </summary>
    public class RunRulesUtils
    {
        //declaration of default namespace
        XNamespace name = "http://tempuri.org/DsLaw.xsd";

        /// <summary>
        /// Key passed to StringCipher.Decrypt when reading the encrypted Rules.axrb file.
        /// </summary>
        private const string PASSPHRASE = "<rules-file-passphrase>";
        private int oldResultsetID = -1;
        bool isImpact = ManageOptions.Instance.HealthSettingsViewModel.IsImpactScore;
        int impact = ManageOptions.Instance.HealthSettingsViewModel.IsImpactScoreValue;
        bool isViolation = ManageOptions.Instance.HealthSettingsViewModel.IsViolations;
        int isViolaionValue = ManageOptions.Instance.HealthSettingsViewModel.IsViolationsValue;
        string isViolationType = ManageOptions.Instance.HealthSettingsViewModel.IsViolationType.ToString();
        /// <summary>
        /// Shared between RunRules and dc_OnAfterRunRule. It is reset before each server's run, so
        /// the violation limit applies per server.
        /// </summary>
        int violationCounter = 0;
        /// <summary>
        /// Both collections are cleared at the start of every RunRules call, so they hold only the
        /// latest run's resultsets.
        /// </summary>
        public List<Resultset> m_resultSets = new List<Resultset>();
        public Dictionary<ControllerWrapper, Resultset> m_resultSetsTest = new Dictionary<ControllerWrapper, Resultset>();

        public static RunRulesUtils Instance => m_instance.Value;
        private static readonly Lazy<RunRulesUtils> m_instance = new Lazy<RunRulesUtils>(() => new RunRulesUtils());
        /// <summary>
        /// Loads the merged rules file into the singleton Controller and returns its rules. If
        /// building the file failed, the path passed to LoadProject is null.
        /// </summary>
        public List<EnforceRulePrincipal> GetAllHealthCheckRules()
        {
            //create untitled project and add rules 
            Controller.Instance.LoadProject(GetAllHealthCheckRulesFilePath());

            return Controller.Instance.Rules.ToList();
        }

        /// <summary>
        /// Writes the decrypted built-in rules to Rules.xml in the temp folder. Each user rule is
        /// appended after the last Rule element in the default namespace, and the path is returned.
        /// Any exception is logged and null is returned. This includes the case where the built-in
        /// file has no Rule element, because Last() throws on an empty sequence.
        /// </summary>
        public string GetAllHealthCheckRulesFilePath()
        {
            try
            {
                XDocument doc = GetRules();



                string tempPath = System.IO.Path.GetTempPath();

                string pathResult = tempPath + @"Rules.xml";

                //Delete file if exists
                if (File.Exists(pathResult))
                {
                    // Deleted first so doc.Save always starts from a fresh file rather than
                    // depending on overwrite behaviour.
                    File.Delete(pathResult);
                }

                //save new default file
                doc.Save(pathResult);




                //get userrules
                tempPath = Path.Combine(Utils.CommonDataFolder, "UserRules", "UserRules.axrb");

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the user rules file
                // are not fetched while loading.
                xmlDoc.XmlResolver = null;

                if (File.Exists(tempPath))
                {
                    xmlDoc.Load(tempPath);
                    XmlNodeList nodeListUserRules = xmlDoc.GetElementsByTagName("Rule");
                    foreach (XmlElement el in nodeListUserRules)
                    {
                        //don't add predefined userrule
                        if (Convert.ToInt32(el.FirstChild.FirstChild.Value) < 1000)
                        {
                            continue;
                        }

                        //create xel object from xmlelement
                        XElement xel = XElement.Parse(el.OuterXml);

                        //save path
                        XDocument xmldoc = XDocument.Load(pathResult);

                        //get last rule in file
                        XElement lastElement = xmldoc.Descendants(name + "Rule").Last();

                        //add new rule after last row
                        lastElement.AddAfterSelf(xel);
                        // The file is reloaded and saved once per appended rule, so each rule
                        // lands after the one added before it.
                        xmldoc.Save(pathResult);
                    }
                }

                return pathResult;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty XDocument when Rules.axrb does not exist. Otherwise it returns the
        /// parsed result of decrypting the file's bytes.
        /// </summary>
        public XDocument GetRules()
        {
            string path = Path.Combine(Utils.CommonDataFolder, "Rules.axrb");

            XDocument doc = new XDocument();

            if (File.Exists(path))
            {
                //read file from path
                var rulesBytes = File.ReadAllBytes(path);

                //get data in formatted string
                string myString = StringCipher.Decrypt(rulesBytes, PASSPHRASE);

                //create xml file from formatted string
                doc = XDocument.Parse(myString);
            }

            return doc;
        }

        public void DeleteRulesFile(string fullPath)
        {
            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
        }

        /// <summary>
        /// Runs the rules on every connection in currentSession and returns one
        /// HealthCheckViewModel per server, keyed by the dictionary key. If a server throws
        /// anywhere in its run, that server gets no view model and the loop moves on to the next
        /// one.
        /// </summary>
        public List<HealthCheckViewModel> RunRules(Controller controller, Dictionary<int, MsSQLConnectionInfo> currentSession, List<EnforceRulePrincipal> rules)
        {
            List<HealthCheckViewModel> resultSets = new List<HealthCheckViewModel>();
            m_resultSets.Clear();
            m_resultSetsTest.Clear();
            foreach (var item in currentSession)
            {
                try
                {
                    //create session
                    controller.ConnectToServer(item.Value);

                    int resultsetCapacity = controller.GetResultItemsCount(rules);
                    // Handlers are attached per server and removed in finally. Removing with a new
                    // delegate works because delegates compare equal by target and method.
                    controller.OnBeforeRunRule += new EventHandler<ResultsetItemEventArgs>(dc_OnBeforeRunRule);
                    controller.OnAfterRunRule += new EventHandler<ResultsetItemEventArgs>(dc_OnAfterRunRule);

                    oldResultsetID = controller.CurrentResultsetID;
                    // Clearing before AddNewResultset leaves exactly one resultset, so
                    // Values.FirstOrDefault below picks the one just filled.
                    controller.Resultsets.Clear();
                    controller.AddNewResultset(resultsetCapacity);

                    // Reset before each run, so the early-stop count in dc_OnAfterRunRule starts
                    // at zero for every server.
                    violationCounter = 0;
                    controller.RunRules(rules);
                    controller.CurrentResultset.ComputeStatistics();

                    List<ResultsetItem> RestulsetItem = controller.Resultsets.Values.FirstOrDefault().ToList();

                    m_resultSets.Add(controller.CurrentResultset);

                    ControllerWrapper cw = new ControllerWrapper(controller);
                    m_resultSetsTest.Add(cw, controller.CurrentResultset);


                    //create ReultSetItemViewModel list
                    List<ResultSetItemViewModel> itemViewModel = new List<ResultSetItemViewModel>();
                    foreach (ResultsetItem it in RestulsetItem)
                    {
                        itemViewModel.Add(new ResultSetItemViewModel(it));
                    }

                    //create HealthCheckViewModel object
                    HealthCheckViewModel hmvm = new HealthCheckViewModel(item.Key, itemViewModel);

                    //add object to list 
                    resultSets.Add(hmvm);
                }
                catch (Exception)
                {
                    continue;
                }
                finally
                {
                    controller.OnBeforeRunRule -= new EventHandler<ResultsetItemEventArgs>(dc_OnBeforeRunRule);
                    controller.OnAfterRunRule -= new EventHandler<ResultsetItemEventArgs>(dc_OnAfterRunRule);
                }
            }

            return resultSets;
        }

        /// <summary>
        /// Stops the run when either enabled limit is crossed. With a violation limit of 3, the
        /// fourth failed rule whose severity name matches isViolationType calls Stop. With an
        /// impact limit of 50, Stop is called once the current resultset's ImpactScore exceeds 50.
        /// </summary>
        private void dc_OnAfterRunRule(object sender, ResultsetItemEventArgs e)
        {
            if (isViolation)
            {
                Controller controller = sender as Controller;
                if (controller.CurrentResultsetItem.EvalResult == RunResultScope.Fail)
                {
                    if (controller.CurrentResultsetItem.Severity.Name.Equals(isViolationType))
                    {
                        violationCounter++;

                        if (violationCounter > isViolaionValue)
                        {
                            controller.Stop();
                        }
                    }
                }
            }

            if (isImpact)
            {
                Controller controller = sender as Controller;
                if (controller.CurrentResultset.ImpactScore > impact)
                {
                    controller.Stop();
                }
            }
        }

        private void dc_OnBeforeRunRule(object sender, ResultsetItemEventArgs e)
        {

        }
    }
}
