namespace SelsaRen.DataDiff.Engine.Model
{
    /// <summary>
    /// Where an object exists and whether it matches. Master and Target are fixed sides; Source and
    /// Destination depend on the comparison direction.
    /// </summary>
    public interface IDiffer
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="IDiffer"/> is different.
        /// </summary>
        /// <value><c>true</c> if different; otherwise, <c>false</c>.</value>
        bool Different { get;}

        /// <summary>
        /// Gets a value indicating whether this <see cref="IDiffer"/> is equal.
        /// </summary>
        /// <value><c>true</c> if equal; otherwise, <c>false</c>.</value>
        bool Equal { get;}

        /// <summary>
        /// Gets a value indicating whether [in both].
        /// </summary>
        /// <value><c>true</c> if [in both]; otherwise, <c>false</c>.</value>
        bool InBoth { get;}

        /// <summary>
        /// Gets a value indicating whether [in destination].
        /// </summary>
        /// <value><c>true</c> if [in destination]; otherwise, <c>false</c>.</value>
        bool InDestination { get; }

        /// <summary>
        /// Gets a value indicating whether [in destination only].
        /// </summary>
        /// <value><c>true</c> if [in destination only]; otherwise, <c>false</c>.</value>
        bool InDestinationOnly { get;}

        /// <summary>
        /// Gets a value indicating whether [in master].
        /// </summary>
        /// <value><c>true</c> if [in master]; otherwise, <c>false</c>.</value>
        bool InMaster { get;}

        /// <summary>
        /// Gets a value indicating whether [in master only].
        /// </summary>
        /// <value><c>true</c> if [in master only]; otherwise, <c>false</c>.</value>
        bool InMasterOnly { get;}

        /// <summary>
        /// Gets a value indicating whether [in source].
        /// </summary>
        /// <value><c>true</c> if [in source]; otherwise, <c>false</c>.</value>
        bool InSource { get;}

        /// <summary>
        /// Gets a value indicating whether [in source only].
        /// </summary>
        /// <value><c>true</c> if [in source only]; otherwise, <c>false</c>.</value>
        bool InSourceOnly { get;}

        /// <summary>
        /// Gets a value indicating whether [in target].
        /// </summary>
        /// <value><c>true</c> if [in target]; otherwise, <c>false</c>.</value>
        bool InTarget { get;}

        /// <summary>
        /// Gets a value indicating whether [in target only].
        /// </summary>
        /// <value><c>true</c> if [in target only]; otherwise, <c>false</c>.</value>
        bool InTargetOnly { get;}

        /// <summary>
        /// Gets a value indicating whether this <see cref="IDiffer"/> is "InMasterOnly" or in "InDestinationOnly" or "InTargetOnly" or "InSourceOnly".
        /// </summary>
        /// <value><c>true</c> if "InMasterOnly" or in "InDestinationOnly" or "InTargetOnly" or "InSourceOnly"; otherwise, <c>false</c>.</value>
        bool OneSide { get; } 
    }
}
