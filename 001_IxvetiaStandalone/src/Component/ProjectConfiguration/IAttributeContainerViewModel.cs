/*
 * Contract for a view model around one attribute, exposing its names, required flag and group
 * data, with methods to refresh the group properties and reload the attribute.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System.ComponentModel;

    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.XmlModel;
    

    public interface IAttributeContainerViewModel
    {
        #region Public Properties

        string AttributeName { get; }

        string Name { get; }

        bool IsRequired { get; }

        string GroupName { get; }

        bool IsFirstGroupName { get; }
        #endregion Public Properties

        #region Public Methods
        void UpdateGroupProperties();

        void ReloadAttribute();
        #endregion Public Methods
    }
}
