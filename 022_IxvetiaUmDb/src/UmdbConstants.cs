/*
 * Collects the fixed texts of the UmDb module: action names, action types, a projection default
 * and import format codes, plus one changeable PostgreSQL port setting that the login service
 * reads. Every member is static or const, so members are read through the class name and no
 * instance is needed.
 */
namespace Ixvetia.UmDb
{
    public class UmdbConstants
    {
        /// <summary>
        /// Kept as text; callers convert it with Convert.ToInt32, so it must stay a valid integer
        /// string. A setting, so that tests reach a server of their own on another port.
        /// </summary>
        internal static string DefaultServerPostgreSqlPort = "5432";

        /// <summary>
        /// ActionExport and ActionProjectExport hold the same text, so a comparison by value cannot
        /// tell them apart, and the two cannot both be case labels in one switch.
        /// </summary>
        internal const string ActionInit = "Init";
        internal const string ActionFull = "Full";
        internal const string ActionSetup = "WebOffice";
        internal const string ActionExport = "WebOffice export";
        internal const string ActionSetupQgsProject = "WebOffice Application";
        internal const string ActionProjectExport = "WebOffice export";


        /// <summary>
        /// Action type texts, which unlike the action names above are all distinct from each other.
        /// </summary>
        internal const string ActionTypeViewing = "Viewing";
        internal const string ActionTypeEditing = "Editing";
        internal const string ActionTypeDefault = "Standard";
        internal const string ActionTypeCommit = "WebOffice - Viewing";
        internal const string ActionTypeCommitToc = "WebOffice - Editing";
        internal const string ActionTypeSetupQgsProject = "WebOffice - Export";

        internal const string ActionTypeDefaultProjection = "Default";

        /// <summary>
        /// Import format codes. The CAD entries below come in DXF and DWG pairs that differ only in
        /// their suffix, written as R&lt;n&gt;_DXF or R&lt;n&gt;_DWG.
        /// </summary>
        internal const string ImportTypeFGDB = "FGDB";
        internal const string ImportTypePGDB = "PGDB";

        internal const string ImportTypeSHP = "SHP";
        internal const string ImportTypeGPX = "GPX";

        internal const string ImportTypeDXF12 = "R12_DXF";
        internal const string ImportTypeDWG12 = "R12_DWG";

        internal const string ImportTypeDXF13 = "R13_DXF";
        internal const string ImportTypeDWG13 = "R13_DWG";

        internal const string ImportTypeDXF14 = "R14_DXF";
        internal const string ImportTypeDWG14 = "R14_DWG";

        internal const string ImportTypeDXF15 = "R15_DXF";
        internal const string ImportTypeDWG15 = "R15_DWG";

        internal const string ImportTypeDXF16 = "R16_DXF";
        internal const string ImportTypeDWG16 = "R16_DWG";

        internal const string ImportTypeDXF17 = "R17_DXF";
        internal const string ImportTypeDWG17 = "R17_DWG";

        internal const string ImportTypeDXF18 = "R18_DXF";
        internal const string ImportTypeDWG18 = "R18_DWG";

        internal const string ImportTypeDXF19 = "R19_DXF";
        internal const string ImportTypeDWG19 = "R19_DWG";

        internal const string ImportTypeDXF20 = "R20_DXF";
        internal const string ImportTypeDWG20 = "R20_DWG";

        internal const string ImportTypeDXF21 = "R21_DXF";
        internal const string ImportTypeDWG21 = "R21_DWG";

        /// <summary>
        /// These later releases use a four-digit number, for example R2010_DWG next to R21_DWG, so
        /// the part between R and the underscore can have two or four digits.
        /// </summary>
        internal const string ImportTypeDWG2010 = "R2010_DWG";
        internal const string ImportTypeDWG2013 = "R2013_DWG";

        internal const string ImportTypeDXF2010 = "R2010_DXF";
        internal const string ImportTypeDXF2013 = "R2013_DXF";

        internal const string ImportTypeDWG2018 = "R2018_DWG";
        internal const string ImportTypeDXF2018 = "R2018_DXF";

        internal const string ImportTypeGeoJSON = "GEOJSON";

    }
}
