/*
 * Keeps at most one test point mapping editor window per ECU configuration and ties the window's
 * lifetime to the model. ShowTestPointMappingEditor either builds a new control and a docked MDI
 * window through RpBarKeeper, or brings the existing window to the front. The two dictionaries
 * share their keys: CreateNewEditor fills both and RemoveEditor empties both. A new editor
 * subscribes to delete and rename events of its configuration, its ECU, the topology and the
 * system, and to the window's activate, deactivate and close events. RemoveEditor detaches all of
 * these before it closes the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Logging;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.Topology;
using IContainer = System.ComponentModel.IContainer;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
  /// <summary>
  /// RpBarKeeper must be set before the first editor opens, because CreateNewEditor calls it to
  /// create the window.
  /// </summary>
  public class TestPointMappingEditorPart :
    ITestPointMappingEditor
  {
    #region Members

    /// <summary>
    /// Editor control for each open configuration; it always holds the same keys as openedWindows.
    /// </summary>
    private Dictionary<EcuConfiguration, TestPointMappingEditorControl> openedEditors;
    /// <summary>
    /// Host window for each editor; RemoveEditor checks key presence here to decide whether an
    /// editor is still open.
    /// </summary>
    private Dictionary<EcuConfiguration, IWindow> openedWindows;

    #endregion Members


    #region Constructors

    public TestPointMappingEditorPart()
    {
      openedEditors = new Dictionary<EcuConfiguration, TestPointMappingEditorControl>();
      openedWindows = new Dictionary<EcuConfiguration, IWindow>();
    }

    #endregion Constructors


    #region ITestPointMappingEditor implementation

    /// <summary>
    /// Opens the test point mapping editor <see cref="ITestPointMappingEditor"/> for the given ECU configuration.
    /// </summary>
    /// <param name="ecuConfig">Ecu Configuration for this editor. Cannot be null.</param>
    public void ShowTestPointMappingEditor(EcuConfiguration ecuConfig)
    {
      if ( ecuConfig == null )
        DoAssert.IfArgumentNull(ecuConfig, "ecuConfig");

      // A configuration without an owning ECU is ignored: no window is created and nothing is
      // thrown.
      if ( ecuConfig != null && ecuConfig.Owner != null )
      {
        // The previous cursor is restored in finally, even if CreateNewEditor throws.
        var restoreCursor = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;
        Cursor.Show();
        try
        {
          // A second request for the same configuration reuses the open window instead of creating
          // a duplicate.
          if ( !openedEditors.ContainsKey(ecuConfig) )
            CreateNewEditor(ecuConfig);
          else
            EnsureVisibilityForEditor(ecuConfig);
        }
        finally
        {
          Cursor.Current = restoreCursor;
        }
      }
    }

    private void EnsureVisibilityForEditor(EcuConfiguration ecuConfig)
    {
      // Indexing is valid because the caller found the key in openedEditors, and both dictionaries
      // share their keys.
      openedWindows[ecuConfig].BringToFront();
    }

    private void CreateNewEditor(EcuConfiguration ecuConfig)
    {
      using ( LoggingMonitor.GetInstance<PerformanceLoggingMonitor>("TestPointMappingEditor öffnen") )
      {

        TestPointMappingEditorControl editorControl = new TestPointMappingEditorControl(ecuConfig, this);
        // The GUID suffix makes the name unique; the window gets the same name, and the window
        // handlers find this control by looking up window.Name in window.Content.Controls.
        editorControl.Name = "TestPointMappingEditor" + Guid.NewGuid();
        editorControl.Dock = DockStyle.Fill;
        editorControl.AutoSize = true;
        editorControl.TabIndex = 0;

        IWindow window = RpBarKeeper.Windows.Create(editorControl.Name, getEditorCaption(ecuConfig), DockingState.Mdi, false);
        
        if ( window != null )
        {
          // The editor is registered only once a window exists, so a failed creation throws
          // without leaving a half-registered entry.
          openedEditors[ecuConfig] = editorControl;
          openedWindows[ecuConfig] = window;

          window.Content.Controls.Add(editorControl);

         
          // Handlers are attached after registration, so any event they receive can find the
          // editor in the dictionaries.
          ConnectMdiWindowEvents(window);
          Connect(ecuConfig);

          // Magenta becomes transparent; the icon handle is taken before the bitmap is disposed.
          var bitmap = new Bitmap(Resources._036015_16);
          bitmap.MakeTransparent(Color.Magenta);
          IntPtr imgHandle = bitmap.GetHicon();
          bitmap.Dispose();
          Icon imgIcon = Icon.FromHandle(imgHandle);
          window.WindowIcon = imgIcon;

          window.Size = new System.Drawing.Size(950, 500);
          window.Visible = true;
        }
        else
          throw new InvalidOperationException( "Could not create a new mdi window to show the TestPointMappingEditor!");
      }
    }

    /// <summary>
    /// Resolves the configuration through the control's entities wrapper and does nothing if the
    /// control or the wrapper is null.
    /// </summary>
    internal void RemoveEditor(TestPointMappingEditorControl editorControl)
    {
      if ( editorControl != null && editorControl.EntitiesWrapper != null )
      {
        EcuConfiguration ecuConfig = editorControl.EntitiesWrapper.EcuConfiguration;
        RemoveEditor(ecuConfig);
      }
    }

    private void RemoveEditor(EcuConfiguration config)
    {

      // Once the key is removed, later calls for the same configuration do nothing; this matters
      // because several delete events can target one editor.
      if ( config != null && openedWindows.ContainsKey(config) )
      {
        // Window handlers are detached before Close, so a closed event raised during Close does
        // not reach EditorMdiWindowClosed for this window.
        DisconnectMdiWindowEvents(openedWindows[config]);
        Disconnect(config);
        openedEditors[config].DisconnectGuiCommands();
        openedEditors[config].Disconnect();
        
        openedWindows[config].Close();

        openedEditors.Remove(config);
        openedWindows.Remove(config);
      }
    }

    /// <summary>
    /// Subscribes on the configuration, its ECU, the ECU's owner and the system value; all of them
    /// must be non-null because each is dereferenced.
    /// </summary>
    private void Connect(EcuConfiguration ecuConfig)
    {
      ecuConfig.NotifyDeleted += OnEcuConfigurationNotifyDeleted;
      ecuConfig.PropertyChanged += OnEntityPropertyChanged;

      ecuConfig.Owner.NotifyDeleted += OnEcuNotifyDeleted;
      ecuConfig.Owner.Owner.NotifyDeleted += OnTopologyNotifyDeleted;
      ecuConfig.Owner.PropertyChanged += OnEntityPropertyChanged;
      ecuConfig.OwnerSystemValue.PropertyChanged += OnEntityPropertyChanged;
    }

    /// <summary>
    /// Must mirror Connect handler for handler, or a removed editor would keep receiving model
    /// events.
    /// </summary>
    private void Disconnect(EcuConfiguration ecuConfig)
    {
      ecuConfig.NotifyDeleted -= OnEcuConfigurationNotifyDeleted;
      ecuConfig.PropertyChanged -= OnEntityPropertyChanged;

      ecuConfig.Owner.NotifyDeleted -= OnEcuNotifyDeleted;
      ecuConfig.Owner.Owner.NotifyDeleted -= OnTopologyNotifyDeleted;
      ecuConfig.Owner.PropertyChanged -= OnEntityPropertyChanged;
      ecuConfig.OwnerSystemValue.PropertyChanged -= OnEntityPropertyChanged;
    }

    #region GUI Events

    private void ConnectMdiWindowEvents(IWindow window)
    {
      if ( window != null )
      {
        window.Activate += EditorMdiWindowActivate;
        window.Deactivate += EditorMdiWindowDeactivate;
        window.MdiWindowClosed += EditorMdiWindowClosed;
      }
    }

    private void DisconnectMdiWindowEvents(IWindow window)
    {
      if ( window != null )
      {
        window.Activate -= EditorMdiWindowActivate;
        window.Deactivate -= EditorMdiWindowDeactivate;
        window.MdiWindowClosed -= EditorMdiWindowClosed;
      }
    }

    void OnEcuConfigurationNotifyDeleted(object sender, EventArgs e)
    {
      var ecuConfig = sender as EcuConfiguration;
      if ( ecuConfig != null )
      {
        RemoveEditor(ecuConfig);
      }
    }

    /// <summary>
    /// Deleting an ECU closes the editors of all its configurations.
    /// </summary>
    void OnEcuNotifyDeleted(object sender, EventArgs e)
    {
      var ecu = sender as EcuInstanceValue;
      if ( ecu != null )
      {
        foreach ( var ecuConfig in ecu.EcuConfigurations )
        {
          RemoveEditor(ecuConfig);
        }
      }
    }

    /// <summary>
    /// Closes editors for every configuration of every ECU in the topology, and acts only while the
    /// sender's IsDeleted is false.
    /// </summary>
    void OnTopologyNotifyDeleted(object sender, EventArgs e)
    {
      var topology = sender as TopologyValue;
      if ( topology != null && !topology.IsDeleted )
      {
        foreach ( var ecu in topology.Ecus )
        {
          foreach ( var ecuConfig in ecu.EcuConfigurations )
          {
            RemoveEditor(ecuConfig);
          }
        }
      }
    }

    /// <summary>
    /// A rename of any watched entity refreshes every open caption, not only the affected one.
    /// </summary>
    private void OnEntityPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if ( e.PropertyName == "Name" )
      {
        updateAllEditorCaptions();
      }
    }

    private void EditorMdiWindowActivate(object sender, EventArgs e)
    {
      var window = sender as IWindow;
      if ( window != null )
      {
        // The lookup works because CreateNewEditor gives the window and its control the same name.
        var editor = window.Content.Controls[window.Name] as TestPointMappingEditorControl;
        if ( editor != null )
        {
          // GUI commands are connected only for the active editor and disconnected again on
          // deactivation.
          editor.ConnectGuiCommands();
          editor.Focus();
          if ( RpPropertyInspector != null )
          {
            // Clears the inspector's selection when an editor is activated; this step is skipped
            // if no inspector was injected.
            RpPropertyInspector.SetSelectedObject(null);
          }
        }
      }
    }

    private void EditorMdiWindowDeactivate(object sender, EventArgs e)
    {
      var window = sender as IWindow;
      if ( window != null )
      {
        // Unlike activation, a missing control here throws.
        var editor = window.Content.Controls[window.Name] as TestPointMappingEditorControl;
        if ( editor != null )
        {
          editor.DisconnectGuiCommands();
        }
        else
          throw new InvalidOperationException( "Can't deactivate editor commands!");
      }
    }

    private void EditorMdiWindowClosed(object sender, EventArgs e)
    {
      var window = sender as IWindow;
      if ( window != null )
      {
        var editor = window.Content.Controls[window.Name] as TestPointMappingEditorControl;
        if ( editor != null )
        {
          RemoveEditor(editor);
        }
        else
          throw new InvalidOperationException("Can't remove editor from opened editors list!");
      }
    }

    private void updateAllEditorCaptions()
    {
      // The loop only sets captions, so the dictionary is not modified while it is enumerated.
      foreach ( var ecuConfig in openedWindows.Keys )
      {
        var window = openedWindows[ecuConfig];
        if ( window != null )
        {
          window.Caption = getEditorCaption(ecuConfig);
        }
      }
    }

    private string getEditorCaption(EcuConfiguration ecuConfig)
    {
      // Builds "system : ECU : configuration", for example "Sys : Ecu1 : Cfg"; the cast requires
      // the owner to be an EcuInstanceValue.
      return ecuConfig.OwnerSystemValue.Name + " : "
        + ((EcuInstanceValue)ecuConfig.Owner).Name + " : "
        + ecuConfig.Name;
    }
    #endregion

    #endregion ITestPointMappingEditor implementation

    #region Dependency injection

    /// <summary>
    /// Gets/sets the RP for the IPropertyInspector.
    /// </summary>
    public IPropertyInspector RpPropertyInspector { get; set; }

    /// <summary>
    /// Gets/sets the RP for the IDialogManager.
    /// </summary>
    public IDialogManager RpDialogManager { get; set; }

    /// <summary>
    /// Gets/sets the RP for the IBarKeeper.
    /// </summary>
    public IBarKeeper RpBarKeeper { get; set; }

    /// <summary>
    /// Gets/sets the RP for the IRteGenerationController.
    /// </summary>
    public IRteGenerationController RpRteGenerationController { get; set; }

    /// <summary>
    /// Contains list of most recent expanded test services.
    /// </summary>
    internal List<String> RecentExpandedTestServices { get; set; }

    /// <summary>
    /// Gets/sets the RP for the IBswPluginManager.
    /// </summary>
    public IBswPluginManager RpBswPluginManager { get; set; }

    #endregion Dependency injection
  }
}
