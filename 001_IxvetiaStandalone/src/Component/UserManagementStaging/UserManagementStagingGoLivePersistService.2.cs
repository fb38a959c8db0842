/*
 * Saves and restores, per pair of staging and production configuration profiles, the production
 * values that go with each map service and datasource parameter, plus the names of the last
 * selected staging and production profiles. Persist turns each parameter into a key/value pair: a
 * prefix plus an identifier taken from the staging side, and a value passed through EP with
 * Environment.User. LoadPersist reads such a file back, passes each value through DP, and copies
 * it onto the matching item in the caller's collections. Two naming schemes exist for the files
 * and keys, one hashed and one name-based, and loading tries the name-based file first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Ixvetia.Shared;
using Ixvetia.Shared.Crypto;
using Ixvetia.Shared.Helper;
using Ixvetia.UmDb.Model;
using Environment = Ixvetia.Shared.CLib.Environment;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    public class UserManagementStagingGoLivePersistService
    {
        /// <summary>
        /// Key prefixes that tell map service entries from datasource entries inside one persist
        /// file; LoadPersist strips exactly this many characters to recover the identifier.
        /// </summary>
        private static readonly string MapServiceParameterPersistPrefix = @"m_";
        private static readonly string DatasourceParameterPersistPrefix = @"ds_";

        public string WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, @"IXVETIA_CONFIG_SELECTED_STAGING.json");
        public string WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, @"IXVETIA_CONFIG_SELECTED_PRODUCTION.json");

        /// <summary>
        /// Returns null when either profile is null or both have the same Name, so callers treat a
        /// missing path as "nothing to load or save".
        /// </summary>
        public string GetPersistFilePath(ConfigurationProfile staging, ConfigurationProfile production, bool useNewMethod = false)
        {
            if (staging == null || production == null || staging?.Name == production?.Name)
            {
                return null;
            }

            // The hashed name is built from the profiles' ToString output, not from Name, so it
            // only matches files written with the same ToString results.
            string fileName = new CryptoFacade().GetHashSum($"{staging}_{production}") + ".json";
            if (useNewMethod)
            {
                // For example, staging "A" and production "B" give "A_B.json" in the go-live
                // staging directory.
                fileName = staging.Name + "_" + production.Name+".json";
            }
            return Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, fileName);
        }

        /// <summary>
        /// Only updates items already in the two collections; stored entries with no matching item
        /// are ignored, and only the first matching item is changed.
        /// </summary>
        public void LoadPersist(ConfigurationProfile staging, ConfigurationProfile production, ObservableCollection<MapServiceParameter> mapserviceParameters, ObservableCollection<DatasourceParameter> datasourceParameters)
        {
            bool isUseNewMethod = true;
            string path = GetPersistFilePath(staging, production, true);
            if (path==null || !File.Exists(path))
            {
                // Falls back to the hashed file, and isUseNewMethod then makes the key comparison
                // below hash each item's identifier so it matches that file's keys.
                path = GetPersistFilePath(staging, production);
                isUseNewMethod = false;
            }
            if (path == null || !File.Exists(path))
            {
                return;
            }

            // Each entry is a two-element array: the prefixed key, then the stored value.
            List<string[]> entries = SerialisationHelper.JsonDataContractSerializeFileToObject(path, default(List<string[]>));

            // Mapservice parameters
            entries.Where(e => e[0].StartsWith(MapServiceParameterPersistPrefix)).ToList().ForEach(m => 
            {
                string productionServer = string.IsNullOrEmpty(m[1]) ? "" : new CFacade().DP(m[1], Environment.User);
                var mapServiceParameter = mapserviceParameters.Where(ms => string.Equals(GetIdentifier(ms.ServerStaging, isUseNewMethod), m[0].Substring(MapServiceParameterPersistPrefix.Length))).FirstOrDefault();
                if (mapServiceParameter != null)
                {
                    mapServiceParameter.ServerProduction = productionServer;
                }
            });

            // Datasource parameters
            entries.Where(e => e[0].StartsWith(DatasourceParameterPersistPrefix)).ToList().ForEach(ds =>
            {
                // An empty stored value skips DP and hands an empty string to the deserializer.
                string dsSerialised = string.IsNullOrEmpty(ds[1]) ? "" : new CFacade().DP(ds[1], Environment.User);
                var dsClone = new JavaScriptSerializer().Deserialize<DatasourceParameter>(dsSerialised);
                var datasourceParameter = datasourceParameters.Where(ms => string.Equals(GetIdentifier(ms.GetStagingIdentifier(), isUseNewMethod), ds[0].Substring(DatasourceParameterPersistPrefix.Length))).FirstOrDefault();
                if (datasourceParameter != null)
                {
                    datasourceParameter.LoadProductionFromClone(dsClone);
                }
            });

        }

        /// <summary>
        /// Defaults to the name-based scheme, so files written this way are the ones LoadPersist
        /// finds first.
        /// </summary>
        public void Persist(ConfigurationProfile staging, ConfigurationProfile production, ObservableCollection<MapServiceParameter> mapserviceParameters, ObservableCollection<DatasourceParameter> datasourceParameters, bool useNewMethod = true) 
        {
           
            string path = GetPersistFilePath(staging, production, useNewMethod);
            if (path == null)
            {
                return;
            }
            Dictionary<string, string> persistEntries = new Dictionary<string, string>();

            // Mapservice parameters
            mapserviceParameters.ToList().ForEach(m => 
            {
                string ident = GetIdentifier(m.ServerStaging, useNewMethod);
                // Dictionary.Add throws if two map service parameters yield the same identifier,
                // and then no file is written.
                persistEntries.Add(MapServiceParameterPersistPrefix + ident, new CFacade().EP(m.ServerProduction, Environment.User));
            });

            // Datasource parameters
            datasourceParameters.ToList().ForEach(ds => 
            {
                var jsonSerializer = new JavaScriptSerializer();
                string dsJson = jsonSerializer.Serialize(ds);
                string dsIdent = GetIdentifier(ds.GetStagingIdentifier(), useNewMethod);
                persistEntries.Add(DatasourceParameterPersistPrefix + dsIdent, new CFacade().EP(dsJson, Environment.User));
            });

            // Saved as a list of key/value arrays, the shape LoadPersist reads back.
            SerialisationHelper.JsonDataContractSerializeObjectToFile(path, persistEntries.Select(e => new string[] { e.Key, e.Value}).ToList());
        }

        /// <summary>
        /// With the new scheme the identifier is returned unchanged; otherwise it is replaced by
        /// its hash sum.
        /// </summary>
        private string GetIdentifier(string baseIdentifier, bool useNewMethod)
        {
            string ident = new CryptoFacade().GetHashSum(baseIdentifier);
            if (useNewMethod)
            {
                ident = baseIdentifier;
            }
            return ident;
        }

        /// <summary>
        /// Stores only the profile Name as the whole file text; a null profile or Name leaves the
        /// previous file in place.
        /// </summary>
        internal void PersistSelectedConfigurationProfileProduction(ConfigurationProfile selectedConfigurationProfileProduction)
        {
            if (selectedConfigurationProfileProduction == null || selectedConfigurationProfileProduction.Name == null) { return; }
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction, selectedConfigurationProfileProduction?.Name);
        }

        internal void PersistSelectedConfigurationProfileStaging(ConfigurationProfile selectedConfigurationProfileStaging)
        {
            if (selectedConfigurationProfileStaging == null || selectedConfigurationProfileStaging.Name == null) { return; }
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging, selectedConfigurationProfileStaging?.Name);
        }

        internal ConfigurationProfile LoadSelectedConfigurationProfileProduction()
        {
            // Any failure, such as a missing file, yields null instead of an exception.
            try
            {
                return Configuration.GetProfileByName(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction));
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal ConfigurationProfile LoadSelectedConfigurationProfileStaging()
        {
            try
            {
                return Configuration.GetProfileByName(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
