/*
 * Makes Outlook send new items from the account named by the DefaultSendUsingAcc value under the
 * current profile's HKEY_CURRENT_USER key. At startup GetAcc reads that name, then finds the
 * matching Account and its current user's AddressEntry. GetAccountIDbyName then finds the profile
 * subkey whose Account Name matches. These three fields are shared by every later handler. When an
 * inspector activates or an inline response opens, HandleNewItem sets the account and sender on
 * unsaved mail, appointment and meeting items and tags mail subjects. Meeting responses opened
 * that way are marked in Mileage, which ItemSend later checks; shutdown events release the cached
 * COM objects.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using AddinExpress.MSO;
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SetAccount
{
  /// <summary>
  ///   ADD-IN MODULE -
  ///    The part of an add-in that supplies the implementation of your Add-in Express add-in,
  ///    as supplied by Add-in Express Add-in Wizard.
  /// </summary>
  [GuidAttribute("60CD0735-4066-4B9C-9167-2973D6A94D02"), ProgId("SetAccount.AddinModule")]
  public class AddinModule : AddinExpress.MSO.ADXAddinModule
  {
    /// <summary>
    /// Owns the designer components. InitializeComponent creates it, GetContainer creates one
    /// lazily if it is still null, and Dispose disposes it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookAppEvents1;
    private AddinExpress.MSO.ADXAddinAdditionalModuleItem adxAddinAdditionalModuleItem1;

    /// <summary>
    /// Account whose display name matches the registry default. GetAcc sets it at startup and
    /// shutdown releases and nulls it. While it is null, HandleNewItem and HandleOutgoingItem leave
    /// the items they receive unchanged.
    /// </summary>
    private Account oAccToSend = null;
    /// <summary>
    /// AddressEntry of that account's current user, used as Sender and for the sent-representing
    /// properties. It can stay null even when oAccToSend is set.
    /// </summary>
    private AddressEntry oAEToSend = null;
    /// <summary>
    /// Name of the profile's registry subkey whose Account Name matches oAccToSend.
    /// HandleOutgoingItem writes nothing while it is null or empty.
    /// </summary>
    private string sAccToSendId = null;
    /// <summary>
    /// Replaced at startup by getDllNameVersionTag(1); for example, an assembly named SetAccount
    /// gives "[SetAccount DEMO]".
    /// </summary>
    private string sDemoTag = "[DEMO]";
    /// <summary>
    /// Stored in a meeting response's Mileage when it is opened for editing, and compared again
    /// when it is sent.
    /// </summary>
    private string sMark = "EditedBeforeSending";
    /// <summary>
    /// Set only by GetAcc. GetAccountIDbyName returns an empty string until it is set, so GetAcc
    /// has to run first.
    /// </summary>
    private string sProfileName = null;
    /// <summary>
    /// Root of both registry lookups; only HKEY_CURRENT_USER is read.
    /// </summary>
    private RegistryKey rkey = Registry.CurrentUser;

    public AddinModule()
    {
      System.Windows.Forms.Application.EnableVisualStyles();
      this.InitializeComponent();
    }

    #region Add-in Express automatic code

    // Required by Add-in Express - do not modify
    // the methods within this region

    public override System.ComponentModel.IContainer GetContainer()
    {
      if (this.components == null)
        this.components = new System.ComponentModel.Container();
      return this.components;
    }

    [ComRegisterFunction()]
    public static void AddinRegister(Type t)
    {
      AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
    }

    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t)
    {
      AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
    }

    public override void UninstallControls()
    {            
      base.UninstallControls();
    }

    public static new AddinModule CurrentInstance
    {
      get { return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule; }
    }

    public Outlook._Application OutlookApp
    {
      get { return this.HostApplication as Outlook._Application; }
    }

    #endregion

    private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
    {
      // The order matters: GetAcc fills sProfileName and oAccToSend, and GetAccountIDbyName needs
      // both.
      this.sDemoTag = this.getDllNameVersionTag(1);
      GetAcc();
      if (this.oAccToSend != null)
      {
        try
        {
          this.sAccToSendId = GetAccountIDbyName(this.oAccToSend.DisplayName);
        }
        catch { }
      }
    }

    public string getDllNameVersionTag(int mode)
    {
      string sAssemblyName = string.Empty;
      try { sAssemblyName = Assembly.GetExecutingAssembly().GetName().Name; }
      catch { }
      string sAssemblyVersion = string.Empty;
      try { sAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
      catch { }
      string sOutputstr = string.Empty;
      if (mode == 1)
        sOutputstr = "[" + sAssemblyName + " DEMO]";
      else
      {
        sOutputstr = sAssemblyName + " ver. " + sAssemblyVersion;
        sOutputstr += " (DEMO)";
      }
      return sOutputstr;
    }

    /// <summary>
    /// Each COM read is wrapped, so any failure just leaves the fields null. The loop keeps going
    /// after a match, so among accounts whose names compare equal ignoring case, the last one is
    /// kept.
    /// </summary>
    private void GetAcc()
    {
      try
      {
        if (this.OutlookApp != null)
        {
          NameSpace nameSpace = null;
          try { nameSpace = this.OutlookApp.GetNamespace("MAPI"); }
          catch { }
          if (nameSpace != null)
          {
            this.sProfileName = nameSpace.CurrentProfileName;
            string sAccountName = GetDefaultSendUsingAccount(this.sProfileName);

            // An empty or missing registry value skips the account search, so nothing is ever
            // changed on items.
            if (!string.IsNullOrEmpty(sAccountName))
            {
              Outlook.Accounts accounts = null;
              try { accounts = nameSpace.Accounts; }
              catch { }
              if (accounts != null)
              {
                foreach (Outlook.Account account in accounts)
                {
                  string sAccountDisplayName = null;
                  try { sAccountDisplayName = account.DisplayName; }
                  catch { }
                  if (string.Compare(sAccountName, sAccountDisplayName, true) == 0)
                  {
                    this.oAccToSend = account;
                    Outlook.Recipient oRecCurUs = null;
                    try { oRecCurUs = account.CurrentUser; }
                    catch { }
                    if (oRecCurUs != null)
                    {
                      Outlook.AddressEntry oAeCurUs = null;
                      try { oAeCurUs = oRecCurUs.AddressEntry; }
                      catch { }
                      oRecCurUs = null;
                      if (oAeCurUs != null)
                      {
                        this.oAEToSend = oAeCurUs;
                        oAeCurUs = null;
                      }
                    }
                  }
                }
              }
            }
            nameSpace = null;
          }
        }
      }
      catch { }

    }

    /// <summary>
    /// Takes the first two characters of the Outlook version, so "16.0.0.1234" gives "16" and the
    /// key Software\Microsoft\Office\16.0\Outlook\Profiles\&lt;profile&gt;\ plus the fixed subkey.
    /// It returns "" for an empty profile, an unreadable version, or a missing key or value.
    /// </summary>
    public string GetDefaultSendUsingAccount(string sCurProfileName)
    {
      string sRetVal = "";
      if (!string.IsNullOrEmpty(sCurProfileName))
      {
        string sOutVer = null;
        RegistryKey rkey2 = null;
        string sPath = null;
        try { sOutVer = this.OutlookApp.Version.Substring(0, 2); }
        catch { }
        if (sOutVer != null)
          sPath = @"Software\Microsoft\Office\" + sOutVer + @".0\Outlook\Profiles\" + sCurProfileName + @"\9375CFF0413111d3B88A00104B2A6676";

        if (sPath != null)
        {
          try { rkey2 = rkey.OpenSubKey(sPath); }
          catch { }
        }
        if (rkey2 != null)
        {
          sRetVal = GetStrValueFromRegistry("DefaultSendUsingAcc", rkey2);
          try { rkey2.Close(); }
          catch { }
        }
      }
      return sRetVal.Trim();
    }

    private void adxOutlookAppEvents1_InspectorActivate(object sender, object inspector, string folderName)
    {
      try
      {
        // The inspector belongs to the framework and is not released here; HandleNewItem releases
        // the current item once it is done with it.
        Outlook.Inspector oInspector = (Inspector)inspector;
        if (oInspector != null)
        {
          object oItem = oInspector.CurrentItem;
          if (oItem != null)
          {
            HandleNewItem(oItem);
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Checks the item against mail, then appointment, then meeting. Any other item type is neither
    /// changed nor released. Only items with an empty EntryID, which have never been saved, are
    /// changed.
    /// </summary>
    private void HandleNewItem(object itemObject)
    {
      bool bfound = true;

      Outlook.MailItem oMailItem = null;
      try { oMailItem = (itemObject as Outlook.MailItem); }
      catch { }
      if (oMailItem != null)                                    // inspector, mail item
      {
        // For mail the item also must not be Sent.
        if (string.IsNullOrEmpty(oMailItem.EntryID) && !oMailItem.Sent && this.oAccToSend != null)
        {
          try { oMailItem.SendUsingAccount = this.oAccToSend; }
          catch { }

          if (this.oAEToSend != null)
          {
            try { oMailItem.Sender = this.oAEToSend; }
            catch { }
            // Reads Sender back, so the address used is whatever Outlook kept after the
            // assignment.
            try { oMailItem.SentOnBehalfOfName = oMailItem.Sender.Address; }
            catch { }
          }

          // A subject of " Hello " becomes "[SetAccount DEMO] Hello". A null subject becomes the
          // bare tag, and a subject that already contains the tag is left as it is.
          if (oMailItem.Subject == null)
            oMailItem.Subject = this.sDemoTag;
          else if (!oMailItem.Subject.Contains(this.sDemoTag))
            oMailItem.Subject = this.sDemoTag + " " + oMailItem.Subject.Trim();

          // The inspector is fetched only to test that it can be obtained, and it is released at
          // once. If the fetch throws, bfound is false, and after the mail item is released the
          // method throws; both callers swallow that exception.
          Outlook.Inspector oMailInspector = null;
          try { oMailInspector = oMailItem.GetInspector; }
          catch { bfound = false; }

          if (bfound)
          {
            if (oMailInspector != null)
            {
              try { System.Runtime.InteropServices.Marshal.ReleaseComObject(oMailInspector); }
              catch { }
            }
          }
        }  // this.oAccToSend != null
        // The mail item is released on every path, even when it was left unchanged.
        try { System.Runtime.InteropServices.Marshal.ReleaseComObject(oMailItem); }
        catch { }
        if (!bfound)
          throw new System.Exception("No inspector");
      }
      else
      {
        Outlook.AppointmentItem oAppItem = null;
        try { oAppItem = (itemObject as Outlook.AppointmentItem); }
        catch { }
        if (oAppItem != null)                                 // inspector, appointment item
        {
          if (string.IsNullOrEmpty(oAppItem.EntryID))
          {
            if (this.oAccToSend != null)
            {
              try { oAppItem.SendUsingAccount = this.oAccToSend; }
              catch { }
              // The sender properties are written only when the account assignment succeeded,
              // checked by comparing SMTP addresses.
              if (oAppItem.SendUsingAccount != null && oAppItem.SendUsingAccount.SmtpAddress == this.oAccToSend.SmtpAddress)
                ChangeSentRepresenting(oAppItem.PropertyAccessor);
            }
          }
          try { System.Runtime.InteropServices.Marshal.ReleaseComObject(oAppItem); }
          catch { }
        }
        else
        {
          Outlook.MeetingItem oMeetItem = null;
          try { oMeetItem = (itemObject as Outlook.MeetingItem); }
          catch { }
          if (oMeetItem != null)                                // inspector, meeting item - response
          {
            if (string.IsNullOrEmpty(oMeetItem.EntryID))
            {
              // Marked before the account check, so HandleOutgoingItem will skip its property
              // writes for this response even when no account was found.
              MarkResponse(oMeetItem);
              if (this.oAccToSend != null)
              {
                try { oMeetItem.SendUsingAccount = this.oAccToSend; }
                catch { }
                if (oMeetItem.SendUsingAccount != null && oMeetItem.SendUsingAccount.SmtpAddress == this.oAccToSend.SmtpAddress)
                  ChangeSentRepresenting(oMeetItem.PropertyAccessor);

              }
            }
            try { System.Runtime.InteropServices.Marshal.ReleaseComObject(oMeetItem); }
            catch { }
          }
        }
      }
    }  // HandleNewItem
    
    /// <summary>
    /// Writes the address entry's ID, converted with StringToBinary, and its name into the same two
    /// properties that HandleOutgoingItem sets. Each write fails on its own without stopping the
    /// other. It does nothing while oAEToSend is null.
    /// </summary>
    private void ChangeSentRepresenting(PropertyAccessor oPropertyAccessor)
    {
      if (this.oAEToSend != null)
      {
        try { oPropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x00410102", oPropertyAccessor.StringToBinary(this.oAEToSend.ID)); }
        catch { }
        try { oPropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x0042001F", this.oAEToSend.Name); }
        catch { }

        oPropertyAccessor = null;
      }  
    }

    private void adxOutlookAppEvents1_ExplorerClose(object sender, object explorer)
    {
      // Only fetches the Explorers collection and releases that reference; the closing explorer
      // itself is not used.
      Outlook._Explorers oExpl = null;
      try
      {
        oExpl = this.OutlookApp.Explorers;
      }
      catch { }
      finally { if (oExpl != null)System.Runtime.InteropServices.Marshal.ReleaseComObject(oExpl); }
    }

    private void adxOutlookAppEvents1_ItemSend(object sender, ADXOlItemSendEventArgs e)
    {
      try
      {
        // Only meeting items are handed on; other items are sent unchanged.
        if (e.Item is Microsoft.Office.Interop.Outlook.MeetingItem)
          HandleOutgoingItem(e.Item);
      }
      catch { }
    }

    /// <summary>
    /// Three events lead here, so the release can run more than once.
    /// </summary>
    private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
    {
      HandleAddinBeginShutdown();
    }

    private void AddinModule_AddinFinalize(object sender, EventArgs e)
    {
      HandleAddinBeginShutdown();
    }

    private void adxOutlookEvents_Quit(object sender, EventArgs e)
    {
      // Runs only when OutlookShutdownBehavior is Closing.
      if (this.OutlookShutdownBehavior == OutlookShutdownBehavior.Closing)
      {
        HandleAddinBeginShutdown();
      }

    }

    /// <summary>
    /// On a repeated call both fields are already null, so ReleaseComObject throws and the
    /// exception is swallowed.
    /// </summary>
    private void HandleAddinBeginShutdown()
    {
      try { System.Runtime.InteropServices.Marshal.ReleaseComObject(this.oAEToSend); }
      catch { }
      this.oAEToSend = null;
      try { System.Runtime.InteropServices.Marshal.ReleaseComObject(this.oAccToSend); }
      catch { }
      this.oAccToSend = null;
    }  //HandleAddinBeginShutdown()

    private void adxOutlookAppEvents1_ExplorerInlineResponse(object sender, object itemObject)
    {
      try
      {
        // HandleNewItem releases the inline response item, the same way as items from an inspector.
        if (itemObject != null)
        {
          HandleNewItem(itemObject);
        }
      }
      catch { }
    }  // adxOutlookAppEvents1_ExplorerInlineResponse 

    /// <summary>
    /// Only the three listed response message classes are marked, matched exactly and with case.
    /// </summary>
    private void MarkResponse(Outlook.MeetingItem oMeetingItem)
    {
      if (oMeetingItem != null)
      {
        if (oMeetingItem.MessageClass == "IPM.Schedule.Meeting.Resp.Pos" ||
          oMeetingItem.MessageClass == "IPM.Schedule.Meeting.Resp.Neg" ||
          oMeetingItem.MessageClass == "IPM.Schedule.Meeting.Resp.Tent")
        {
          oMeetingItem.Mileage = this.sMark;
        }
      }
    }

    /// <summary>
    /// Responses that are not marked, such as ones sent without opening an inspector, get the
    /// account and the four properties here. Marked responses only lose their mark.
    /// </summary>
    private void HandleOutgoingItem(object Item)
    {
      if (Item is Microsoft.Office.Interop.Outlook.MeetingItem)
      {
        Outlook.MeetingItem oMeetItem = null;
        try { oMeetItem = (Item as Outlook.MeetingItem); }
        catch { }
        if (oMeetItem != null)                                // inspector, meeting item - response
        {
          if (oMeetItem.MessageClass == "IPM.Schedule.Meeting.Resp.Pos" ||
            oMeetItem.MessageClass == "IPM.Schedule.Meeting.Resp.Neg" ||
            oMeetItem.MessageClass == "IPM.Schedule.Meeting.Resp.Tent")
          {
            // For a marked response, HandleNewItem already set the account and sender, so the mark
            // is just cleared before sending.
            if (oMeetItem.Mileage == this.sMark) // Response edited
            {
              oMeetItem.Mileage = string.Empty;
            }
            else
            {
              // All three cached values are needed; if any is missing the response goes out
              // unchanged.
              if (this.oAccToSend != null && !string.IsNullOrEmpty(this.sAccToSendId) && this.oAEToSend != null)
              {
                try { oMeetItem.SendUsingAccount = this.oAccToSend; }
                catch { }
                string sAccAddress = string.Empty;
                try { sAccAddress = this.oAEToSend.Address; }
                catch { }
                string sAccDisplayName = string.Empty;
                try { sAccDisplayName = this.oAccToSend.DisplayName; }
                catch { }
                if (!string.IsNullOrEmpty(sAccAddress) && !string.IsNullOrEmpty(sAccDisplayName))
                {
                  string sAcctoSend = this.sAccToSendId + "\u0001" + sAccAddress + "\u0001" + sAccDisplayName;
                  PropertyAccessor oPropertyAccessor = oMeetItem.PropertyAccessor;
                  try { oPropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x0E28001F", sAcctoSend); }
                  catch { }
                  try { oPropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x0E29001F", sAcctoSend); }
                  catch { }
                  try { oPropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x00410102", oPropertyAccessor.StringToBinary(this.oAEToSend.ID)); }
                  catch { }
                  try { oPropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x0042001F", this.oAEToSend.Name); }
                  catch { }
                } // if(!string.IsNullOrEmpty(sAccAddress) && !string.IsNullOrEmpty(sAccDisplayName))

              } // if (this.oAccToSend != null && !string.IsNullOrEmpty(this.sAccToSendId) && this.oAEToSend != null)
            } // if (oMeetItem.Mileage == this.sMark) ... else
          } // if (oMeetItem.MessageClass == "IPM.Schedule.Meeting.Resp.Pos" ||...
          // The meeting item is released whether or not it was a response.
          try { System.Runtime.InteropServices.Marshal.ReleaseComObject(oMeetItem); }
          catch { }
        } // if (oMeetItem != null)
      }
    }

    /// <summary>
    /// Scans the subkeys of the same profile key that GetDefaultSendUsingAccount reads. It returns
    /// the name of the first subkey whose Account Name equals sName ignoring case, or "" if none
    /// does or sProfileName is unset.
    /// </summary>
    private string GetAccountIDbyName(string sName)
    {
      string sRetVal = string.Empty;
      if (!string.IsNullOrEmpty(sName) && !string.IsNullOrEmpty(sProfileName))
      {
        string sOutVer = null;
        RegistryKey rkey2 = null;
        string sPath = null;
        try { sOutVer = this.OutlookApp.Version.Substring(0, 2); }
        catch { }
        if (sOutVer != null)
          sPath = @"Software\Microsoft\Office\" + sOutVer + @".0\Outlook\Profiles\" + sProfileName + @"\9375CFF0413111d3B88A00104B2A6676";

        if (sPath != null)
        {
          try { rkey2 = rkey.OpenSubKey(sPath); }
          catch { }
        }
        if (rkey2 != null)
        {
          String[] keyNames = rkey2.GetSubKeyNames();
          foreach (String keyName in keyNames)
          {
            RegistryKey rkey3 = null;
            try { rkey3 = rkey2.OpenSubKey(keyName); }
            catch { }
            if (rkey3 != null)
            {
              string sAccName = "";
              try { sAccName = GetStrValueFromRegistry("Account Name", rkey3); }
              catch { }
              if (!string.IsNullOrEmpty(sAccName))
              {
                if (string.Compare(sAccName, sName, true) == 0)
                {
                  sRetVal = keyName;
                }
              }
              try { rkey3.Close(); }
              catch { }
              rkey3 = null;
            }
            // Stops at the first match; each subkey is closed before moving on.
            if (!string.IsNullOrEmpty(sRetVal))
              break;
          }

          try { rkey2.Close(); }
          catch { }
          rkey2 = null;
        }
      }
      return sRetVal;
    } //GetAccountIDbyName

    /// <summary>
    /// Accepts either binary or other registry values and returns a trimmed string, or "" when the
    /// value can't be read.
    /// </summary>
    private string GetStrValueFromRegistry(string sV, RegistryKey rkey2)
    {
      string sRetVal = ""; byte[] bRetVal = null;
      try { bRetVal = (byte[])rkey2.GetValue(sV); }
      catch { }

      if (bRetVal != null)
      {
        // Binary values are decoded as UTF-16, so bytes for "Work" followed by a NUL give "Work"
        // once the trailing NULs are trimmed.
        sRetVal = System.Text.Encoding.Unicode.GetString(bRetVal).TrimEnd(new char[] { '\x0' });
      }
      else
      {
        // A missing value makes GetValue return null, so ToString throws and the result stays "".
        try { sRetVal = rkey2.GetValue(sV).ToString(); }
        catch { }
      }
      return sRetVal.Trim();
    }


    #region Component Designer generated code
        /// <summary>
        /// Required by designer
        /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the container only when called from Dispose, not from a finalizer.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.adxOutlookAppEvents1 = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
      this.adxAddinAdditionalModuleItem1 = new AddinExpress.MSO.ADXAddinAdditionalModuleItem(this.components);

      this.adxOutlookAppEvents1.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.adxOutlookAppEvents1_ItemSend);
      this.adxOutlookAppEvents1.Quit += new System.EventHandler(this.adxOutlookEvents_Quit);
      this.adxOutlookAppEvents1.InspectorActivate += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookAppEvents1_InspectorActivate);
      this.adxOutlookAppEvents1.ExplorerClose += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookAppEvents1_ExplorerClose);
      this.adxOutlookAppEvents1.ExplorerInlineResponse += new AddinExpress.MSO.ADXOlExplorerInlineResponse_EventHandler(this.adxOutlookAppEvents1_ExplorerInlineResponse);
      // 
      // AddinModule
      // 
      this.AddinName = "SetAccount";
      this.Description = "SetAccount allows you to specify the email account to use for all outgoing email.";
      this.Modules.Add(this.adxAddinAdditionalModuleItem1);
      this.PageTitle = "SetAccount";
      this.PageType = "SetAccount.PropertyPage1";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
      this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
      this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);

    }
		#endregion
	}
}
