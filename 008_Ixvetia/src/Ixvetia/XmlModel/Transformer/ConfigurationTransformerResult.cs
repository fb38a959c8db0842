using System.Collections.Generic;


namespace Ixvetia.XmlModel.Transformer
{
    /// <summary>
    /// Stores the result of a configuration transformation
    /// </summary>
    public class ConfigurationTransformerResult
    {
        /// <summary>
        /// Gets or sets the messages that arised during the transformation
        /// </summary>
        public List<ConfigurationTransformerMessage> Messages { get; set; }

        /// <summary>
        /// Gets or sets whether the configuration has changed
        /// </summary>
        public bool HasChanges { get; set; }

        /// <summary>
        /// Creates a result for a configuration transformation
        /// </summary>
        public ConfigurationTransformerResult()
        {
            // Starts with an empty message list and no changes, so a transformer that returns
            // early reports nothing and changes nothing.
            this.Messages = new List<ConfigurationTransformerMessage>();
            this.HasChanges = false;
        }
    }
}
