/*
 * These are constant strings only, with no logic. Callers either pass a constant to the
 * localisation helpers or join it with names and messages. C# copies const values into each caller
 * at compile time, so a changed value shows up only in assemblies rebuilt against it. Being
 * internal, the constants reach only this assembly and the test assemblies named by
 * InternalsVisibleTo.
 */
namespace Ixvetia.UmDb.Resources
{
    /// <summary>
    /// Texts of the staging, cleanup and user synchronisation jobs. A member whose value is its own
    /// name is a localisation key (GlobalisationHelper.LocaliseString, ShowNotificationByMessageKey);
    /// the others are put into messages as they are.
    /// </summary>
    internal static class Resource
    {
        internal const string ACTION = "ACTION";
        internal const string ACTION3 = "ACTION3";
        internal const string BUILDGENERALCLEANUPMAPSERVICE = "BUILDGENERALCLEANUPMAPSERVICE";
        internal const string BUILDGENERALDELETELAYERS = "BUILDGENERALDELETELAYERS";
        internal const string BUILDGENERALDELETEMAP = "BUILDGENERALDELETEMAP";
        internal const string BUILDGENERALMAPCOMPLETE = "BUILDGENERALMAPCOMPLETE";
        /// <summary>
        /// This is a fragment: the trailing colon and space leave room for the template name that
        /// follows.
        /// </summary>
        internal const string BUILDGENERALMAPREMOVE = "Removing template from the map: ";
        internal const string BUILDGENERALMAPREMOVEMAP = "BUILDGENERALMAPREMOVEMAP";
        internal const string COULDNOTRETRIEVEMAPS = "Could not retrieve the maps: ";
        internal const string COULDNTRETRIEVELAYERS = "Could not retrieve the layers: ";
        internal const string DOTINSTRING = ".";
        internal const string ERR = "ERR";
        internal const string ERRDELETETABLE = "Error while deleting layer ";
        internal const string ERRGEOCOPY = "Error while copying the user management database: ";
        internal const string ERRLAYERSDELETE = "Error while deleting the layers of map ";
        internal const string ERRMAPIDBYNAME = "Error while looking up the map by name: ";
        internal const string ERRORDATASOURCESNOTUNIQUE = "ERRORDATASOURCESNOTUNIQUE";
        internal const string ERRORMAPSERVICESNOTUNIQUE = "ERRORMAPSERVICESNOTUNIQUE";
        internal const string ERRORORMCNFRETRMAPSER = "ERRORORMCNFRETRMAPSER";
        /// <summary>
        /// This text is formatted with one placeholder, unlike the fragments here that are
        /// concatenated.
        /// </summary>
        internal const string ERRORWHILEEXPORT = "Error while exporting: {0}";
        /// <summary>
        /// It reads as a sentence only with a map name after it and ERRPROJDELETE2 closing it with
        /// a dot.
        /// </summary>
        internal const string ERRPROJDELETE = "Error while deleting map ";
        internal const string ERRPROJDELETE2 = ".";
        /// <summary>
        /// The second argument comes first: string.Format(ERRSERVICE, "timeout", "MapService")
        /// gives "MapService: timeout".
        /// </summary>
        internal const string ERRSERVICE = "{1}: {0}";
        internal const string EXPORTDUMPSERVICES = "EXPORTDUMPSERVICES";
        internal const string EXPORTUSERPROF = "EXPORTUSERPROF";
        internal const string GETMAPIDBYNAMEERR = "User management error while looking up the map by name: ";
        internal const string IDS_MSG_MAPSERVICESIMPORTED = "IDS_MSG_MAPSERVICESIMPORTED";
        internal const string ITEMDELETE = "ITEMDELETE";
        internal const string ITEMLAYERDELETE = "ITEMLAYERDELETE";
        internal const string ITEMMAPDELETE = "ITEMMAPDELETE";
        internal const string ITEMSKETCHDELETE = "ITEMSKETCHDELETE";
        internal const string MAPREMOVEDSUCCESS = "MAPREMOVEDSUCCESS";
        internal const string NOPRODUSERFOUND = "NOPRODUSERFOUND";
        /// <summary>
        /// These fragments read as one sentence only when names are joined between them, as in
        /// STAGINGWERE, the staging names, STAGINGTOPRODUCTION, then the production name.
        /// </summary>
        internal const string PRODUCTIONWERE = "In production these data sources are not unique: ";
        internal const string STAGINGTOPRODUCTION = " all become the production service ";
        internal const string STAGINGWERE = "The staging services ";
        internal const string STUSERMANAGER = "STUSERMANAGER";
        internal const string SYNC = "Synchronising the users";
        /// <summary>
        /// SYNCFAILED2 and SYNCFAILEDSEPARATOR hold only separators and spaces, so they read right
        /// only between two other parts of a message.
        /// </summary>
        internal const string SYNCFAILED = "Synchronisation failed";
        internal const string SYNCFAILED2 = " -> ";
        internal const string SYNCFAILEDCOMPLETE = "Synchronisation failed completely";
        internal const string SYNCFAILEDSEPARATOR = ": ";
        internal const string SYNCFAILEDTARGET = "Synchronisation of the target failed";
        /// <summary>
        /// This one is a key, whereas SYNCFAILED2 above is a text fragment; the value, not the
        /// name, tells the two kinds apart.
        /// </summary>
        internal const string SYNCNOFAILED2 = "SYNCNOFAILED2";
        /// <summary>
        /// It starts and ends with separators, so it belongs between a leading text and a message.
        /// </summary>
        internal const string U17 = " (user management): ";
        internal const string UMDBAPIERROR = "User management error: ";
        internal const string UMDBAPIGEOERROR4005 = "UMDBAPIGEOERROR4005";
        internal const string UMDBAPIGEOERROR6005 = "UMDBAPIGEOERROR6005";
        internal const string UMDBAPIGEOERROR7501 = "UMDBAPIGEOERROR7501";
        internal const string UMDBCONNECTIONPROFILENOTEXISTING = "UMDBCONNECTIONPROFILENOTEXISTING";
        internal const string UMDBMULTIPLEUSERS = "UMDBMULTIPLEUSERS";
        internal const string UMDBNOTAVAILABLE = "UMDBNOTAVAILABLE";
        internal const string UMDBNOTLOGGEDIN = "UMDBNOTLOGGEDIN";
        internal const string UMDBNOUSER = "No user found.";
        internal const string UMDBUSERIMPORT = "UMDBUSERIMPORT";
        internal const string UMDBUSERSIMPORTNUM = "UMDBUSERSIMPORTNUM";
        internal const string USERGATHERED = "USERGATHERED";
    }
}
