// Stand-in for the host tool's GUI and project services (written from how this project calls them).
using System;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;

namespace torneTec.SystemDesk.Core
{
    public delegate void ModifyContextMenuEventHandler(object sender, IContextMenuItems contextMenuItems, object contextObject, Point point);

    public delegate void GetDefaultGuiCommandEventHandler(object sender, IDefaultGuiCommands defaultGuiCommands, object contextObject, Point point);

    public enum DockingState { Mdi }

    /// <summary>The GUI service of the host: commands, context menus and windows.</summary>
    public interface IBarKeeper
    {
        IGuiCommands GuiCommands { get; }
        IContextMenuHelper ContextMenuHelper { get; }
        IWindows Windows { get; }
    }

    public interface IGuiCommands
    {
        /// <summary>Returns the command registered under the key, creating it on first use.</summary>
        IGuiCommand CreateOrGetContextCommand(string key, string text, string toolTip, string description, int imageIndex, Image image, Keys shortcut);
    }

    public interface IGuiCommand
    {
        string Text { get; }
        bool Enabled { get; set; }
        event EventHandler PrimaryEventHandler;
    }

    public interface IContextMenuHelper
    {
        void AddEventHandler(Type type, ModifyContextMenuEventHandler handler);
        void AddDefaultGuiCommandEventHandler(Type type, GetDefaultGuiCommandEventHandler handler);
        IContextMenu CreateContextMenu(ISupportContextMenu owner, Point point, object context);
    }

    public interface IContextMenuItems
    {
        IContextMenuItem CreateOrGetStandardMenuItem(string key, int order, IGuiCommand command);
    }

    public interface IContextMenuItem
    {
        bool BeginGroup { get; set; }
    }

    public interface IDefaultGuiCommands
    {
    }

    public interface ISupportContextMenu
    {
        void OnModifyContextMenu(object sender, IContextMenuItems contextMenuItems, object context, Point point);
        void OnGetDefaultGuiCommand(object sender, IDefaultGuiCommands defaultGuiCommands, object context, Point point);
    }

    public interface IWindows
    {
        IWindow Create(string name, string caption, DockingState dockingState, bool floating);
    }

    public interface IWindow
    {
        string Name { get; }
        Control Content { get; }
        string Caption { get; set; }
        Icon WindowIcon { get; set; }
        Size Size { get; set; }
        bool Visible { get; set; }
        void BringToFront();
        void Close();
        event EventHandler Activate;
        event EventHandler Deactivate;
        event EventHandler MdiWindowClosed;
    }

    public interface IPropertyInspector
    {
        void SetSelectedObject(object selectedObject);
    }

    public interface IDialogManager
    {
    }
}

namespace torneTec.SystemDesk.Components.BarKeeper.ExportedTypes
{
    public interface IContextMenu
    {
        void Show(Control control, Point point);
    }
}
