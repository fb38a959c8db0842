/*
 * Runs a callback on a Windows Forms timer, and lets callers stop it and wait for a running
 * callback to finish. Each tick re-reads the duration function and skips when it returns zero or
 * less. Otherwise the tick runs the callback while holding the single semaphore slot. Stop takes
 * that slot and keeps it until Start releases it, so ticks that arrive while stopped return early.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Ixvetia.ArcGis.Connector.ArcMap {
    public class WinFormsTimerWrapper {
        #region Variables

        private System.Windows.Forms.Timer _timer;
        private Func<int> _duration;
        private Action _execution;
        /// <summary>
        /// One slot, held either by a running callback or by a stopped wrapper.
        /// </summary>
        private SemaphoreSlim _timerLock = new SemaphoreSlim(1, 1);
        private bool _stopped;
        /// <summary>
        /// Zero outside a callback. Stop uses it to detect a call from inside the callback, where
        /// waiting on the already held slot would never return.
        /// </summary>
        private int _executingThreadId;

        #endregion

        #region Constructors

        public WinFormsTimerWrapper(Func<int> duration, Action execution) {
            if (duration == null) {
                throw new ArgumentNullException(nameof(duration));
            }
            _duration = duration;
            _execution = execution;
            _timer = new System.Windows.Forms.Timer();
            _timer.Tick += TimerTick;
        }

        #endregion

        #region Public methods

        public void Start() {
            _timer.Interval = _duration.Invoke();
            if (_stopped) {
                _stopped = false;
                _timerLock.Release();
            }
            _timer.Start();
        }

        public void Stop() {
            _timer.Stop();
            if (_stopped || _executingThreadId == Thread.CurrentThread.ManagedThreadId) {
                return;
            }
            // Waits for any running execution to finish and keeps the slot until the next Start, so
            // ticks that still arrive return early.
            _timerLock.Wait();
            _stopped = true;
        }

        /// <summary>
        /// Like Stop, but waits at most duration milliseconds. It returns false on timeout or when
        /// called from inside the callback, and then leaves the wrapper not marked stopped.
        /// </summary>
        public bool Stop(int duration) {
            _timer.Stop();
            if (_stopped) {
                return true;
            }
            if (_executingThreadId == Thread.CurrentThread.ManagedThreadId) {
                return false;
            }
            if (_timerLock.Wait(duration)) {
                _stopped = true;
                return true;
            }
            return false;
        }

        #endregion

        #region Private methods
                
        private void TimerTick(object sender, EventArgs e) {
            // Don't do it if the client requested a disable of the timer
            if (this._duration.Invoke() <= 0) {
                return;
            }

            // Then refresh the timer interval
            _timer.Interval = _duration.Invoke();

            // Overlapping or stopped ticks are dropped rather than queued.
            if (_timerLock.CurrentCount < 1) {
                return;
            }

            try {
                _timerLock.Wait();
                _executingThreadId = Thread.CurrentThread.ManagedThreadId;
                _execution.Invoke();
            } finally {
                _executingThreadId = 0;
                _timerLock.Release();
            }
        }

        #endregion
    }
}
