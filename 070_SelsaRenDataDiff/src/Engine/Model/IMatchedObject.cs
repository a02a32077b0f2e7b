using System.IO;
using System.Reflection;

namespace SelsaRen.DataDiff.Engine.Model
{
    using SelsaRen.Common.Dependency;
    using SelsaRen.Common.MsSQL;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// Editor used to open a generated script.
    /// </summary>
    internal enum ScriptEditor
    {
        /// <summary>
        /// Member names are part of this enum's meaning; keep them as they stand.
        /// </summary>
        QueryAnalyzer,
        SelsaRen,
        VbScriptEditor,
        Other
    }

    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public interface IMatchedObject : IChecked, IDiffer
    {
        /// <summary>
        /// Gets the name of the object type.
        /// </summary>
        /// <value>The name of the ob.</value>
        string CollectionKey { get;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is compared.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is compared; otherwise, <c>false</c>.
        /// </value>
        bool Compared { get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is filter matched.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is filter matched; otherwise, <c>false</c>.
        /// </value>
        bool FilterMatched { get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether FilterMatched for prinitng.
        /// </summary>
        bool FilterMatchedPrint { get; set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get;}

        /// <summary>
        /// Gets the name1.
        /// </summary>
        /// <value>The name1.</value>
        string Name1 { get;}

        /// <summary>
        /// Gets the name2.
        /// </summary>
        /// <value>The name2.</value>
        string Name2 { get;}

        /// <summary>
        /// Gets the name destination.
        /// </summary>
        /// <value>The name destination.</value>
        string NameDestination { get;}

        /// <summary>
        /// Gets the name source.
        /// </summary>
        /// <value>The name source.</value>
        string NameSource { get;}

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        /// <value>The type of the object.</value>
        SqlObjClass ObjectClass { get;}

        /// <value>The type of the object.</value>
        string ObjectType { get;}

        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <value>The owner.</value>
        string Owner { get;}

        /// <summary>
        /// Gets the owner1.
        /// </summary>
        /// <value>The owner1.</value>
        string Owner1 { get;}

        /// <summary>
        /// Gets the owner2.
        /// </summary>
        /// <value>The owner2.</value>
        string Owner2 { get;}

        /// <summary>
        /// Gets the owner destination.
        /// </summary>
        /// <value>The owner destination.</value>
        string OwnerDestination { get;}

        /// <summary>
        /// Gets the owner source.
        /// </summary>
        string OwnerSource { get; }

        /// <summary>
        /// Gets the owning principal.
        /// </summary>
        /// <value>The owning principal.</value>
        string OwningPrincipal { get;}

        /// <summary>
        /// Gets the full name of the object as obtaied from QuotQualifiedName.
        /// </summary>
        /// <value>The full name as obtaied from QuotQualifiedName.</value>
        string QualifiedName1 { get; }

        /// <summary>
        /// Gets the full name of the object as obtaied from QuotQualifiedName.
        /// </summary>
        /// <value>The full name as obtaied from QuotQualifiedName.</value>
        string QualifiedName2 { get; }

        /// <summary>
        /// Gets the full name of the object.
        /// </summary>
        /// <value>The name of the get.</value>
        string QualifiedNameDestination { get;}

        /// <summary>
        /// Full name of the object on the source side.
        /// </summary>
        string QualifiedNameSource { get; }
        /// <summary>
        /// Gets the schema.
        /// </summary>
        string Schema { get;}
        /// <summary>
        /// Ordering key used when a collection synchronizes with useSequenceOrder set.
        /// </summary>
        ulong SequenceOrder { get;}

        /// <summary>
        /// Builds the name of the collection key.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="name">The name.</param>
        string BuildCollectionKey(string owner, string name);

        /// <summary>
        /// Compares this instance.
        /// </summary>
        bool Compare();

        /// <summary>
        /// Synchronizes the specified before.
        /// </summary>
        /// <param name="before">The before.</param>
        /// <param name="after">The after.</param>
        bool Synchronize(StreamWriter before, StreamWriter after);
    }
}
