/*
 * Connects to a Perforce server, logs in, and makes sure a workspace named workspaceName is rooted
 * at localPath, then returns the repository plus a P4Server built from the same credentials.
 * Connect, login and workspace setup run in that order. A failure in any of them is logged and
 * rethrown as an authentication exception. Workspace setup reuses a matching client. Otherwise it
 * force-deletes a client on this machine with the same root, then creates a new client, but only
 * into an empty folder, mapped either by a view or to a stream.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using P4 = Perforce.P4;
using PerforceAuthenticationException = SelsaRen.SourceControl.Perforce.Exceptions.AuthenticationException;

namespace SelsaRen.SourceControl.Perforce.Utils
{
    public class LoginHandler
    {
        private const string STREAM_DELIMITER = "/";
        private const string SSL_PROTOCOL = "ssl:";
        private const string BAD_DEPOT_FORMAT_EX_MESSAGE_PART = "must begin with";

        public class LoginResult
        {
            public P4.Repository Repository { get; set; }
            public P4.P4Server P4Server { get; set; }
        }

        public static LoginResult LoginToServer(string host, string workspaceName, string login, string password, string depot, string localPath)
        {
            var server = new P4.Server(new P4.ServerAddress(host));
            var client = new P4.Client { Name = workspaceName };
            var repository = new P4.Repository(server); 
            repository.Connection.Client = client;
            repository.Connection.UserName = login;

            try
            {
                // Hosts beginning with ssl: (in any case) are connected with TrustAndConnect and
                // the -y option, which accepts the server's fingerprint. Other hosts use a plain
                // Connect.
                if (host.ToLower().StartsWith(SSL_PROTOCOL))
                {
                    repository.Connection.TrustAndConnect(null, "-y", null);
                }
                else
                {
                    repository.Connection.Connect(null);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Newlines in the server message are replaced with spaces before it is put into
                // the resource text.
                throw new AuthenticationException(string.Format(Properties.Resources.AUTH_CONNECTION_ERROR, e.Message.Replace("\n", " ")));
            }

            try
            {
                repository.Connection.Login(password);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                throw new AuthenticationException(Properties.Resources.AUTH_LOGIN_ERROR, e.Message);
            }
            
            try
            {
                InitializeWorkspace(workspaceName, depot, localPath, repository);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                throw new AuthenticationException(e.Message);
            }

            // The P4Server is built separately from the raw host, login, password and workspace
            // name, not taken from the repository.
            return new LoginResult { Repository = repository, P4Server = new P4.P4Server(host, login, password, workspaceName) };
        }

        private static void InitializeWorkspace(string workspaceName, string depot, string localPath, P4.Repository repository)
        {
            IList<P4.Client> clients = repository.GetClients(new P4.ClientsCmdOptions(
                P4.ClientsCmdFlags.None, 
                string.Empty, 
                string.Empty, 
                0, 
                string.Empty)) ?? new List<P4.Client>();

            P4.Client existingClient = clients.FirstOrDefault(c => c.Name.Equals(workspaceName));

            // A depot with no slash, such as Main, is mapped through a view. One with a slash,
            // such as Main/dev, is treated as a stream.
            var isDepotFolder = !depot.Contains(STREAM_DELIMITER);

            // If workspace is already exists
            if (existingClient != null)
            {
                // And exists on another host
                if (!existingClient.Host.ToLower().Equals(repository.Connection.Client.Host.ToLower()))
                {
                    // An existing client is reused only if its host and root both match, compared
                    // case-insensitively. A mismatch on either stops the login.
                    throw new PerforceAuthenticationException(Properties.Resources.WORKSPACE_IS_ALREADY_EXISTS_ON_ANOTHER_HOST, 
                        existingClient.Name, existingClient.Host);
                }
                // And has another root
                if (!existingClient.Root.ToLower().Equals(localPath.ToLower()))
                {
                    throw new PerforceAuthenticationException(Properties.Resources.AUTH_WORKSPACE_IS_ALREADY_EXISTS, existingClient.Root);
                }

                // And if specified depot doesn't exist
                var isDepotExists = repository.GetDepots().Any(d => depot.ToLower().StartsWith(string.Format("{0}{1}", d.Id.ToLower(), STREAM_DELIMITER)) 
                    || depot.ToLower().Equals(d.Id.ToLower()));
                
                // The depot exists if it equals a depot id or starts with that id plus a slash,
                // ignoring case. For example, main/dev matches a depot named Main.
                if(!isDepotExists)
                    throw new PerforceAuthenticationException(Properties.Resources.DEPOT_IS_NOT_EXISTS, depot);
               
                // Switches the connection to the server's stored client spec, so later calls use
                // its view. No creation step follows.
                repository.Connection.Client = existingClient;
                return;
            }

            // If it's not existing workspace
            var existingWorkspace = clients
                .FirstOrDefault(c => c.Root.Equals(localPath) && c.Host.ToLower().Equals(Environment.MachineName.ToLower()));
            
            // No client has this name, but one on this machine may have exactly the same root
            // (compared case-sensitively here). That client is force-deleted so the root can be
            // reused.
            if (existingWorkspace != null)
            {
                repository.DeleteClient(existingWorkspace, new P4.Options(P4.ClientCmdFlags.Force));
            }

            // Any file anywhere under localPath stops creation. Directory.GetFiles also throws if
            // localPath does not exist.
            string[] filesInFolder = Directory.GetFiles(localPath, "*", SearchOption.AllDirectories);

            if (filesInFolder.Any())
                throw new AuthenticationException(string.Format(Properties.Resources.CREATE_WORKSPACE_NOT_EMPTY_FOLDER_ERROR, localPath));


            // Creating workspace
            existingClient = repository.Connection.Client;
            existingClient.Root = localPath;

            if (isDepotFolder)
            {
                // For example, depot Main and workspace ws1 give the view //Main/... //ws1/...
                existingClient.ViewMap = new P4.ViewMap(new string[1] { string.Format("//{0}/... //{1}/...", depot, workspaceName) });
            }
            else
            {
                // The stream path is //depot, for example //Main/dev.
                existingClient.Stream = String.Format("//{0}", depot);                
            }

            try
            {
                repository.CreateClient(existingClient);
            }
            catch (Exception ex)
            {
                // Only a server error containing "must begin with" becomes the bad-depot-format
                // message. Any other error is rethrown unchanged and then wrapped by
                // LoginToServer.
                if (ex.Message.Contains(BAD_DEPOT_FORMAT_EX_MESSAGE_PART))
                {
                    throw new AuthenticationException(Properties.Resources.BAD_DEPOT_FORMAT_ERROR);
                }
                throw;
            }

            repository.Connection.Client.Root = localPath;
        }
    }
}
