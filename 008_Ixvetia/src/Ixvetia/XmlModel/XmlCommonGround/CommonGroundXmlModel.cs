/*
 * Presents the shared service's document as this model's XML document and runs synchronisation
 * with the common ground on background threads. Synchronise records a millisecond timestamp before
 * taking a lock on the service. Inside the lock it proceeds only if no later call has overwritten
 * that timestamp, so among queued calls mostly the newest one runs. Non-silent runs raise change
 * events on this model and on every opened project's model.
 */
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlCommonGround.Model;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.XmlCommonGround
{
    public class CommonGroundXmlModel : XmlModel.XmlModel
    {
        /// <summary>
        /// Timestamp in milliseconds of the most recent Synchronise request.
        /// </summary>
        private long _lastWrite;
        /// <summary>
        /// Also serves as the lock object that serialises synchronisation runs.
        /// </summary>
        private readonly XmlCommonGroundService _xmlCommonGroundService;
        public CommonGroundXmlModel(XmlCommonGroundService xmlCommonGroundService)
        {
            this._xmlCommonGroundService = xmlCommonGroundService;
        }

        public override IXmlDocument XMLDocument
        {
            // The setter ignores assignments, so the document always comes from the service.
            get => _xmlCommonGroundService.Document;
            set
            {
            }
        }

        public override void InitXML(string documentPath, IXsdModelBase xsdModel,
            IXmlCache xmlCache,
            System.Action<string, System.Exception> errorCallback,
            System.Action loadedCallback,
            bool asynchron,
            IXmlDocument document = null)
        {
            _xmlCommonGroundService.Initialise(new BralemexSchema(xsdModel));
            // The document argument is ignored; the base receives the service's document after
            // Initialise has run.
            base.InitXML(documentPath, xsdModel, xmlCache, errorCallback, loadedCallback, asynchron, _xmlCommonGroundService.Document);
            // A silent run, so no change events are raised.
            Task.Run(() => Synchronise(silent:true));//no need to await really
        }

        public async Task SynchroniseToCommonGround()
        {
            await Task.Run(() => Synchronise(silent: false));
        }

        private void Synchronise(bool silent) 
        {
            var writeTimeStamp = _lastWrite = TimeHelper.ToUnixTimestampMs();
            lock (_xmlCommonGroundService)
            {
                // Example: call A sets 1000 and holds the lock, B sets 1005, C sets 1010; B then
                // sees 1010 and skips, and only C runs.
                if (writeTimeStamp == _lastWrite)
                {
                    var result = _xmlCommonGroundService?.SynchroniseToCommonGround(silent);

                    if (result != null && !silent)
                    {
                        EventHasBeenChanged(result?.NeedsChanges);
                        // Other projects are notified only when there are pending changes.
                        if (result.NeedsChanges.Any())
                        {
                            _xmlCommonGroundService?.OpenedProjects?.ForEach(p => p?.XmlModel?.EventHasBeenChanged(result.NeedsChanges));
                        }
                    }
                }
            }
        }
    }
}
