/*
 * Entry point. It registers the product id and assembly version, then stops with an expiry message
 * and an error exit code if the evaluation has expired. Otherwise it returns
 * RefactorProcessor.Process's result as the process exit code.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using SelsaRen.Refactor.Cli.Console;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;

namespace SelsaRen.Refactor.Cli
{
    class Program
    {
        private static RefactorProcessor s_cliRefactorProcessor;

        private static int Main(string[] args)
        {
            ProductInfo.Instance.Initialize((SelsaRenProductId)300172712, Assembly.GetExecutingAssembly().GetName().Version);
            s_cliRefactorProcessor = new RefactorProcessor();

            // Activation is checked before the arguments are touched, so an expired state rejects
            // every invocation, whatever arguments are passed.
            ActivationManager activationManager = ActivationManager.Instance((string)null);
            if(activationManager.State == ActivationState.EXPIRED)
            {
                s_cliRefactorProcessor.WriteLine("The evaluation period has expired. To extend evaluation or purchase SelsaRen Refactor, please contact sales@vendor.example");
                return (int)ErrorCode.ERROR_CLI_NOT_ELEVATED;
            }

            // The integer returned by Process, such as SUCCESS_EXIT or an ErrorCode value, becomes
            // the exit code.
            return s_cliRefactorProcessor.Process(args);
        }
    }
}
