// Stand-in for the host tool's command and context menu services (written from how this project calls them).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Host
{
    /// <summary>A command of the host; a click on one of its menu items runs its primary handler.</summary>
    public class GuiCommand : IGuiCommand
    {
        public GuiCommand(string key, string text, Image image)
        {
            Key = key;
            Text = text;
            Image = image;
        }

        public string Key { get; private set; }
        public string Text { get; private set; }
        public Image Image { get; private set; }
        public bool Enabled { get; set; }

        public event EventHandler PrimaryEventHandler;

        public void Execute()
        {
            if (Enabled && PrimaryEventHandler != null)
            {
                PrimaryEventHandler(this, EventArgs.Empty);
            }
        }
    }

    public class ContextMenuItem : IContextMenuItem
    {
        public ContextMenuItem(string key, int order, GuiCommand command)
        {
            Key = key;
            Order = order;
            Command = command;
        }

        public string Key { get; private set; }
        public int Order { get; private set; }
        public GuiCommand Command { get; private set; }
        public bool BeginGroup { get; set; }
    }

    /// <summary>The items collected for one context menu, shown ordered by their order value.</summary>
    public class ContextMenu : IContextMenuItems, IDefaultGuiCommands, IContextMenu
    {
        private readonly Dictionary<string, ContextMenuItem> items = new Dictionary<string, ContextMenuItem>();

        public IList<ContextMenuItem> Items
        {
            get { return items.Values.OrderBy(i => i.Order).ToList(); }
        }

        public IContextMenuItem CreateOrGetStandardMenuItem(string key, int order, IGuiCommand command)
        {
            ContextMenuItem item;
            if (!items.TryGetValue(key, out item))
            {
                item = new ContextMenuItem(key, order, (GuiCommand)command);
                items.Add(key, item);
            }
            return item;
        }

        public void Show(Control control, Point point)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (ContextMenuItem item in Items)
            {
                if (item.BeginGroup && strip.Items.Count > 0)
                {
                    strip.Items.Add(new ToolStripSeparator());
                }
                GuiCommand command = item.Command;
                ToolStripItem menuItem = strip.Items.Add(command.Text, command.Image, (s, e) => command.Execute());
                menuItem.Enabled = command.Enabled;
            }
            strip.Show(control, point);
        }
    }

    /// <summary>The GUI services of the host: commands, context menu handlers and MDI windows.</summary>
    public class BarKeeper : IBarKeeper, IGuiCommands, IContextMenuHelper, IWindows, IDialogManager
    {
        private readonly Dictionary<string, GuiCommand> commands = new Dictionary<string, GuiCommand>();
        private readonly List<KeyValuePair<Type, ModifyContextMenuEventHandler>> menuHandlers = new List<KeyValuePair<Type, ModifyContextMenuEventHandler>>();
        private readonly List<KeyValuePair<Type, GetDefaultGuiCommandEventHandler>> defaultCommandHandlers = new List<KeyValuePair<Type, GetDefaultGuiCommandEventHandler>>();
        private readonly Form mdiParent;

        public BarKeeper(Form mdiParent)
        {
            this.mdiParent = mdiParent;
        }

        public IGuiCommands GuiCommands { get { return this; } }
        public IDictionary<string, GuiCommand> Commands { get { return commands; } }
        public IContextMenuHelper ContextMenuHelper { get { return this; } }
        public IWindows Windows { get { return this; } }

        public IGuiCommand CreateOrGetContextCommand(string key, string text, string toolTip, string description, int imageIndex, Image image, Keys shortcut)
        {
            GuiCommand command;
            if (!commands.TryGetValue(key, out command))
            {
                command = new GuiCommand(key, text, image);
                commands.Add(key, command);
            }
            return command;
        }

        public void AddEventHandler(Type type, ModifyContextMenuEventHandler handler)
        {
            menuHandlers.Add(new KeyValuePair<Type, ModifyContextMenuEventHandler>(type, handler));
        }

        public void AddDefaultGuiCommandEventHandler(Type type, GetDefaultGuiCommandEventHandler handler)
        {
            defaultCommandHandlers.Add(new KeyValuePair<Type, GetDefaultGuiCommandEventHandler>(type, handler));
        }

        public IContextMenu CreateContextMenu(ISupportContextMenu owner, Point point, object context)
        {
            ContextMenu menu = new ContextMenu();
            owner.OnModifyContextMenu(this, menu, context, point);
            return menu.Items.Count > 0 ? menu : null;
        }

        /// <summary>The context menu of a node of the project tree, from the handlers registered for its type.</summary>
        public ContextMenu CreateContextMenu(object node, Point point)
        {
            ContextMenu menu = new ContextMenu();
            foreach (var handler in menuHandlers.Where(h => h.Key.IsInstanceOfType(node)))
            {
                handler.Value(this, menu, node, point);
            }
            return menu;
        }

        /// <summary>Asks the default-command handlers registered for the type of a double-clicked node.</summary>
        public void GetDefaultGuiCommands(object node, Point point)
        {
            foreach (var handler in defaultCommandHandlers.Where(h => h.Key.IsInstanceOfType(node)))
            {
                handler.Value(this, new ContextMenu(), node, point);
            }
        }

        public IWindow Create(string name, string caption, DockingState dockingState, bool floating)
        {
            return new MdiWindow(mdiParent, name, caption);
        }
    }
}
