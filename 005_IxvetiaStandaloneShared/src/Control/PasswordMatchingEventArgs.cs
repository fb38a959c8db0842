/*
 * Event data reporting whether the two password boxes currently match.
 */
namespace Ixvetia.Standalone.Shared.Control
{
    using System;

    public class PasswordMatchingEventArgs : EventArgs
    {
        public readonly bool IsMatching;

        public PasswordMatchingEventArgs(bool isMatching)
        {
            IsMatching = isMatching;
        }
    }
}
