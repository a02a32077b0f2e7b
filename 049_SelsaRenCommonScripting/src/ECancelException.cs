using System;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Cancel exception
    /// </summary>
    public class ECancelException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ECancelException"/> class.
        /// </summary>
        public ECancelException() : base(Resources.CANCEL)
        {
        }
    }
}
