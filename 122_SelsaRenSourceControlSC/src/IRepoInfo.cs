/*
 * Describes where a linked database's scripts live in source control: its server and database,
 * model, system type, server URL, repository, project path, depot and a native flag.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.SC
{    
    public interface IRepoInfo
    {
        string ServerName { get; set; }

        string DatabaseName { get; set; }     
        
        string Model { get; set; }
            
        string SourceControlType { get; set; }
            
        string ServerUrl { get; set; }
            
        string Repo { get; set; }    
        
        string ProjectPath { get; set; }

        string Depot { get; set; }
        
        bool IsNative { get; set; }

    }
}
