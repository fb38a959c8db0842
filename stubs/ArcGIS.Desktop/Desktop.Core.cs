// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Desktop.Core, ArcGIS.Desktop.Core.Events): the current project with its
// map items, and the project opened/saved/closed events.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Core
{
    public class Project
    {
        private readonly List<object> _items = new List<object>();

        private Project(string path)
        {
            URI = path;
            HomeFolderPath = Path.GetDirectoryName(path);
        }

        public static Project Current { get; private set; }

        public string URI { get; }
        public string HomeFolderPath { get; }

        public IEnumerable<T> GetItems<T>() => _items.OfType<T>().ToList();

        /// <summary>Makes a new, empty project current and raises ProjectOpenedEvent.</summary>
        public static Project Open(string path)
        {
            Current = new Project(path);
            ProjectOpenedEvent.Publish(new ProjectEventArgs(Current));
            return Current;
        }

        /// <summary>Adds a map to the project (as a map project item).</summary>
        public Map AddMap(Map map)
        {
            _items.Add(new MapProjectItem(map));
            return map;
        }
    }
}

namespace ArcGIS.Desktop.Core.Events
{
    public class ProjectEventArgs
    {
        public ProjectEventArgs(Project project)
        {
            Project = project;
        }

        public Project Project { get; }
    }

    public class ProjectOpenedEvent : ArcGIS.Core.Events.PresentationEvent<ProjectOpenedEvent, ProjectEventArgs> { }

    public class ProjectSavedEvent : ArcGIS.Core.Events.PresentationEvent<ProjectSavedEvent, ProjectEventArgs> { }

    public class ProjectClosedEvent : ArcGIS.Core.Events.PresentationEvent<ProjectClosedEvent, ProjectEventArgs> { }
}
