/*
 * Most methods here ask the connection manager for the HTTP connection registered under an
 * instance id, open a fresh service manager client on it, make one remote call and hand back the
 * result. Failures inside the call are caught into a local and rethrown after the client wrapper
 * returns, so callers see them as ordinary exceptions. QueryHttpServers instead works in the
 * background, at most two services at a time, and reports each result through callbacks. Map
 * results go through PostProcessMap. Duplex event callbacks are deduplicated by id in a shared set
 * before being passed back to the connection manager. Web office lookups are delegated to a
 * pluggable handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.Wcf;

namespace Ixvetia.ArcGisApi.WcfClient
{
  /// <summary>
  /// Provides the implemented IxvetiaWCF Service contract.
  /// </summary>
  /// ------------------------------------------------------------------------------------
  public class WcfConnectionManagerCommands : IWcfConnectionManagerCommands, IDuplexServiceCallback
  {
    #region properties

    /// <summary>
    /// Only QueryHttpServers and the two web office methods write to this logger; the other methods
    /// report failures by throwing.
    /// </summary>
    private readonly ILog _logger = new DefaultLoggerAdapter<WcfConnectionManagerCommands>();

    /// <summary>
    /// Supplies connections for the remote calls and receives the deduplicated duplex events.
    /// </summary>
    private readonly IWcfConnectionManager _printWcfConnectionProxy;
    /// <summary>
    /// Holds the id of every duplex event already forwarded. Nothing in this class removes an id,
    /// so a repeated id is ignored for as long as this instance lives.
    /// </summary>
    private readonly SynchronizedCollection<Guid> _duplexEventIds = new SynchronizedCollection<Guid>();

    /// <summary>
    /// Implementation should return which web offices does exists inside ESRI workbench
    /// </summary>
    public IWebOfficeService WebOfficeProjectHandler { get; set; }

    #endregion

    #region methods

    /// <summary>
    /// The concrete manager is kept only through its interface.
    /// </summary>
    public WcfConnectionManagerCommands(WcfConnectionManager wcfConnectionManager)
    {
      _printWcfConnectionProxy = wcfConnectionManager;
    }

    /// <summary>
    /// Queries the http server
    /// </summary>
    /// ------------------------------------------------------------------------------------
    public void QueryHttpServers(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, List<ArcGisServiceInfo> serviceInfos,
          Action<ArcGisServiceInfo, Exception> exceptionHandler, Action<ArcGisServiceInfo, ArcGisRestServices> loadedHandler,
          Action doneHandler, bool querySynSoeCapability)
    {
      // The connection is looked up before the background work starts, so a missing connection
      // throws to the caller at once and no handler is invoked.
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }

      // The method returns right after queuing this work. Results arrive only through the
      // handlers, on a thread-pool thread.
      Task.Run(() =>
      {
        var tasks = new List<Action>();
        foreach (var serviceInfo in serviceInfos)
        {
          var info = serviceInfo;
          // Each action queries one service and ends by calling either exceptionHandler or
          // loadedHandler, whichever is not null.
          tasks.Add(() =>
          {
            Exception exception = null;
            ArcGisRestServices restService = null;

            // The outer try catches failures from creating or disposing the client; the inner one
            // catches failures of the remote call itself.
            try
            {
            WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
            {
              try
              {
                // The `as` cast passes null when the profile is some other implementation of the
                // interface.
                restService = client.GetArcGisServices((profile as ConfigurationProfile), info.Url, info.Username, info.Password, querySynSoeCapability);
              }
              catch (Exception ex)
              {
                exception = ex;
              }
            });
            }
            catch (Exception ex)
            {
              exception = ex;
            }

            // Example: with three services where only the second fails, exceptionHandler gets the
            // second and loadedHandler gets the other two, in whatever order the parallel actions
            // finish.
            if (exception != null)
            {
              exceptionHandler?.Invoke(info, exception);
            }
            else
            {
              loadedHandler?.Invoke(info, restService);
            }
          });
        }

        try
        {
          // Runs at most two queries at once and blocks until all have finished. An exception
          // thrown by a handler ends up in the AggregateException caught below.
          Parallel.Invoke(new ParallelOptions { MaxDegreeOfParallelism = 2 }, tasks.ToArray());
        }
        catch (AggregateException ex)
        {
          // The aggregate is logged and swallowed, so doneHandler still runs.
          _logger.Error($"Exception occurred when calling {nameof(QueryHttpServers)}, error: {ex}");
        }

        // Runs once, after every action has completed or failed.
        doneHandler?.Invoke();
      });
    }

    /// <summary>
    /// Queries the capabilities of a http service
    /// </summary>
    /// ------------------------------------------------------------------------------------
    public Map QueryHttpServices(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, BaseServiceInfo serviceInformation)
    {
      // Unlike the other lookups, this overload gives the connection a second chance after a 500
      // ms pause before throwing.
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        Thread.Sleep(500);
        wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);
        if (wcf == null)
        {
          throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
        }
      }

      Map m = null;
      Exception exception = null;

      // PostProcessMap sits inside the try here, so an exception from it is also captured and
      // rethrown below.
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        try
        {
          m = client.GetMapByServiceInfo((profile as ConfigurationProfile), serviceInformation);
          PostProcessMap(profile, m, serviceInformation.Url);
        }
        catch (Exception ex)
        {
          exception = ex;
        }
      });

      if (exception != null)
      {
        throw exception;
      }

      return m;
    }

    public Map GetMapByArcMapArcGisPro(IConfigurationProfileServiceSettings profile, string url)
    {
      // Returns null before contacting any connection when no service name can be taken from the
      // url.
      var mapName = StringHelper.ExtractArcGisServiceName(url);
      if(string.IsNullOrEmpty(mapName))
      {
        return null;
      }
      var connections = _printWcfConnectionProxy.GetAvailableConnections();
      // Connections are searched in the order the manager returns them, and the first matching map
      // wins.
      foreach (var connection in connections)
      {
        // Connections of type ArcMap are skipped; every other connector is asked for its opened
        // maps.
        if (connection.ConnectorType != ConnectorType.ArcMap)
        {
          Map m = null;
          WcfHelper.Using(connection.GetNewMapServiceClient(), (client) =>
          {
            m = client.GetOpenedMap().FirstOrDefault((map) =>
            {
              // Names are compared after lower-casing, so "Roads" matches "roads". A map with a
              // null name never matches, because mapName is non-empty here.
              return string.Equals(map?.Name?.ToLower(), mapName?.ToLower());
            });
          });
          if (m != null)
          {
            PostProcessMap(profile, m, url);
            return m;
          }
        }
      }
      return null;
    }
    /// <summary>
    /// Queries the capabilities of a http service
    /// </summary>
    /// ------------------------------------------------------------------------------------
    public Map QueryHttpServices(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string umdbServiceUrl, string serviceUrl, string username, string password)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }

      Map m = null;
      Exception exception = null;

      // This overload takes remote failures through the error callback of WcfHelper.Using instead
      // of a try/catch inside the action.
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        m = client.GetMapByUmdbUrl((profile as ConfigurationProfile), umdbServiceUrl, serviceUrl, username, password);
      }, (ex) =>
      {
        exception = ex;
      });

      if (exception != null)
      {
        throw exception;
      }

      // Runs only after a successful call; a null map is passed through unchanged.
      PostProcessMap(profile, m, serviceUrl);
      return m;
    }
    /// <summary>
    /// Post-process map
    /// </summary>
    /// ------------------------------------------------------------------------------------
    public static void PostProcessMap(IConfigurationProfileServiceSettings profile, Map m, string url)
    {
      // The flag is true only when the major XSD version is at least 107 and the url contains
      // "userdefinedmap" in any case. Example: version 107 with ".../UserDefinedMap/..." gives
      // true, version 106 gives false, and a null url gives false.
      m?.UpdateLayerDepthFirstNr(VersionUtil.GetXsdVersionNumberMajor(profile?.XsdVersionNumber) >= 107 && url?.ToLower()?.Contains("userdefinedmap") == true);
    }


    /// <summary>
    /// NewEventEvent management
    /// </summary>
    /// ------------------------------------------------------------------------------------
    public void NewEventEventWithId(Guid connectorInstanceId, ConnectorType addin, EventType type, Guid id)
    {
      // Every access to the id set goes through this lock, so the check and the insert happen as
      // one step and two callbacks carrying the same id cannot both get through.
      lock (_duplexEventIds)
      {
        if (!_duplexEventIds.Contains(id))
        {
          _duplexEventIds.Add(id);
        }
        else
        {
          return;
        }
      }
      // Forwarding happens outside the lock, so a slow handler in the manager does not hold up
      // other callbacks.
      _printWcfConnectionProxy.InvokeEventAsync(new WcfEvent()
      {
        ConnectorInstanceId = connectorInstanceId,
        ConnectorType = addin,
        EventId = id,
        Type = type
      });

    }

    /// <summary>
    /// Get print templates of server.
    /// </summary>
    /// ------------------------------------------------------------------------------------
    public PrintTemplateList GetWebOfficePrintTemplates(Guid connectorInstanceId)
    {
      try
      {
        // Returns null when no handler has been assigned; any exception from the handler is logged
        // and rethrown.
        return WebOfficeProjectHandler?.GetWebOfficePrintTemplates(connectorInstanceId);
      }
      catch (Exception e)
      {
        _logger.Error($"Web office plugin exception occurred when calling {nameof(GetWebOfficePrintTemplates)}, error: {e}");
        throw e;//Do not return null, it would give the surprised feeling that no print templates could be found. But an exception will give the hint that something went wrong.
      }
    }

    /// <summary>
    /// Returns the current opened web office project. If no web office project is opened then return null
    /// </summary>
    public WebOfficeProject GetWebOfficeProject(Guid connectorInstanceId)
    {
      try
      {
        // Same rule as above: no handler gives null, and a handler failure is logged and rethrown.
        return WebOfficeProjectHandler?.GetWebOfficeProject(connectorInstanceId);
      }
      catch (Exception e)
      {
        _logger.Error($"Web office plugin exception occurred when calling {nameof(GetWebOfficeProject)}, error: {e}");
        throw e;//Do not return null, it would give the surprised feeling that no maps could be found. But an exception will give the hint that something went wrong.
      }
    }

    /// <summary>
    /// return webmap
    /// </summary>
    public WebMap GetWebMapsOfUserById(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string portalUrl, string portalUsername, string portalPassword, string webMapId)
    {
      // Like the remaining portal methods, this throws when no connection is found and rethrows
      // any remote failure once the client wrapper has returned.
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }
      WebMap wm = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // webMapId goes first in the remote call even though it is the last parameter of this
        // method.
        wm = client.GetWebMapsOfUserById((profile as ConfigurationProfile), webMapId, portalUrl, portalUsername, portalPassword);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return wm;
    }

    /// <summary>
    /// Returns the web maps of the user
    /// </summary>
    public WebMapCollection GetWebMapsOfUser(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string portalUrl, string portalUsername, string portalPassword)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }
      WebMapCollection wc = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // The result collection comes straight from the service without further processing.
        wc = client.GetWebMapsOfUser((profile as ConfigurationProfile), portalUrl, portalUsername, portalPassword);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return wc;
    }

    /// <summary>
    /// Create a project with webmap
    /// </summary>
    public WebMapWoProject CreateProjectFromWebMap(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string portalUrl, string portalUsername, string portalPassword, string webMapId)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }
      WebMapWoProject woMap = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // Here webMapId stays last in the remote call, matching this method's parameter order.
        woMap = client.CreateProjectFromWebMap((profile as ConfigurationProfile), portalUrl, portalUsername, portalPassword, webMapId);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return woMap;
    }

    /// <summary>
    /// crates an webmap file from an project
    /// </summary>
    public WebMapEditResult CreateWebMap(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string portalUrl, string portalUsername, string portalPassword,
      string title, string description, string folder, string tags, string summary, string project, string mapView)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }

      WebMapEditResult woMap = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // The arguments are forwarded in the same order as this method's parameters, apart from
        // httpInstanceId, which is used only to pick the connection.
        woMap = client.CreateWebMap((profile as ConfigurationProfile), portalUrl, portalUsername, portalPassword, title, description, folder, tags, summary,
        project, mapView);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return woMap;
    }

    /// <summary>
    /// updates an webmap file from an project
    /// </summary>
    public WebMapEditResult UpdateWebMap(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string webMapId, string portalUrl, string portalUsername, string portalPassword,
      string title, string description, string tags, string summary, string project, string mapView)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }

      WebMapEditResult woMap = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // webMapId goes before the portal arguments, and unlike CreateWebMap no folder is passed.
        woMap = client.UpdateWebMap((profile as ConfigurationProfile), webMapId, portalUrl, portalUsername, portalPassword, title, description, tags, summary,
        project, mapView);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return woMap;
    }

    /// <summary>
    /// returns the availsable templates on the server
    /// </summary>
    public PrintTemplateCollection GetTemplates(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string hostUrl, string username, string password, bool isSoe)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }

      PrintTemplateCollection templates = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // isSoe and the credentials are forwarded unchanged to the print template query.
        templates = client.GetPrintTemplates((profile as ConfigurationProfile), hostUrl, username, password, isSoe);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return templates;
    }

    /// <summary>
    /// Gets the folders of a portal user
    /// </summary>
    public AgolFolderCollection GetAgolFoldersOfUser(IConfigurationProfileServiceSettings profile, Guid httpInstanceId, string portalUrl, string portalUsername, string portalPassword)
    {
      var wcf = _printWcfConnectionProxy.GetHttpConnection(httpInstanceId, 3);

      if (wcf == null)
      {
        throw new Exception(string.Format(Resources.WcfTcpConnection, GetType()));
      }
      AgolFolderCollection wc = null;
      Exception exception = null;
      WcfHelper.Using(wcf.GetNewServiceManagerServiceClient(), (client) =>
      {
        // Same lookup and rethrow pattern as GetWebMapsOfUser, but returns the user's folders.
        wc = client.GetAgolFoldersOfUser((profile as ConfigurationProfile), portalUrl, portalUsername, portalPassword);
      },
      (ex) =>
      {
        exception = ex;
      });
      if (exception != null)
      {
        throw exception;
      }
      return wc;
    }

    #endregion

  }

  /// <summary>
  /// Carries one snapshot of a connection's state: its endpoint, instance id, connector type (null
  /// when not known), running flag and WCF communication state.
  /// </summary>
  public class WcfStatusEventArgs : EventArgs
  {
    public bool IsRunning { get; set; }
    public ConnectorType? ConnectorType { get; set; }
    public Guid InstanceID { get; set; }
    public ServiceEndpoint Endpoint { get; set; }
    public CommunicationState State { get; set; }

    /// <summary>
    /// The parameter order differs from the property order, with isRunning coming after
    /// connectorType, so positional callers must follow this signature.
    /// </summary>
    public WcfStatusEventArgs(ServiceEndpoint endpoint, Guid instanceID, ConnectorType? connectorType, bool isRunning, CommunicationState state)
    {
      Endpoint = endpoint;
      InstanceID = instanceID;
      IsRunning = isRunning;
      ConnectorType = connectorType;
      State = state;
    }
  }


}
