/*
 * Carries the new running state that UserManagementConnection passes with each StatusChanged
 * event.
 */
using System;

namespace Ixvetia.UmDb
{
    public class UserManagementConnectionServiceEventArgs : EventArgs
    {
        public bool IsRunning { get; set; }
        
        public UserManagementConnectionServiceEventArgs(bool isRunning)
        {
            this.IsRunning = isRunning;
        } 
    }
}
