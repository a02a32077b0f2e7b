namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Base abstract class for algorithms which creates element from object
    /// </summary>
    public abstract class ElementCreator : ElementAlgorithm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElementCreator"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        protected ElementCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Creates element
        /// </summary>
        /// <param name="ssisObject"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        /// <remarks>In general, this method is called from <see cref="SsisElementLoadingEngine"/> private method CreateElement with parameters: obj, type.</remarks>
        public virtual Element CreateElement(object ssisObject, System.Type type)
        {
            // Default for objects that need no name; subclasses return NamedElement when the
            // object has a name.
            return new Element(Version);
        }
    }
}
