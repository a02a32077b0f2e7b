/*
 * Serializable record holding only a trigger's name, as listed in TableViewModel.Triggers.
 */
using System;

namespace DependencyExplorer.Model.Database_Model
{
    [Serializable]
    public class TriggerModel
    {
        private string m_name;

        public string Name {
            get { return m_name; }
            set { m_name = value; }
        }
    }
}
