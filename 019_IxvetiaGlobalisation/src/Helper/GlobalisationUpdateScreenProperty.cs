/*
 * Marks view-model properties that must raise change notifications again after the culture
 * changes, and keeps a static list of weakly held view models to notify. RegisterToGlobalisation
 * hooks OnChanged to a settings object through CultureChangedEventManager; each call adds another
 * handler, so registering one settings object twice notifies twice. On each change, every live
 * registered view model notifies for each public property carrying this attribute, and dead
 * entries are dropped from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Settings;

namespace Ixvetia.Globalisation.Helper
{
    /// <summary>
    /// Indicator for a changed globalisation object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class GlobalisationUpdateScreenProperty : Attribute
    {
        /// <summary>
        /// Weak references let registered view models be collected; the list itself serves as the
        /// lock.
        /// </summary>
        private static List<WeakReference> registeredINofityPropertyChangedEx = new List<WeakReference>();

        public GlobalisationUpdateScreenProperty()
        {
        }

        public static void RegisterViewModelToUpdate(INotifyPropertyChangedEx viewModel)
        {
            lock (registeredINofityPropertyChangedEx)
            {
                registeredINofityPropertyChangedEx.Add(new WeakReference(viewModel));
            }
        }

        public static void RegisterToGlobalisation(GlobalisationSettings settings)
        {
            // OnChanged is static, so the manager stores it with no target and it is never pruned.
            CultureChangedEventManager.AddHandler(settings, OnChanged);
        }

        private static void OnChanged(object sender, EventArgs e)
        {
            List<WeakReference> currentINotifyPropertyChangedExs = new();

            lock (registeredINofityPropertyChangedEx)
            {
                // Notifications run on a snapshot so that registrations made by notified code do
                // not change the list being iterated.
                currentINotifyPropertyChangedExs = registeredINofityPropertyChangedEx.ToList();
            }

            foreach (WeakReference entry in currentINotifyPropertyChangedExs)
            {
                if (entry is null)
                {
                    lock (registeredINofityPropertyChangedEx)
                    {
                        registeredINofityPropertyChangedEx.Remove(entry);
                    }

                    continue;
                }

                // A collected view model has a null Target and fails this test, so its entry is
                // removed.
                if (entry.Target is not INotifyPropertyChangedEx notifyPropertyChangedEx)
                {
                    lock (registeredINofityPropertyChangedEx)
                    {
                        registeredINofityPropertyChangedEx.Remove(entry);
                    }

                    continue;
                }

                foreach (var property in notifyPropertyChangedEx.GetType().GetProperties())
                {
                    // Passing true also finds the attribute on overridden base properties; since
                    // the attribute does not allow multiple uses, each marked property is notified
                    // once.
                    foreach (var attribute in Attribute.GetCustomAttributes(property, typeof(GlobalisationUpdateScreenProperty), true))
                    {
                        if (attribute is GlobalisationUpdateScreenProperty)
                        {
                            notifyPropertyChangedEx.NotifyOfPropertyChange(property.Name);
                        }
                    }
                }
            }
        }
    }
}
