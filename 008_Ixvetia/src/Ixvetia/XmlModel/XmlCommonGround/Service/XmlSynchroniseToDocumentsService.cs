/*
 * Replays edits made to the common-ground document since the last pass onto the project elements
 * linked to it. After each pass the caller stores a snapshot through SetLastDocument. The next
 * pass compares the current document with that snapshot and applies each resulting action to every
 * connection-store key whose value the action matches. Elements the actions change are collected
 * in the result.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround.Model;
using Ixvetia.XmlModel.XmlDifference;
using Ixvetia.XmlModel.XmlDifference.Model;

namespace Ixvetia.XmlModel.XmlCommonGround.Service {
  public class XmlSynchroniseToDocumentsService {
    private readonly XmlDifferenceService xmlDifferenceService = new XmlDifferenceService();

    public IXmlDocument LastDocumentDocument { get; private set; }

    internal void SetLastDocument(XmlDocument document) {
      LastDocumentDocument = document;
    }

    private List<BaseAction> AnalyseChanges(IXmlDocument currentDocument) {
      var result = new List<BaseAction>();
      // Before any snapshot exists, as on the first pass, there is nothing to compare and no
      // action runs.
      if (LastDocumentDocument != null) {
        xmlDifferenceService.CompareXml(LastDocumentDocument.DocumentElement, currentDocument.DocumentElement).ForEach(a => result.Add(a));
      }
      return result;
    }

    public void HandleDifferencesSinceLast(IXmlDocument currentDocument, List<IXmlDocument> documents, IDictionary<IXmlElement, IXmlElement> elementConnectionStore, SynchroniseXmlResult result) {
      foreach (var item in AnalyseChanges(currentDocument)) {
        // Distinct stops a key that is listed under several matching entries from having the same
        // action applied twice.
        elementConnectionStore.Where(c => item.MatchesElement(c.Value)).Select(c => c.Key).Distinct().ToList().ForEach(d => {
          item.DoActionGetChangedElements(d).ForEach(i => result.NeedsChanges.Add(i));
        });
      }
    }
  }
}
