/*
 * Pairs a hint collection action type with an optional ManualResetEvent and closes that event when
 * the action is disposed.
 */
using System;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    class HintCollectionAction:IDisposable
    {
        private readonly HintCollectionActionType m_actionType;
        private ManualResetEvent m_manualResetEvent;

        public HintCollectionAction(HintCollectionActionType actionType)
        {
            m_actionType = actionType;
        }

        public HintCollectionAction(HintCollectionActionType actionType, ManualResetEvent manualResetEvent)
        {
            m_actionType = actionType;
            // From here on the action owns the event passed in, and Dispose closes it.
            m_manualResetEvent = manualResetEvent;
        }

        public HintCollectionActionType ActionType
        {
            get { return m_actionType; }
        }

        internal ManualResetEvent ManualResetEvent
        {
            get { return m_manualResetEvent; }
            set { m_manualResetEvent = value; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            // Closing the event and clearing the field means a repeated Dispose does nothing
            // further; a call with disposing false leaves the event untouched.
            if (disposing && ManualResetEvent != null)
            {
                ManualResetEvent.Close();
                m_manualResetEvent = null;
            }
        }


        
    }
}
