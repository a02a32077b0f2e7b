/*
 * Holds six independent boolean flags for HTML output options. Each property reads and writes its
 * backing field with no checks or linked changes. The constructor calls Reset, so a new instance
 * starts from the same defaults that Reset restores later.
 */
using System;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Formatter serialization stores the private fields, not the properties, and deserialization
    /// skips the constructor, so the saved flag values come back as stored rather than as Reset
    /// defaults.
    /// </summary>
    [Serializable]
    public class HtmlOptions
    {
        bool filterSelection;
        bool resultErrors;
        bool resultFailed;
        bool resultIgnored;
        bool resultPassed;
        bool selectionAll;

        public HtmlOptions()
        {
            // The defaults live only in Reset, so editing Reset changes both fresh instances and
            // later resets.
            Reset();
        }

        public bool FilterSelection
        {
            get
            {
                return filterSelection;
            }
            set
            {
                filterSelection = value;
            }
        }
        public bool ResultErrors
        {
            get
            {
                return resultErrors;
            }
            set
            {
                resultErrors = value;
            }
        }
        public bool ResultFailed
        {
            get
            {
                return resultFailed;
            }
            set
            {
                resultFailed = value;
            }
        }
        public bool ResultIgnored
        {
            get
            {
                return resultIgnored;
            }
            set
            {
                resultIgnored = value;
            }
        }
        public bool ResultPassed
        {
            get
            {
                return resultPassed;
            }
            set
            {
                resultPassed = value;
            }
        }
        public bool SelectionAll
        {
            get
            {
                return selectionAll;
            }
            set
            {
                selectionAll = value;
            }
        }

        /// <summary>
        /// After a reset only SelectionAll and ResultFailed are true and the other four flags are
        /// false.
        /// </summary>
        public void Reset()
        {
            this.filterSelection = false;
            this.selectionAll = true;
            this.resultFailed = true;
            this.resultPassed = false;
            this.resultErrors = false;
            this.resultIgnored = false;
        }
    }
}
