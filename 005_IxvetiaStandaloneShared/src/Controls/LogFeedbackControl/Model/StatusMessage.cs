/*
 * Holds one status message with a duration and a running total, each kept in milliseconds and also
 * exposed in seconds, e.g. 1500 ms gives 1.5.
 */
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shared.Controls.LogFeedbackControl.Model
{
    public class StatusMessage : GlobalisedScreen
    {
        public string Message { get; set; }
        public long DuratonMs { get; internal set; }
        public double DuratonS => DuratonMs / 1000.0d;

        public long DurationTotalMs { get; internal set; }
        public double DurationTotalS => DurationTotalMs / 1000.0d;

        public bool IsCalculated { get; set; }

        /// <summary>
        /// Call after changing any property, since the auto-property setters raise no change
        /// notification themselves.
        /// </summary>
        public void Update()
        {
            NotifyOfPropertyChange(() => DurationTotalMs);
            NotifyOfPropertyChange(() => DurationTotalS);
            NotifyOfPropertyChange(() => DuratonMs);
            NotifyOfPropertyChange(() => DuratonS);
            NotifyOfPropertyChange(() => Message);
            NotifyOfPropertyChange(() => IsCalculated);
        }

    }
}
