/*
 * Exception that pairs an OperationResult code with a message built in the invariant culture from
 * the code and the caller's text. The code stays available through ErrorResult after construction.
 */
using SelsaRen.Common.SCC.Enums;
using System;
using System.Globalization;


namespace SelsaRen.Common.SCC
{
    internal class InvalidSccOperationException : SystemException
    {
        private OperationResult errorResult;


        // ----------------------------------------------------------------------------------------
        #region Constructors


        public InvalidSccOperationException(OperationResult errorResult, string errorMessage) :
            base(string.Format(CultureInfo.InvariantCulture, "Exception {0} occured performing operation: {1}", errorResult, errorMessage))
        {
            this.errorResult = errorResult;
        }
        #endregion Constructors

        // ----------------------------------------------------------------------------------------
        #region Properties


        public OperationResult ErrorResult
        {
            get { return errorResult; }
            // The setter can change the code after construction, while Message keeps the code it
            // was built with.
            set { errorResult = value; }
        }
        #endregion Properties
    }
}
