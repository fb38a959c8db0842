/*
 * Stores and restores the production-side values paired with staging map services and datasources
 * for one staging/production profile pair. It also stores the names of the last chosen staging and
 * production profiles. Persist turns every item into a key/value pair and writes the pairs as a
 * JSON list to a file named after the profile pair. Each key is a type prefix plus an identifier
 * taken from the staging side. LoadPersist reads that list back and copies each value onto the
 * item whose staging identifier matches. GetPersistFilePath and GetIdentifier must run in the same
 * naming mode when saving and loading, or keys and file names will not match.
 */
using System.IO;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.UmDb.Model;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    public class UserManagementStagingGoLivePersistService
    {

        /// <summary>
        /// The prefixes keep both kinds of entry apart in one file: a map service with staging
        /// identifier X is stored under "m_X", and a datasource under "ds_X".
        /// </summary>
        private static readonly string MapServiceParameterPersistPrefix = "m_";
        private static readonly string DatasourceParameterPersistPrefix = "ds_";

        /// <summary>
        /// These are fixed files that hold only the bare name of the last chosen profile, written
        /// by the PersistSelected methods and read by the LoadSelected methods.
        /// </summary>
        public string WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, "IXVETIA_CONFIG_SELECTED_STAGING.json");
        public string WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, "IXVETIA_CONFIG_SELECTED_PRODUCTION.json");
        /// <summary>
        /// Returns null when either profile is missing or both share a Name, and callers then skip
        /// loading or saving. The legacy mode hashes both profiles' ToString text joined by an
        /// underscore. The new mode uses the names, so staging "Test" and production "Live" give
        /// "Test_Live.json" in the go-live staging directory.
        /// </summary>
        public string GetPersistFilePath(ConfigurationProfile staging, ConfigurationProfile production, bool useNewMethod = false)
        {
            if (staging == null || production == null || staging?.Name == production?.Name)
            {
                return null;
            }

            var fileName = (new CryptoFacade().GetHashSum(string.Format("{0}_{1}", staging, production))) + ".json";

            if (useNewMethod)
            {
                fileName = staging.Name + "_" + production.Name + ".json";
            }

            return Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, fileName);
        }

        public void LoadPersist(ConfigurationProfile staging, ConfigurationProfile production, System.Collections.ObjectModel.ObservableCollection<MapServiceParameter> mapserviceParameters, System.Collections.ObjectModel.ObservableCollection<DatasourceParameter> datasourceParameters)
        {
            // The name-based file is tried first. If it is absent, the hashed legacy file is used
            // and isUseNewMethod is switched off, so identifiers are compared in the hashed form
            // that file was written with.
            var isUseNewMethod = true;
            var fileName = GetPersistFilePath(staging, production, true);

            if (fileName == null || !File.Exists(fileName))
            {
                fileName = GetPersistFilePath(staging, production);
                isUseNewMethod = false;
            }

            if (fileName == null || !File.Exists(fileName))
            {
                return;
            }

            var entries = SerialisationHelper.JsonDataContractSerializeFileToObject<List<string[]>>(fileName);

            entries.Where(e => e[0].StartsWith(MapServiceParameterPersistPrefix)).ToList().ForEach(m =>
            {
                // An empty stored value stays an empty string without passing through DP. An entry
                // that matches no map service is dropped, and when several items match, only the
                // first receives the value.
                var val = string.IsNullOrEmpty(m[1]) ? "" : new CFacade().DP(m[1]);
                var mapService = mapserviceParameters.Where(ms => string.Equals(GetIdentifier(ms.ServerStaging, isUseNewMethod), m[0].Substring(MapServiceParameterPersistPrefix.Length))).FirstOrDefault();
                if (mapService != null)
                {
                    mapService.ServerProduction = val;
                }
            });

            entries.Where(e => e[0].StartsWith(DatasourceParameterPersistPrefix)).ToList().ForEach(ds =>
            {
                var val = string.IsNullOrEmpty(ds[1]) ? "" : new CFacade().DP(ds[1]);
                var jsonSerializer = new JavaScriptSerializer();
                // The stored text is a whole serialized DatasourceParameter, and the resulting
                // clone is handed to LoadProductionFromClone on the matching item.
                var productionClone = jsonSerializer.Deserialize<DatasourceParameter>(val);
                var datasourceParameter = datasourceParameters.Where(ms => string.Equals(GetIdentifier(ms.GetStagingIdentifier(), isUseNewMethod), ds[0].Substring(DatasourceParameterPersistPrefix.Length))).FirstOrDefault();
                if (datasourceParameter != null)
                {
                    datasourceParameter.LoadProductionFromClone(productionClone);
                }

            });
        }

        public void Persist(ConfigurationProfile staging, ConfigurationProfile production, System.Collections.ObjectModel.ObservableCollection<MapServiceParameter> mapserviceParameters, System.Collections.ObjectModel.ObservableCollection<DatasourceParameter> datasourceParameters, bool useNewMethod = true)
        {
            var fileName = GetPersistFilePath(staging, production, useNewMethod);

            if (fileName == null)
            {
                return;
            }

            // Dictionary.Add throws on a repeated key, so two items of one kind with the same
            // staging identifier stop the save before the file is written.
            var persistEntries = new Dictionary<string, string>();

            mapserviceParameters.ToList().ForEach(m =>
            {
                var identifier = GetIdentifier(m.ServerStaging, useNewMethod);

                persistEntries.Add((MapServiceParameterPersistPrefix + identifier), new CFacade().EP(m.ServerProduction));
            });

            datasourceParameters.ToList().ForEach(ds =>
            {
                var jsonSerializer = new JavaScriptSerializer();
                // The full datasource object is serialized to JSON, and that text, passed through
                // EP, becomes the stored value.
                var s = jsonSerializer.Serialize(ds);
                var identifier = GetIdentifier(ds.GetStagingIdentifier(), useNewMethod);
                persistEntries.Add(DatasourceParameterPersistPrefix + identifier, new CFacade().EP(s));
            });

            SerialisationHelper.JsonDataContractSerializeObjectToFile(fileName, persistEntries.Select(e => new[] { e.Key, e.Value }).ToList());
        }

        /// <summary>
        /// The hash is computed in both modes but kept only in the legacy mode. In the new mode the
        /// staging identifier is returned unchanged.
        /// </summary>
        private string GetIdentifier(string baseIdentifier, bool useNewMethod)
        {
            var identifier = (new CryptoFacade().GetHashSum(baseIdentifier));
            if (useNewMethod)
            {
                identifier = baseIdentifier;
            }
            return identifier;
        }

        internal void PersistSelectedConfigurationProfileProduction(ConfigurationProfile selectedConfigurationProfileProduction)
        {
            // A missing profile or name leaves the existing file as it is; otherwise the file is
            // overwritten with the name alone.
            if (selectedConfigurationProfileProduction == null || selectedConfigurationProfileProduction.Name == null) { return; }
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction, selectedConfigurationProfileProduction?.Name);
        }

        internal void PersistSelectedConfigurationProfileStaging(ConfigurationProfile selectedConfigurationProfileStaging)
        {
            if (selectedConfigurationProfileStaging == null || selectedConfigurationProfileStaging.Name == null) { return; }
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging, selectedConfigurationProfileStaging?.Name);
        }

        internal ConfigurationProfile LoadSelectedConfigurationProfileProduction ()
        {

            // Any failure, such as the file not existing yet or an unreadable file, returns null
            // instead of throwing, so the caller gets no preselected profile.
            try
            {
                return Configuration.GetProfileByName(File.ReadAllText (WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction));
            } 
            catch (System.Exception e)
            {
                return null;
            }

        }

        internal ConfigurationProfile LoadSelectedConfigurationProfileStaging ()
        {
            try
            {
                return Configuration.GetProfileByName(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging));


            }
            catch (System.Exception e)
            {
                return null;
            }
        }
    }
}
