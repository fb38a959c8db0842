/*
 * Refreshes the name, connection state and tooltip of tree elements in the background.
 * ReloadElementRecursive queues every descendant of an element on a worker task and then starts
 * Run. Requests for an element that is already queued are merged by OR-ing their flags. Run drains
 * the queue in batches of up to MAX_QUEUE_SIZE, with name reloads first, runs each batch in
 * parallel, and stops when it finds the queue empty. A counter of pending name reloads drives
 * IsReloadingNames, and IsReloadingNamesChanged fires when that flag flips.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    using System;
    using Caliburn.Micro;
    using System.Threading.Tasks;
    using System.Collections.Concurrent;
    using System.Linq;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
    using Ixvetia.Standalone.Shared.Caliburn;
    using log4net;
    using ILog = log4net.ILog;
    using Ixvetia.XmlModel.Model.Properties;

    public class ReloadElementNamePropertiesService : GlobalisedScreen
    {
        private static ILog _logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter(typeof(ReloadElementNamePropertiesService));

        /// <summary>
        /// Upper bound on entries taken per batch; the remaining entries are picked up by the next
        /// pass of the loop.
        /// </summary>
        private const int MAX_QUEUE_SIZE = 1000;
        public bool IsReloadingNames { get; private set; }

        public delegate void NamesReloadedEvent();

        public event NamesReloadedEvent IsReloadingNamesChanged;

        /// <summary>
        /// Keeps a second call of Run from starting another drain loop; entries it queued are
        /// handled by the loop already running.
        /// </summary>
        private bool _isRunning = false;
        
        /// <summary>
        /// Keyed by tree element, so each element has at most one entry; the dictionary object is
        /// also the lock for queue updates.
        /// </summary>
        private ConcurrentDictionary<XmlTreeModelElement, ReloadElementStatus> _reloadQueue = new ConcurrentDictionary<XmlTreeModelElement, ReloadElementStatus>();

        /// <summary>
        /// Number of queued entries with a name reload still pending; when it reaches zero the
        /// reloading-names state ends.
        /// </summary>
        private int _reloadingNamesCounter = 0;

        public ReloadElementNamePropertiesService()
        {

        }

        public void ReloadElementRecursive(XmlTreeModelElement element, 
            bool notifyToolTip = false, bool reloadNames = true, bool reloadIsConnected = true)
        {
            // Queuing and draining run off the calling thread, so this method returns at once and
            // exceptions are only logged.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    this.QueueElementItemsRecursive(element, notifyToolTip, reloadNames, reloadIsConnected);
                    Run();
                }
                catch (Exception e)
                {
                    _logger.Error("ReloadElementRecursive(): " + e.Message, e);
                    // Resetting the flag after a failure lets a later call start Run again.
                    _isRunning = false;
                }
            });
        }
        
        void QueueElement(ReloadElementStatus element)
        {
            lock (_reloadQueue)
            {
                // An element that is already queued keeps a single entry whose flags become the
                // union of both requests.
                if (_reloadQueue.ContainsKey(element.Element))
                {
                    try
                    {
                        this.CombineElementValues(element, _reloadQueue[element.Element]);
                    }
                    catch (Exception)
                    {
                        // If merging fails, the entry is added with every reload flag set.
                        _reloadQueue.TryAdd(element.Element, new ReloadElementStatus()
                        {
                            Element = element.Element,
                            IsReloadIsConnected = true,
                            IsReloadName = true,
                            IsReloadTooltip = true
                        });
                        _reloadingNamesCounter++;
                        return;
                    }
                    
                }
                else
                {
                    _reloadQueue.TryAdd(element.Element, element);
                    // Only name reloads are counted and switch IsReloadingNames on; connection and
                    // tooltip reloads are not counted.
                    if (element.IsReloadName)
                    {
                        IsReloadingNames = true;
                        _reloadingNamesCounter++;
                    }
                }
            }
        }

        private void CombineElementValues(ReloadElementStatus from, ReloadElementStatus to)
        {
            // Computed before the OR, so the counter rises only when a name reload is added to an
            // entry that had none; e.g. merging true into false counts, true into true does not.
            bool isNewReloadName = from.IsReloadName && !to.IsReloadName;

            to.IsReloadIsConnected |= from.IsReloadIsConnected;
            IsReloadingNames |= to.IsReloadName |= from.IsReloadName;
            to.IsReloadTooltip |= from.IsReloadTooltip;

            if (isNewReloadName)
            {
                _reloadingNamesCounter++;
            }
        }

        void Run()
        {
            if (_isRunning)
            {
                return;
            }

            _isRunning = true;

            while (_isRunning)
            {
                lock (_reloadQueue)
                {
                    if (_reloadQueue.Count == 0)
                    {
                        _isRunning = false;
                        break;
                    }
                }

                Action[] actions;
                lock (_reloadQueue)
                {
                    // Ordering by the negated flag puts name reloads first, because false sorts
                    // before true.
                    actions = _reloadQueue.Values.OrderBy(v => !v.IsReloadName).Take(MAX_QUEUE_SIZE).ToList().Select(status => new Action(() => ReloadElement(status))).ToArray();
                }

                // Parallel.Invoke blocks until every action in the batch has finished, so a pass
                // never overlaps the next one; parallelism is capped by the value from
                // Configuration.
                Parallel.Invoke(new ParallelOptions() { MaxDegreeOfParallelism = Ixvetia.Shared.Configuration.MaxDegreeOfParallelismProcessorHalf }, actions);
            }

            // Once the queue is empty, the counter is reset and the flag cleared, even if the
            // counter did not reach zero on its own.
            _reloadingNamesCounter = 0;
            SetReloadNames(false);
        }

        void ReloadElement(ReloadElementStatus status)
        {
            // The entry is removed before the work starts, so a request for the same element that
            // arrives during the reload creates a fresh entry.
            _reloadQueue.TryRemove(status.Element, out _);

            // An element whose XML element is null is only dropped from the queue.
            if (status.Element.Element == null)
            {
                return;
            }
            if (status.IsReloadName)
            {
                status.Element.ReloadName();
                // The last pending name reload clears the state and fires the event without
                // waiting for the queue to drain.
                _reloadingNamesCounter--;
                if (_reloadingNamesCounter == 0)
                {
                    this.SetReloadNames(false);
                }
            }
            if (status.IsReloadIsConnected)
            {
                status.Element.UpdateIsConnected();
            }
            if (status.IsReloadTooltip)
            {
                status.Element.NotifyOfPropertyChange(() => status.Element.ToolTip);
            }
        }


        public void QueueElementItemsRecursive(XmlTreeModelElement element, bool notifyToolTip,
            bool reloadNames, bool reloadIsConnected)
        {
            // Every descendant gets the same flags, and the list is built in full before queuing,
            // so the whole subtree is queued before the event fires.
            element.GetChildrenRecursiveBreadthFirst().Select(x =>
                new ReloadElementStatus()
                {
                    Element = x,
                    IsReloadIsConnected = reloadIsConnected,
                    IsReloadName = reloadNames,
                    IsReloadTooltip = notifyToolTip
                }).ToList().ForEach(x => { this.QueueElement(x); });

            // Raised after queuing whether or not IsReloadingNames changed.
            IsReloadingNamesChanged?.Invoke();
        }
        
        private void SetReloadNames(bool value)
        {
            if (this.IsReloadingNames != value)
            {
                this.IsReloadingNames = value;
                IsReloadingNamesChanged?.Invoke();
            }
        }
    }
}
