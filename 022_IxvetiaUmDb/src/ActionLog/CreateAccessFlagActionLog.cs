/*
 * Records the creation of an access flag for an application. The constructor stores the flag name
 * and the application's name and GUID, and ToString renders them through a localised template.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateAccessFlagActionLog : BaseActionLog
    {
        public string ApplicationGuid { get; private set; }

        public string ApplicationName { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Arguments run application GUID, application name, then flag name, which is not the order
        /// ToString displays them in.
        /// </summary>
        public CreateAccessFlagActionLog(string applicationGUID, string applicationName, string name)
        {
            ApplicationName = applicationName;
            ApplicationGuid = applicationGUID;
            Name = name;
        }

        public override string ToString()
        {
            // {0} is the flag name, {1} the application name and {2} its GUID, so the GUID appears
            // in parentheses after the application name.
            return String.Format(GlobalisationHelper.LocaliseString("Create access flag | Name: {0}| Application: {1}({2})", null), Name,  ApplicationName, ApplicationGuid);
        }
    }
}
