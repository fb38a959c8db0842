/*
 * Mutable holder for a tool's Name and Id; BaseRibbonSet.AddTool sets only Name, leaving Id null,
 * and tools are matched by Name alone.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.RibbonSets
{
    public class Tool
    {
        private string _name;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        private string _id;
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
    }
}
