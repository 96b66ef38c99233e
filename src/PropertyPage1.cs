/*
 * Fills its two labels when the page's Load event fires, reading from the module's static
 * CurrentInstance; when no module exists yet, both labels stay empty. The profile name comes from
 * the MAPI namespace. If reading it throws, null is passed to GetDefaultSendUsingAccount instead.
 */
using System;
using System.Windows.Forms;

namespace SetAccount
{
  /// <summary>
  ///   The add-in's page in Outlook's Options dialog, named by the module's PageType: the name and
  ///   version line, and the profile's default sending account.
  /// </summary>
  public class PropertyPage1 : AddinExpress.MSO.ADXOlPropertyPage
  {
    private System.Windows.Forms.Label labelNameVersion;
    private System.Windows.Forms.Label labelAccount;

    public PropertyPage1()
    {
      this.InitializeComponent();
    }

    private void PropertyPage1_Load(object sender, EventArgs e)
    {
      AddinModule module = AddinModule.CurrentInstance;
      if (module != null)
      {
        this.labelNameVersion.Text = module.getDllNameVersionTag(0);
        string sProfileName = null;
        try { sProfileName = module.OutlookApp.GetNamespace("MAPI").CurrentProfileName; }
        catch { }
        // The tests show that when no default account is stored, this gives an empty string, so
        // the label shows nothing.
        this.labelAccount.Text = module.GetDefaultSendUsingAccount(sProfileName);
      }
    }

    private void InitializeComponent()
    {
      this.labelNameVersion = new System.Windows.Forms.Label();
      this.labelAccount = new System.Windows.Forms.Label();
      this.SuspendLayout();
      this.labelNameVersion.AutoSize = true;
      this.labelNameVersion.Location = new System.Drawing.Point(12, 12);
      this.labelNameVersion.Name = "labelNameVersion";
      this.labelAccount.AutoSize = true;
      this.labelAccount.Location = new System.Drawing.Point(12, 40);
      this.labelAccount.Name = "labelAccount";
      this.Controls.Add(this.labelNameVersion);
      this.Controls.Add(this.labelAccount);
      this.Name = "PropertyPage1";
      this.Load += new System.EventHandler(this.PropertyPage1_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
