// Stand-in for Outlook's interop assembly (Microsoft.Office.Interop.Outlook), which no registry here
// serves: plain classes with the members that SetAccount calls, filled by the host's part (example/).
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
  public class _Application
  {
    public string Version { get; set; }
    public NameSpace Session { get; set; }
    public _Explorers Explorers { get; set; }
    /// <summary>
    /// The argument is ignored and Session is always returned, whereas Outlook supports only "MAPI"
    /// as the namespace type.
    /// </summary>
    public NameSpace GetNamespace(string type) { return this.Session; }
  }

  public class _Explorers
  {
  }

  public class NameSpace
  {
    public string CurrentProfileName { get; set; }
    public Accounts Accounts { get; } = new Accounts();
  }

  /// <summary>
  /// This is a 0-based List, whereas Outlook's Accounts collection is indexed from 1.
  /// </summary>
  public class Accounts : List<Account> { }

  public class Account
  {
    public string SmtpAddress { get; set; }
    public string DisplayName { get; set; }
    public Recipient CurrentUser { get; set; }
  }

  public class Recipient
  {
    public AddressEntry AddressEntry { get; set; }
  }

  public class AddressEntry
  {
    public string Address { get; set; }
    public string ID { get; set; }
    public string Name { get; set; }
  }

  public class Inspector
  {
    public object CurrentItem { get; set; }
  }

  public class MailItem
  {
    public string EntryID { get; set; }
    public bool Sent { get; set; }
    public Account SendUsingAccount { get; set; }
    public AddressEntry Sender { get; set; }
    public string SentOnBehalfOfName { get; set; }
    public string Subject { get; set; }
    public Inspector GetInspector { get; set; }
  }

  public class AppointmentItem
  {
    public string EntryID { get; set; }
    public Account SendUsingAccount { get; set; }
    public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
  }

  public class MeetingItem
  {
    public string EntryID { get; set; }
    public Account SendUsingAccount { get; set; }
    public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
    public string MessageClass { get; set; }
    public string Mileage { get; set; }
  }

  public class PropertyAccessor
  {
    public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

    public void SetProperty(string schemaName, object value) { this.Properties[schemaName] = value; }

    public object StringToBinary(string value)
    {
      byte[] bytes = new byte[value.Length / 2];
      for (int i = 0; i < bytes.Length; i++)
        bytes[i] = Convert.ToByte(value.Substring(2 * i, 2), 16);
      return bytes;
    }
  }
}
