/*
 * Pairs a staging server with a production server for a map service. Only the production value is
 * lowercased on set, so "GeoSrv" becomes "geosrv", while null stays null.
 */
using Ixvetia.Shared.Helper.BubbleScrollEventExtension;

namespace Ixvetia.UmDb.Model
{
    public class MapServiceParameter : IBubbleScrollEventOverwriter
    {
        private string serverStaging;

        public string ServerStaging
        {
            get { return serverStaging; }
            set { serverStaging = value; }
        }

        public string _ServerProduction;

        public string ServerProduction
        {
            get { return _ServerProduction; }
            set { _ServerProduction = value?.ToLower(); }
        }
        
    }
}
