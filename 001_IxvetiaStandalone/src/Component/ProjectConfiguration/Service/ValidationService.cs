/*
 * Runs schema validation of the project configuration periodically in the background once a tree
 * view model is attached. Init must be called before RefreshTimer, because each tick reads the
 * tree view model's notification service, profile and project. Each tick re-reads the configured
 * interval and starts a validation on a worker task, ignoring any failures. StopTimer halts the
 * ticks.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Exceptions;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Service;

    public class ValidationService
    {
        private XmlTreeViewModel _TreeViewModel;

        private ConfigurationProfile ConfigurationProfile => this._TreeViewModel.ConfigurationProfile;
        
        /// <summary>
        /// Without a running WPF application there is no dispatcher, so the timer stays null and
        /// RefreshTimer and StopTimer do nothing.
        /// </summary>
        private DispatcherTimer _ValidationTimer = Application.Current == null ? null : new DispatcherTimer(DispatcherPriority.Background, Application.Current.Dispatcher);
        
        public void Init(XmlTreeViewModel treeViewModel)
        {
            _TreeViewModel = treeViewModel;
        }

        #region Backup-Timer 
        public void RefreshTimer()
        {
            if (this._ValidationTimer != null)
            {
                // A zero or negative interval disables validation, and the timer is then not
                // started.
                if (Configuration.RefreshXmlValidationAgainstXsd.TotalMilliseconds > 0)
                {
                    //Das einklinkern
                    this._ValidationTimer.Tick += BackupTimer_Tick;


                    this._ValidationTimer.Interval = Configuration.RefreshXmlValidationAgainstXsd;
                    this._ValidationTimer.Start();
                }
            }
        }

        internal void StopTimer()
        {
            if (this._ValidationTimer != null)
            {
                this._ValidationTimer.Stop();
            }
        }

        private void BackupTimer_Tick(object sender, EventArgs e)
        {
            // Validation runs on a thread-pool task rather than on the dispatcher thread that
            // raises the tick.
            Task.Run(() =>
            {
                //Wir unterstützen auch nachträgliche änderungen
                if (Configuration.RefreshXmlValidationAgainstXsd.TotalMilliseconds > 0)
                {
                    // The setting is applied again at each tick, so a changed interval takes
                    // effect from the next tick; a setting dropped to zero skips validation but
                    // leaves the timer running.
                    this._ValidationTimer.Interval = Configuration.RefreshXmlValidationAgainstXsd;

                    try
                    {
                        Common.RequestBackgroundSchemaValidation(this._TreeViewModel.NotificationService, this.ConfigurationProfile, this._TreeViewModel.ProjectConfig);
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            
        }
	    #endregion

    }
}
