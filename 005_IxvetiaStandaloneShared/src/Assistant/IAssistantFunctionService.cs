using System.Collections.Generic;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Shared.Assistant
{
    /// <summary>
    /// Operations the assistant uses to drive the project tree, the ribbon and the open
    /// configuration while it guides the user.
    /// </summary>
    public interface IAssistantFunctionService
    {
        /// <summary>
        /// Reveal a XML element in the tree
        /// </summary>
        /// <param name="target">IXmlElement that needs to be shown</param>
        /// <param name="attributes">Attributes that needs to be shown</param>
        /// <param name="highlight">When true, signal to highlight the element and possible attributes</param>
        /// <param name="isOnlyHighlightAttributes">When true, only the target attributes will be highlight, otherwise the whole surface of element will be highlight</param>
        /// <param name="previouslyShownBasePath">The path of element where the filter was done</param>
        /// <param name="previouslyShownBaseKey">Handle to manage the collection, containing the filtered result</param>
        /// <param name="filterText">The potential filter text to set on someone case, this mean country code</param>
        void ShowElementInTree(IXmlElement target, List<string> attributes, bool highlight = true, bool isOnlyHighlightAttributes = false, string previouslyShownBasePath = null, string previouslyShownBaseKey = null, string filterText = null);
        
        /// <summary>
        /// Function to open the ProjectConfiguration ribbon property context on a node
        /// </summary>       
        void RibbonEditMenuShow(string key);

        /// <summary>
        /// The item currently active in the host; typed as object, so callers must check its type
        /// before use.
        /// </summary>
        object ActiveItem { get; }
        
        IEventAggregator EventAggregator { get;  }
        
        INotificationService NotificationService { get; }

        ConfigurationProfile ConfigurationProfile { get; }

        /// <summary>
        /// Shows the given assistant; HideAssistant removes it again.
        /// </summary>
        void ShowAssistant(AssistantViewModel assistant);

        void HideAssistant();
        
        /// <summary>
        /// Open a context menu of an element
        /// </summary>
        /// <param name="elementName">Name of element</param>
        void OpenContextMenu(string elementName, List<string> subElementIds);
        
        /// <summary>
        /// Returns the value of the name attribute from the identified element
        /// </summary>
        string GetElementName(string elementPath);

        /// <summary>
        /// Returns if profile config are the same
        /// </summary>
        bool IsOpenProjectConfiguration(IProjectConfiguration projectConfiguration);

        /// <summary>
        /// Lets the assistant see whether the open configuration currently has validation errors
        /// before it continues.
        /// </summary>
        bool HasValidationErrors { get; }

        IProjectConfiguration ProjectConfig { get; }

        /// <summary>
        /// Returns the about the presence of one or more specific attributes in a target element
        /// </summary>
        /// <param name="highlight">When true, signal to highlight the element and possible attributes</param>
        /// <param name="isOnlyHighlightAttributes">When true, only the target attributes will be highlight, otherwise the whole surface of element will be highlight</param>
        /// <param name="basePath">The path of element where the filter was done</param>
        /// <param name="baseKey">Handle to manage the collection, containing the filtered result</param>
        bool HighlightElementInTree(string elementXPath, List<string> attributes,
            bool highlight = true, bool isOnlyHighlightAttributes = false, string basePath = null, string baseKey = null);

        /// <summary>
        /// Disable Assistant Commands in the Ribbon bar
        /// </summary>
        void LockRibbonBar();

        /// <summary>
        /// Enable all of the buttons of the Ribbon bar
        /// </summary>
        void UnlockAll();

        /// <summary>
        /// Disable Ribbon and treeview interactions
        /// </summary>
        void LockRibbonBarAndTreeView();
    }
}
