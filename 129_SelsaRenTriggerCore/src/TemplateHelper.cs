/*
 * Runs a trigger template through the script control and returns the generated VBScript along with
 * the output, so both can be shown. ProcessTemplate takes the template text as a parameter, sets
 * Timeout to -1 and reports errors through resource strings. It leaves the current directory
 * switched to the template folder. The batch methods call it on the current audit's template text
 * and write the output to a stream. GetScriptControlInstance supplies the control object that each
 * method drives through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace SelsaRen.Trigger.Core
{
    public static class TemplateHelper
    {
        public static int ProcessTemplateBatch(bool delTrigger)
        {
            // With delTrigger, a new trigger file path is created first. FileMode.CreateNew fails
            // when the file already exists, so without delTrigger an existing file makes this
            // return -1. Every exception is logged and gives -1.
            if (delTrigger)
                TriggerInfo.Audit.CreateTriggerFilePath();
            var result = -1;
            try
            {
                using (Stream stream = new FileStream(TriggerInfo.Audit.TriggerFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
                {
                    StreamWriter writer = new StreamWriter(stream);
                    // The writer is flushed and closed inside the using block, before the stream
                    // is disposed.
                    result = ProcessTemplateBatch(writer);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                return -1;
            }
            return (result);
        }

        public static int ProcessTemplateBatch(StreamWriter writer)
        {
            int result;
            string resultScript;
            string tempString;
            string vbScript;
            // The error text from ProcessTemplate is discarded and only the code is returned.
            // Output is written only on success and when the audit is not cancelled.
            result = ProcessTemplate(TriggerInfo.Audit.TriggerTemplate.TemplateText, out tempString, out vbScript, out resultScript);

            if (result != 0)
            {
                return result;
            }


            if (TriggerInfo.Audit.Cancelled)
            {
                result = (int)TemplateError.TempalteCanceled;
                return result;
            }

            writer.Write(resultScript);
            writer.Flush();

            return result;
        }

        public static int ProcessTemplateBatchResultScript(StreamWriter writer, out string resultScript)
        {
            int result;
            string tempString;
            string vbScript;
            // Passes the generated output back as well. On a cancelled run it is filled but not
            // written.
            result = ProcessTemplate(TriggerInfo.Audit.TriggerTemplate.TemplateText, out tempString, out vbScript, out resultScript);

            if (result != 0)
            {
                return result;
            }


            if (TriggerInfo.Audit.Cancelled)
            {
                result = (int)TemplateError.TempalteCanceled;
                return result;
            }

            writer.Write(resultScript);
            writer.Flush();

            return result;
        }
        public static int ProcessTemplate(string template, out string error, out string outVbScript, out string outResult)
        {
            // The control is created before the try, so a failure to create it propagates
            // directly. outVbScript ends as the wrapped script when there are no includes, as
            // include plus script on success, or as the include text read so far when an include
            // fails.
            object ctlInstance = GetScriptControlInstance();
            outVbScript = string.Empty;
            outResult = string.Empty;
            string script = string.Empty;
            int result;
            string include = string.Empty;
            error = string.Empty;

            try
            {
                //Get directory path from template file
                string directoryPath = Path.GetDirectoryName(TriggerInfo.Audit.TemplatePath);

                // A template path with no directory part falls back to AppMyDocuments. The changed
                // current directory is not set back afterwards.
                if (string.IsNullOrWhiteSpace(directoryPath))
                {
                    directoryPath = FileSystem.Instance.AppMyDocuments;
                }

                //Set current directory
                System.IO.Directory.SetCurrentDirectory(directoryPath);

                //Init control
                ctlInstance.GetType().GetProperty("Language").SetValue(ctlInstance, "VBScript", null);
                TriggerInfo triggerInfo = TriggerInfo.Audit;

                //Clear previous output
                triggerInfo.ClearOutput();

                try
                {
                    //Add trigger object to context
                    ctlInstance.GetType()
                        .GetMethod("AddObject")
                        .Invoke(ctlInstance, new object[] { "Audit", triggerInfo, true });
                    result = ScriptHelper.ProcessScript(template, ref script);
                    script = ScriptHelper.WrapCodeForExec(script);
                }
                catch (Exception ex)
                {
                    // A failure while registering the object or converting the template returns
                    // TempalteError with the exception message.
                    error = ex.Message;
                    return (int)TemplateError.TempalteError;
                }

                outVbScript = script;
                
                int includeLines = 0;
                if (triggerInfo.AdditionalIncludes.Count > 0)
                {
                    triggerInfo.SetIncludes(triggerInfo.AdditionalIncludes);
                }

                if (triggerInfo.Includes.Count > 0)
                {
                    string resultInclude = string.Empty;

                    //Read include files
                    result = ScriptHelper.ProcessInclude(ref include, ref ctlInstance, ref includeLines, out resultInclude, string.Empty);

                    if (result == (int)TemplateError.TempalteErrorFileNotFound)
                    {
                        // A missing include is reported through the TemplateIncludeNotFound
                        // resource with its resolved path.
                        error = string.Format(Properties.strings.TemplateIncludeNotFound, resultInclude);
                        return result;
                    }
                    if (result != (int)TemplateError.TempalteErrorNoError)
                    {
                        outVbScript = include;
                        error = resultInclude;
                        return result;
                    }
                }

                outVbScript = include + script;

                try
                {
                    ctlInstance.GetType()
                        .GetMethod("AddCode")
                        .Invoke(ctlInstance, new object[] { outVbScript });
                    object[] args = new object[] { };
                    // Timeout -1 removes the control's run-time limit before ReturnThis is run.
                    ctlInstance.GetType().GetProperty("Timeout").SetValue(ctlInstance, -1, null);
                    ctlInstance.GetType()
                        .GetMethod("Run")
                        .Invoke(ctlInstance, new object[] { "ReturnThis", args });

                    outResult = triggerInfo.Output;
                    triggerInfo.ClearOutput();
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    //Get error description
                    var errorObj = ctlInstance.GetType().GetProperty("Error").GetValue(ctlInstance, null);
                    if (errorObj != null)
                    {
                        // The TemplateErrorPosition resource receives the line, the column plus
                        // one, the description and the error number as arguments 0 to 3.
                        error = string.Format(Properties.strings.TemplateErrorPosition,
                            errorObj.GetType().InvokeMember("Line", BindingFlags.GetProperty, null, errorObj, null),
                            ((int)errorObj.GetType().InvokeMember("Column", BindingFlags.GetProperty, null, errorObj, null) + 1),
                            errorObj.GetType().InvokeMember("Description", BindingFlags.GetProperty, null, errorObj, null),
                            errorObj.GetType().InvokeMember("Number", BindingFlags.GetProperty, null, errorObj, null));
                    }
                    else
                    {
                        error = ex.Message;
                    }
                    return (int)TemplateError.TempalteError;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    result = (int)TemplateError.TempalteError;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static object GetScriptControlInstance()
        {
            // Reuses the interop assembly if one with this exact full name is already loaded,
            // otherwise loads it from the startup folder. SingleOrDefault throws if two loaded
            // assemblies match. Each call creates a new control instance, returned as object so
            // callers reach its members by reflection.
            string interopAssemblyFullName = "Interop.MSScriptControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";
            string interopAssemblyPath = "Interop.MSScriptControl.dll";
            var scriptControlAssemby = System.AppDomain.CurrentDomain.GetAssemblies().Where(a => a.FullName == interopAssemblyFullName).SingleOrDefault();

            if (scriptControlAssemby == null)
            {
                scriptControlAssemby = System.Reflection.Assembly.LoadFile(Path.Combine(FileSystem.Instance.StartupFolder, interopAssemblyPath));
            }

            return Activator.CreateInstance(scriptControlAssemby.GetType("MSScriptControl.ScriptControlClass"));
        }
    }
}
