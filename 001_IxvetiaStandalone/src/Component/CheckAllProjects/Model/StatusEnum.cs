namespace Ixvetia.Standalone.Component.CheckAllProjects.Model
{
  /// <summary>
  /// Class for enumerations in the view.
  /// </summary>
  public enum StatusEnum
  {
    /// <summary>
    /// The explicit values fix each status's number, so reordering the members does not change
    /// them.
    /// </summary>
    MUST_BE_TRANSFORMED = 0,
    LOADING = 1,
    OK = 2,
    ERROR = 3,
    /// <summary>
    /// A locked project is never touched by the repair service, which only sets OK.
    /// </summary>
    LOCKED = 4
  }
}
