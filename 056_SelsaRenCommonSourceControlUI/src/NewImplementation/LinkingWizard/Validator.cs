/*
 * Acts only for the shared database model. If the current session may not create the configured
 * framework database, the name is replaced with one from the permission info.
 */
using SelsaRen.Common.SC.Enums;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public static class Validator
    {
        public static void ChecksIfFODatabaseAlreadyCreatedByAnotherUser(SetupParameters parameters)
        {
            if (parameters.DatabaseSetupInfo.DatabaseModel != DatabaseModel.Shared)
            {
                return;
            }

            var frameworkDatabase = parameters.DatabaseSetupInfo.FrameworkDatabase;
            bool hasPermission = parameters.PermissionInfo.CanCreateFrameworkDatabase(frameworkDatabase, parameters.DatabaseSetupInfo.CurrentSession);

            // The new name is written back into the parameters, so later steps use the substituted
            // name.
            if (!hasPermission)
            {
                parameters.DatabaseSetupInfo.FrameworkDatabase = parameters.PermissionInfo.GetFrameworkDatabaseName(parameters.DatabaseSetupInfo.CurrentSession);
            }
        }
    }
}
