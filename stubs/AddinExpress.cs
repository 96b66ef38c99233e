// Stand-in for the Add-in Express library (AddinExpress.MSO), a commercial library that no registry
// here serves. It holds only the members that SetAccount calls, and the host-facing calls with which
// the host's part (example/) plays Outlook loading the add-in. Registration goes to Mono's registry.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
  public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
  public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);
  public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
  public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);
  public delegate void ADXOlExplorerInlineResponse_EventHandler(object sender, object itemObject);

  public enum ADXOfficeHostApp { ohaOutlook }

  public enum OutlookShutdownBehavior { Unknown, Closing }

  /// <summary>
  /// Add-in Express's args also carry Cancel to stop the send. This stub has none, so a handler
  /// here cannot cancel.
  /// </summary>
  public class ADXOlItemSendEventArgs : EventArgs
  {
    public ADXOlItemSendEventArgs(object item) { this.Item = item; }
    public object Item { get; private set; }
  }

  public class ADXOlPropertyPage : UserControl { }

  public class ADXAddinAdditionalModuleItem : Component
  {
    public ADXAddinAdditionalModuleItem(IContainer container) { container.Add(this); }
  }

  public class ADXOutlookAppEvents : Component
  {
    public ADXOutlookAppEvents(IContainer container) { container.Add(this); }

    public event ADXOlItemSend_EventHandler ItemSend;
    public event EventHandler Quit;
    public event ADXOlInspector_EventHandler InspectorActivate;
    public event ADXOlExplorer_EventHandler ExplorerClose;
    public event ADXOlExplorerInlineResponse_EventHandler ExplorerInlineResponse;

    public void RaiseItemSend(object item) { this.ItemSend?.Invoke(this, new ADXOlItemSendEventArgs(item)); }
    public void RaiseQuit() { this.Quit?.Invoke(this, EventArgs.Empty); }
    public void RaiseInspectorActivate(object inspector, string folderName) { this.InspectorActivate?.Invoke(this, inspector, folderName); }
    public void RaiseExplorerInlineResponse(object item) { this.ExplorerInlineResponse?.Invoke(this, item); }
  }

  public class ADXAddinModule : Component
  {
    // Where an Outlook add-in's installer registers it for the current user.
    public const string AddinsKey = @"Software\Microsoft\Office\Outlook\Addins";

    public ADXAddinModule() { CurrentInstance = this; }

    public static ADXAddinModule CurrentInstance { get; private set; }
    public object HostApplication { get; private set; }
    public OutlookShutdownBehavior OutlookShutdownBehavior { get; set; }
    public string AddinName { get; set; }
    public string Description { get; set; }
    public string PageTitle { get; set; }
    public string PageType { get; set; }
    public ADXOfficeHostApp SupportedApps { get; set; }
    public List<ADXAddinAdditionalModuleItem> Modules { get; } = new List<ADXAddinAdditionalModuleItem>();

    public event ADXEvents_EventHandler AddinStartupComplete;
    public event ADXEvents_EventHandler AddinBeginShutdown;
    public event ADXEvents_EventHandler AddinFinalize;

    public virtual IContainer GetContainer() { return null; }
    public virtual void UninstallControls() { }

    // Writes what an installer writes to make Outlook load the add-in at start; with no COM class
    // registry here, the key also names the module's type.
    public static void ADXRegister(Type t)
    {
      using (ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(t))
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinsKey + @"\" + ProgId(t)))
      {
        key.SetValue("FriendlyName", module.AddinName);
        key.SetValue("Description", module.Description);
        key.SetValue("LoadBehavior", 3);
        key.SetValue("Type", t.AssemblyQualifiedName);
      }
    }

    public static void ADXUnregister(Type t)
    {
      Registry.CurrentUser.DeleteSubKeyTree(AddinsKey + @"\" + ProgId(t), false);
    }

    static string ProgId(Type t)
    {
      ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
      return progId != null ? progId.Value : t.FullName;
    }

    public void OnConnection(object application) { this.HostApplication = application; }
    public void OnStartupComplete() { this.AddinStartupComplete?.Invoke(this, EventArgs.Empty); }
    public void OnBeginShutdown() { this.AddinBeginShutdown?.Invoke(this, EventArgs.Empty); }
    public void OnDisconnection() { this.AddinFinalize?.Invoke(this, EventArgs.Empty); }
  }
}
