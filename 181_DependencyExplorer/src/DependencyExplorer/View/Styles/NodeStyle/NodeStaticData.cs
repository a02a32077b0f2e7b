/*
 * Builds a process-wide cache of parsed SVG icons keyed by node-type name, so node rendering can
 * look up a ready SvgDocument instead of parsing icon markup each time. The first read of Instance
 * makes the Lazy run the constructor. The dictionary initializer has already run by then, and the
 * constructor calls Inic to parse every icon twice: once from its plain SVG data under the bare
 * key, and once from its inverted colorized data under the same key plus "_inv". The filled
 * dictionary is then shared through the single Instance, and nothing in the class removes or
 * reloads entries.
 */
using System;
using System.Collections.Generic;
using Svg;
using SelsaRen.Common.UI;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Static storage for reusable resources
    /// </summary> 
    public class NodeStaticData
    {
        /// <summary>
        /// Shared instance used by rendering code. The first read triggers the full parse of every
        /// icon, so the first node drawn pays that cost. Later reads return the same object and the
        /// same dictionary.
        /// </summary>
        public static NodeStaticData Instance
        {
            // A Lazy<T> built with only a factory uses the thread-safe ExecutionAndPublication
            // mode, so concurrent first reads run the constructor once and all see the same filled
            // instance. If any icon fails to parse, the factory's exception is cached and rethrown
            // on every later read of Value.
            get { return s_instance.Value; }
        }
        /// <summary>
        /// The constructor is public, so code can create more instances besides Instance; each one
        /// gets its own dictionary and parses all icons again. The property initializer for
        /// SvgDictionaryImages runs before this body, which is why Inic can add to the dictionary
        /// here without a null check.
        /// </summary>
        public NodeStaticData()
        {
            Inic();
        }

        /// <summary>
        /// Dictionary with cached svg images which are reused during rendering of nodes
        /// </summary>
        internal IDictionary<string, SvgDocument> SvgDictionaryImages { get; }
            = new Dictionary<string, SvgDocument>();


        /// <summary>
        /// Fills SvgDictionaryImages in two blocks that use the same key list in the same order,
        /// with the second block adding "_inv" to each key. Dictionary.Add throws ArgumentException
        /// on a key already present, so calling Inic again on an instance the constructor already
        /// filled fails at the first key, "Activate", before anything is added. To add a node type,
        /// add one entry in each block; otherwise a lookup under the other key finds nothing.
        /// </summary>
        public void Inic()
        {
            //1. regular SVG 
            SvgDocument svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Activate_16x16.SvgData());
            // Each entry parses markup with its own FromSvg call, so no two keys hold the result
            // of the same parse, even when they share a source icon. Keys use the default
            // case-sensitive string comparer, so "activate" would not find this entry.
            SvgDictionaryImages.Add("Activate", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Aggregate_16x16.SvgData());
            SvgDictionaryImages.Add("Aggregate", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ApplicationRole_16x16.SvgData());
            SvgDictionaryImages.Add("ApplicationRole", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Assembly_16x16.SvgData());
            SvgDictionaryImages.Add("Assembly", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_AsymmetricKey_16x16.SvgData());
            SvgDictionaryImages.Add("AsymmetricKey", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Certificate_16x16.SvgData());
            SvgDictionaryImages.Add("Certificate", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Contract_16x16.SvgData());
            // Keys are not derived from icon names: "ClassMember" uses the Contract icon, and
            // "Contract" below uses it too, so the same image is parsed into two separate
            // documents.
            SvgDictionaryImages.Add("ClassMember", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_CheckConstraint_16x16.SvgData());
            SvgDictionaryImages.Add("CheckConstraint", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ColumnItem_16x16.SvgData());
            SvgDictionaryImages.Add("Column", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Contract_16x16.SvgData());
            SvgDictionaryImages.Add("Contract", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_BuildFile_16x16.SvgData());
            SvgDictionaryImages.Add("CreateFTIndexStmt", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Credential_16x16.SvgData());
            SvgDictionaryImages.Add("Credential", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_CustomType_16x16.SvgData());
            SvgDictionaryImages.Add("CustomType", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_DDLTrigger_16x16.SvgData());
            SvgDictionaryImages.Add("DDLTrigger", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Default_16x16.SvgData());
            SvgDictionaryImages.Add("Default", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Executable_16x16.SvgData());
            SvgDictionaryImages.Add("Executable", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_DefaultConstraint_16x16.SvgData());
            SvgDictionaryImages.Add("DefaultConstraint", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_EventNotification_16x16.SvgData());
            SvgDictionaryImages.Add("EventNotification", svg);


            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ExternalDataSource_16x16.SvgData());
            SvgDictionaryImages.Add("ExternalDataSource", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ExternalFileFormat_16x16.SvgData());
            SvgDictionaryImages.Add("ExternalFileFormat", svg);

            // "Folder" draws from FolderOpen, which has neither the ICO_ prefix nor a size suffix,
            // so each key has to be written out by hand rather than built from the icon property's
            // name.
            svg = SvgDocument.FromSvg<SvgDocument>(Icons.FolderOpen.SvgData());
            SvgDictionaryImages.Add("Folder", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ForeignKey_16x16.SvgData());
            SvgDictionaryImages.Add("ForeignKey", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Database_16x16.SvgData());
            // Like StoredProc, UserFunc, Column, Trigger and CreateFTIndexStmt, this key names the
            // node type rather than the icon it uses, which here is ICO_Database.
            SvgDictionaryImages.Add("FulltextCatalog", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_FulltextStopList_16x16.SvgData());
            SvgDictionaryImages.Add("FulltextStopList", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Index_16x16.SvgData());
            SvgDictionaryImages.Add("Index", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_SharedMessageType_16x16.SvgData());
            SvgDictionaryImages.Add("MessageTypeObject", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_PartitionFunction_16x16.SvgData());
            SvgDictionaryImages.Add("PartitionFunction", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_PartitionScheme_16x16.SvgData());
            SvgDictionaryImages.Add("PartitionScheme", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_PrimaryKey_16x16.SvgData());
            SvgDictionaryImages.Add("PrimaryKey", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Fault_23.SvgData());
            // "Queue" is mapped to ICO_Fault_23. Changing the icon a node type shows means editing
            // both this entry and its "_inv" twin in the second block.
            SvgDictionaryImages.Add("Queue", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_RemServiceBinding_16x16.SvgData());
            SvgDictionaryImages.Add("RemServiceBinding", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Role_16x16.SvgData());
            SvgDictionaryImages.Add("Role", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Route_16x16.SvgData());
            SvgDictionaryImages.Add("Route", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Rule_16x16.SvgData());
            SvgDictionaryImages.Add("Rule", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Schema_16x16.SvgData());
            SvgDictionaryImages.Add("Schema", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_SearchPropertyList_16x16.SvgData());
            SvgDictionaryImages.Add("SearchPropertyList", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Sequence_16x16.SvgData());
            SvgDictionaryImages.Add("Sequence", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Service_16x16.SvgData());
            SvgDictionaryImages.Add("Service", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Statistics_16x16.SvgData());
            SvgDictionaryImages.Add("Statistics", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_StoredProcedure_16x16.SvgData());
            SvgDictionaryImages.Add("StoredProc", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_SymmetricKey_16x16.SvgData());
            SvgDictionaryImages.Add("SymmetricKey", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Synonym_16x16.SvgData());
            SvgDictionaryImages.Add("Synonym", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Table_16x16.SvgData());
            SvgDictionaryImages.Add("Table", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_TriggerItem_16x16.SvgData());
            SvgDictionaryImages.Add("Trigger", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_User_16x16.SvgData());
            SvgDictionaryImages.Add("User", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_UserDefinedFunction_16x16.SvgData());
            SvgDictionaryImages.Add("UserFunc", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_CustomType_16x16.SvgData());
            // "UserType" and "CustomType" share the CustomType icon, and each is parsed
            // separately.
            SvgDictionaryImages.Add("UserType", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_View_16x16.SvgData());
            SvgDictionaryImages.Add("View", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_XmlSchemaCollection_16x16.SvgData());
            SvgDictionaryImages.Add("XmlSchemaCollection", svg);
            
            //2. invert colors SVG 
            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Activate_16x16.SvgDataColorized(BackColorType.Inverted));
            // Second block: the sources are the same, but the markup comes from SvgDataColorized
            // with BackColorType.Inverted, and each key is the first block's key plus "_inv", so
            // "Activate" pairs with "Activate_inv". A caller choosing between the two variants
            // builds the key by appending that suffix, so both blocks must keep identical base
            // names.
            SvgDictionaryImages.Add("Activate_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Aggregate_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Aggregate_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ApplicationRole_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("ApplicationRole_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Assembly_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Assembly_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_AsymmetricKey_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("AsymmetricKey_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Certificate_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Certificate_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Contract_16x16.SvgDataColorized(BackColorType.Inverted));
            // Mirrors the first block's ClassMember-to-Contract mapping. The two blocks are kept
            // aligned only by hand, since nothing here checks that a plain key and its "_inv" key
            // use the same icon.
            SvgDictionaryImages.Add("ClassMember_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_CheckConstraint_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("CheckConstraint_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ColumnItem_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Column_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Contract_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Contract_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_BuildFile_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("CreateFTIndexStmt_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Credential_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Credential_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_CustomType_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("CustomType_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_DDLTrigger_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("DDLTrigger_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Default_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Default_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Executable_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Executable_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_DefaultConstraint_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("DefaultConstraint_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_EventNotification_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("EventNotification_inv", svg);


            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ExternalDataSource_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("ExternalDataSource_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ExternalFileFormat_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("ExternalFileFormat_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.FolderOpen.SvgDataColorized(BackColorType.Inverted));
            // Same FolderOpen source as "Folder", run through the inverted colorizing, so both
            // variants keep the open-folder image.
            SvgDictionaryImages.Add("Folder_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_ForeignKey_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("ForeignKey_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Database_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("FulltextCatalog_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_FulltextStopList_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("FulltextStopList_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Index_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Index_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_SharedMessageType_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("MessageTypeObject_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_PartitionFunction_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("PartitionFunction_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_PartitionScheme_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("PartitionScheme_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_PrimaryKey_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("PrimaryKey_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Fault_23.SvgDataColorized(BackColorType.Inverted));
            // Inverted twin of "Queue"; it must point at the same ICO_Fault_23 source so both
            // variants of a node show the same shape.
            SvgDictionaryImages.Add("Queue_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_RemServiceBinding_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("RemServiceBinding_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Role_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Role_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Route_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Route_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Rule_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Rule_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Schema_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Schema_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_SearchPropertyList_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("SearchPropertyList_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Sequence_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Sequence_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Service_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Service_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Statistics_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Statistics_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_StoredProcedure_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("StoredProc_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_SymmetricKey_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("SymmetricKey_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Synonym_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Synonym_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_Table_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Table_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_TriggerItem_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("Trigger_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_User_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("User_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_UserDefinedFunction_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("UserFunc_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_CustomType_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("UserType_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_View_16x16.SvgDataColorized(BackColorType.Inverted));
            SvgDictionaryImages.Add("View_inv", svg);

            svg = SvgDocument.FromSvg<SvgDocument>(Icons.ICO_XmlSchemaCollection_16x16.SvgDataColorized(BackColorType.Inverted));
            // Last key added. An exception from any FromSvg or Add call above stops Inic partway,
            // leaving earlier entries in the dictionary and later ones absent. Raised during the
            // constructor, it propagates out of the Lazy factory, so Instance never yields a
            // half-filled object.
            SvgDictionaryImages.Add("XmlSchemaCollection_inv", svg);
        }

        /// <summary>
        /// Static field initializers run before any static member is used, so this Lazy exists by
        /// the time Instance reads it even though it is declared below. Creating the Lazy does not
        /// run the factory; only the first read of Value does, which defers all icon parsing until
        /// rendering first needs it.
        /// </summary>
        private static readonly Lazy<NodeStaticData> s_instance
            = new Lazy<NodeStaticData>(() => new NodeStaticData());
    }
}
