/*
 * Drives the add-in end to end through Host. Each test builds a Host, which empties the profile,
 * adds two accounts and optionally names a default, then gets the module loaded through its
 * registration. It then opens items, answers inline or sends, and checks what the module changed:
 * the sending account, the sender, the subject tag, the Mileage mark and the values stored through
 * the PropertyAccessor. The last tests cover the options page and how each shutdown step stops
 * these changes.
 */
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using SetAccount.Example;
using Xunit;

// The tests share Mono's registry and the module's CurrentInstance.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SetAccount.Tests
{
  public class AddinModuleTests
  {
    /// <summary>
    /// Must match Host's accounts path so that a test can rewrite one account's Account Name.
    /// </summary>
    const string AccountsKey = @"Software\Microsoft\Office\16.0\Outlook\Profiles\Outlook\9375CFF0413111d3B88A00104B2A6676";
    /// <summary>
    /// The prefix a new mail's subject gets, followed by one space and the original subject.
    /// </summary>
    const string Tag = "[SetAccount DEMO]";

    // A host with two accounts and the add-in loaded through its registration, as the start does.
    static Host Started(string defaultAccount, bool accountNameAsString = false)
    {
      Host host = new Host();
      host.Account("00000001", "home@example.org", "Home");
      host.Account("00000002", "work@example.org", "Work Account");
      // Replaces Work's byte-array Account Name with a plain registry string, so the theory below
      // checks that both forms give the same result.
      if (accountNameAsString)
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AccountsKey + @"\00000002"))
          key.SetValue("Account Name", "Work Account");
      if (defaultAccount != null)
        host.Default(defaultAccount);
      AddinModule.AddinRegister(typeof(AddinModule));
      host.Start();
      // Unregistering right after Start keeps the module loaded in this host but leaves no
      // registration for the next test's Host.
      AddinModule.AddinUnregister(typeof(AddinModule));
      return host;
    }

    /// <summary>
    /// Index 1 is Work because this stub's Accounts list is 0-based and Work is added second.
    /// </summary>
    static Account Work(Host host) { return host.App.Session.Accounts[1]; }

    /// <summary>
    /// Prefixes the tag with the proptag schema path; the result is null when the add-in never set
    /// that property.
    /// </summary>
    static object Prop(object accessor, string tag)
    {
      ((PropertyAccessor)accessor).Properties.TryGetValue("http://schemas.microsoft.com/mapi/proptag/" + tag, out object value);
      return value;
    }

    [Fact]
    public void RegisterMakesOutlookLoadTheAddinAndUnregisterStopsIt()
    {
      Host host = new Host();
      AddinModule.AddinRegister(typeof(AddinModule));
      // The key is named after the ProgId attribute if there is one, otherwise after the type's
      // full name.
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ADXAddinModule.AddinsKey + @"\SetAccount.AddinModule"))
        Assert.Equal("SetAccount", key.GetValue("FriendlyName"));
      host.Start();
      Assert.IsType<AddinModule>(Assert.Single(host.Loaded));

      AddinModule.AddinUnregister(typeof(AddinModule));
      // A fresh Host is needed because Loaded is never cleared; with the registration gone, Start
      // loads nothing.
      host = new Host();
      host.Start();
      Assert.Empty(host.Loaded);
    }

    [Fact]
    public void NewMailTakesTheDefaultAccountMatchedIgnoringCase()
    {
      // "work ACCOUNT" still matches "Work Account", and the subject " Hello " comes back trimmed
      // behind the tag.
      Host host = Started("work ACCOUNT");
      MailItem mail = (MailItem)host.Open("mail", " Hello ");
      Assert.Same(Work(host), mail.SendUsingAccount);
      Assert.Same(Work(host).CurrentUser.AddressEntry, mail.Sender);
      Assert.Equal("work@example.org", mail.SentOnBehalfOfName);
      Assert.Equal(Tag + " Hello", mail.Subject);
    }

    [Fact]
    public void TagNeverStacksAndStandsAloneWithoutSubject()
    {
      Host host = Started("Work Account");
      // A subject that already starts with the tag is not tagged again, and a null subject gives
      // the tag alone.
      Assert.Equal(Tag + " Hi", ((MailItem)host.Open("mail", Tag + " Hi")).Subject);
      Assert.Equal(Tag, ((MailItem)host.Open("mail", null)).Subject);
    }

    [Fact]
    public void SavedDraftAndSentMailStayAsTheyAre()
    {
      Host host = Started("Work Account");
      MailItem draft = (MailItem)host.Open("draft", "Notes");
      // A mail marked Sent is activated directly, since NewItem never builds one.
      MailItem sent = (MailItem)host.Activate(new MailItem { Subject = "Old", Sent = true });
      foreach (MailItem mail in new[] { draft, sent })
      {
        Assert.Null(mail.SendUsingAccount);
        Assert.Null(mail.Sender);
      }
      Assert.Equal("Notes", draft.Subject);
      Assert.Equal("Old", sent.Subject);
    }

    [Fact]
    public void NoMatchingAccountLeavesItemsAlone()
    {
      // A default name that matches no account leaves every item untouched and sets no properties.
      Host host = Started("Nobody");
      MailItem mail = (MailItem)host.Open("mail", "Hello");
      AppointmentItem appointment = (AppointmentItem)host.Open("appointment", null);
      Assert.Equal("Hello", mail.Subject);
      Assert.Null(mail.SendUsingAccount);
      Assert.Null(appointment.SendUsingAccount);
      Assert.Empty(appointment.PropertyAccessor.Properties);
    }

    [Fact]
    public void NewAppointmentTakesTheAccountAndSenderProperties()
    {
      Host host = Started("Work Account");
      AppointmentItem appointment = (AppointmentItem)host.Open("appointment", null);
      Assert.Same(Work(host), appointment.SendUsingAccount);
      // These are the ASCII bytes of the address, the same bytes Host hex-encodes into the
      // AddressEntry ID.
      Assert.Equal(System.Text.Encoding.ASCII.GetBytes("work@example.org"), Prop(appointment.PropertyAccessor, "0x00410102"));
      Assert.Equal("Work Account", Prop(appointment.PropertyAccessor, "0x0042001F"));
    }

    [Fact]
    public void OnlyResponsesAreMarkedAndEachMeetingItemTakesTheAccount()
    {
      Host host = Started("Work Account");
      MeetingItem response = (MeetingItem)host.Open("IPM.Schedule.Meeting.Resp.Neg", null);
      MeetingItem request = (MeetingItem)host.Open("IPM.Schedule.Meeting.Request", null);
      // Only the response class gets the Mileage mark; the request keeps null.
      Assert.Equal("EditedBeforeSending", response.Mileage);
      Assert.Null(request.Mileage);
      foreach (MeetingItem meeting in new[] { response, request })
      {
        Assert.Same(Work(host), meeting.SendUsingAccount);
        Assert.Equal("Work Account", Prop(meeting.PropertyAccessor, "0x0042001F"));
      }
    }

    [Fact]
    public void InlineResponseIsHandledAsAnOpenedItem()
    {
      Host host = Started("Work Account");
      MailItem mail = (MailItem)host.Inline("mail", "Re: Hello");
      MeetingItem response = (MeetingItem)host.Inline("IPM.Schedule.Meeting.Resp.Tent", null);
      Assert.Same(Work(host), mail.SendUsingAccount);
      Assert.Equal(Tag + " Re: Hello", mail.Subject);
      Assert.Equal("EditedBeforeSending", response.Mileage);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void UnopenedResponseSentTakesTheAccountAndRepresentingProperties(bool accountNameAsString)
    {
      Host host = Started("Work Account", accountNameAsString);
      MeetingItem response = (MeetingItem)host.Send("IPM.Schedule.Meeting.Resp.Pos");
      Assert.Same(Work(host), response.SendUsingAccount);
      Assert.Equal("00000002\u0001work@example.org\u0001Work Account", Prop(response.PropertyAccessor, "0x0E28001F"));
      Assert.Equal("00000002\u0001work@example.org\u0001Work Account", Prop(response.PropertyAccessor, "0x0E29001F"));
      Assert.Equal("Work Account", Prop(response.PropertyAccessor, "0x0042001F"));
      Assert.NotNull(Prop(response.PropertyAccessor, "0x00410102"));
    }

    [Fact]
    public void EditedResponseSentOnlyHasItsMarkCleared()
    {
      Host host = Started("Work Account");
      host.Open("IPM.Schedule.Meeting.Resp.Pos", null);
      // The response opened above is sent, so its mark set on open is cleared to empty and the
      // joined strings are not added.
      MeetingItem response = (MeetingItem)host.Send(null);
      Assert.Equal(string.Empty, response.Mileage);
      Assert.Null(Prop(response.PropertyAccessor, "0x0E28001F"));
    }

    [Theory]
    [InlineData("Work Account", "Work Account")]
    [InlineData(null, "")]
    public void OptionsPageShowsVersionLineAndDefaultAccount(string defaultAccount, string shown)
    {
      Host host = Started(defaultAccount);
      using (Form form = host.Options())
      {
        // Showing the form raises the page's Load event, which is what fills the labels.
        form.Show();
        string[] texts = form.Controls[0].Controls.Cast<Control>().Select(c => c.Text).ToArray();
        Assert.Equal("SetAccount", form.Text);
        // With no default stored, the second label is empty.
        Assert.Equal(new[] { "SetAccount ver. 1.0.0.0 (DEMO)", shown }, texts);
      }
    }

    [Theory]
    [InlineData(OutlookShutdownBehavior.Closing, "quit", false)]
    [InlineData(OutlookShutdownBehavior.Unknown, "quit", true)]
    [InlineData(OutlookShutdownBehavior.Unknown, "begin shutdown", false)]
    [InlineData(OutlookShutdownBehavior.Unknown, "disconnection", false)]
    public void ShutdownLetsGoOfTheAccount(OutlookShutdownBehavior behavior, string step, bool changed)
    {
      Host host = Started("Work Account");
      ADXAddinModule module = host.Loaded[0];
      // Row by row: Closing with quit stops the changes, Unknown with quit keeps them, and
      // begin-shutdown or disconnection stops them regardless.
      module.OutlookShutdownBehavior = behavior;
      if (step == "quit")
        Host.Events(module).RaiseQuit();
      else if (step == "begin shutdown")
        module.OnBeginShutdown();
      else
        module.OnDisconnection();
      MailItem mail = (MailItem)host.Open("mail", "Hello");
      // Whether the next mail still gets the account and the tag shows whether the module let go.
      Assert.Equal(changed, mail.SendUsingAccount != null);
      Assert.Equal(changed ? Tag + " Hello" : "Hello", mail.Subject);
    }
  }
}
