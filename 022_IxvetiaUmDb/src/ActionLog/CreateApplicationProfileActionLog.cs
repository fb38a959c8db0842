/*
 * Records the creation of an application profile, identified only by the application name passed
 * to the constructor. ToString formats that name into a localised summary line.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateApplicationProfileActionLog : BaseActionLog
    {
        public string ApplicationName { get; private set; }

        public CreateApplicationProfileActionLog(string applicationName)
        {
            ApplicationName = applicationName;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Create application profile | Name: {0}", null), ApplicationName);
        }
    }
}
