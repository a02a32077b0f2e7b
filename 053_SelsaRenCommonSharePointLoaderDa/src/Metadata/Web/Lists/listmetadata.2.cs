/*
 * Enumerations for list calculation options, default item opening, draft visibility, and the page
 * types of forms and views.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists
{
    public enum CalculationOptions
    {
      None = 0,
      PreserveEmptyValues = 1,
      StrictTypeCoercion = 2,
    }

    public enum DefaultItemOpen
    {
      PreferClient = 0,
      Browser = 1,
    }

    public enum DraftVisibilityType
    {
      Reader = 0,
      Author = 1,
      Approver = 2,
    }

    public enum PAGETYPE
    {
      /// <summary>
      /// PAGE_INVALID is -1 and PAGE_MAXITEMS is 11, one past PAGE_SOLUTIONFORM, so the other page
      /// values run from 0 to 10.
      /// </summary>
      PAGE_INVALID = -1,
      PAGE_DEFAULTVIEW = 0,
      PAGE_NORMALVIEW = 1,
      PAGE_DIALOGVIEW = 2,
      PAGE_VIEW = 3,
      PAGE_DISPLAYFORM = 4,
      PAGE_DISPLAYFORMDIALOG = 5,
      PAGE_EDITFORM = 6,
      PAGE_EDITFORMDIALOG = 7,
      PAGE_NEWFORM = 8,
      PAGE_NEWFORMDIALOG = 9,
      PAGE_SOLUTIONFORM = 10,
      PAGE_MAXITEMS = 11,
    }
}
