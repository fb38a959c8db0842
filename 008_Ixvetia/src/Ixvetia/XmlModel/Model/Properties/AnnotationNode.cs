/*
 * Holds one parsed schema annotation: whether it is app info or documentation, its trimmed source,
 * its language and the joined text of its content nodes. All values are set in the constructor,
 * and Source and Language return the stored fields through the internal getters.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System.Collections.ObjectModel;
    using System.Xml;

    public class AnnotationNode
    {
        #region AnnotationType enum

        public enum AnnotationType
        {
            AppInfo,
            Documentation
        }

        #endregion

        private readonly string _content = string.Empty;

        private readonly AnnotationType _type;
        private          string         _language = string.Empty;
        private          string         _source;

        public AnnotationNode(AnnotationType type, string language, string source, Collection<XmlNode> content)
        {
            _type = type;
            _source = source == null ? null : source.Trim();
            // The text of each content node is appended in order with no separator, so nodes "ab"
            // and "cd" give "abcd"; a null collection leaves Content as the empty string.
            if (content != null)
                foreach (var xmlNode in content)
                    _content += xmlNode.InnerText;
            _language = language;
        }

        public AnnotationType TypeOfAnnotation
        {
            get { return _type; }
        }

        public string Content
        {
            get { return _content; }
        }

        public string Source => GetSource();

        public string Language => GetLanguage();

        internal string GetSource()
        {
            return _source;
        }

        internal string GetLanguage()
        {
            return _language;
        }

        public override string ToString()
        {
            return string.Format("{0} - Content: {1} - Source: {2}", _type, _content, GetSource());
        }
    }
}
