using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
  /// <summary>
  /// IComparable is implemented so hint collections can be ordered.
  /// </summary>
  public interface IHint : IComparable
  {
    /// <summary>String that shows in popup hints drop down list.</summary>
    string DisplayName { get; }

    /// <summary>Summary info that shows in popup hints summary info tool tip.</summary>
    string Description { get; }

    /// <summary>Summary info that shows in popup hints summary info tool tip with other description placeholder.</summary>
    string FullDescription { get; }

    /// <summary>Indicate if hint has child hints that can be shown.</summary>
    bool HasChilds { get; }

    /// <summary>Indicate if hint has child hints, among them are that can't be shown.</summary>
    bool HasChildsFiltered { get; }

    /// <summary>Indicate whether child hints are loaded.</summary>
    bool ChildsAreLoaded { get; }

    /// <summary>Indicates whether hint is manually added by user.</summary>
    bool IsManuallyAdded { get; }

    /// <summary>
    /// Indicate whether or not script that checked in ShowSQLTextPanel property was loaded.
    /// </summary>
    bool ObjectScriptIsLoaded { get; }

    /// <summary>
    /// Script that checked in ShowSQLTextPanel property.
    /// </summary>
    string ObjectScript { get; }

    /// <summary>
    /// ObjectScript is in HTML format already.
    /// </summary>
    bool ObjectScriptInHtml { get; }

    /// <summary>
    /// Indicate if hint can be show in IntelliType window on Hints page.
    /// </summary>
    bool ShowScript { get; }

    /// <summary>
    /// Fire event after childs are loaded.
    /// </summary>
    event EventHandler OnFinishChildsLoading;

    /// <summary>
    /// Source style of the hint. Default is the plain metadata hint.
    /// </summary>
    HintStyle HintStyle { get; }

    /// <summary>
    /// Settable so the category can be reassigned after the hint is created.
    /// </summary>
    HintType HintType { get; set; }

    //hint support idea to loads childs lazily and have more performance
    // But for custom hints we need an items as they are. So when for HintCollection childs list returns by childs indexing - the first call for BeginChildsLoading is executed.
    //                                            We need DefaultHintCollection to avoid BeginChildsLoading calls and return childs it has.
    /// <summary>
    /// Begin async load of childs in the backgroud.
    /// When finish - trigger OnFinishChildsLoading event
    /// </summary>
    void BeginChildsLoading();

    /// <summary>
    /// Returns child hints.
    /// </summary>
    IEnumerable<IHint> GetChilds(HintCollection hintCollection = null);

    /// <summary>
    /// Returns priority value to sorting hints in hint collection.
    /// </summary>
    int GetSortPriority(HintCollection hintCollection);

    /// <summary>
    /// Prefix test on the display name. Implementations decide whether the comparison ignores case.
    /// </summary>
    bool GetDisplayNameStartsWith(string value);

    /// <summary>
    /// Whether the hint is shown with a check box in the given collection.
    /// </summary>
    bool GetHasCheckBox(HintCollection hintCollection);

    /// <summary>Hint unique identifier.</summary>
    int Id { get; }

    /// <summary>
    /// For managing a direct parent hint.
    /// </summary>
    IHint Parent { get; }

    /// <summary>
    /// Free slot for caller data. The hint itself does not read it.
    /// </summary>
    object Tag { get; set; }
  }
}
