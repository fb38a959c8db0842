/*
 * Records a password change for a user, keeping only the username; no password value is stored.
 * ToString shows the name in quotes inside a localised message.
 */
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class UserPasswordChangedActionLog : BaseActionLog
    {
        public string Username { get; private set; }
       
        public UserPasswordChangedActionLog(string userName)
        {
           Username = userName;
        }
        
        public override string ToString()
        {
            return string.Format(GlobalisationHelper.LocaliseString("Password for user '{0}' changed", null), Username);
        }
    }
}
