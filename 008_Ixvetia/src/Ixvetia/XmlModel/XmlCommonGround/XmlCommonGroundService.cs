/*
 * Keeps a shared common-ground document in step with the XML documents of several opened projects.
 * LoadProjects fills OpenedProjects and drops any file that failed to load.
 * SynchroniseToCommonGround first pushes edits made to the common ground since the last pass back
 * to the linked project elements. It then refills the element connection store, merges the
 * projects into the common ground, stores a snapshot for the next pass and raises
 * CommonGroundHasBeenSynchronised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.FastProjectLoader;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlCommonGround.Model;
using Ixvetia.XmlModel.XmlCommonGround.Service;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.XmlCommonGround {
  public class XmlCommonGroundService : IXmlCommonGroundService {
    public delegate void SynchronisedDelegate(XmlCommonGroundService service, SynchroniseXmlResult result);

    public event SynchronisedDelegate CommonGroundHasBeenSynchronised;

    public XmlSynchronisationService XmlSynchronisationService { get { return xmlSynchronisationService; } }
    private readonly XmlSynchronisationService xmlSynchronisationService = new XmlSynchronisationService();

    private XmlSynchroniseToDocumentsService XmlSynchroniseToDocumentsService { get { return xmlSyncToDocsService; } }
    private readonly XmlSynchroniseToDocumentsService xmlSyncToDocsService = new XmlSynchroniseToDocumentsService();

    public BralemexSchema BralemexSchema { get; private set; }

    public IXmlDocument Document { get; private set; }

    public List<IProjectConfiguration> OpenedProjects { get; set; } = new List<IProjectConfiguration>();

    public XmlCommonGroundService() {
    }

    public void Initialise(BralemexSchema schema) {
      BralemexSchema = schema;

      // The common ground starts as one empty element named by
      // BralemexSchemaConstants.ELEMENT_SYNXML.
      Document = new BralemexSchemaProjectService().LoadDocument(schema, "<" + BralemexSchemaConstants.ELEMENT_SYNXML + " />", null);
    }

    public SynchroniseXmlResult SynchroniseToCommonGround(bool isFirstTime) {
      // Locking on the synchronisation service keeps overlapping calls of this overload apart; the
      // list overload takes no lock when called directly.
      lock(XmlSynchronisationService) {
        if (OpenedProjects == null) {
          return null;
        }
        // Projects without a model or XML document are skipped instead of failing the pass.
        var currentProjectXmls = OpenedProjects.Select(p => p.XmlModel?.XMLDocument).Where(d => d != null).ToList();

        return SynchroniseToCommonGround(isFirstTime, currentProjectXmls);
      }
    }

    /// <returns>null if there are no documents</returns>
    /// <exception cref="XmlSchemaException"></exception>
    public SynchroniseXmlResult SynchroniseToCommonGround(bool isFirstTime, List<IXmlDocument> documents) {
      if (documents == null) {
        throw new XmlSchemaException(String.Format(Resources.XML_SCHEMA_CHANGED_PAGE_REFRESH_ERROR, GetType()));
      }
      if (documents.Count == 0) {
        return null;
      }
      // Every document must share the root name of the first one; for example, roots named A, A
      // and B throw.
      if (documents.Count > 0 && !documents.All(d => String.Equals(d.DocumentElement?.Name, documents.FirstOrDefault()?.DocumentElement?.Name))) {
        throw new XmlSchemaException(String.Format(Resources.TOP_LEVEL_ELEMENT_NAMES_MUST_BE_THE_SAME, GetType()));
      }
      if (Document == null) {
        // This is reached only if Initialise was not called; the common ground then takes the
        // projects' root name.
        Document = new XmlDocument("<" + documents.FirstOrDefault().DocumentElement.Name + " />");
      }

      var result = new SynchroniseXmlResult() {
        Document = Document
      };

      // This runs before the rebuild, so the comparison with the previous snapshot sees edits made
      // to the common ground itself and not content merged in from the projects.
      xmlSyncToDocsService.HandleDifferencesSinceLast(Document, documents, xmlSynchronisationService.ElementConnectionStore, result);

      // This starts empty on every pass and is handed to the merge below.
      List<IXmlElement> alreadyLinked = new List<IXmlElement>();
      xmlSynchronisationService.FILL_CONNECTION_STORE(Document.DocumentElement, documents.Select(d => d.DocumentElement).ToList());

      xmlSynchronisationService.SynchroniseToCommonGround(Document.DocumentElement, alreadyLinked, documents.Select(d => d.DocumentElement).ToList(), result);

      // The snapshot is a deep clone, so later edits to Document leave the baseline for the next
      // comparison unchanged.
      xmlSyncToDocsService.SetLastDocument(new XmlDocument(Document.DocumentElement.CloneNode(true)));

      if (isFirstTime) {
        // On the first pass only the root is reported, which replaces any elements collected by
        // the replay.
        result.NeedsChanges = new List<IXmlElement>() { Document.DocumentElement };
      }
      CommonGroundHasBeenSynchronised?.Invoke(this, result);

      return result;
    }

    public bool LoadProjects(IXsdModelBase xsdModel, List<string> absolutePaths, INotificationService notificationService, ConfigurationProfile configurationProfile) {
      var filesThatDidNotOpen = new List<string>();
      // Each call starts from an empty project list, and every path gets its own database and
      // loader.
      OpenedProjects.Clear();
      foreach (var absolutePath in absolutePaths) {
        ProjectConfigurationDatabase db = new ProjectConfigurationDatabase(new EmptyConnectorInformationDecorator());
        db.SetXsdModel(xsdModel);
        MultiProjectLoader modelOperation = new MultiProjectLoader();
        // LoadProject adds each project that loads, while HandleError records each failing path so
        // it can be removed below.
        modelOperation.LoadProjectOrApplicationConfiguration(notificationService, configurationProfile, db, LoadProject, (d, e) => HandleError(d, notificationService, e, filesThatDidNotOpen), false, absolutePath);
      }
      filesThatDidNotOpen.ForEach(d => {
        // This removes any project whose AbsolutePath matches a failed path, in case it was added
        // before the failure.
        OpenedProjects.Remove(OpenedProjects.FirstOrDefault(p => String.Equals(p.AbsolutePath, d)));
      });
      if (filesThatDidNotOpen.Count > 0) {
        notificationService.ShowNotificationByMessage(NotificationType.Warning, String.Format(GlobalisationHelper.LocaliseString(Resources.UNABLE_TO_OPEN_X_PROJECTS, null), String.Join(Environment.NewLine, filesThatDidNotOpen.Select(p => Path.GetFileNameWithoutExtension(p)))), false, false);
      }
      // The result is true only when at least two projects are open; for example, one path that
      // loads gives false.
      return OpenedProjects.Count > 1;
    }

    private void LoadProject(IProjectConfiguration model) {
      OpenedProjects.Add(model);
    }

    private void HandleError(string absolutePath, INotificationService notificationService, Exception e, List<string> filesThatDidNotOpen) {
      filesThatDidNotOpen.Add(absolutePath);
      notificationService.ShowNotificationByException(NotificationType.Warning, e);
    }
  }
}
