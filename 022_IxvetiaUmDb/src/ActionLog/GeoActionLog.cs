/*
 * Records geo administration actions as log entries, each a BaseActionLog subclass whose names and
 * GUIDs are set once in the constructor and kept in privately set properties. Each ToString loads
 * a localised template from the GeoActionLogs resources through GlobalisationHelper.LocaliseString
 * and fills its numbered placeholders with string.Format. The order of arguments passed to
 * string.Format decides which value lands in {0}, {1} and so on, so it must match the template
 * text; in several classes it differs from the constructor parameter order.
 */
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb.ActionLog
{
  public class AppendAccessFlagActionLog : BaseActionLog
  {

    public string RoleGuid { get; private set; }
    public string RoleName { get; private set; }
    public string Name { get; private set; }

    public AppendAccessFlagActionLog(string roleGuId, string roleName, string name)
    {
      this.RoleName = roleName;
      this.RoleGuid = roleGuId;
      this.Name = name;

    }

    public override string ToString()
    {
      // Placeholders map as {0}=Name, {1}=RoleName, {2}=RoleGuid, the reverse of the constructor's
      // parameter order; extra arguments are ignored by string.Format, but a template referring to
      // {3} throws FormatException.
      return string.Format(GlobalisationHelper.LocaliseString(Resources.GeoActionLogs.AppendAccessFlagActionLogText),Name,RoleName,RoleGuid);
    }
  }

  public class SetLayerFeatureClassActionLog : BaseActionLog
  {

    public string FCName { get; private set; }
    public string FCGuid { get; private set; }

    public string LayerGuid { get; private set; }
    public string LayerName { get; private set; }

    public SetLayerFeatureClassActionLog(string geoLayerGuid, string geoLayerName, string fcGuid, string geoFcName)
    {
      this.FCGuid = fcGuid;
      this.FCName = geoFcName;
      LayerGuid = geoLayerGuid;
      LayerName = geoLayerName;

    }
    public override string ToString()
    {
      // The feature class values fill {0} and {1} and the layer values fill {2} and {3}, although
      // the constructor takes the layer values first.
      return string.Format(GlobalisationHelper.LocaliseString(Resources.GeoActionLogs.SetLayerFeatureClassActionLogText),
        FCName,FCGuid,LayerName,LayerGuid);
    }
  }

  public class CreatePrintProfileActionLog : BaseActionLog
  {
    public string Name { get; private set; }
    public CreatePrintProfileActionLog(string name)
    {
      this.Name = name;

    }

    public override string ToString()
    {
      return string.Format(GlobalisationHelper.LocaliseString(Resources.GeoActionLogs.CreatePrintProfileActionLogText), Name);
    }
  }

  public class CreateProjectActionLog : BaseActionLog
  {
    public string ProjectGUID { get; private set; }
    public string ProjectName { get; private set; }

    public CreateProjectActionLog(string projectGUID, string projectName)
    {
      ProjectGUID = projectGUID;
      ProjectName = projectName;
    }

    public override string ToString()
    {
      // The GUID fills {0} and the name fills {1}; CreateServiceActionLog below passes the same
      // pair of project values in the opposite order.
      return string.Format(GlobalisationHelper.LocaliseString(Resources.GeoActionLogs.CreateProjectActionLogText), ProjectGUID,ProjectName);
    }

  }

  public class AppendServiceToProjectActionLog:BaseActionLog
  {
    public string ProjectGUID { get; private set; }
    public string ProjectName { get; private set; }
    public string ServiceGUID { get; private set; }
    public string ServiceName { get; private set; }

    public AppendServiceToProjectActionLog(string projectGUID, string projectName, string serviceGUID, string serviceName)
    {
      this.ProjectGUID = projectGUID;
      this.ProjectName = projectName;
      this.ServiceGUID = serviceGUID;
      this.ServiceName = serviceName;
    }

    public override string ToString()
    {
      // Service values fill {0} and {1}, and project values fill {2} and {3}.
      return string.Format(GlobalisationHelper.LocaliseString(Resources.GeoActionLogs.AppendServiceToProjectActionLogText), ServiceName,ServiceGUID,ProjectName,ProjectGUID);
    }
  }

  public class CreateServiceActionLog : BaseActionLog
  {
    public string ProjectGUID { get; private set; }
    public string ProjectName { get; private set; }

    public CreateServiceActionLog(string projectGUID, string projectName)
    {
      this.ProjectGUID = projectGUID;
      this.ProjectName = projectName;
    }

    public override string ToString()
    {
      return string.Format(GlobalisationHelper.LocaliseString(Resources.GeoActionLogs.CreateServiceActionLogText), ProjectName,ProjectGUID);
    }
  }
}
