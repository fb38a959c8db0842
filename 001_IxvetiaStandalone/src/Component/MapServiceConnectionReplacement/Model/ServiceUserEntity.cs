namespace Ixvetia.Standalone.Component.MapServiceConnectionReplacement.Model
{
    using System.Collections.Generic;
    using Caliburn.Micro;
    using Ixvetia.Shared.XmlAdapter;

    /// <summary>
    /// Represents a combination of the url and the user that created the entry
    /// </summary>
    public class ServiceUserEntity : Screen
    {
        /// <summary>
        /// Url and user as text
        /// </summary>
        public string ServerAndUser
        {
            get;
            set;
        }

        /// <summary>
        /// Is this entry selected by the user
        /// </summary>
        public bool IsSelected
        {
            // Plain auto-property: setting it raises no property-change notification, although the
            // class derives from Screen.
            get;
            set;
        }

        /// <summary>
        /// List of element item
        /// </summary>
        public List<IXmlElement> Elements
        {
            get;
            set;
        }
    }
}
