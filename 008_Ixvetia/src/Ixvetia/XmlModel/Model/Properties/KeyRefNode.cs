/*
 * A key reference constraint that also records Refer, the name of the key it points to; ToString
 * adds it after the constraint name.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System.Collections.ObjectModel;

    public class KeyRefNode : KeyNodeBase
    {
        private string _refer = string.Empty;

        public KeyRefNode(string name, string refer, string selectorXPath, Collection<string> fieldXPath) : base(
            name, selectorXPath, fieldXPath)
        {
            _refer = refer;
        }

        public string Refer
        {
            get { return _refer; }
        }

        public override string ToString()
        {
            return string.Format("{0} - Refer: {1}", base.ToString(), Refer);
        }
    }
}
