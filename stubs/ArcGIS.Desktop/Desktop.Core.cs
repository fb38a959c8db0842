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

        /// <summary>Makes a project with these maps (as map project items) current and raises ProjectOpenedEvent.</summary>
        public static Project Open(string path, params Map[] maps)
        {
            var project = new Project(path);
            project._items.AddRange(maps.Select(map => new MapProjectItem(map)));
            Current = project;
            ProjectOpenedEvent.Publish(new ProjectEventArgs(project));
            return project;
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
