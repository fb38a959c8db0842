/*
 * Marks that a database snapshot was created. It carries no data of its own beyond the inherited
 * CreationDate.
 */
using log4net;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb.ActionLog
{
    public class ImportActionLog : BaseActionLog
    {
        public ImportActionLog()
        {
        }

        public override string ToString()
        {
            return string.Format(GlobalisationHelper.LocaliseString("DbSnapshot created", null));
        }
    }
}
