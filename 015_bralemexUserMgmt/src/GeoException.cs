/*
 * Turns a numeric error code plus up to three text parameters into an exception message, and keeps
 * the code so callers can read it back through Number. Every constructor calls GetExceptionName
 * before the base Exception is built. That method looks the code up in the embedded resources,
 * first for the calling thread's culture and then for the default culture. If neither has it, it
 * uses the English table that the static constructor fills once, and if the table has no entry
 * either, the text is 'unknown Error'. It then substitutes %1, %2 and %3, can put the code in
 * front, and logs the finished text on every call, whether or not the exception is ever thrown.
 */
using System;
using System.Resources;
using System.Text;
using System.Collections;
using log4net;
using System.Threading;
using System.Globalization;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Mit dieser Klasse können alle spezifischen Fehler geworfen werden.
	/// Alle Fehler benutzen eine Fehlerkennung, aus der die Langfassung der Fehlermeldungen
	/// ermittelt wird.
	/// </summary>
	public class GeoException : Exception
	{ 
        #region attributes
        /// <summary>
        /// Static log4net logger shared by all instances. GetExceptionName sends each message it
        /// builds here, at Info, Debug or Error level depending on the code and a flag.
        /// LocalizedString reports resource lookup failures here. As a static field initializer it
        /// is assigned before the static constructor body runs, so it already exists when the first
        /// message is produced.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoException));

		/// <summary>
		/// Codes 1 to 38 form the general group. Each value is a lookup key twice over: its decimal
		/// text (for example "1") names a string in the embedded resources, and the int itself keys
		/// the English fallback in htErrorMessages. The fields are public static int, not const, so
		/// they cannot be used as case labels in a switch; compare Number against them with
		/// equality instead. Every value must be unique across the whole class, because the static
		/// constructor adds them to a Hashtable that throws on a duplicate key.
		/// </summary>
		public static int A_NULLREFERENCE						                                                    =	      1;
        
		/// <summary>
		/// Its fallback text has no placeholder and refers to inner exceptions. Only the
		/// constructors that take an Exception argument pass one to the base class; with every
		/// other constructor InnerException stays null.
		/// </summary>
		public static int A_VALIDATION_FAILED						                                                 =	      2;
        
		/// <summary>
		/// The fallback text uses %1 and %2. With the one-parameter constructor, %2 is replaced by
		/// an empty string, giving for example "3 - 'x' contains invalid types. The type required
		/// is ''".
		/// </summary>
		public static int A_INVALID_TYPE							                                                     =	      3;
        
		/// <summary>
		/// Takes three placeholders, each in its own brackets. Constructors that pass fewer
		/// parameters fill the rest with empty strings, so new GeoException(A_INTERNAL_ERROR, "a")
		/// reads "4 - Internal Error:['a']['']['']".
		/// </summary>
		public static int A_INTERNAL_ERROR							                                                   =	      4;
        
		/// <summary>
		/// The fallback text lists characters that a name must not contain. Nothing in this class
		/// checks names; it only reports the code, with the rejected value placed in %1.
		/// </summary>
		public static int A_INVALID_DN							                                                       =	      5;
        
		public static int A_SAVE_FAILED							                                                       =	      6;
		
		/// <summary>
		/// Codes 7 to 15 have fallback texts without placeholders, so any parameters passed with
		/// them leave the message unchanged. For example, GeoException(A_PASSWORD_REQIRED) produces
		/// "9 - Password required", and adding a parameter produces the same text.
		/// </summary>
		public static int A_TNS_REQIRED								                                                     =	      7;
        
		public static int A_USERNAME_REQIRED							                                                 =	      8;                
		
		public static int A_PASSWORD_REQIRED							                                                 =	      9;		
        
		public static int A_DATABASE_REQIRED							                                                 =	     10;
        
		public static int A_SERVER_REQIRED							                                                   =	     11;           
        
		public static int A_BASEDN_REQIRED							                                                   =	     12;
        
		public static int A_HOSTNAME_REQIRED							                                                 =	     13;             
        
		public static int A_PORT_REQIRED							                                                     =	     14;           
        
		public static int A_MDB_REQIRED							                                                       =	     15;           
        
		/// <summary>
		/// Codes 16 and 17 follow different patterns. Code 16 fills both %1 and %2 and suits the
		/// two-parameter constructor. Code 17 fills only %1, so a second parameter passed with it
		/// is dropped.
		/// </summary>
		public static int A_OLEDB_NOT_INSTALLED					                                           =	     16;
        
		public static int A_OLEDB_CONNECTION_ERROR			                                           =	     17;       
        
		/// <summary>
		/// Code 18 has fixed text, so parameters passed with it change nothing in the message. They
		/// are not logged separately either; only the built text and any inner exception reach the
		/// logger.
		/// </summary>
		public static int A_DATA_INCONSISTENCY_ERROR_EXTFILTER	                                     =	     18;
        
		/// <summary>
		/// The fallback template mentions %2 before %1. Substitution goes by placeholder name, not
		/// by position, so new GeoException(A_INCOMPATIBLE_VERSION, "5", "4") yields "19 - You are
		/// attempting to access a Database (Version 4), but your application is expecting version
		/// 5! Upgrade the database first to continue!".
		/// </summary>
		public static int A_INCOMPATIBLE_VERSION					                                           =	     19;
        
		/// <summary>
		/// Codes 20 and 21 have fixed texts. Code 21 names the database object UM_LAYER in its
		/// wording, and that name stays the same whatever parameter is passed.
		/// </summary>
		public static int A_UNIQUE_CONSTRAINT_ERROR				                                           =	     20;
        
		public static int A_NO_DATABASEOBJECTS_FOUND			                                           =	     21;
        
		/// <summary>
		/// The accepted values for code 22 are written into the fallback text as literal words, so
		/// they are fixed text. Only the rejected value arrives through %1.
		/// </summary>
		public static int A_UNSUPPORTED_OLEDB						                                               =	     22;
        
		/// <summary>
		/// Code 23 puts a general search failure into %1. When one of the constructors with an
		/// inner exception is used, that exception is also handed to the logger, so its details
		/// appear in the log entry next to the message.
		/// </summary>
		public static int A_SEARCH_ERROR							                                                   =	     23;
        
		/// <summary>
		/// Code 24 has fixed text that covers two situations at once: a missing or empty group, and
		/// a user without a group. The message alone does not say which one occurred.
		/// </summary>
		public static int A_GROUP_NULL_OR_EMPTY					                                           =	     24;
        
        /// <summary>
        /// Codes 25 to 27 concern XML files. Code 25 has fixed text. Codes 26 and 27 quote the file
        /// as %1 and the failure text as %2, so they suit the two-parameter constructors.
        /// </summary>
        public static int A_XMLFILENAME_REQUIRED					                                           =	     25;

        public static int A_XMLWRITER_ERROR						                                               =	     26;
        
        public static int A_XML_DELETE_ERROR						                                               =	     27;

        /// <summary>
        /// Codes 28, 29 and 30 get no fallback text in the static constructor. Unless the resources
        /// contain entries named "28", "29" or "30", the message is built from 'unknown Error', for
        /// example "29 - unknown Error". Any parameters are lost, because that text has no
        /// placeholders.
        /// </summary>
        public static int A_XMLFILE_INVALID_STRUCTURE				                                           =	     28;

        public static int A_XMLFILE_INVALID_STRUCTURE_GEOUSERMANAGEMENT_MISSING                      =	     29;

        public static int A_INCOMPATIBLE_TARGET_VERSION                                                   =	     30;

        /// <summary>
        /// Codes 31, 32 and 38 share one pattern: a fixed sentence about the export, followed by %1
        /// in quotes. Code 38 is declared last, but lookups go by value, so the order of
        /// declaration has no effect.
        /// </summary>
        public static int A_ERROR_LOADING_DATA_FOR_EXPORT                                                =	     31;

        public static int A_ERROR_SAVING_DATA_FOR_EXPORT                                                 =	     32;

        /// <summary>
        /// Codes 33, 34 and 36 each take two placeholders, one quoted after 'with' and one after
        /// the colon. If only one parameter is passed, the second shows as an empty pair of quotes.
        /// </summary>
        public static int A_NPGSQL_CONNECTION_ERROR                                                      =	     33;

        public static int A_SQLITE_CONNECTION_ERROR                                                      =	     34;

        /// <summary>
        /// Code 35 places %1 without quotes. An empty parameter therefore leaves two spaces in a
        /// row after "database file" in the message.
        /// </summary>
        public static int A_FILE_DOES_NOT_EXIST                                                          =	     35;

        public static int A_MSSQL_CONNECTION_ERROR                                                       =	     36;

        /// <summary>
        /// Code 37 fills %1 into its text; the remark about the .NET Framework is fixed wording
        /// that appears whatever is passed.
        /// </summary>
        public static int A_UNSUPPORTED_DATABASE_TYPE                                                    =	     37;
        
        public static int A_ERROR_DELETING_DATA_FOR_EXPORT                                               =	     38;

        /// <summary>
        /// Codes 300 to 465 form the progress range. None of them gets a fallback text in the
        /// static constructor, so their wording has to come from the resources; without a resource
        /// entry, GetExceptionName returns 'unknown Error'. GetExceptionName logs every code from
        /// 300 up to 499 at Info level instead of Error, so building text for these codes never
        /// produces error entries in the log.
        /// </summary>
        public static int A_PROGRESS_MAIN_SERACH                                                         =     300;
        
        /// <summary>
        /// Each code from 301 to 314 has a partner exactly 100 higher (401 to 414), and the two
        /// main codes 300 and 400 follow the same offset. Nothing in this class computes one value
        /// from another, so the offset is only a numbering convention.
        /// </summary>
        public static int A_PROGRESS_MAIN_DELETE                                                         =     400;

        public static int A_PROGRESS_SUB_SEARCH_GEOCONFIGURATIONITEM                                     =     301;
        
        public static int A_PROGRESS_SUB_DELETE_GEOCONFIGURATIONITEM                                     =     401;

        /// <summary>
        /// Codes 302 and 402 break the search/delete naming of their neighbours but keep the 100
        /// offset. Like every other code here, each is looked up on its own.
        /// </summary>
        public static int A_PROGRESS_SOURCE_DATABASE                                                     =     302;
        
        public static int A_PROGRESS_TARGET_DATABASE                                                     =     402;

        public static int A_PROGRESS_SUB_SEARCH_GEOPRINTPROFILE                                          =     303;
        
        public static int A_PROGRESS_SUB_DELETE_GEOPRINTPROFILE                                          =     403;
        
        public static int A_PROGRESS_SUB_SEARCH_PROJECT                                                  =     304;
        
        public static int A_PROGRESS_SUB_DELETE_PROJECT                                                  =     404;
        
        public static int A_PROGRESS_SUB_SEARCH_USER                                                     =     305;
        
        public static int A_PROGRESS_SUB_DELETE_USER                                                     =     405;
        
        public static int A_PROGRESS_SUB_SEARCH_GROUP                                                    =     306;
        
        public static int A_PROGRESS_SUB_DELETE_GROUP                                                    =     406;

        public static int A_PROGRESS_SUB_SEARCH_MAP                                                      =     307;
        
        public static int A_PROGRESS_SUB_DELETE_MAP                                                      =     407;

        public static int A_PROGRESS_SUB_SEARCH_TABLE                                                    =     308;
        
        public static int A_PROGRESS_SUB_DELETE_TABLE                                                    =     408;
        
        public static int A_PROGRESS_SUB_SEARCH_TEMPLATE                                                 =     309;
        
        public static int A_PROGRESS_SUB_DELETE_TEMPLATE                                                 =     409;
        
        public static int A_PROGRESS_SUB_SEARCH_FEATURECLASS                                             =     310;
        
        public static int A_PROGRESS_SUB_DELETE_FEATURECLASS                                             =     410;
        
        public static int A_PROGRESS_SUB_SEARCH_DATASOURCE                                               =     311;
        
        public static int A_PROGRESS_SUB_DELETE_DATASOURCE                                               =     411;
        
        public static int A_PROGRESS_SUB_SEARCH_FILTER                                                   =     312;
        
        public static int A_PROGRESS_SUB_DELETE_FILTER                                                   =     412;
        
        public static int A_PROGRESS_SUB_SEARCH_APPLICATION                                              =     313;
        
        public static int A_PROGRESS_SUB_DELETE_APPLICATION                                              =     413;
        
        public static int A_PROGRESS_SUB_SEARCH_APPLICATIONPROFILE                                       =     314;
        
        public static int A_PROGRESS_SUB_DELETE_APPLICATIONPROFILE                                       =     414;
        
        /// <summary>
        /// Codes 315 and 415 stand where a pair would be expected, but their names are unrelated.
        /// Treat each value as independent.
        /// </summary>
        public static int A_PROGRESS_MAIN_EXPORT_REPLACEMENTS                                            =     315;

        public static int A_PROGRESS_SUB_VALIDATE_DATABASE                                               =     415;

        /// <summary>
        /// The save codes run from 316 to 338. Each from 317 to 338 has a SAVEDEL partner 100
        /// higher (417 to 438); code 316 has no value at 416.
        /// </summary>
        public static int A_PROGRESS_MAIN_SAVE                                                           =     316;

        public static int A_PROGRESS_SUB_SAVE_MAPVIEWPERMISSION                                          =     317;
        
        public static int A_PROGRESS_SUB_SAVEDEL_MAPVIEWPERMISSION                                       =     417;
        
        public static int A_PROGRESS_SUB_SAVE_MAPVIEW                                                    =     318;
        
        public static int A_PROGRESS_SUB_SAVEDEL_MAPVIEW                                                 =     418;

        public static int A_PROGRESS_SUB_SAVE_PROJECT                                                    =     319;
        
        public static int A_PROGRESS_SUB_SAVEDEL_PROJECT                                                 =     419;

        public static int A_PROGRESS_SUB_SAVE_LAYERPERMISSIONS                                           =     320;
        
        public static int A_PROGRESS_SUB_SAVEDEL_LAYERPERMISSIONS                                        =     420;

        public static int A_PROGRESS_SUB_SAVE_LAYER                                                      =     321;
        
        public static int A_PROGRESS_SUB_SAVEDEL_LAYER                                                   =     421;

        public static int A_PROGRESS_SUB_SAVE_MAPPERMISSION                                              =     322;
        
        public static int A_PROGRESS_SUB_SAVEDEL_MAPPERMISSION                                           =     422;

        public static int A_PROGRESS_SUB_SAVE_TEMPLATE                                                   =     323;
        
        public static int A_PROGRESS_SUB_SAVEDEL_TEMPLATE                                                =     423;
        
        public static int A_PROGRESS_SUB_SAVE_MAP                                                        =     324;
        
        public static int A_PROGRESS_SUB_SAVEDEL_MAP                                                     =     424;

        public static int A_PROGRESS_SUB_SAVE_PRINTPROFILE                                               =     325;
        
        public static int A_PROGRESS_SUB_SAVEDEL_PRINTPROFILE                                            =     425;

        public static int A_PROGRESS_SUB_SAVE_FIELDPERMISSION                                            =     326;
        
        public static int A_PROGRESS_SUB_SAVEDEL_FIELDPERMISSION                                         =     426;

        public static int A_PROGRESS_SUB_SAVE_FIELD                                                      =     327;
        
        public static int A_PROGRESS_SUB_SAVEDEL_FIELD                                                   =     427;
        
        public static int A_PROGRESS_SUB_SAVE_FEATURECLASS                                               =     328;
        
        public static int A_PROGRESS_SUB_SAVEDEL_FEATURECLASS                                            =     428;

        public static int A_PROGRESS_SUB_SAVE_USER                                                       =     329;
        
        public static int A_PROGRESS_SUB_SAVEDEL_USER                                                    =     429;
        
        public static int A_PROGRESS_SUB_SAVE_GROUP                                                      =     330;
        
        public static int A_PROGRESS_SUB_SAVEDEL_GROUP                                                   =     430;

        public static int A_PROGRESS_SUB_SAVE_APPLICATIONPROFILE                                         =     331;
        
        public static int A_PROGRESS_SUB_SAVEDEL_APPLICATIONPROFILE                                      =     431;

        public static int A_PROGRESS_SUB_SAVE_APPLICATION                                                =     332;
        
        public static int A_PROGRESS_SUB_SAVEDEL_APPLICATION                                             =     432;

        public static int A_PROGRESS_SUB_SAVE_FILTER                                                     =     333;
        
        public static int A_PROGRESS_SUB_SAVEDEL_FILTER                                                  =     433;

        public static int A_PROGRESS_SUB_SAVE_DATASOURCE                                                 =     334;
        
        public static int A_PROGRESS_SUB_SAVEDEL_DATASOURCE                                              =     434;

        public static int A_PROGRESS_SUB_SAVE_CONFIGURATIONITEM                                          =     335;
        
        public static int A_PROGRESS_SUB_SAVEDEL_CONFIGURATIONITEM                                       =     435;

        public static int A_PROGRESS_SUB_SAVE_TABLES                                                     =     336;
        
        public static int A_PROGRESS_SUB_SAVEDEL_TABLES                                                  =     436;

        public static int A_PROGRESS_SUB_SAVE_TABLEPERMISSION                                            =     337;
        
        public static int A_PROGRESS_SUB_SAVEDEL_TABLEPERMISSION                                         =     437;
        
        public static int A_PROGRESS_SUB_SAVE_BASEMAP                                                    =     338;
        
        public static int A_PROGRESS_SUB_SAVEDEL_BASEMAP                                                 =     438;

        /// <summary>
        /// From 439 to 465 the save, search and delete codes continue only in the 4xx range, with
        /// no 3xx partner. A new progress code must stay below 500 to keep Info-level logging, and
        /// it must not reuse a value already taken anywhere in the class.
        /// </summary>
        public static int A_PROGRESS_SUB_SAVE_GEOLOGGING                                                 =     439;

        public static int A_PROGRESS_SUB_SAVEDEL_GEOLOGGING                                              =     440;

        public static int A_PROGRESS_SUB_SEARCH_GEOLOGGING                                               =     441;

        public static int A_PROGRESS_SUB_DELETE_GEOLOGGING                                               =     442;

        public static int A_PROGRESS_SUB_SEARCH_FIELDS                                                   =     443;

        public static int A_PROGRESS_SUB_SEARCH_APPLICATION_ACCESSFLAG                                   =     444;

        public static int A_PROGRESS_SUB_SAVE_APPLICATION_ACCESSFLAG                                     =     445;

        public static int A_PROGRESS_SUB_SEARCH_APPLICATION_ROLE                                         =     446;

        public static int A_PROGRESS_SUB_SAVE_APPLICATION_ROLE                                           =     447;

        public static int A_PROGRESS_SUB_SEARCH_FEATURECLASS_PERMISSION                                  =     448;

        public static int A_PROGRESS_SUB_SAVE_FEATURECLASS_PERMISSION                                    =     449;

        public static int A_PROGRESS_SUB_SEARCH_TABLE_PERMISSION                                         =     450;

        public static int A_PROGRESS_SUB_SAVE_TABLE_PERMISSION                                           =     451;

        public static int A_PROGRESS_SUB_SEARCH_FIELD_PERMISSION                                         =     452;

        public static int A_PROGRESS_SUB_SAVE_FIELD_PERMISSION                                           =     453;

        public static int A_PROGRESS_SUB_SEARCH_LAYER                                                    =     454;

        public static int A_PROGRESS_SUB_SEARCH_LAYER_PERMISSION                                         =     455;

        public static int A_PROGRESS_SUB_SEARCH_MAPVIEWS                                                 =     456;

        public static int A_PROGRESS_SUB_SEARCH_MAPVIEWS_PERMISSION                                      =     457;

        public static int A_PROGRESS_SUB_SEARCH_PROJECTCONFIGURATION                                     =     458;

        public static int A_PROGRESS_SUB_SAVE_PROJECTCONFIGURATION                                       =     459;

        public static int A_PROGRESS_SUB_SEARCH_TEMPLATE_PERMISSION                                      =     460;

        public static int A_PROGRESS_SUB_SAVE_TEMPLATE_PERMISSION                                        =     461;

        public static int A_PROGRESS_SUB_SEARCH_MAP_PERMISSION                                           =     462;

        public static int A_PROGRESS_SUB_SEARCH_BASEMAP                                                  =     463;

        public static int A_PROGRESS_SUB_SEARCH_BASEMAP_PERMISSION                                       =     464;

        public static int A_PROGRESS_SUB_SAVE_BASEMAP_PERMISSION                                         =     465;

        /// <summary>
        /// Codes 470 to 475 also lie inside the 300–499 range that GetExceptionName logs at Info,
        /// so these failures never reach Error level. They get no fallback text in the static
        /// constructor either: without a resource entry such as "471", the message becomes "471 -
        /// unknown Error".
        /// </summary>
        public static int PWD_CONTAINS_INVALID_CHARACTERS						                                 =     470;
        
		public static int PWD_MINIMAL_SIZE						                                                   =     471;

        public static int PWD_MINIMAL_NUMBER_DIGITS						                                           =     472;

		public static int PWD_MINIMAL_NUMBER_LETTERS						                                       =     473;

		public static int PWD_MINIMAL_NUMBER_SPECIAL_CHARACTERS				                               =     474;

		public static int PWD_DIFFER_FROM_LOGIN				                                                   =     475;

        /// <summary>
        /// Code 500 is the first value above the Info range, so from here on messages are logged at
        /// Error, or at Debug when the Boolean flag constructor is used. The fallback text for 507
        /// is word for word the same as for 1004, so only Number tells the two apart.
        /// </summary>
        public static int CI_DUPLICATE_KEY_FOUND				                                               =	    500;
        
		public static int CI_CATEGORY_REQUIRED					                                               =	    501;
        
		public static int CI_KEY_REQUIRED					                                                   =	    502;
        
		public static int CI_SAVE_ERROR						                                                   =	    503;
		
		public static int CI_UPDATE_ERROR					                                                   =	    504;

		public static int CI_DELETE_ERROR					                                                   =	    505;

		public static int CI_NOT_FOUND							                                               =	    506;

	    public static int CI_SEARCH_ERROR						                                               =	    507;

		/// <summary>
		/// Codes 1000 to 1005 carry fallback texts that speak of a connection and an LDAP server.
		/// Codes 1001, 1003, 1004 and 1005 quote one value as %1; codes 1000 and 1002 have fixed
		/// text.
		/// </summary>
		public static int C_NO_CONNECTION						                                               =	   1000;

		public static int C_CONNECT_FAILED						                                               =	   1001;

		public static int C_DISCONNECT_FAILED				                                               =	   1002;

		public static int C_UNKNOWN_ATTRIBUTE					                                               =	   1003;
		
		public static int C_SEARCH_ERROR						                                               =	   1004;
		
		public static int C_INVALID_BASEDN						                                               =	   1005;
        
		/// <summary>
		/// Codes 2000 to 2011 follow the usual pattern: save, update and delete failures quote a
		/// detail as %1, and the not-found codes quote the missing name.
		/// </summary>
		public static int P_DUPLICATE_PROJECT_NAME_FOUND		                                           =	   2000;

		public static int P_SAVE_ERROR						                                                   =	   2001;
        
		public static int P_UPDATE_ERROR						                                                   =	   2002;
        
		public static int P_DELETE_ERROR						                                                   =	   2003;
        
		public static int P_DUPLICATE_MAP					                                                   =	   2004;
        
		public static int P_MAP_NOT_FOUND						                                               =	   2005;
        
		public static int P_NOT_FOUND							                                               =	   2006;

		/// <summary>
		/// Codes 2007 and 2008 take three values. Worked example: new
		/// GeoException(P_DELETE_CONSISTENCY_ERROR_M, "4", "Map A", "Map B") yields "2007 -
		/// Delete-Consistency Error, Project still used in '4' GeoMaps (eg.: 'Map A', 'Map B')".
		/// With only two parameters, the last quotes stay empty.
		/// </summary>
		public static int P_DELETE_CONSISTENCY_ERROR_M			                                           =	   2007;
        
		public static int P_DELETE_CONSISTENCY_ERROR_G			                                           =	   2008;
        
		public static int P_SEARCH_ERROR							                                               =	   2009;

	    /// <summary>
	    /// Codes 2010 and 2011 follow the same one-parameter 'not found in Project' pattern as code
	    /// 2005.
	    /// </summary>
	    public static int P_MAPVIEW_NOT_FOUND				                                                   =	   2010;

		public static int P_BASEMAP_NOT_FOUND					                                               =	   2011;

		/// <summary>
		/// The fallback texts for 3002, 3003 and 3004 use exactly the wording of 2001, 2002 and
		/// 2003 ('Insert/Update/Delete of Project failed'). The message text alone therefore does
		/// not tell the two groups apart; Number does.
		/// </summary>
		public static int PC_PROJCONF_GROUP_REQUIRED			                                           =	   3000;

		public static int PC_PROJCONF_NOT_FOUND					                                               =	   3001;
        
		public static int PC_SAVE_ERROR						                                                   =	   3002;
        
		public static int PC_UPDATE_ERROR					                                                   =	   3003;

		public static int PC_DELETE_ERROR					                                                   =	   3004;
        
		public static int PC_DUPLICATE_GROUP_FOUND			                                               =	   3005;

		public static int PC_NOT_FOUND							                                               =	   3006;

	    /// <summary>
	    /// Codes 3007 and 3008 quote the group as %1, and the missing item is named in the fixed
	    /// part of the text.
	    /// </summary>
	    public static int PC_PROJCONF_PRINTPROFILE_REQUIRED	                                               =	   3007;

		public static int PC_PROJCONF_FILTER_REQUIRED			                                               =	   3008;

		/// <summary>
		/// Codes 3500 to 3507 use the PP prefix; PP_PRINTPROFILE_NOT_FOUND shares that prefix but
		/// sits at 4500, outside this block. Code 3501 quotes a property name rather than a print
		/// profile name.
		/// </summary>
		public static int PP_DUPLICATE_NAME_FOUND				                                               =	   3500;

		public static int PP_PROPERTY_NOT_FOUND					                                               =	   3501;

		public static int PP_DELETE_ERROR						                                               =	   3502;
        
		public static int PP_RENAME_ERROR						                                               =	   3503;
        
		public static int PP_UPDATE_ERROR						                                               =	   3504;
        		
		public static int PP_SAVE_ERROR							                                               =	   3505;

		public static int PP_SEARCH_ERROR						                                               =	   3506;
        
		/// <summary>
		/// Like the other delete-consistency codes, 3507 takes %1 plus two sample values in %2 and
		/// %3. Use a constructor with three string parameters to fill all of them.
		/// </summary>
		public static int PP_DELETE_CONSISTENCY_ERROR			                                           =	   3507;

        /// <summary>
        /// Codes 3900 to 3902 each quote one detail as %1 after a fixed 'of Property failed'
        /// phrase.
        /// </summary>
        public static int PRO_SAVE_ERROR						                                                   =	   3900;

		public static int PRO_UPDATE_ERROR					                                                   =	   3901;

		public static int PRO_DELETE_ERROR					                                                   =	   3902;
        
		/// <summary>
		/// The values in this block are not contiguous: there is no 4004, and 4012 to 4020 are
		/// unused, so M_MAPPERMISSION_NOT_FOUND is 4021. Gaps do no harm, because lookups match the
		/// exact key.
		/// </summary>
		public static int M_SAVE_ERROR						                                                   =	   4000;
        
		public static int M_UPDATE_ERROR					                                                   =	   4001;

		public static int M_DELETE_ERROR					                                                   =	   4002;
        
		public static int M_NOT_FOUND							                                               =	   4003;

        public static int M_DUPLICATE_NAME_FOUND				                                               =	   4005;
        
		public static int M_LAYER_NOT_FOUND					                                                   =	   4006;

		/// <summary>
		/// Code 4007 has fixed text, so no layer name or index can be passed into the message; code
		/// 4009 is the variant that quotes an index as %1.
		/// </summary>
		public static int M_DATA_INCONSISTENCY_INDEX			                                               =	   4007;
        
		public static int M_DELETE_CONSISTENCY_ERROR_P		                                               =	   4008;

		public static int M_LAYER_NOT_FOUND_I					                                               =	   4009;
        
		public static int M_SEARCH_ERROR						                                                   =	   4010;
        
		public static int M_MAPPERMISSION_GROUP_NOT_FOUND		                                           =	   4011;

		public static int M_MAPPERMISSION_NOT_FOUND			                                               =	   4021;

		/// <summary>
		/// Code 4399 quotes as %1 the filter that was rejected. It is logged at Error level like
		/// every code of 500 and above.
		/// </summary>
		public static int MPERM_FILTER_ONLY_QUERYFILTER			                                           =	   4399;

		/// <summary>
		/// Code 4500 quotes the missing print profile as %1, although its value lies far outside
		/// the other PP codes.
		/// </summary>
		public static int PP_PRINTPROFILE_NOT_FOUND			                                               =	   4500;

		/// <summary>
		/// Codes 5000 to 5010 cover layers. Codes 5001 and 5002 have fixed text; the permission
		/// codes 5006, 5007 and 5010 quote a group or a permission as %1.
		/// </summary>
		public static int L_DUPLICATE_INDEX_FOUND				                                               =	   5000;

		public static int L_NAME_REQUIRED						                                                   =	   5001;

		public static int L_INDEX_REQUIRED						                                               =	   5002;

		public static int L_SAVE_ERROR							                                                   =	   5003;

	    public static int L_UPDATE_ERROR						                                               =	   5004;

		public static int L_DELETE_ERROR						                                                   =	   5005;

		public static int L_DUPLICATE_LAYERPERMISSION_GROUP_FOUND	                                       =	   5006;

		public static int L_LAYERPERMISSION_GROUP_NOT_FOUND	                                               =	   5007;

		public static int L_SEARCH_ERROR						                                               =	   5008;

		public static int L_NOT_FOUND							                                               =	   5009;

		public static int L_LAYERPERMISSION_NOT_FOUND			                                           =	   5010;

		/// <summary>
		/// Codes 5500 to 5503 each quote one value as %1.
		/// </summary>
		public static int LP_SAVE_ERROR						                                                   =	   5500;

		public static int LP_UPDATE_ERROR						                                               =	   5501;
        
		public static int LP_DELETE_ERROR						                                               =	   5502;

		public static int LP_NOT_FOUND							                                               =	   5503;

		/// <summary>
		/// Codes 6000 to 6011 cover users. Most of them quote a login or user as %1; code 6007
		/// takes the three-value delete-consistency form.
		/// </summary>
		public static int U_SAVE_ERROR							                                               =	   6000;
        
		public static int U_UPDATE_ERROR						                                                   =	   6001;
        
		public static int U_DELETE_ERROR						                                                   =	   6002;
        
		public static int U_DUPLICATE_LOGIN_FOUND				                                               =	   6003;

		/// <summary>
		/// Code 6004 has fixed text, unlike 6008, which quotes the user as %1.
		/// </summary>
		public static int U_INVALID_OLD_PASSWORD				                                               =	   6004;

		public static int U_SEARCH_ERROR						                                                   =	   6005;

		public static int U_NOT_FOUND							                                               =	   6006;

		public static int U_DELETE_CONSISTENCY_ERROR_G			                                           =	   6007;

		public static int U_INVALID_PASSWORD					                                               =	   6008;

		public static int U_PASSWORD_ENCRYPTION_ERROR			                                           =	   6009;

		/// <summary>
		/// Codes 6010 and 6011 quote the login as %1. The constructor with a Boolean flag changes
		/// only the log level: with the flag set, codes outside 300–499 are logged at Debug instead
		/// of Error, while the message itself stays the same.
		/// </summary>
		public static int U_USER_DEACTIVATED					                                               =	   6010;

		public static int U_USER_EMAIL_NOT_VERIFIED			                                               =	   6011;

		/// <summary>
		/// Codes 7000 to 7012 cover filters. Code 7003 quotes the unrecognized filter type as %1.
		/// </summary>
		public static int F_SAVE_ERROR							                                               =	   7000;

		public static int F_UPDATE_ERROR						                                                   =	   7001;

		public static int F_DELETE_ERROR						                                                   =	   7002;

		public static int F_UNKNOWN_FILTERTYPE					                                               =	   7003;

		public static int F_SEARCH_ERROR						                                                   =	   7004;

		/// <summary>
		/// Code 7005 takes two placeholders, %1 for the number text and %2 for the filter, and
		/// suits the two-parameter constructors.
		/// </summary>
		public static int F_SEARCH_ERROR_INVALID_NUMBER		                                               =	   7005;

		public static int F_DUPLICATE_NAME_FOUND				                                               =	   7006;

		public static int F_NOT_FOUND							                                               =	   7007;
        
		/// <summary>
		/// Codes 7008, 7009, 7010 and 7012 use only %1 and %2. A third parameter passed with them
		/// is discarded, because their text has no %3.
		/// </summary>
		public static int F_DELETE_CONSISTENCY_ERROR_PC		                                               =	   7008;
        
		public static int F_DELETE_CONSISTENCY_ERROR_LP		                                               =	   7009;

		public static int F_DELETE_CONSISTENCY_ERROR_G			                                           =	   7010;

		/// <summary>
		/// Code 7011 has fixed text, so syntax details do not appear in the message; an inner
		/// exception passed with it shows up only in the log entry and in InnerException.
		/// </summary>
		public static int F_WHERE_FILTER_INVALID_SYNTAX		                                               =	   7011;

		public static int F_DELETE_CONSISTENCY_ERROR_MP		                                               =	   7012;

		/// <summary>
		/// Codes 7500 to 7518 cover data sources. Code 7509 is declared out of numeric order, which
		/// has no effect, because lookup is by value.
		/// </summary>
		public static int DS_NOT_FOUND							                                               =	   7500;

		public static int DS_DUPLICATE_NAME_FOUND				                                               =	   7501;

		public static int DS_NAME_REQUIRED						                                               =	   7502;

		public static int DS_SERVER_REQUIRED					                                               =	   7503;

		public static int DS_DELETE_ERROR						                                                   =	   7504;

		public static int DS_UPDATE_ERROR						                                               =	   7505;

		public static int DS_PATH_REQUIRED						                                               =	   7506;

		public static int DS_FILE_REQUIRED						                                               =	   7507;

		public static int DS_UNKNOWN_DATASOURCETYPE			                                               =	   7508;

		public static int DS_SAVE_ERROR						                                                   =	   7509;

		public static int DS_INSTANCE_REQUIRED					                                               =	   7510;

		public static int DS_USERNAME_REQUIRED					                                               =	   7511;

		public static int DS_SEARCH_ERROR						                                               =	   7512;

		public static int DS_DELETE_CONSISTENCY_ERROR			                                           =	   7513;

		/// <summary>
		/// Codes 7514 to 7516 have fixed texts that state the required or forbidden ending; the
		/// path that was checked cannot be included.
		/// </summary>
		public static int DS_INVALID_FILS_FGDB					                                               =	   7514;

		public static int DS_INVALID_FILS_PGDB					                                               =	   7515;

		public static int DS_INVALID_FILS_SHAPE				                                               =	   7516;

		public static int DS_URL_REQUIRED						                                                   =	   7517;

		public static int DS_DELETE_CONSISTENCY_ERROR_TABLE	                                               =	   7518;

		/// <summary>
		/// Codes 7600 to 7608 cover map views. Code 7600 has fixed text, and 7608 takes the
		/// three-value delete-consistency form.
		/// </summary>
		public static int MV_NAME_REQUIRED						                                               =	   7600;

		public static int MV_DUPLICATE_NAME_FOUND				                                               =	   7601;

		public static int MV_DELETE_ERROR						                                               =	   7602;

		public static int MV_SAVE_ERROR						                                                   =	   7603;

		public static int MV_SEARCH_ERROR						                                               =	   7604;

		public static int MV_NOT_FOUND							                                               =	   7605;

		public static int MV_MAPVIEWPERMISSION_GROUP_NOT_FOUND	                                           =	   7606;

		public static int MV_MAPVIEWPERMISSION_NOT_FOUND		                                               =	   7607;

		public static int MV_DELETE_CONSISTENCY_ERROR_PC		                                               =	   7608;

		/// <summary>
		/// Codes 7650 to 7657 mirror the map view block 50 values higher. No code computes one
		/// value from another.
		/// </summary>
		public static int BM_NAME_REQUIRED						                                               =	   7650;

		public static int BM_DUPLICATE_NAME_FOUND				                                               =	   7651;

		public static int BM_DELETE_ERROR						                                               =	   7652;

		public static int BM_SAVE_ERROR						                                                   =	   7653;

		public static int BM_SEARCH_ERROR						                                               =	   7654;

		public static int BM_NOT_FOUND							                                               =	   7655;

		public static int BM_BASEMAPPERMISSION_GROUP_NOT_FOUND	                                           =	   7656;

		public static int BM_BASEMAPPERMISSION_NOT_FOUND		                                               =	   7657;

		/// <summary>
		/// Codes 7771 to 7775 are declared before 7701 to 7705, although their values are larger;
		/// declaration order does not matter to the table.
		/// </summary>
		public static int BMP_DUPLICATE_ENTRY_FOUND			                                               =	   7771;

		public static int BMP_DELETE_ERROR						                                               =	   7772;

		public static int BMP_SAVE_ERROR						                                               =	   7773;

		public static int BMP_SEARCH_ERROR						                                               =	   7774;

		public static int BMP_NOT_FOUND						                                               =	   7775;


		/// <summary>
		/// Codes 7701 to 7705 take a group (7701) or a detail (the others) as %1.
		/// </summary>
		public static int MVP_DUPLICATE_ENTRY_FOUND			    	                                           =	   7701;

		public static int MVP_DELETE_ERROR						                                               =	   7702;

		public static int MVP_SAVE_ERROR						                                               =	   7703;

		public static int MVP_SEARCH_ERROR						                                               =	   7704;

		public static int MVP_NOT_FOUND						                                               =	   7705;

		/// <summary>
		/// Codes 7801 to 7805 follow the same five-code pattern as the blocks at 7701 and 7771.
		/// </summary>
		public static int MP_DUPLICATE_ENTRY_FOUND				                                               =	   7801;

		public static int MP_DELETE_ERROR						                                               =	   7802;

		public static int MP_SAVE_ERROR						                                                   =	   7803;

		public static int MP_SEARCH_ERROR						                                               =	   7804;

		public static int MP_NOT_FOUND							                                               =	   7805;

		/// <summary>
		/// Codes 8000 to 8013 cover applications. Codes 8003, 8005, 8010 and 8011 have fixed text,
		/// so they need no parameters.
		/// </summary>
		public static int AP_SAVE_ERROR						                                                   =	   8000;

		public static int AP_UPDATE_ERROR						                                               =	   8001;

		public static int AP_DELETE_ERROR						                                               =	   8002;

		public static int AP_ROLENAME_REQUIRED					                                               =	   8003;

		public static int AP_SEARCH_ERROR						                                               =	   8004;

		public static int AP_NAME_REQUIRED						                                               =	   8005;

		public static int AP_RENAME_ERROR						                                               =	   8006;
        
		public static int AP_DUPLICATE_NAME_FOUND				                                               =	   8007;
        
		public static int AP_NOT_FOUND							                                               =	   8008;

		public static int AP_DELETE_CONSISTENCY_ERROR_APP		                                           =	   8009;

		public static int AP_ACCESSFLAG_NAME_REQUIRED			                                           =	   8010;

		/// <summary>
		/// The fallback texts for 8010 to 8013 are word for word the same as those for 8503 to
		/// 8506, so only Number tells them apart.
		/// </summary>
		public static int AP_ACCESSFLAG_DESCRIPTION_REQUIRED	                                               =	   8011;

		public static int AP_DUPLICATE_ACCESSFLAG_NAME			                                           =	   8012;

		public static int AP_ACCESSFLAG_NOT_FOUND				                                               =	   8013;

		/// <summary>
		/// Codes 8100 to 8108 cover fields. Code 8101 has fixed text; the others quote a field, a
		/// group or a permission as %1.
		/// </summary>
		public static int GF_DUPLICATE_NAME						                                               =	   8100;

		public static int GF_NAME_REQUIRED						                                               =	   8101;

		public static int GF_DUPLICATE_FIELDPERMISSION_GROUP_FOUND		                                   =	   8102;

		public static int GF_FIELDPERMISSION_GROUP_NOT_FOUND	                                               =	   8103;

		public static int GF_SAVE_ERROR						                                                   =	   8104;

		public static int GF_DELETE_ERROR						                                               =	   8105;

		public static int GF_NOT_FOUND							                                               =	   8106;

		public static int GF_SEARCH_ERROR						                                               =	   8107;

		public static int GF_FIELDPERMISSION_NOT_FOUND			                                           =	   8108;
        
		/// <summary>
		/// Codes 8200 to 8203 each quote one detail as %1.
		/// </summary>
		public static int GFP_DELETE_ERROR						                                               =	   8200;

		public static int GFP_SAVE_ERROR						                                                   =	   8201;

		public static int GFP_SEARCH_ERROR						                                               =	   8202;

		public static int GFP_NOT_FOUND						                                               =	   8203;

		/// <summary>
		/// Codes 8300 to 8308 cover application profiles. Code 8308 takes the three-value
		/// delete-consistency form.
		/// </summary>
		public static int APP_SAVE_ERROR						                                               =	   8300;

		public static int APP_UPDATE_ERROR						                                               =	   8301;

		public static int APP_DELETE_ERROR						                                               =	   8302;

		public static int APP_SEARCH_ERROR						                                               =	   8303;

		public static int APP_DUPLICATE_NAME					                                               =	   8304;

		public static int APP_DUPLICATE_APPLICATION_FOUND		                                           =	   8305;

		public static int APP_APPLICATION_NOT_FOUND			                                               =	   8306;

		public static int APP_NOT_FOUND						                                                   =	   8307;

		public static int APP_DELETE_CONSISTENCY_ERROR_G		                                               =	   8308;

		/// <summary>
		/// Codes 8400 to 8403 each quote one detail as %1.
		/// </summary>
		public static int FCP_SAVE_ERROR						                                               =	   8400;

		public static int FCP_DELETE_ERROR						                                               =	   8401;

		public static int FCP_SEARCH_ERROR						                                               =	   8402;

		public static int FCP_NOT_FOUND						                                               =	   8403;

		/// <summary>
		/// Codes 8500 to 8511 cover application roles. Code 8510 takes three values, and 8511 has
		/// fixed text.
		/// </summary>
		public static int APR_SAVE_ERROR						                                               =	   8500;

		public static int APR_UPDATE_ERROR						                                               =	   8501;

		public static int APR_DELETE_ERROR						                                               =	   8502;

		public static int APR_ACCESSFLAG_NAME_REQUIRED			                                           =	   8503;

		public static int APR_ACCESSFLAG_DESCRIPTION_REQUIRED	                                               =	   8504;

		public static int APR_DUPLICATE_ACCESSFLAG_NAME		                                               =	   8505;

		public static int APR_ACCESSFLAG_NOT_FOUND				                                               =	   8506;

		public static int APR_SEARCH_ERROR						                                               =	   8507;

		public static int APR_DUPLICATE_NAME_FOUND				                                               =	   8508;

		public static int APR_NOT_FOUND						                                                   =	   8509;

		public static int APR_DELETE_CONSISTENCY_ERROR_APP		                                           =	   8510;

		public static int APR_ACCESSFLAG_WRONG_APPLICATION		                                           =	   8511;

		/// <summary>
		/// Codes 8700 to 8706 each quote one value as %1, except 8706, which uses %1 for the access
		/// flag and %2 for the role.
		/// </summary>
		public static int APA_DELETE_ERROR						                                               =	   8700;

		public static int APA_SAVE_ERROR						                                               =	   8701;

		public static int APA_UPDATE_ERROR						                                               =	   8702;

		public static int APA_ACCESSFLAG_NAME_REQUIRED			                                           =	   8703;

		public static int APA_SEARCH_ERROR						                                               =	   8704;

		public static int APA_NOT_FOUND						                                                   =	   8705;

		public static int APA_DELETE_CONSISTENCY_ERROR_APPROLE	                                           =	   8706;

		/// <summary>
		/// Codes 8900 to 8910 skip 8904 to 8908. Code 8909 quotes as %1 the value that could not be
		/// read.
		/// </summary>
		public static int LOG_SEARCH_ERROR						                                               =	   8900;

		public static int LOG_SAVE_ERROR						                                                   =	   8901;

		public static int LOG_UPDATE_ERROR						                                               =	   8902;

		public static int LOG_DELETE_ERROR						                                               =	   8903;

		public static int LOG_DATA_INCONSISTENCY_TYPE			                                               =	   8909;

		public static int LOG_NOT_FOUND						                                                   =	   8910;

		/// <summary>
		/// Codes 9000 to 9024 form the largest block. The fallback texts for 9004 and 9010 are the
		/// same, and so are those for 9008 and 6006, so Number is the reliable way to tell them
		/// apart. Codes 9013 to 9024 mostly take the three-value delete-consistency form.
		/// </summary>
		public static int G_SEARCH_ERROR						                                                   =	   9000;
        
		public static int G_SAVE_ERROR						                                                   =	   9001;
        
		public static int G_UPDATE_ERROR						                                                   =	   9002;
        
		public static int G_DELETE_ERROR						                                                   =	   9003;
        
		public static int G_GROUP_NOT_FOUND					                                                   =	   9004;
        
		public static int G_DUPLICATE_NAME_FOUND				                                               =	   9005;

		public static int G_DUPLICATE_PROJECT_FOUND			                                               =	   9006;

		public static int G_PROJECT_NOT_FOUND					                                               =	   9007;

		public static int G_USER_NOT_FOUND					                                                   =	   9008;

		public static int G_DUPLICATE_USER_FOUND				                                               =	   9009;

		public static int G_NOT_FOUND							                                               =	   9010;

		public static int G_APPLICATIONPROFILE_NOT_FOUND		                                           =	   9011;

		public static int G_DUPLICATE_APPLICATION_PROFILE_FOUND	                                           =	   9012;

		public static int G_DELETE_CONSISTENCY_ERROR_PC		                                               =	   9013;

		public static int G_DELETE_CONSISTENCY_ERROR_G			                                           =	   9014;

		public static int G_DELETE_CONSISTENCY_ERROR_P			                                           =	   9015;
        
		/// <summary>
		/// Codes 9016 and 9018 both quote the proposed parent group as %1; 9018 covers a group
		/// named as its own parent.
		/// </summary>
		public static int G_CIRCULAR_REFERENCE_WITH_PARENTGROUP				                               =	   9016;
		
		public static int G_DELETE_CONSISTENCY_ERROR_LP						                                   =	   9017;
        
		public static int G_CIRCULAR_REFERENCE_WITH_PARENTGROUP_ITSELF		                               =	   9018;

		public static int G_DELETE_CONSISTENCY_ERROR_MV						                               =	   9019;

		public static int G_DELETE_CONSISTENCY_ERROR_FC						                               =	   9020;

		public static int G_DELETE_CONSISTENCY_ERROR_TBL						                               =	   9021;

		public static int G_DELETE_CONSISTENCY_ERROR_FLD						                               =	   9022;

		public static int G_DELETE_CONSISTENCY_ERROR_M						                               =	   9023;

		public static int G_DELETE_CONSISTENCY_ERROR_BM						                               =	   9024;

		/// <summary>
		/// Codes 9500 to 9512 cover feature classes. Code 9501 needs two values, the name as %1 and
		/// the data source as %2, so it suits the two-parameter constructors.
		/// </summary>
		public static int FC_NOT_FOUND					                                                       =	   9500;

		public static int FC_DUPLICATE_NAME_FOUND				                                               =	   9501;

		public static int FC_SAVE_ERROR						                                                   =	   9502;

		public static int FC_DELETE_ERROR						                                               =	   9503;

		public static int FC_UPDATE_ERROR						                                               =	   9504;
        
		public static int FC_DATASOURCE_REQUIRED				                                               =	   9505;
        
		public static int FC_RENAME_ERROR						                                               =	   9506;

		public static int FC_SEARCH_ERROR						                                               =	   9507;

		public static int FC_DELETE_CONSISTENCY_ERROR			                                           =	   9508;

		public static int FC_FIELD_NOT_FOUND					                                               =	   9509;

		public static int FC_DATA_INCONSISTENCY_FIELD			                                               =	   9510;

		public static int FC_PERMISSION_GROUP_NOT_FOUND		                                               =	   9511;

		public static int FC_DUPLICATE_PERMISSION_GROUP_FOUND	                                           =	   9512;

		/// <summary>
		/// Codes 9600 to 9612 cover tables and skip 9608 to 9610. Like 9501, code 9601 takes the
		/// name and the data source as %1 and %2.
		/// </summary>
		public static int T_NOT_FOUND							                                               =	   9600;

		public static int T_DUPLICATE_NAME_FOUND				                                               =	   9601;

		public static int T_SAVE_ERROR						                                                   =	   9602;

		public static int T_DELETE_ERROR						                                               =	   9603;

		public static int T_UPDATE_ERROR						                                               =	   9604;
        
		public static int T_DATASOURCE_REQUIRED					                                               =	   9605;
        
		public static int T_RENAME_ERROR						                                               =	   9606;

		public static int T_SEARCH_ERROR						                                               =	   9607;

		public static int T_PERMISSION_GROUP_NOT_FOUND			                                           =	   9611;

		public static int T_DUPLICATE_PERMISSION_GROUP_FOUND	                                               =	   9612;

		/// <summary>
		/// Codes 9700 to 9703 each quote one detail as %1.
		/// </summary>
		public static int TP_SAVE_ERROR						                                                   =	   9700;

		public static int TP_DELETE_ERROR						                                               =	   9701;

		public static int TP_SEARCH_ERROR						                                               =	   9702;

		public static int TP_NOT_FOUND						                                                   =	   9703;

		/// <summary>
		/// Codes 9800 to 9811 cover templates. Code 9811 quotes as %1 the value that was rejected
		/// during loading.
		/// </summary>
		public static int TE_NOT_FOUND						                                                   =	   9800;
        
		public static int TE_DELETE_ERROR						                                               =	   9801;
        
		public static int TE_SAVE_ERROR						                                                   =	   9802;

		public static int TE_DUPLICATE_NAME_FOUND				                                               =	   9803;

		public static int TE_PERMISSION_GROUP_NOT_FOUND		                                               =	   9804;

		public static int TE_DUPLICATE_PERMISSION_GROUP_FOUND	                                           =	   9805;

		public static int TE_PERMISSION_NOT_FOUND				                                               =	   9806;

		public static int TE_SEARCH_ERROR						                                               =	   9807;

		public static int TE_MAP_NOT_FOUND						                                               =	   9808;

		public static int TE_DUPLICATE_MAP					                                                   =	   9809;

		public static int TE_DUPLICATE_TEMPLATE_NAME_FOUND		                                           =	   9810;

		public static int TE_DATA_INCONSISTENCY_TYPE			                                               =	   9811;

		/// <summary>
		/// Codes 9850 to 9852 each quote one detail as %1.
		/// </summary>
		public static int TEP_NOT_FOUND						                                                   =	   9850;

		public static int TEP_DELETE_ERROR						                                               =	   9851;

		public static int TEP_SAVE_ERROR						                                               =	   9852;

		/// <summary>
		/// Codes 9900 and 9901 use all three placeholders. Example: new
		/// GeoException(EXP_DUPLICATE_MAP_NAME, "A", "B", "C") yields "9900 - The substitution of
		/// names in Maps resulted in duplicate names. The former maps with the names 'A' and 'B'
		/// should get the name 'C' during the export process."
		/// </summary>
		public static int EXP_DUPLICATE_MAP_NAME				                                               =	   9900;

		public static int EXP_DUPLICATE_DS_NAME					                                               =	   9901;

        /// <summary>
        /// Codes 15001 to 15008 get no fallback text in the static constructor, so without resource
        /// entries they produce 'unknown Error'. They share the C prefix with codes 1000 to 1005
        /// but lie in a separate range.
        /// </summary>
        public static int C_USER_EXPORT_CSS_FILE                                                         =	  15001;

        public static int C_USER_EXPORT_XSL_FILE                                                         =	  15002;

        public static int C_GROUP_EXPORT_CSS_FILE                                                        =	  15003;

        public static int C_GROUP_EXPORT_XSL_FILE                                                        =	  15004;

        public static int C_LAYER_EXPORT_CSS_FILE                                                        =	  15005;

        public static int C_LAYER_EXPORT_XSL_FILE                                                        =	  15006;

        public static int C_PROJECT_EXPORT_CSS_FILE                                                      =	  15007;

        public static int C_PROJECT_EXPORT_XSL_FILE                                                      =	  15008;

        /// <summary>
        /// Code 26123 lies far outside the 1–38 block that most A codes use, and it has no fallback
        /// text, so its wording comes only from a resource entry "26123".
        /// </summary>
        public static int A_FILE_EXPORT_ERROR                                                            =	  26123;

        /// <summary>
        /// Codes 15010 to 15016 also get no fallback text here. Their values sit between 15008 and
        /// 26123, and none of them collides with another code.
        /// </summary>
        public static int UI_EXCEL_FILE_DOES_NOT_EXIST                                                   =     15010;

        public static int UI_EXCEL_FILE_DOES_NOT_CONTAIN_TAB                                             =     15011;

        public static int UI_EXCEL_FILE_DOES_NOT_CONTAIN_COLUMN                                          =     15012;

        public static int UI_EXCEL_FILE_OPEN_ERROR                                                       =     15013;

        public static int UI_EXCEL_FILE_GROUP_NOT_EXIST                                                  =     15014;

        public static int UI_EXCEL_FILE_GROUP_NOT_UNIQUE                                                 =     15015;

        public static int UI_EXCEL_FILE_INVALID_DATE_FORMAT                                              =     15016;

		/// <summary>
		/// The code this instance was created with. Every constructor assigns it after the base
		/// constructor has already received the built message, and nothing changes it afterwards;
		/// it is exposed only through Number.
		/// </summary>
		private int iErrorNumber										 ;
        
		/// <summary>
		/// Maps each code, as a boxed int, to its English fallback template. It is written only by
		/// the static constructor, which runs once, and only read afterwards. The initial capacity
		/// of 100 is smaller than the number of entries, so the table grows while it is filled. A
		/// duplicate key would make Add throw inside the static constructor, and every later use of
		/// the type would then fail with TypeInitializationException.
		/// </summary>
		private static Hashtable htErrorMessages                         = new Hashtable(100);

        #endregion

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, and after
        /// all static field initializers, so the code fields and the empty table already hold their
        /// values. Each Add uses the value a field holds at that moment.
        /// </summary>
        static GeoException()
        {
            // Templates use %1, %2 and %3 as placeholders, replaced in GetExceptionName. A
            // resource string named by the same number takes precedence over every entry here.
            htErrorMessages.Add(A_NULLREFERENCE,				"Invalid Null-Reference to '%1'");
            htErrorMessages.Add(A_VALIDATION_FAILED,			"Validation for Saving Objects to DB failed. Refer to InnerExceptions for Details");
            htErrorMessages.Add(A_INVALID_TYPE,					"'%1' contains invalid types. The type required is '%2'");
            htErrorMessages.Add(A_INTERNAL_ERROR,				"Internal Error:['%1']['%2']['%3']");
            htErrorMessages.Add(A_INVALID_DN,					"'%1' is no valid name (DN). The following characters must not be used: =;,+<>#()");
            htErrorMessages.Add(A_SAVE_FAILED,					"General Error while Saving:['%1']");
            htErrorMessages.Add(A_TNS_REQIRED,					"Oracle-TNS required");
            htErrorMessages.Add(A_USERNAME_REQIRED,			"Username required");
            htErrorMessages.Add(A_PASSWORD_REQIRED,			"Password required");
            htErrorMessages.Add(A_DATABASE_REQIRED,			"Database required");
            htErrorMessages.Add(A_SERVER_REQIRED,				"Server required");
            htErrorMessages.Add(A_BASEDN_REQIRED,				"BaseDN required");
            htErrorMessages.Add(A_HOSTNAME_REQIRED,			"Hostname required");
            htErrorMessages.Add(A_PORT_REQIRED,				"Port required");
            htErrorMessages.Add(A_MDB_REQIRED,					"Access-MDB required");
			htErrorMessages.Add(A_OLEDB_NOT_INSTALLED,			"OLEDB-Error: '%1' '%2'");
            htErrorMessages.Add(A_OLEDB_CONNECTION_ERROR,		"OLEDB-Connection-Error: '%1'");
            htErrorMessages.Add(A_DATA_INCONSISTENCY_ERROR_EXTFILTER,	"Datainconsistency in Datasource: the filter is not an extentfilter");
            htErrorMessages.Add(A_INCOMPATIBLE_VERSION ,				"You are attempting to access a Database (Version %2), but your application is expecting version %1! Upgrade the database first to continue!");
            htErrorMessages.Add(A_UNIQUE_CONSTRAINT_ERROR,				"A unique constraint was violated");
			htErrorMessages.Add(A_NO_DATABASEOBJECTS_FOUND,				"Databaseobject UM_LAYER does not exist or current user has not sufficient privileges");
            htErrorMessages.Add(A_UNSUPPORTED_OLEDB,					"OLEDB-Type '%1' is not supported: valid values: Oracle ,MSSQL, MSAccess, XML");
			htErrorMessages.Add(A_SEARCH_ERROR,							"General Search-Error '%1'");
            htErrorMessages.Add(A_GROUP_NULL_OR_EMPTY,					"Group is null or empty or User is not associated with any Group");
            htErrorMessages.Add(A_XMLFILENAME_REQUIRED,					"XML Filename required");
            htErrorMessages.Add(A_XMLWRITER_ERROR,						"Write to XML-File '%1' not possible: '%2'");
            htErrorMessages.Add(A_XML_DELETE_ERROR,						"Delete of XML-File '%1' not possible: '%2'");
            htErrorMessages.Add(A_ERROR_LOADING_DATA_FOR_EXPORT,		"An error occured while processing Export: Loading inconsistent/errornous data: '%1'");
            htErrorMessages.Add(A_ERROR_SAVING_DATA_FOR_EXPORT,         "An error occured while processing Export: Saving inconsistent/errornous data: '%1'");            
            htErrorMessages.Add(A_ERROR_DELETING_DATA_FOR_EXPORT,       "An error occured while processing Export: Delete data: '%1'");               
            htErrorMessages.Add(A_NPGSQL_CONNECTION_ERROR,              "An error occured while connection to POSTGRES via NPGSQL with '%1': '%2'");
            htErrorMessages.Add(A_SQLITE_CONNECTION_ERROR,              "An error occured while connection to SQLite via System.Data.SQLite with '%1': '%2'");
            htErrorMessages.Add(A_FILE_DOES_NOT_EXIST,                  "The database file %1 does not exist or permissions to access are not given");
            htErrorMessages.Add(A_MSSQL_CONNECTION_ERROR,               "An error occured while connection to MSSQL via System.Data.SqlClient with '%1': '%2'");
            htErrorMessages.Add(A_UNSUPPORTED_DATABASE_TYPE,            "Unsupported Database Connection to '%1'. (e.g. related to .NET Framework used)");

            // From code 500 on, every entry is logged at Error level, or at Debug when the flag
            // constructor is used.
            htErrorMessages.Add(CI_DUPLICATE_KEY_FOUND,				"ConfigurationItem with Key-Category-Pair already exists");
            htErrorMessages.Add(CI_CATEGORY_REQUIRED,				"ConfigurationItem requires a Category-Value");
            htErrorMessages.Add(CI_KEY_REQUIRED,					"ConfigurationItem requires a Key-Value");
            htErrorMessages.Add(CI_SAVE_ERROR,						"Insert of ConfigurationItem failed: '%1'");
            htErrorMessages.Add(CI_UPDATE_ERROR,					"Update of ConfigurationItem failed: '%1'");
  			htErrorMessages.Add(CI_DELETE_ERROR,					"Delete of ConfigurationItem failed: '%1'");
            htErrorMessages.Add(CI_NOT_FOUND,						"Configurationitem '%1' not found");			
			htErrorMessages.Add(CI_SEARCH_ERROR,					"General LDAP-Error while Searching '%1'");

            htErrorMessages.Add(C_NO_CONNECTION,					"No Connection to LDAP-Server");
            htErrorMessages.Add(C_CONNECT_FAILED,					"Establishing a LDAP-Connection to '%1' failed");
            htErrorMessages.Add(C_DISCONNECT_FAILED,				"Disconnecting from Database/LDAP failed");
            htErrorMessages.Add(C_UNKNOWN_ATTRIBUTE,				"Unknown LDAP-Attribute '%1'");
			htErrorMessages.Add(C_SEARCH_ERROR,						"General LDAP-Error while Searching '%1'");
			htErrorMessages.Add(C_INVALID_BASEDN,					"Invalid Base-DN '%1'");

			htErrorMessages.Add(P_DUPLICATE_PROJECT_NAME_FOUND,		"A Project with the Name '%1' already exists");
			htErrorMessages.Add(P_SAVE_ERROR,						"Insert of Project failed: '%1'");
			htErrorMessages.Add(P_UPDATE_ERROR,						"Update of Project failed: '%1'");
            htErrorMessages.Add(P_DELETE_ERROR,						"Delete of Project failed: '%1'");
		    htErrorMessages.Add(P_DUPLICATE_MAP,					"Insert of Map '%1' failed because Map already in Project");
			htErrorMessages.Add(P_MAP_NOT_FOUND,					"Map '%1' not found in Project");
            htErrorMessages.Add(P_NOT_FOUND,						"Project '%1' not found");
			// The first value quoted in this template sits where a count would appear, and the
			// second and third where sample names would appear. Callers decide what they pass,
			// since the code only replaces the text.
			htErrorMessages.Add(P_DELETE_CONSISTENCY_ERROR_M,		"Delete-Consistency Error, Project still used in '%1' GeoMaps (eg.: '%2', '%3')");
			htErrorMessages.Add(P_DELETE_CONSISTENCY_ERROR_G,		"Delete-Consistency Error, Project still used in '%1' GeoGroups (eg.: '%2', '%3')");
			htErrorMessages.Add(P_SEARCH_ERROR,						"General Search-Error while searching Project: '%1'");
			htErrorMessages.Add(P_MAPVIEW_NOT_FOUND,				"MapView '%1' not found in Project");
			htErrorMessages.Add(P_BASEMAP_NOT_FOUND,				"BaseMap '%1' not found in Project");

			htErrorMessages.Add(PC_PROJCONF_GROUP_REQUIRED,			"A Project-Configuration requires a Group");
			htErrorMessages.Add(PC_PROJCONF_NOT_FOUND,				"Project-Configuration for Group '%1' not found");
            htErrorMessages.Add(PC_SAVE_ERROR,						"Insert of Project failed: '%1'");
			htErrorMessages.Add(PC_UPDATE_ERROR,					"Update of Project failed: '%1'");
            htErrorMessages.Add(PC_DELETE_ERROR,					"Delete of Project failed: '%1'");
		    htErrorMessages.Add(PC_DUPLICATE_GROUP_FOUND,			"In the GeoProject '%1' already exists a Projectconfiguration for the Group '%2'");
            htErrorMessages.Add(PC_NOT_FOUND,						"ProjectConfiguration '%1' not found");
			htErrorMessages.Add(PC_PROJCONF_PRINTPROFILE_REQUIRED,	"A Project-Configuration for Group '%1' requires a Printprofile");
			htErrorMessages.Add(PC_PROJCONF_FILTER_REQUIRED,		"A Project-Configuration for Group '%1' requires a Filter");

            htErrorMessages.Add(PP_DUPLICATE_NAME_FOUND,			"A PrintProfile with the name '%1' already exists");
            htErrorMessages.Add(PP_PROPERTY_NOT_FOUND,				"Property '%1' not found");
			htErrorMessages.Add(PP_DELETE_ERROR,					"Delete of PrintProfile failed: '%1'");
            htErrorMessages.Add(PP_RENAME_ERROR,					"Rename of PrintProfile failed '%1'");
            htErrorMessages.Add(PP_UPDATE_ERROR,					"Update of PrintProfile failed '%1'");
			htErrorMessages.Add(PP_SAVE_ERROR,						"Insert of PrintProfile failed '%1'");
			htErrorMessages.Add(PP_SEARCH_ERROR,					"General Search Error while searching '%1'");
			htErrorMessages.Add(PP_DELETE_CONSISTENCY_ERROR,		"Delete-Consistency Error, Printprofile still used in '%1' GeoProjectkonfiguration (eg.: '%2','%3')");

			htErrorMessages.Add(PRO_SAVE_ERROR,						"Save of Property failed '%1'");
			htErrorMessages.Add(PRO_UPDATE_ERROR,					"Update of Property failed '%1'");
			htErrorMessages.Add(PRO_DELETE_ERROR,					"Delete of Property failed '%1'");

			htErrorMessages.Add(M_SAVE_ERROR,						"Insert of Map failed: '%1'");
			htErrorMessages.Add(M_UPDATE_ERROR,						"Update of Map failed: '%1'");
            htErrorMessages.Add(M_DELETE_ERROR,						"Delete of Map failed: '%1'");
            htErrorMessages.Add(M_NOT_FOUND,						"Map '%1' not found");
            htErrorMessages.Add(M_DUPLICATE_NAME_FOUND,				"A GeoMap with the name '%1' already exists");
		    htErrorMessages.Add(M_LAYER_NOT_FOUND,					"GeoMap doesn't contain a Layer with the name '%1'");
	        htErrorMessages.Add(M_DATA_INCONSISTENCY_INDEX,			"DB-Data-Inconsistency: GeoMap has more Layers with the same Index!");
	        htErrorMessages.Add(M_DELETE_CONSISTENCY_ERROR_P,		"Delete-Consistency Error, Map still used in '%1' GeoProjects (eg.: '%2', '%3')");
		    htErrorMessages.Add(M_LAYER_NOT_FOUND_I,				"GeoMap doesn't contain a Layer with the index '%1'");
			htErrorMessages.Add(M_SEARCH_ERROR,						"General Search Error while searching '%1'");
			htErrorMessages.Add(M_MAPPERMISSION_GROUP_NOT_FOUND,	"Mappermission for Group '%1' not found");
            htErrorMessages.Add(M_MAPPERMISSION_NOT_FOUND,          "Mappermission '%1' not found");
            // Only codes that appear in this method get a fallback. Any code added as a field
            // needs an Add call here, or a resource entry, to avoid 'unknown Error'.
            htErrorMessages.Add(MPERM_FILTER_ONLY_QUERYFILTER,      "Only Queryfilters are allowed in Mappermissions - '%1' is not a Queryfilter");

            htErrorMessages.Add(PP_PRINTPROFILE_NOT_FOUND,			"PrintProfile '%1' not found");

			htErrorMessages.Add(L_DUPLICATE_INDEX_FOUND,			"Duplicate Index for GeoLayer found: '%1'");
		    htErrorMessages.Add(L_NAME_REQUIRED,					"Name for GeoLayer required");
		    htErrorMessages.Add(L_INDEX_REQUIRED,					"Index for GeoLayer required");
			htErrorMessages.Add(L_SAVE_ERROR,						"Insert of GeoLayer failed: '%1'");
            htErrorMessages.Add(L_UPDATE_ERROR,						"Update of Layer failed: '%1'");
            htErrorMessages.Add(L_DELETE_ERROR,						"Delete of Layer failed: '%1'");
		    htErrorMessages.Add(L_DUPLICATE_LAYERPERMISSION_GROUP_FOUND,"Layer already contains a Layerpermission for Group '%1'");
            htErrorMessages.Add(L_LAYERPERMISSION_GROUP_NOT_FOUND,	"Layerpermission for Group '%1' not found");
		    htErrorMessages.Add(L_SEARCH_ERROR,						"General LDAP-Error while searching Layer '%1'");
            htErrorMessages.Add(L_NOT_FOUND,						"Layer '%1' not found");
		    htErrorMessages.Add(L_LAYERPERMISSION_NOT_FOUND,		"Layer doesn't have a Layerpermission '%1'");

            htErrorMessages.Add(LP_SAVE_ERROR,						"Insert of LayerPermission failed: '%1'");
            htErrorMessages.Add(LP_UPDATE_ERROR,					"Update of LayerPermission failed: '%1'");
            htErrorMessages.Add(LP_DELETE_ERROR,					"Delete of LayerPermission failed: '%1'");
			htErrorMessages.Add(LP_NOT_FOUND,						"LayerPermission '%1' not found");

			htErrorMessages.Add(U_SAVE_ERROR,						"Insert of User failed: '%1'");
			htErrorMessages.Add(U_UPDATE_ERROR,						"Update of User failed: '%1'");
			htErrorMessages.Add(U_DELETE_ERROR,						"Delete of User failed: '%1'");
			htErrorMessages.Add(U_DUPLICATE_LOGIN_FOUND,			"A User with the login '%1' already exists");
			htErrorMessages.Add(U_INVALID_OLD_PASSWORD,				"Invalid old Password");
			htErrorMessages.Add(U_SEARCH_ERROR,						"General LDAP-Error while Searching User '%1'");
			htErrorMessages.Add(U_NOT_FOUND,						"User '%1' not found");
			htErrorMessages.Add(U_DELETE_CONSISTENCY_ERROR_G,		"Delete-Consistency Error, User still used in '%1' GeoGroup (eg.: '%2', '%3')");
			htErrorMessages.Add(U_INVALID_PASSWORD,					"Invalid Password for user '%1'");
			htErrorMessages.Add(U_PASSWORD_ENCRYPTION_ERROR, 		"Invalid encrypted Password '%1'");
			htErrorMessages.Add(U_USER_DEACTIVATED,					"User '%1' is not active, no login possible");
			htErrorMessages.Add(U_USER_EMAIL_NOT_VERIFIED,			"Email verification user '%1' is pending, no login possible");

            htErrorMessages.Add(F_SAVE_ERROR,						"Insert of Filter failed: '%1'");
            htErrorMessages.Add(F_UPDATE_ERROR,						"Update of Filter failed: '%1'");
            htErrorMessages.Add(F_DELETE_ERROR,						"Delete of Filter failed: '%1'");
            htErrorMessages.Add(F_UNKNOWN_FILTERTYPE,				"Unknown Filtertype: '%1'");
			htErrorMessages.Add(F_SEARCH_ERROR,						"General LDAP-Error while Searching '%1'");
			htErrorMessages.Add(F_SEARCH_ERROR_INVALID_NUMBER,		"invalid Number '%1' while Loading Filter '%2'");
			htErrorMessages.Add(F_DUPLICATE_NAME_FOUND,				"duplicate Filtername '%1' found");
            htErrorMessages.Add(F_NOT_FOUND,						"Filter '%1' not found");
			htErrorMessages.Add(F_DELETE_CONSISTENCY_ERROR_PC,		"Delete-Consistency Error, Filter still used in '%1' GeoProjectConfigurations (eg.: '%2')");
			htErrorMessages.Add(F_DELETE_CONSISTENCY_ERROR_LP,		"Delete-Consistency Error, Filter still used in '%1' GeoLayerPermission (eg.: '%2')");
			htErrorMessages.Add(F_DELETE_CONSISTENCY_ERROR_G,		"Delete-Consistency Error, Filter still used in '%1' GeoGroups (eg.: '%2')");
            htErrorMessages.Add(F_WHERE_FILTER_INVALID_SYNTAX,      "Syntaxerror of Where-Clause");
			htErrorMessages.Add(F_DELETE_CONSISTENCY_ERROR_MP,		"Delete-Consistency Error, Filter still used in '%1' GeoMapPermission (eg.: '%2')");

            htErrorMessages.Add(DS_NOT_FOUND,						"Datasource '%1' not found");
			htErrorMessages.Add(DS_DUPLICATE_NAME_FOUND,			"Duplicate Datasource-Name '%1' found");
			htErrorMessages.Add(DS_NAME_REQUIRED,					"Name of DataSource required");
	 		htErrorMessages.Add(DS_SERVER_REQUIRED,					"Server of DataSourceSDE required");
			htErrorMessages.Add(DS_DELETE_ERROR,					"Delete of Datasource failed: '%1'");
			htErrorMessages.Add(DS_UPDATE_ERROR,					"Update of Datasource failed: '%1'");
 			htErrorMessages.Add(DS_SAVE_ERROR,						"Save of Datasource failed: '%1'");
 			htErrorMessages.Add(DS_PATH_REQUIRED,					"Path of Datasource is required");
 			htErrorMessages.Add(DS_FILE_REQUIRED,					"File of Datasource is required");
 			htErrorMessages.Add(DS_UNKNOWN_DATASOURCETYPE,			"unknown Type of DataSource");
 			htErrorMessages.Add(DS_INSTANCE_REQUIRED,				"Instance of Datasource is required");
			htErrorMessages.Add(DS_USERNAME_REQUIRED,				"Username of Datasource is required");
   			htErrorMessages.Add(DS_SEARCH_ERROR,					"General LDAP-Error while Searching GeoDataSource '%1'");
			htErrorMessages.Add(DS_DELETE_CONSISTENCY_ERROR,		"Delete-Consistency Error, Datasource still used in '%1' GeoFeatureClass(es) (eg.: '%2', '%3')");
			htErrorMessages.Add(DS_INVALID_FILS_FGDB,				"Directory must end with '.GDB'");
			htErrorMessages.Add(DS_INVALID_FILS_PGDB,				"File must end with '.MDB'");
			htErrorMessages.Add(DS_INVALID_FILS_SHAPE,				"File must not end with '.GDB'");
 			htErrorMessages.Add(DS_URL_REQUIRED,					"URL of Datasource is required");
			htErrorMessages.Add(DS_DELETE_CONSISTENCY_ERROR_TABLE, "Delete-Consistency Error, Datasource still used in '%1' GeoTable(s) (eg.: '%2', '%3')");

			htErrorMessages.Add(MV_NAME_REQUIRED,					    "Name for MapView required");
			htErrorMessages.Add(MV_DUPLICATE_NAME_FOUND,				"A MapView with the Name '%1' already exists");
			htErrorMessages.Add(MV_DELETE_ERROR,						"Delete of MapView failed: '%1'");
			htErrorMessages.Add(MV_SAVE_ERROR,							"Save of MapView failed: '%1'");
			htErrorMessages.Add(MV_SEARCH_ERROR,						"General Error while searching for MapView '%1'");
			htErrorMessages.Add(MV_NOT_FOUND,							"MapView '%1' not found");
			htErrorMessages.Add(MV_MAPVIEWPERMISSION_GROUP_NOT_FOUND,	"Mapviewpermission for Group '%1' not found");
			htErrorMessages.Add(MV_MAPVIEWPERMISSION_NOT_FOUND,         "Mapviewpermission '%1' not found");
			htErrorMessages.Add(MV_DELETE_CONSISTENCY_ERROR_PC,			"Delete-Consistency Error, Mapview still used in '%1' GeoProjectConfiguration (eg.: '%2', '%3')");

			htErrorMessages.Add(BM_NAME_REQUIRED,						"Name for BaseMap required");
			htErrorMessages.Add(BM_DUPLICATE_NAME_FOUND,				"A BaseMap with the Name '%1' already exists");
			htErrorMessages.Add(BM_DELETE_ERROR,						"Delete of BaseMap failed: '%1'");
			htErrorMessages.Add(BM_SAVE_ERROR,							"Save of BaseMap failed: '%1'");
			htErrorMessages.Add(BM_SEARCH_ERROR,						"General Error while searching for BaseMap '%1'");
			htErrorMessages.Add(BM_NOT_FOUND,							"BaseMap '%1' not found");
			htErrorMessages.Add(BM_BASEMAPPERMISSION_GROUP_NOT_FOUND,	"BaseMappermission for Group '%1' not found");
			htErrorMessages.Add(BM_BASEMAPPERMISSION_NOT_FOUND,         "BaseMappermission '%1' not found");

			htErrorMessages.Add(BMP_DUPLICATE_ENTRY_FOUND,				"A BaseMapPermission for the group '%1' already exists");
			htErrorMessages.Add(BMP_DELETE_ERROR,						"Delete of BaseMapPermission failed: '%1'");
			htErrorMessages.Add(BMP_SAVE_ERROR,							"Save of BaseMapPermission failed: '%1'");
			htErrorMessages.Add(BMP_SEARCH_ERROR,						"General Error while searching for BaseMapPermission '%1'");
			htErrorMessages.Add(BMP_NOT_FOUND,							"BaseMapPermission '%1' not found");

			htErrorMessages.Add(MVP_DUPLICATE_ENTRY_FOUND,				"A MapViewpermission for the group '%1' already exists");
			htErrorMessages.Add(MVP_DELETE_ERROR,						"Delete of MapViewPermission failed: '%1'");
			htErrorMessages.Add(MVP_SAVE_ERROR,							"Save of MapViewPermission failed: '%1'");
			htErrorMessages.Add(MVP_SEARCH_ERROR,						"General Error while searching for MapViewPermission '%1'");
			htErrorMessages.Add(MVP_NOT_FOUND,							"MapViewPermission '%1' not found");

			htErrorMessages.Add(MP_DUPLICATE_ENTRY_FOUND,				"A MapPermission for the group '%1' already exists");
			htErrorMessages.Add(MP_DELETE_ERROR,						"Delete of MapPermission failed: '%1'");
			htErrorMessages.Add(MP_SAVE_ERROR,							"Save of MapPermission failed: '%1'");
			htErrorMessages.Add(MP_SEARCH_ERROR,						"General Error while searching for MapPermission '%1'");
			htErrorMessages.Add(MP_NOT_FOUND,							"MapPermission '%1' not found");

      htErrorMessages.Add(AP_SAVE_ERROR,							"Insert of Application failed: '%1'");
			htErrorMessages.Add(AP_UPDATE_ERROR,						"Update of Application failed: '%1'");
			htErrorMessages.Add(AP_DELETE_ERROR,						"Delete of Application failed: '%1'");
			htErrorMessages.Add(AP_ROLENAME_REQUIRED,					"Name for ApplicationRole required");
			htErrorMessages.Add(AP_SEARCH_ERROR,						"General LDAP-Error while Searching GeoApplication '%1'");
			htErrorMessages.Add(AP_NAME_REQUIRED,						"Name required");
			htErrorMessages.Add(AP_RENAME_ERROR,						"Rename of Application failed '%1'");
			htErrorMessages.Add(AP_DUPLICATE_NAME_FOUND,				"An Application with the name '%1' already exists");
			htErrorMessages.Add(AP_NOT_FOUND,							"Application '%1' not found");
			htErrorMessages.Add(AP_DELETE_CONSISTENCY_ERROR_APP,		"Delete-Consistency Error, Application still used in '%1' ApplicationProfile (eg.: '%2', '%3')");
			htErrorMessages.Add(AP_DUPLICATE_ACCESSFLAG_NAME,			"AccessFlag with the name '%1' already exists");
			htErrorMessages.Add(AP_ACCESSFLAG_NAME_REQUIRED,			"Name of AccessFlag is required");
			htErrorMessages.Add(AP_ACCESSFLAG_DESCRIPTION_REQUIRED,		"Description of AccessFlag is required");
			htErrorMessages.Add(AP_ACCESSFLAG_NOT_FOUND,				"AccessFlag with the name '%1' not found");

			htErrorMessages.Add(GF_DUPLICATE_NAME,						"Field '%1' already in this Featureclass");
			htErrorMessages.Add(GF_NAME_REQUIRED,						"Name of Field is required");
			htErrorMessages.Add(GF_DUPLICATE_FIELDPERMISSION_GROUP_FOUND,"Field already contains a Fieldpermission for Group '%1'");
			htErrorMessages.Add(GF_FIELDPERMISSION_GROUP_NOT_FOUND,		"Fieldpermission for Group '%1' not found");
			htErrorMessages.Add(GF_SAVE_ERROR,							"Save of Field failed: '%1'");
			htErrorMessages.Add(GF_DELETE_ERROR,						"Delete of Field failed: '%1'");
			htErrorMessages.Add(GF_NOT_FOUND,							"Field '%1' not found ");
			htErrorMessages.Add(GF_SEARCH_ERROR,						"General Error while Searching Field '%1'");
			htErrorMessages.Add(GF_FIELDPERMISSION_NOT_FOUND,			"Field doesn't have a Fieldpermission '%1'");

			htErrorMessages.Add(GFP_DELETE_ERROR,						"Delete of FieldPermission failed: '%1'");
			htErrorMessages.Add(GFP_SAVE_ERROR,							"Save of FieldPermission failed: '%1'");
			htErrorMessages.Add(GFP_SEARCH_ERROR,						"General Error while Searching Fieldpermission '%1'");
			htErrorMessages.Add(GFP_NOT_FOUND,							"Fieldpermission '%1' not found");


			htErrorMessages.Add(APP_SAVE_ERROR,							"Insert of ApplicationProfile failed: '%1'");
			htErrorMessages.Add(APP_UPDATE_ERROR,						"Update of ApplicationProfile failed: '%1'");
			htErrorMessages.Add(APP_DELETE_ERROR,						"Delete of ApplicationProfile failed: '%1'");
			htErrorMessages.Add(APP_SEARCH_ERROR,						"General Error while Searching ApplicationProfile '%1'");
			htErrorMessages.Add(APP_DUPLICATE_NAME,						"ApplicationProfile with the name '%1' already exists");
			htErrorMessages.Add(APP_DUPLICATE_APPLICATION_FOUND,		"Application '%1' already in this ApplicationProfile");
			htErrorMessages.Add(APP_APPLICATION_NOT_FOUND,				"Application '%1' not found in this ApplicationProfile");
			htErrorMessages.Add(APP_NOT_FOUND,							"Applicationprofile '%1' not found");
			htErrorMessages.Add(APP_DELETE_CONSISTENCY_ERROR_G,			"Delete-Consistency Error, Applicationrole still used in '%1' Group (eg.: '%2', '%3')");

			htErrorMessages.Add(FCP_SAVE_ERROR,							"Save of FeatureClassPermission failed: '%1'");
			htErrorMessages.Add(FCP_DELETE_ERROR,						"Delete of FeatureClassPermission failed: '%1'");
			htErrorMessages.Add(FCP_SEARCH_ERROR,						"General Error while Searching GeoFeatureClassPermission '%1'");
			htErrorMessages.Add(FCP_NOT_FOUND,							"Featureclasspermission '%1' not found");

            htErrorMessages.Add(APR_SAVE_ERROR,							"Insert of ApplicationRole failed: '%1'");
			htErrorMessages.Add(APR_UPDATE_ERROR,						"Update of ApplicationRole failed: '%1'");
			htErrorMessages.Add(APR_DELETE_ERROR,						"Delete of ApplicationRole failed: '%1'");
			htErrorMessages.Add(APR_DUPLICATE_ACCESSFLAG_NAME,			"AccessFlag with the name '%1' already exists");
			htErrorMessages.Add(APR_ACCESSFLAG_NAME_REQUIRED,			"Name of AccessFlag is required");
			htErrorMessages.Add(APR_ACCESSFLAG_DESCRIPTION_REQUIRED,	"Description of AccessFlag is required");
			htErrorMessages.Add(APR_ACCESSFLAG_NOT_FOUND,				"AccessFlag with the name '%1' not found");
			htErrorMessages.Add(APR_SEARCH_ERROR,						"General LDAP-Error while Searching GeoApplicationRole '%1'");
			htErrorMessages.Add(APR_DUPLICATE_NAME_FOUND,				"An ApplicationRole with the Name '%1' already exists");
			htErrorMessages.Add(APR_NOT_FOUND,							"An Applicationrole with the Name '%1' not found");
			htErrorMessages.Add(APR_DELETE_CONSISTENCY_ERROR_APP,		"Delete-Consistency Error, Applicationrole still used in '%1' ApplicationProfile (eg.: '%2', '%3')");
			htErrorMessages.Add(APR_ACCESSFLAG_WRONG_APPLICATION,		"Adding an Applicationrole of another Application is not possible");

			htErrorMessages.Add(APA_DELETE_ERROR,						"Delete of ApplicationRoleAccessFlag failed: '%1'");
			htErrorMessages.Add(APA_SAVE_ERROR,							"Insert of ApplicationRoleAccessFlag failed: '%1'");
			htErrorMessages.Add(APA_UPDATE_ERROR,						"Update of ApplicationRoleAccessFlag failed: '%1'");
			htErrorMessages.Add(APA_ACCESSFLAG_NAME_REQUIRED,			"Name of AccessFlag is required");
			htErrorMessages.Add(APA_SEARCH_ERROR,						"General LDAP-Error while Searching GeoApplicationRoleAccessFlag '%1'");
			htErrorMessages.Add(APA_NOT_FOUND,							"ApplicationRoleAccessFlag '%1' not found");
			htErrorMessages.Add(APA_DELETE_CONSISTENCY_ERROR_APPROLE,	"ApplicationRoleAccessFlag '%1' still used in AppliationRole '%2'");

			htErrorMessages.Add(LOG_SEARCH_ERROR,						"General Error while Searching GeoLogging '%1'");
			htErrorMessages.Add(LOG_SAVE_ERROR,							"Insert of GeoLogging failed: '%1'");
			htErrorMessages.Add(LOG_UPDATE_ERROR,						"Update of GeoLogging failed: '%1'");
			htErrorMessages.Add(LOG_DELETE_ERROR,						"Delete of GeoLogging failed: '%1'");
			htErrorMessages.Add(LOG_NOT_FOUND,							"GeoLogging '%1' not found");
			htErrorMessages.Add(LOG_DATA_INCONSISTENCY_TYPE,			"Data Inconsistency during load of GeoLoggingActionType. '%1' is not a valid value!");

			htErrorMessages.Add(G_SEARCH_ERROR,							"General Error while Searching GeoGroup '%1'");
			htErrorMessages.Add(G_SAVE_ERROR,							"Insert of Group failed: '%1'");
			htErrorMessages.Add(G_UPDATE_ERROR,							"Update of Group failed: '%1'");
			htErrorMessages.Add(G_DELETE_ERROR,							"Delete of Group failed: '%1'");
			htErrorMessages.Add(G_GROUP_NOT_FOUND,						"Group '%1' not found");
			htErrorMessages.Add(G_DUPLICATE_NAME_FOUND,					"A Group with the Name '%1' already exists");
			htErrorMessages.Add(G_DUPLICATE_PROJECT_FOUND,				"A Project with the Name '%1' already exists for the Group");
			htErrorMessages.Add(G_PROJECT_NOT_FOUND,					"Project '%1' not found in Group");
			htErrorMessages.Add(G_USER_NOT_FOUND,						"User '%1' not found");
			htErrorMessages.Add(G_DUPLICATE_USER_FOUND,					"A User with the Name '%1' already exists for the Group");
			htErrorMessages.Add(G_NOT_FOUND,							"Group '%1' not found");
			htErrorMessages.Add(G_APPLICATIONPROFILE_NOT_FOUND,			"Applicationprofile '%1' not found");
			htErrorMessages.Add(G_DUPLICATE_APPLICATION_PROFILE_FOUND,	"A Applicationprofile '%1' already exists for the Group");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_PC,			"Delete-Consistency Error, Group still used in '%1' GeoProjectConfiguration (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_G,			"Delete-Consistency Error, Group still used as Parentgroup in '%1' Group (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_P,			"Delete-Consistency Error, Group still used in '%1' GeoProjects (eg.: '%2', '%3')");
			htErrorMessages.Add(G_CIRCULAR_REFERENCE_WITH_PARENTGROUP,	"Changing Parentgroup to '%1' would create a circular reference, which is not allowed");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_LP,			"Delete-Consistency-Error, Group still used in '%1' GeoLayerPermissions (eg.: '%2','%3')");
			htErrorMessages.Add(G_CIRCULAR_REFERENCE_WITH_PARENTGROUP_ITSELF,	"It is not allowed to change Parentgroup to itself ('%1')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_MV,			"Delete-Consistency Error, Group still used in '%1' GeoMapViewspermission (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_FC,			"Delete-Consistency Error, Group still used in '%1' GeoFeatureClassespermission (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_TBL,			"Delete-Consistency Error, Group still used in '%1' GeoTablespermission (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_FLD,			"Delete-Consistency Error, Group still used in '%1' GeoFieldpermission (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_M,			"Delete-Consistency Error, Group still used in '%1' GeoMapPermission (eg.: '%2', '%3')");
			htErrorMessages.Add(G_DELETE_CONSISTENCY_ERROR_BM,			"Delete-Consistency Error, Group still used in '%1' GeoBaseMap (eg.: '%2', '%3')");

			htErrorMessages.Add(FC_NOT_FOUND,							"FeatureClass '%1' not found");
			htErrorMessages.Add(FC_DUPLICATE_NAME_FOUND,				"A Featureclass with the name '%1' and DataSource '%2' already exists");
			htErrorMessages.Add(FC_SAVE_ERROR,							"Insert of Featureclass failed: '%1'");
			htErrorMessages.Add(FC_UPDATE_ERROR,						"Update of Featureclass failed: '%1'");
			htErrorMessages.Add(FC_DELETE_ERROR,						"Delete of Featureclass failed: '%1'");
			htErrorMessages.Add(FC_DATASOURCE_REQUIRED,					"Datasource is required");
			htErrorMessages.Add(FC_RENAME_ERROR,						"Rename of Featureclass failed: '%1'");
			htErrorMessages.Add(FC_SEARCH_ERROR,						"General Error while Searching GeoFeatureClass '%1'");
			htErrorMessages.Add(FC_DELETE_CONSISTENCY_ERROR,			"Delete-Consistency-Error, FeatureClass still used in '%1' GeoLayers (eg.: '%2','%3')");
			htErrorMessages.Add(FC_FIELD_NOT_FOUND,						"GeoFeatureclass doesn't contain a Field with the name '%1'");
			htErrorMessages.Add(FC_DATA_INCONSISTENCY_FIELD,			"DB-Data-Inconsistency: GeoFeatureklass has more fields with the same Name!");
			htErrorMessages.Add(FC_PERMISSION_GROUP_NOT_FOUND,			"Featureclasspermission for Group '%1' not found");
			htErrorMessages.Add(FC_DUPLICATE_PERMISSION_GROUP_FOUND,	"Featureclass already contains a Layerpermission for Group '%1'");

			htErrorMessages.Add(T_NOT_FOUND,							"Table '%1' not found");
			htErrorMessages.Add(T_DUPLICATE_NAME_FOUND,					"A Table with the name '%1' from the datasource '%2' already exists");
			htErrorMessages.Add(T_SAVE_ERROR,							"Insert of Table failed: '%1'");
			htErrorMessages.Add(T_UPDATE_ERROR,							"Update of Table failed: '%1'");
			htErrorMessages.Add(T_DELETE_ERROR,							"Delete of Table failed: '%1'");
			htErrorMessages.Add(T_DATASOURCE_REQUIRED,					"Datasource is required");
			htErrorMessages.Add(T_RENAME_ERROR,							"Rename of Table failed: '%1'");
			htErrorMessages.Add(T_SEARCH_ERROR,							"General Error while Searching GeoTable '%1'");
			htErrorMessages.Add(T_PERMISSION_GROUP_NOT_FOUND,			"Tablepermission for Group '%1' not found");
			htErrorMessages.Add(T_DUPLICATE_PERMISSION_GROUP_FOUND,		"Table already contains a Tablepermission for Group '%1'");

			htErrorMessages.Add(TP_SAVE_ERROR,							"Save of TablePermission failed: '%1'");
			htErrorMessages.Add(TP_DELETE_ERROR,						"Delete of TablePermission failed: '%1'");
			htErrorMessages.Add(TP_SEARCH_ERROR,						"General Error while Searching GeoTablePermission '%1'");
			htErrorMessages.Add(TP_NOT_FOUND,							"Tablepermission '%1' not found");

      htErrorMessages.Add(TE_NOT_FOUND,							"Template '%1' not found");
      htErrorMessages.Add(TE_DELETE_ERROR,						"Delete of Template failed: '%1'");
      htErrorMessages.Add(TE_SAVE_ERROR,							"Save of Template failed: '%1'");
      htErrorMessages.Add(TE_DUPLICATE_NAME_FOUND,				"Duplicate Name for Template found: '%1'");
      htErrorMessages.Add(TE_PERMISSION_GROUP_NOT_FOUND,			"Templatepermission for Group '%1' not found");
      htErrorMessages.Add(TE_DUPLICATE_PERMISSION_GROUP_FOUND,	"Template already contains a Permission for Group '%1'");
      htErrorMessages.Add(TE_PERMISSION_NOT_FOUND,				"Template doesn't have a Permission '%1'");
      htErrorMessages.Add(TE_SEARCH_ERROR,						"General Search-Error while searching Template: '%1'");
      htErrorMessages.Add(TE_MAP_NOT_FOUND,						"Map '%1' not found in Template");
      htErrorMessages.Add(TE_DUPLICATE_MAP,						"Insert of Map '%1' failed because Map already in Template");
      htErrorMessages.Add(TE_DATA_INCONSISTENCY_TYPE,				"Data Inconsistency during load of Template.Type. '%1' is not a valid value!");
                  
      htErrorMessages.Add(TEP_NOT_FOUND,							"Templatepermission '%1' not found");
      htErrorMessages.Add(TEP_DELETE_ERROR,						"Delete of TemplatePermission failed: '%1'");
      htErrorMessages.Add(TEP_SAVE_ERROR,							"Save of TemplatePermission failed: '%1'");

      // The last entries. Codes above 9901 that are declared as fields get no fallback text.
      htErrorMessages.Add(EXP_DUPLICATE_MAP_NAME,					"The substitution of names in Maps resulted in duplicate names. The former maps with the names '%1' and '%2' should get the name '%3' during the export process.");
      htErrorMessages.Add(EXP_DUPLICATE_DS_NAME,					"The substitution of names in Datasources resulted in duplicate names. The former datasources with the names '%1' and '%2' should get the name '%3' during the export process.");

            
		}

      #region attributes
      /// <summary>
      /// Cache for DefaultCulture, null until its getter is first read.
      /// </summary>
      private static CultureInfo m_DefaultCultureInfo = null;
      #endregion

      #region properties

      /// <summary>
      /// The error code passed to the constructor. Compare it with the static fields to react to a
      /// specific error, since the message text can come from resources and differ by culture.
      /// </summary>
      public int Number
      {
          get { return iErrorNumber; }
      }

      /// <summary>
      /// The second choice in LocalizedString, used when the thread's culture yields no text.
      /// </summary>
      public static CultureInfo DefaultCulture
      {
          get
          {
              // Created on first read and reused afterwards; the LCID 2057 is the culture named in
              // the comment inside the block.
              if (m_DefaultCultureInfo == null)
              {
                  // Setting to en-GB always
                  m_DefaultCultureInfo = new CultureInfo(2057);
              }
              // Returns the same instance on every later call.
              return m_DefaultCultureInfo;
          }
      }

      /// <summary>
      /// Reads the culture of the thread that is building the message, which is the thread that
      /// constructs the exception, not the one that later catches it.
      /// </summary>
      public static CultureInfo CurrentCulture
      {
          // Changing Thread.CurrentThread.CurrentCulture before constructing an exception
          // therefore changes the language of its message.
          get { return Thread.CurrentThread.CurrentCulture; }
      }
      #endregion

      /// <summary>
      /// localizes string for the language in thread.CurrentCulture
      /// </summary>
      /// <param name="resources">resoursemanager</param>
      /// <param name="strItemTag">item of resource file to read</param>
      /// <returns>item in localized string</returns>
      internal static string LocalizedString(ResourceManager resources, string strItemTag)
      {
          // Tries the thread's culture first, then DefaultCulture. ResourceManager itself already
          // walks from a specific culture to its parent and to the neutral resources before
          // returning null. Works with any ResourceManager, although this class passes one built
          // for its own type.
          try
          {
              // which language: thread.CurrentCulture
              string strReturn = resources.GetString(strItemTag, CurrentCulture);
              // Treats null and an empty string alike as 'no text'. The result of the second
              // lookup is returned as it is and may itself be null, which GetExceptionName checks.
              if (strReturn == null || strReturn.Equals(""))
              {
                  // Default Culture
                  return resources.GetString(strItemTag, DefaultCulture);
              }
              // A non-empty text for the thread's culture is returned without consulting
              // DefaultCulture.
              return strReturn;
          }
          catch (Exception ex)
          {
              // A failing lookup, such as resources that cannot be loaded, is logged here instead
              // of propagating, so building an exception message cannot itself throw from this
              // step.
              logger.Error("Culture-Problem: " + ex.Source + " " + ex.Message);
              // The empty string makes GetExceptionName fall back to the built-in table.
              return "";
          }
      }
        

      /// <summary>
      /// Erstellt ein neues GeoException Objekt.
      /// </summary>
      /// <param name="pErrNumber">pErrNumber</param>
      public GeoException(int pErrNumber) : base(GetExceptionName(pErrNumber, "", ""))
      {
        // Resolves to the GetExceptionName overload with two strings, which shows the number, logs
        // at Error unless the code lies in 300–499, and passes no inner exception. All
        // placeholders become empty strings.
        iErrorNumber = pErrNumber;
      }

      /// <summary>
      /// Same path as the one-argument constructor, with %1 filled, for example "6006 - User
      /// 'admin' not found" for U_NOT_FOUND and "admin".
      /// </summary>
      public GeoException(int pErrNumber, String pParam1) : base(GetExceptionName(pErrNumber, pParam1, ""))
      {
        iErrorNumber = pErrNumber;
      }


    /// <summary>
    /// The flag only lowers the log level: when it is true and the code lies outside 300–499, the
    /// message is logged at Debug instead of Error. The number is still shown, and %2 and %3 are
    /// empty.
    /// </summary>
    public GeoException(int pErrNumber, String pParam1, bool bLogErrorMessageAsInfo)
        : base(GetExceptionName(pErrNumber, pParam1, "", true, bLogErrorMessageAsInfo))
    {
        iErrorNumber = pErrNumber;
    }


    /// <summary>
    /// Fills %1 and %2; %3 becomes empty, so three-value templates show '' for their last sample.
    /// </summary>
    public GeoException(int pErrNumber, String pParam1, String pParam2) : base(GetExceptionName(pErrNumber, pParam1, pParam2))
      {
        iErrorNumber = pErrNumber;
      }


      /// <summary>
      /// Passes inner both to the message builder, which logs it with the text, and to the base
      /// class as InnerException. All placeholders are empty.
      /// </summary>
      public GeoException(int pErrNumber, Exception inner) : base(GetExceptionName(pErrNumber, "", "", "", inner), inner) 
      {
        iErrorNumber = pErrNumber; 
      }


      /// <summary>
      /// Like the constructor with only an inner exception, but fills %1.
      /// </summary>
      public GeoException(int pErrNumber, String pParam1, Exception inner) : base(GetExceptionName(pErrNumber, pParam1, "", "", inner), inner) 
      {
        iErrorNumber = pErrNumber; 
      }


      /// <summary>
      /// Fills %1 and %2 and keeps inner as InnerException; %3 is empty.
      /// </summary>
      public GeoException(int pErrNumber, String pParam1, String pParam2, Exception inner) : base(GetExceptionName(pErrNumber, pParam1, pParam2, "", inner), inner) 
      {
        iErrorNumber = pErrNumber; 
      }

      /// <summary>
      /// The only constructor that fills all three placeholders and also keeps an inner exception.
      /// </summary>
      public GeoException(int pErrNumber, String pParam1, String pParam2, String pParam3, Exception inner) : base(GetExceptionName(pErrNumber, pParam1, pParam2, pParam3, inner), inner) 
      {
        iErrorNumber = pErrNumber; 
      }

      /// <summary>
      /// Fills all three placeholders without an inner exception, as the delete-consistency and
      /// export-name codes need.
      /// </summary>
      public GeoException(int pErrNumber, String pParam1, String pParam2, String pParam3) : base(GetExceptionName(pErrNumber, pParam1, pParam2, pParam3))
      {
        iErrorNumber = pErrNumber;
      }


      /// <summary>
      /// Internal helpers for building text without constructing an exception. These four go
      /// through the five-argument overload, so the text includes the "number - " prefix and is
      /// logged just as for a constructed exception.
      /// </summary>
      internal static String GetExceptionName(int pErrNumber)
      {
        return GetExceptionName(pErrNumber, "", "", "", null);
      }

      internal static String GetExceptionName(int pErrNumber, String pParam1)
      {
        return GetExceptionName(pErrNumber, pParam1, "", "", null);
      }

      internal static String GetExceptionName(int pErrNumber, String pParam1, String pParam2)
      {
        return GetExceptionName(pErrNumber, pParam1, pParam2, "", null);
      }

      internal static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, String pParam3)
      {
        return GetExceptionName(pErrNumber, pParam1, pParam2, pParam3, null);
      }

      /// <summary>
      /// This and the next three overloads let the caller turn the number prefix off, for example
      /// to show only the text. They always log at Info or Error, never at Debug.
      /// </summary>
      internal static String GetExceptionName(int pErrNumber, Boolean bShowErrorNumber)
      {
        return GetExceptionName(pErrNumber, "", "", "", null, bShowErrorNumber );
      }

      internal static String GetExceptionName(int pErrNumber, String pParam1, Boolean bShowErrorNumber)
      {
          return GetExceptionName(pErrNumber, pParam1, "", "", null, bShowErrorNumber);
      }

      internal static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, Boolean bShowErrorNumber)
      {
        return GetExceptionName(pErrNumber, pParam1, pParam2, "", null, bShowErrorNumber);
      }


    /// <summary>
    /// Chooses both the prefix and the Debug-instead-of-Error behaviour; %3 is empty. The flag
    /// constructor calls this overload with the prefix turned on.
    /// </summary>
    internal static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, Boolean bShowErrorNumber, Boolean bShowErrorMessageAsInfo)
    {
        return GetExceptionName(pErrNumber, pParam1, pParam2, "", null, bShowErrorNumber, bShowErrorMessageAsInfo);
    }

    internal static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, String pParam3, Boolean bShowErrorNumber)
      {
        return GetExceptionName(pErrNumber, pParam1, pParam2, pParam3, null, bShowErrorNumber);
      }

      /// <summary>
      /// Full control over both flags with all three placeholders, but no inner exception is
      /// logged.
      /// </summary>
      internal static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, String pParam3, Boolean bShowErrorNumber, Boolean bShowErrorMessageAsInfo)
      {
          return GetExceptionName(pErrNumber, pParam1, pParam2, pParam3, null, bShowErrorNumber, bShowErrorMessageAsInfo);
      }

      /// <summary>
      /// Used by the constructors; fixes the prefix on.
      /// </summary>
      private static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, String pParam3, Exception inner)
      {
        return GetExceptionName(pErrNumber, pParam1, pParam2, pParam3, inner, true);
      }

      /// <summary>
      /// Keeps the normal log level by passing false for the Debug flag.
      /// </summary>
      private static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, String pParam3, Exception inner, Boolean bShowErrorNumber)
      {
          return GetExceptionName(pErrNumber, pParam1, pParam2, pParam3, inner, bShowErrorNumber, false);
      }

    /// <summary>
    /// Every overload ends here. It finds the text, substitutes parameters, adds the optional
    /// prefix, logs, and returns the string that becomes Exception.Message.
    /// </summary>
    private static String GetExceptionName(int pErrNumber, String pParam1, String pParam2, String pParam3, Exception inner, Boolean bShowErrorNumber, Boolean bShowErrorMessageAsInfo)
    {
        // A new ResourceManager is created on each call. Its base name is the full name of this
        // type in its assembly, and the key is the code's decimal text, such as "6006".
        String sReturn = LocalizedString(new ResourceManager(typeof(GeoException)), pErrNumber.ToString());
        // The English table is consulted only when the resources gave null or "". A resource
        // string for a code always overrides the table, and a code found in neither place becomes
        // 'unknown Error'.
        if (sReturn == null || sReturn.Equals(""))
          if (htErrorMessages.ContainsKey(pErrNumber))
            sReturn = (String) htErrorMessages[pErrNumber];
          else
            sReturn = "unknown Error";

        // Placeholders are replaced in the order %1, %2, %3 over the growing string, so a "%2"
        // inside pParam1 is itself replaced by pParam2. A null parameter removes its placeholder,
        // as string.Replace does with a null new value. The prefix is added after the
        // replacements, so it cannot be affected by them.
        sReturn = (bShowErrorNumber ? pErrNumber + " - " : "") + sReturn.Replace("%1", pParam1).Replace("%2", pParam2).Replace("%3", pParam3);

        // Skips all logging when neither Info nor Error is enabled; that applies to the Debug call
        // below too. Each log4net call still applies its own level check.
        if (logger.IsInfoEnabled || logger.IsErrorEnabled)
        {
            // Codes from 300 to 499, which covers the progress and password codes, are logged at
            // Info whatever the flag says, for example 305 and 471.
            if (pErrNumber >= 300 && pErrNumber < 500)
            {
                // An inner exception, if present, is logged together with the text.
                logger.Info(sReturn, inner);
            }
            else
            {
                // Applies only to codes outside 300–499, for example 6010 with the flag set.
                if (bShowErrorMessageAsInfo)
                {
                    // Written only if the logger is configured to let Debug entries through.
                    logger.Debug(sReturn, inner);
                }
                else
                {
                    // The normal path for constructed exceptions, for example 6006 without the
                    // flag.
                    logger.Error(sReturn, inner);
                }
            }
        }
        
        // Returned with the prefix if it was requested; the constructors hand this string to the
        // base Exception as its message.
        return sReturn;
      }
	}
}
