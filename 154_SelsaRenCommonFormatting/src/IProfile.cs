/*
 * Declares the contract for a named profile that can save itself.
 */
using SelsaRen.Common.Helpers.CrossGridHelper;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting
{
    public interface IProfile
    {
        string Name { get; set; }
        void Save();
    }
}
