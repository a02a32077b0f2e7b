/*
 * Declares two dialog-opening operations and a readiness flag. Each operation takes a server name,
 * an object type Guid and either integrated authentication or a user name with an encrypted
 * password. The properties dialog also takes an object name.
 */
using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.Debug.Ssms
{    
    public interface ISsmsRemoteControl
    {        
        void ShowAddObjectDialog(string serverName, Guid objectTypeGuid, bool useIntegratedAuthorization, string userName, string encryptedPassword, bool closeConnectToDialog);
        void ShowPropertiesDialog(string serverName, string objectName, Guid objectTypeGuid, bool useIntegratedAuthorization, string userName, string encryptedPassword, bool closeConnectToDialog);
        bool IsReady { get; }
    }
}
