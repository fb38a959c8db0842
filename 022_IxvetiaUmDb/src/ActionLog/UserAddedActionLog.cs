/*
 * Records that a user was created, keeping only the username. ToString wraps the username in
 * single quotes inside a localised message.
 */
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class UserAddedActionLog : BaseActionLog
    {
        public string Username { get; private set; }
       
        public UserAddedActionLog(string userName)
        {
           Username = userName;
        }
        
        public override string ToString()
        {
            return string.Format(GlobalisationHelper.LocaliseString("Created user '{0}'", null), Username);
        }
    }
}
