using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Abstract implementation of an algorithm for creating an <see cref="Element" />.
    /// </summary>
    public abstract class ElementCreator : ElementAlgorithm
    {
        /// <summary>
        /// Creates an element representing the serialization of a particular object.
        /// </summary>
        /// <param name="ssisObject">The object that gets represented by the returned <see cref="Element" />.</param>
        /// <param name="type">The <see cref="Type" /> of the object.</param>
        /// <returns>An <see cref="Element" /> representing the serialization of a particular object.</returns>
        public virtual Element CreateElement(object ssisObject, Type type)
        {
            // The default element carries only the version; subclasses return richer elements such
            // as NamedElement for named objects.
            return new Element(this.Version);
        }

        /// <summary>
        /// Initializes an instance of the <see cref="ElementCreator" /> class.
        /// </summary>
        protected ElementCreator(SsisVersion version) : base(version)
        {
        }
    }
}
