/*
 * Two plain settable flags with no logic; both start false.
 */
namespace SelsaRen.Common.Documenter.Internal.Options
{
    class OptionalItems
    {
        public bool ShowDefaultOwner { get; set; }

        public bool ShowWordToc { get; set; }
    }
}
