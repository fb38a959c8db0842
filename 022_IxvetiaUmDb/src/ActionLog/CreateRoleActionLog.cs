/*
 * Records the creation of a role within an application and stores the role and application names.
 * ToString lists the role first, even though the constructor takes the application name first.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateRoleActionLog : BaseActionLog
    {
        public string RoleName { get; private set; }

        public string ApplicationName { get; private set; }

        public CreateRoleActionLog(string applicationName, string roleName)
        {
            ApplicationName = applicationName;
            RoleName = roleName;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Create role | Name: {0}| Application: {1}", null), RoleName,  ApplicationName);
        }
    }
}
