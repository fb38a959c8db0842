// Stand-in for the DTG spreadsheet component (commercial, not served by any registry).
// Holds only the member the project calls: bralemex.UserMgmt passes its licence code once at start.
namespace DTG.Spreadsheet
{
    public class ExcelWorkbook
    {
        public static void SetLicenseCode(string licenseCode)
        {
        }
    }
}
