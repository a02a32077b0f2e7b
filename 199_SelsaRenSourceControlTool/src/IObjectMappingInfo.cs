/*
 * Declares mapping data for one SQL object: its names and paths, scripting info, and
 * migration-script state. It also holds modification flags, its database mapping and the source
 * control item, and offers methods that refresh how the object appears in a tree view.
 */
using System.Windows.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControlTool
{
    public interface IObjectMappingInfo : IMappedObject
    {
        string QualifiedName { get; }
        
        string RelativePath { get; }
        
        string SourceControlPath { get; }

        string CustomScriptsPath { get; }

        string LastChangesPath { get; }

        SqlObjectInfo SqlObjectInfo { get; }

        NamedObject NamedObject { get; }

        bool HasInsertScript { get; set; }

        bool MigrationScriptIsBeingEdited { get; set; }

        bool ObjectModified { get; set; }

        IDatabaseMappingInfo Database { get; }

        System.Guid MigrationScriptUniqueId { get; set; }

        string OldObjectName { get; set; }

        ISCItem SourceControlItemForSCE { get; }

        void UpdateNodeImage();

        /// <summary>
        /// Takes a WinForms TreeNode, so calls must run on the thread that owns the tree control.
        /// </summary>
        void UpdateTreeNode(INodeInfo nodeContext, TreeNode node);
    }
}
