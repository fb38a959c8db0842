// Stand-in for the ArcMap host's ADF base classes (ESRI.ArcGIS.ADF.BaseClasses, ESRI.ArcGIS.ADF.CATIDs), which no
// registry serves. Only the members this project calls.
using System.Collections.Generic;
using System.Drawing;

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    /// <summary>Base of a host command (button): the host calls OnCreate once, then OnClick on each click.</summary>
    public abstract class BaseCommand
    {
        protected string m_caption;
        protected string m_toolTip;
        protected string m_message;
        protected Bitmap m_bitmap;
        protected bool m_enabled = true;

        public virtual string Name => null;
        public virtual bool Enabled => m_enabled;
        public virtual bool Checked => false;

        public abstract void OnCreate(object hook);

        public virtual void OnClick()
        {
        }
    }

    /// <summary>Base of a host toolbar: holds the ProgIds of its commands in order, with group starts.</summary>
    public abstract class BaseToolbar
    {
        private readonly List<string> _Items = new List<string>();
        private bool _BeginGroup;

        public virtual string Caption => null;
        public virtual string Name => null;

        protected void AddItem(string progId)
        {
            _Items.Add(_BeginGroup ? "|" + progId : progId);
            _BeginGroup = false;
        }

        protected void BeginGroup()
        {
            _BeginGroup = true;
        }
    }
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
    /// <summary>Host component category of extensions. Registering writes to the host's COM categories, which do not exist
    /// without the host: nothing is written.</summary>
    public static class MxExtension
    {
        public static void Register(string regKey)
        {
        }

        public static void Unregister(string regKey)
        {
        }
    }

    /// <summary>Host component category of commands (see MxExtension).</summary>
    public static class MxCommands
    {
        public static void Register(string regKey)
        {
        }

        public static void Unregister(string regKey)
        {
        }
    }

    /// <summary>Host component category of toolbars (see MxExtension).</summary>
    public static class MxCommandBars
    {
        public static void Register(string regKey)
        {
        }

        public static void Unregister(string regKey)
        {
        }
    }
}
