// The start: plays Outlook and the installer for SetAccount, one command a line on standard input.
// Each run starts from an empty profile "Outlook" of Outlook 16.0; registration persists, as an install does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace SetAccount.Example
{
  /// <summary>
  /// Holds one simulated Outlook session: the App object, the modules that Start loaded and the
  /// item last activated. Each event method raises the matching event on every loaded module, in
  /// load order.
  /// </summary>
  public class Host
  {
    const string ProfileKey = @"Software\Microsoft\Office\16.0\Outlook\Profiles\Outlook";
    /// <summary>
    /// Each account is a subkey named by its ID under this one fixed subkey, and the default's name
    /// is a value on that parent.
    /// </summary>
    const string AccountsKey = ProfileKey + @"\9375CFF0413111d3B88A00104B2A6676";

    /// <summary>
    /// The version 16.0 and the profile name "Outlook" match the path that ProfileKey writes under.
    /// </summary>
    public readonly _Application App = new _Application { Version = "16.0.0.0", Session = new NameSpace { CurrentProfileName = "Outlook" } };
    public readonly List<ADXAddinModule> Loaded = new List<ADXAddinModule>();
    /// <summary>
    /// Only Activate, and so Open, sets this; a send with no kind reads it.
    /// </summary>
    object lastItem;

    public Host()
    {
      // Removes any profile left by an earlier Host, and does nothing when none exists. The Addins
      // key is untouched, so a registration outlives the Host.
      Registry.CurrentUser.DeleteSubKeyTree(ProfileKey, false);
    }

    public void Account(string id, string smtp, string name)
    {
      // The entry ID is the address's ASCII bytes in hex: "a@b" gives 61 40 62, which becomes
      // "614062".
      AddressEntry entry = new AddressEntry { Address = smtp, ID = Hex(Encoding.ASCII.GetBytes(smtp)), Name = name };
      this.App.Session.Accounts.Add(new Account { SmtpAddress = smtp, DisplayName = name, CurrentUser = new Recipient { AddressEntry = entry } });
      // Account Name is stored as REG_BINARY: UTF-16LE text with a closing NUL, so "Home" becomes
      // 10 bytes.
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AccountsKey + @"\" + id))
        key.SetValue("Account Name", Encoding.Unicode.GetBytes(name + "\0"));
    }

    public void Default(string name)
    {
      // Same byte form as Account Name; the value holds the account's name, not its ID.
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AccountsKey))
        key.SetValue("DefaultSendUsingAcc", Encoding.Unicode.GetBytes(name + "\0"));
    }

    // Loads each add-in registered to load at start, as Outlook does.
    public void Start()
    {
      // A missing Addins key means nothing is registered, so nothing loads.
      using (RegistryKey addins = Registry.CurrentUser.OpenSubKey(ADXAddinModule.AddinsKey))
        foreach (string progId in addins == null ? new string[0] : addins.GetSubKeyNames())
          using (RegistryKey key = addins.OpenSubKey(progId))
            if (3.Equals(key.GetValue("LoadBehavior")))
            {
              // Only subkeys whose LoadBehavior is the integer 3 reach here; a string "3" would
              // not match. The type comes from the Type value written at registration, and an
              // unresolvable name throws.
              ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(Type.GetType((string)key.GetValue("Type"), true));
              // The module gets App through OnConnection before its startup-complete handlers run.
              module.OnConnection(this.App);
              module.OnStartupComplete();
              this.Loaded.Add(module);
            }
    }

    public static ADXOutlookAppEvents Events(ADXAddinModule module)
    {
      // Throws InvalidOperationException when the module's container holds no ADXOutlookAppEvents.
      return module.GetContainer().Components.OfType<ADXOutlookAppEvents>().First();
    }

    public object Open(string kind, string subject) { return this.Activate(NewItem(kind, subject)); }

    public object Activate(object item)
    {
      this.lastItem = item;
      // Each module gets its own Inspector wrapping the same item, with the folder name fixed to
      // Drafts.
      foreach (ADXAddinModule module in this.Loaded)
        Events(module).RaiseInspectorActivate(new Inspector { CurrentItem = item }, "Drafts");
      return item;
    }

    public object Inline(string kind, string subject)
    {
      // The item is not stored in lastItem, so a later bare send still uses the last item opened
      // through Open or Activate.
      object item = NewItem(kind, subject);
      foreach (ADXAddinModule module in this.Loaded)
        Events(module).RaiseExplorerInlineResponse(item);
      return item;
    }

    public object Send(string kind)
    {
      // With no kind, the last activated item is sent; if there is none yet, the
      // InvalidOperationException becomes the usage line in Main. Otherwise a fresh item is sent
      // that was never activated.
      object item = kind == null ? this.lastItem ?? throw new InvalidOperationException("nothing opened") : NewItem(kind, null);
      foreach (ADXAddinModule module in this.Loaded)
        Events(module).RaiseItemSend(item);
      return item;
    }

    public Form Options()
    {
      // First throws InvalidOperationException when nothing is loaded, and Main reports that as
      // usage.
      ADXAddinModule module = this.Loaded.First();
      // PageType is looked up in the module's own assembly and must name a Control.
      Control page = (Control)Activator.CreateInstance(module.GetType().Assembly.GetType(module.PageType, true));
      page.Dock = DockStyle.Fill;
      Form form = new Form { Text = module.PageTitle };
      form.Controls.Add(page);
      return form;
    }

    public void Quit()
    {
      foreach (ADXAddinModule module in this.Loaded)
      {
        // Set before the Quit event is raised; the tests show the module's Quit handler stops
        // changing items only when this reads Closing.
        module.OutlookShutdownBehavior = OutlookShutdownBehavior.Closing;
        Events(module).RaiseQuit();
        // Begin-shutdown and disconnection follow; in the tests each of them also stops the
        // changes.
        module.OnBeginShutdown();
        module.OnDisconnection();
      }
    }

    static object NewItem(string kind, string subject)
    {
      // Both mail and draft give a MailItem. Only the draft gets an EntryID, and the tests show
      // the add-in then leaves it unchanged.
      if (kind == "mail" || kind == "draft")
        return new MailItem { Subject = subject, EntryID = kind == "draft" ? "0001" : null };
      if (kind == "appointment")
        return new AppointmentItem();
      // Any class under this prefix is accepted and kept as MessageClass, e.g.
      // IPM.Schedule.Meeting.Resp.Pos.
      if (kind.StartsWith("IPM.Schedule.Meeting."))
        return new MeetingItem { MessageClass = kind };
      throw new ArgumentException("unknown kind " + kind);
    }

    /// <summary>
    /// BitConverter writes "48-6F"; dropping the dashes gives "486F".
    /// </summary>
    static string Hex(byte[] bytes) { return BitConverter.ToString(bytes).Replace("-", ""); }

    public static string Describe(object item)
    {
      MailItem mail = item as MailItem;
      AppointmentItem appointment = item as AppointmentItem;
      MeetingItem meeting = item as MeetingItem;
      // At most one of the three casts succeeds, so the account comes from whichever item type
      // this is.
      Account account = mail?.SendUsingAccount ?? appointment?.SendUsingAccount ?? meeting?.SendUsingAccount;
      StringBuilder text = new StringBuilder(mail != null ? "mail" : appointment != null ? "appointment" : meeting.MessageClass);
      text.Append(": account=" + account?.DisplayName);
      if (mail != null)
        text.Append(", sender=" + mail.Sender?.Address + ", on-behalf=" + mail.SentOnBehalfOfName + ", subject=" + mail.Subject);
      if (meeting != null)
        text.Append(", mileage=" + meeting.Mileage);
      foreach (KeyValuePair<string, object> p in (appointment?.PropertyAccessor ?? meeting?.PropertyAccessor)?.Properties ?? new Dictionary<string, object>())
        text.Append(", " + p.Key.Substring(p.Key.LastIndexOf('/') + 1) + "=" + (p.Value is byte[] b ? Hex(b) : ((string)p.Value).Replace("\u0001", "\\u0001")));
      return text.ToString();
    }

    static void Main()
    {
      Host host = new Host();
      string line;
      while ((line = Console.ReadLine()) != null)
      {
        // Runs of spaces are dropped, so "open  mail   Hi  there" gives four words and Rest(2)
        // rebuilds "Hi there". Rest returns null when no words remain.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string Rest(int from) { return w.Length > from ? string.Join(" ", w, from, w.Length - from) : null; }
        try
        {
          switch (w.FirstOrDefault())
          {
            // The when guards send a too-short line to default, as does an empty line, whose first
            // word is null; both end as the usage line.
            case "account" when w.Length > 3: host.Account(w[1], w[2], Rest(3)); break;
            case "default" when w.Length > 1: host.Default(Rest(1)); break;
            case "register": AddinModule.AddinRegister(typeof(AddinModule)); Console.WriteLine("registered"); break;
            case "unregister": AddinModule.AddinUnregister(typeof(AddinModule)); Console.WriteLine("unregistered"); break;
            case "start":
              host.Start();
              Console.WriteLine(host.Loaded.Count == 0 ? "no add-in registered" : "loaded: " + string.Join(", ", host.Loaded.Select(m => m.AddinName)));
              break;
            case "open" when w.Length > 1: Console.WriteLine(Describe(host.Open(w[1], Rest(2)))); break;
            case "inline" when w.Length > 1: Console.WriteLine(Describe(host.Inline(w[1], Rest(2)))); break;
            case "send": Console.WriteLine(Describe(host.Send(Rest(1)))); break;
            case "options": host.Options().ShowDialog(); break;
            // Returns right after Quit; when input ends, the loop exits without calling Quit.
            case "quit": host.Quit(); return;
            default: throw new ArgumentException(line);
          }
        }
        catch (System.Exception e) when (e is ArgumentException || e is InvalidOperationException)
        {
          // Only argument and invalid-operation errors land here; any other exception ends the
          // program.
          Console.WriteLine("usage: account ID SMTP NAME | default NAME | register | unregister | start | open KIND [SUBJECT] | inline KIND [SUBJECT] | send [KIND] | options | quit"
            + " (KIND: mail, draft, appointment or IPM.Schedule.Meeting.*)");
        }
      }
    }
  }
}
