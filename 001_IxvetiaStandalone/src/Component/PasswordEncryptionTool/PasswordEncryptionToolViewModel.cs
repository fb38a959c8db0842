/*
 * Turns typed input into two multi-line results, one from PlainTextPassword through CFacade.EP and
 * one from AesPassword through CFacade.DP, each run against the three Environment constants
 * WO_ADMIN, WO_USER and WO_UMDB. Each input setter raises a change notification only for its
 * matching result property, so a bound view re-reads that getter, which recomputes every line on
 * each read.
 */
using System;
using System.Text;
using Ixvetia.Shared;
using Ixvetia.Shared.CLib;
using Ixvetia.Standalone.Shared.Caliburn;
using Environment = Ixvetia.Shared.CLib.Environment;

namespace Ixvetia.Standalone.Component.PasswordEncryptionTool
{
  public class PasswordEncryptionToolViewModel : GlobalisedScreen
  {
    #region Properties
    private string _PlainTextPassword = "";
    public string PlainTextPassword { get => _PlainTextPassword; set { _PlainTextPassword = value; NotifyOfPropertyChange(() => PlainTextPasswordAesResult); } }

    private string _AesPassword = "";
    public string AesPassword { get => _AesPassword; set { _AesPassword = value; NotifyOfPropertyChange(() => AesPasswordPlaintextResult); } }

    /// <summary>
    /// Builds a fresh CFacade for each call and has no try/catch, so an exception from EP reaches
    /// the binding instead of becoming a line of text.
    /// </summary>
    public string PlainTextPasswordAesResult
    {
      get
      {
        string adminPassword = new CFacade().EP(PlainTextPassword, Environment.WO_ADMIN);
        string userPassword = new CFacade().EP(PlainTextPassword, Environment.WO_USER);
        string umdbPassword = new CFacade().EP(PlainTextPassword, Environment.WO_UMDB);
        return $"Admin: {adminPassword}\nUser: {userPassword}\nUmdb: {umdbPassword}";
      }
    }

    public string AesPasswordPlaintextResult
    {
      get
      {
        var sb = new StringBuilder();
        // Each environment has its own try/catch, so one failing call still lets the other two
        // lines be produced; that line reads "Failed".
        try
        {
          sb.AppendLine($"Admin: {new CFacade().DP(AesPassword, Environment.WO_ADMIN)}");
        }
        catch (Exception)
        {
          sb.AppendLine($"Admin: Failed");
        }

        try
        {
          sb.AppendLine($"User: {new CFacade().DP(AesPassword, Environment.WO_USER)}");
        }
        catch (Exception)
        {
          sb.AppendLine($"User: Failed");
        }

        try
        {
          sb.AppendLine($"Umdb: {new CFacade().DP(AesPassword, Environment.WO_UMDB)}");
        }
        catch (Exception)
        {
          sb.AppendLine($"Umdb: Failed");
        }

        return sb.ToString();
      }
    }
    #endregion

    #region Workflow
    public void Reset()
    {

    }
    #endregion
  }
}
