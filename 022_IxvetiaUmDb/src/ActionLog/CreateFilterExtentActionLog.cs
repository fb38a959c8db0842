/*
 * Records the creation of a filter extent, keeping only its name. ToString places that name after
 * the "Name:" label in a localised summary line.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateFilterExtentActionLog : BaseActionLog
    {
        public string Name { get; private set; }

        public CreateFilterExtentActionLog(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Create filter extent | Name: {0}", null), Name);
        }
    }
}
