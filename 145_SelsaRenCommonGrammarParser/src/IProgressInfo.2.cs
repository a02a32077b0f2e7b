namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Defines a common interface for the information about progress of some operation.
  /// </summary>
  /// <since>3.0.1</since>
  public interface IProgressInfo 
  {
    #region Properties

    /// <summary>
    /// Gets or sets whether process stop is required.
    /// </summary>
    /// <since>3.0.1</since>
    bool StopNeeded { get; set; }

    #endregion 

    #region Methods

    /// <summary>
    /// Sets the page text.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <since>3.0.1</since>
    void SetText(string text);

    /// <summary>
    /// Sets the minimum value of current progress.
    /// </summary>
    /// <param name="minValue">The min value.</param>
    /// <since>3.0.1</since>
    void SetMin(int minValue);

    /// <summary>
    /// Sets the maximum value of current progress.
    /// </summary>
    /// <param name="maxValue">The max value.</param>
    /// <since>3.0.1</since>
    void SetMax(int maxValue);

    /// <summary>
    /// Sets the progress to specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <since>3.0.1</since>
    void SetTo(int value);

    /// <summary>
    /// Increments the progress value by 1.
    /// </summary>
    /// <since>3.0.1</since>
    void Inc();

    #endregion
  }
}
