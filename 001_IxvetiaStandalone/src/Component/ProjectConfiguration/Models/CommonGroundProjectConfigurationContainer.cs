/*
 * Holds the common-ground project configuration, which Unity fills in through the [Dependency]
 * property. It keeps one shared event aggregator next to it, plus a map of event aggregators keyed
 * by project id.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using Unity;
using Ixvetia.XmlModel.XmlCommonGround;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    public class CommonGroundProjectConfigurationContainer
    {
        [Dependency]
        public CommonGroundProjectConfiguration CommonGroundProjectConfiguration { get; set; }

        public IEventAggregator CommonGroundEventAggregator { get; set; }

        public IDictionary<string, IEventAggregator> EventAggregators { get; } = new Dictionary<string, IEventAggregator>();

        /// <summary>
        /// Returns null for an id that has no entry instead of throwing KeyNotFoundException. The
        /// backing store is a Dictionary, so a null id makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public IEventAggregator GetEventAggregatorByProjectId(string webOfficeProjectId)
        {
            if (EventAggregators.ContainsKey(webOfficeProjectId))
            {
                return EventAggregators[webOfficeProjectId];
            }

            return null;
        }

    }
}
