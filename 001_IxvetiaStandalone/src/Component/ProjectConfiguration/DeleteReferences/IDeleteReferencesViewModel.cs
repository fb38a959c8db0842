/*
 * Contract for a view model that is initialised asynchronously with a set of tree elements. It
 * then exposes the elements to delete and the attributes to delete or change, each attribute
 * paired with a string, plus a boolean result.
 */
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences
{
  using System.Threading.Tasks;

  using Ixvetia.Shared.XmlAdapter;
  using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

  public interface IDeleteReferencesViewModel
  {
    #region Public Properties

    List<System.Tuple<XmlTreeModelElement, string>> AttributesToDelete { get; }

    List<System.Tuple<IXmlAttribute, string>> ChangedAttributes { get; }

    HashSet<XmlTreeModelElement> ElementsToDelete { get; }

    bool Result { get; }

    bool IsWindow { get; }
    #endregion
    #region Public Methods

    Task Init(HashSet<XmlTreeModelElement> elements);
    #endregion Public Methods
  }
}
