/*
 * Records that an application was created, keeping only its name. ToString inserts that name into
 * a localised one-line summary, and the inherited CreationDate gives the time.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateApplicationActionLog : BaseActionLog
    {
        public string ApplicationName { get; private set; }

        public CreateApplicationActionLog(string applicationName)
        {
            ApplicationName = applicationName;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Create application | Name: {0}", null), ApplicationName);
        }
    }
}
