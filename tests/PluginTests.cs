/*
 * Drives the AlteRo control end to end inside a form, against the GoldMine and QuickBooks data
 * supplied by TestData. Plugin runs the optional beforeStart action before the control is added
 * and shown, so settings changed there are in place when the control starts. Private fields are
 * read by name through reflection, clicks go through the protected OnClick, and message boxes are
 * answered by a timer that closes them and records their text. Results that appear later are
 * awaited with TestData.Pump conditions or with Settle, which pumps the message loop. Settings is
 * an alias for ThreadHelper.ThreadHelper, whose sharedSettings hold the configuration each test
 * sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CompareField;
using Microsoft.Win32;
using SyveVel;
using Xunit;
using Settings = ThreadHelper.ThreadHelper;

/// <summary>The AlteRo control in a window, joined to GoldMine as the host example joins it.</summary>
public class Plugin : IDisposable
{
    public readonly TestData Data;
    public readonly Form Form = new Form { Width = 840, Height = 760 };
    public readonly AlteRo AlteRo = new AlteRo { Dock = DockStyle.Fill };
    /// <summary>
    /// Records every page number reported by TabChanged, so tests can check which tab the control
    /// asked for.
    /// </summary>
    public readonly List<int> Tabs = new List<int>();

    public Plugin(TestData data, Action beforeStart = null)
    {
        Data = data;
        // Runs before Controls.Add and Show, so anything set here is what the control sees when it
        // starts.
        beforeStart?.Invoke();
        AlteRo.TabChanged += page => Tabs.Add(page);
        Form.Controls.Add(AlteRo);
        Form.Show();
        // Lets messages queued by showing the form run before a test reads any control state.
        Application.DoEvents();
    }

    /// <summary>
    /// Reads a non-public instance field of AlteRo by its exact name and casts it to T.
    /// </summary>
    public T Get<T>(string name) => (T)typeof(AlteRo).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AlteRo);

    public static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

    /// <summary>
    /// Clicks the control held in the named private field.
    /// </summary>
    public void Click(string button) => Click(Get<Control>(button));

    /// <summary>Clicks (twice: double-clicks) one arrow of a compare row.</summary>
    public void ClickArrow(string row, string arrow, bool twice = true)
    {
        // The arrow is found among the row control's nested children, then the sleep keeps the
        // first click from pairing with any earlier click.
        Button b = (Button)Get<CompareFieldControl>(row).Controls.Find(arrow, true).Single();
        System.Threading.Thread.Sleep(SystemInformation.DoubleClickTime + 50);
        Click(b);
        // A second immediate click makes a double-click, which sends the value at once; a single
        // click only chooses the direction, as in the sync test.
        if (twice)
            Click(b);
    }

    /// <summary>
    /// Typing writes straight into the left box, the GoldMine side of the row.
    /// </summary>
    public void Type(string row, string text) => Get<CompareFieldControl>(row).Controls.Find("txtLeft", true).Single().Text = text;

    /// <summary>Shows the compare tab for the contact, as choosing it in GoldMine does.</summary>
    public void Compare(string accountNo)
    {
        // The state label is cleared first so WaitForTxns cannot be satisfied by text left over
        // from a previous record.
        Get<Label>("lblTxnsState").Text = "";
        // The current record is always set before the compare tab is chosen; when the tab is
        // already showing, setting the record alone has to bring up the new contact.
        if (Get<TabControl>("tabPrimary").SelectedTab != Get<TabPage>("tabPageCompare"))
        {
            GoldMine.Data.SetCurrentRecord(accountNo);
            Get<TabControl>("tabPrimary").SelectedTab = Get<TabPage>("tabPageCompare");
        }
        else
            GoldMine.Data.SetCurrentRecord(accountNo);
        // A linked contact shows pnlCompare and an unlinked one shows pnlSyncToQB, so either panel
        // means the tab has loaded.
        Assert.True(TestData.Pump(() => Get<Panel>("pnlCompare").Visible || Get<Panel>("pnlSyncToQB").Visible));
        Settle();
    }

    /// <summary>
    /// Requires the exact finished text, which Compare cleared beforehand.
    /// </summary>
    public void WaitForTxns() => Assert.True(TestData.Pump(() => Get<Label>("lblTxnsState").Text == "Transactions Synchronized!"));

    /// <summary>Runs the action while answering the message box it shows; returns the box's text.</summary>
    public static string AnswerMessageBox(Action action)
    {
        string text = null;
        // A Windows Forms timer ticks on the UI thread, and its ticks are still dispatched while
        // the action blocks in a modal box's message loop, so the box can be closed from inside.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                // The box's text is taken from all of its string fields joined with "|"; if
                // several boxes appear, only the last one's text is kept.
                text = string.Join("|", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(fi => fi.FieldType == typeof(string)).Select(fi => fi.GetValue(f)));
                f.Close();
            }
        };
        timer.Start();
        action();
        timer.Stop();
        // Returns null when no box appeared, which tests use to mean the action succeeded quietly.
        return text;
    }

    /// <summary>Lets the message loop run for a moment.</summary>
    public static void Settle()
    {
        // Twenty rounds of DoEvents with a 20 ms sleep give the message loop roughly 400 ms.
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    public void Dispose()
    {
        // The control is told to tear down and allowed to finish before its form is disposed, and
        // the test data is released last.
        AlteRo.GMOnDestruct();
        Settle();
        Form.Dispose();
        Data.Dispose();
    }
}

public class PluginTests
{
    /// <summary>
    /// The license file sits next to the AlteRo assembly, where the control looks for it at
    /// startup.
    /// </summary>
    static string LicenseFile => Path.Combine(Path.GetDirectoryName(typeof(AlteRo).Assembly.Location), "license.xml");

    /// <summary>
    /// Maps the balance, current and 31-to-60 aging fields and stores invoices as history, which
    /// the balance, aging and transaction tests read back.
    /// </summary>
    static void MapAR()
    {
        Settings.sharedSettings.BalanceField = "UBALANCE";
        Settings.sharedSettings.AgingCurrentField = "UCURRENT";
        Settings.sharedSettings.Aging31To60Field = "U60";
        Settings.sharedSettings.SyncInvoicesAsHistory = true;
    }

    [Fact]
    public void StartPassesTheChecksStartsATrialAndFillsTheSetupTab()
    {
        // With a fresh trial, startup shows 30 days left, keeps the compare tab and displays the
        // mapped balance field in the setup combo.
        using (Plugin p = new Plugin(new TestData(), () => Settings.sharedSettings.BalanceField = "UBALANCE"))
        {
            Assert.False(p.Get<Panel>("panelNoQB").Visible);
            Assert.Equal("There are 30 days left in your trial period.", p.Get<Label>("lblLicense").Text);
            Assert.True(p.Get<TabControl>("tabPrimary").TabPages.Contains(p.Get<TabPage>("tabPageCompare")));
            Assert.Equal(p.Data.QBFile, p.Get<TextBox>("txtQBWFile").Text);
            Assert.Equal("Balance (CONTACT2.UBALANCE)", p.Get<ComboBox>("cmbBalance").Text);
            Assert.True(p.Get<Panel>("panelSyncStatus").Visible);
        }
    }

    [Fact]
    public void StartStopsWithoutQBFCOrForAUserWhoIsNotMasterBeforeSetup()
    {
        // Removing the QBFC7.QBSessionManager registration before start makes the control show
        // panelNoQB and disable itself.
        using (Plugin p = new Plugin(new TestData(), () => Registry.ClassesRoot.DeleteSubKeyTree("QBFC7.QBSessionManager")))
        {
            Assert.True(p.Get<Panel>("panelNoQB").Visible);
            Assert.False(p.AlteRo.Enabled);
        }
        // A user who is not a master user and has no access granted gets panelNoQB with the
        // master-user message.
        using (Plugin p = new Plugin(new TestData(master: false), () => Settings.sharedSettings.HasQBAccess = false))
        {
            Assert.True(p.Get<Panel>("panelNoQB").Visible);
            Assert.StartsWith("The QuickBooks Integration cannot be used because you are not a master user", p.Get<Label>("lblNoCanWorkie").Text);
        }
    }

    [Fact]
    public void LicenceGateCountsTrialDaysAndRefusesExpiredTurnedBackOrForged()
    {
        // An end date 10 days and an hour ahead, last checked yesterday, is reported as 10 days
        // left.
        using (Plugin p = new Plugin(new TestData(), () => { Settings.sharedSettings.TrialEndDate = DateTime.Today.AddDays(10).AddHours(1); Settings.sharedSettings.LastChecked = DateTime.Now.AddDays(-1); }))
            Assert.Equal("There are 10 days left in your trial.", p.Get<Label>("lblLicense").Text);
        // An end date in the past fails with "Expired license".
        using (Plugin p = new Plugin(new TestData(), () => Settings.sharedSettings.TrialEndDate = DateTime.Now.AddDays(-1)))
            Assert.EndsWith("Reason returned was:\nExpired license", p.Get<Label>("lblNoCanWorkie").Text);
        // A last-checked time two days in the future also fails as expired, even though the end
        // date has not passed.
        using (Plugin p = new Plugin(new TestData(), () => { Settings.sharedSettings.TrialEndDate = DateTime.Now.AddDays(10); Settings.sharedSettings.LastChecked = DateTime.Now.AddDays(2); }))
            Assert.EndsWith("Reason returned was:\nExpired license", p.Get<Label>("lblNoCanWorkie").Text);
        try
        {
            // A license signed with a newly created key is written where the control reads it;
            // startup rejects it with "License data does not exist".
            using (System.Security.Cryptography.RSA key = System.Security.Cryptography.RSA.Create())
                new QBIntShared.Licensing().GenerateLicenseFile(key.ToXmlString(true), LicenseFile, new QBIntShared.Licensing.LicenseData { Company = "Forged Inc", TieToGMLicense = false });
            using (Plugin p = new Plugin(new TestData()))
            {
                Assert.True(p.Get<Panel>("panelNoQB").Visible);
                Assert.EndsWith("Reason returned was:\nLicense data does not exist", p.Get<Label>("lblNoCanWorkie").Text);
            }
        }
        finally
        {
            // The file is deleted in finally so later tests start without a license.
            File.Delete(LicenseFile);
        }
    }

    [Fact]
    public void GrantAccessToAChosenFileShowsTheCompareTab()
    {
        TestData data = new TestData();
        // No access and a stored path to a different file keep the compare tab hidden at startup.
        using (Plugin p = new Plugin(data, () => { Settings.sharedSettings.HasQBAccess = false; Settings.sharedSettings.QBWPath = data.Dir + "/old.qbw"; }))
        {
            Assert.False(p.Get<TabControl>("tabPrimary").TabPages.Contains(p.Get<TabPage>("tabPageCompare")));
            // The grant button is enabled only while the text names an existing file.
            p.Get<TextBox>("txtQBWFile").Text = data.Dir + "/missing.qbw";
            Assert.False(p.Get<Button>("btnGrantAccess").Enabled);
            p.Get<TextBox>("txtQBWFile").Text = data.QBFile;
            Assert.True(p.Get<Button>("btnGrantAccess").Enabled);
            // Granting shows no message box, sets HasQBAccess, disables the button again and adds
            // the compare tab.
            Assert.Null(Plugin.AnswerMessageBox(() => p.Click("btnGrantAccess")));
            Assert.True(Settings.sharedSettings.HasQBAccess);
            Assert.False(p.Get<Button>("btnGrantAccess").Enabled);
            Assert.True(p.Get<TabControl>("tabPrimary").TabPages.Contains(p.Get<TabPage>("tabPageCompare")));

            // Once access is granted, a newly chosen file is granted anew.
            string canadian = data.Dir + "/Canada.QBW";
            // A copy of the company file with its country changed to CA must be granted anew, and
            // granting it sets gbIsCanadian.
            File.WriteAllText(canadian, File.ReadAllText(data.QBFile).Replace("Country=\"US\"", "Country=\"CA\""));
            p.Get<TextBox>("txtQBWFile").Text = canadian;
            Assert.Null(Plugin.AnswerMessageBox(() => p.Click("btnGrantAccess")));
            Assert.True(QBConnection.QBConnection.gbIsCanadian);
        }
    }

    [Fact]
    public void SettingsAreKeptAndEachARFieldIsOfferedOnce()
    {
        using (Plugin p = new Plugin(new TestData()))
        {
            // Each click or selection is written to sharedSettings at once; the asserts below read
            // them without any save step.
            p.Click("chkQBInvoices");
            p.Click("chkSOHist");
            p.Get<ComboBox>("cmbSOsTo").SelectedIndex = 0;
            p.Click("chkLaunchQBUI");
            p.Click("chkShowToolTips");
            p.Click("chkClearTxnsOnSync");
            p.Get<TextBox>("txtVendorAutoValue").Text = "Supplier";
            ComboBox balance = p.Get<ComboBox>("cmbBalance");
            balance.SelectedItem = "Balance (CONTACT2.UBALANCE)";
            Assert.True(Settings.sharedSettings.SyncInvoicesAsHistory);
            Assert.True(Settings.sharedSettings.SyncSalesOrders);
            Assert.Equal(0, Settings.sharedSettings.SyncSalesOrdersAs);
            Assert.True(Settings.sharedSettings.LaunchQBUI);
            Assert.True(Settings.sharedSettings.ShowToolTips);
            Assert.True(p.Get<CompareFieldControl>("cmpCity").ShowToolTips);
            Assert.True(Settings.sharedSettings.ClearAllonTxnSync);
            Assert.Equal("Supplier", Settings.sharedSettings.VendorMapValues);
            Assert.Equal("UBALANCE", Settings.sharedSettings.BalanceField);
            // The aging combo lists "Not Mapped" followed by the fields, but leaves out UBALANCE
            // because it is already mapped to the balance; that is the once-only rule.
            string[] offered = p.Get<ComboBox>("cmbAgingCurrent").Items.Cast<string>().ToArray();
            Assert.Equal(new[] { "Not Mapped", "EMAIL (CONTACT1.EMAIL)", "KEY1 (CONTACT1.KEY1)", "UCURRENT (CONTACT2.UCURRENT)", "U30 (CONTACT2.U30)", "U60 (CONTACT2.U60)", "U90 (CONTACT2.U90)", "UOVER90 (CONTACT2.UOVER90)", "Contact Type (CONTACT2.UTYPE)" }, offered);
        }
        // For a user who is not a master user, the setup controls are disabled.
        using (Plugin p = new Plugin(new TestData(master: false)))
        {
            Assert.False(p.Get<CheckBox>("chkQBInvoices").Enabled);
            Assert.False(p.Get<ComboBox>("cmbBalance").Enabled);
            Assert.False(p.Get<TextBox>("txtQBWFile").Enabled);
        }
    }

    [Fact]
    public void CompareShowsBothSidesThenWritesBalanceAgingAndTransactions()
    {
        using (Plugin p = new Plugin(new TestData(), MapAR))
        {
            // Compare fills the left side from GoldMine and the right side from QuickBooks, with
            // an empty string where QuickBooks has no value.
            p.Compare("A1");
            Assert.Equal("Acme Corp", p.Get<CompareFieldControl>("cmpCompany").RightValue);
            Assert.Equal("1 Main St", p.Get<CompareFieldControl>("cmpAdd1").LeftValue);
            Assert.Equal("1 Main Street", p.Get<CompareFieldControl>("cmpAdd1").RightValue);
            Assert.Equal("", p.Get<CompareFieldControl>("cmpAdd2").RightValue);
            p.WaitForTxns();
            XElement contact2 = p.Data.Rows("CONTACT2").Single(r => (string)r.Element("ACCOUNTNO") == "A1");
            // With MapAR, the balance 350.00 is the 250.00 current amount plus 100.00 in the
            // 31-to-60 field.
            Assert.Equal("350.00", (string)contact2.Element("UBALANCE"));
            Assert.Equal("250.00", (string)contact2.Element("UCURRENT"));
            Assert.Equal("100.00", (string)contact2.Element("U60"));
            // Each invoice becomes one history row whose REF holds the type, number, amount, due
            // day and whether it is outstanding or paid.
            Assert.Equal(new[] { "Invoice - INV1 (100.00) Due: " + TestData.Day(-45) + " (OUTSTANDING)", "Invoice - INV2 (250.00) Due: " + TestData.Day(10) + " (OUTSTANDING)", "Invoice - INV3 (40.00) Due: " + TestData.Day(-100) + " (PAID)" },
                p.Data.Rows("CONTHIST").Select(r => (string)r.Element("REF")).ToArray());
            // Loading a linked contact reports tab 1.
            Assert.Contains(1, p.Tabs);
        }
    }

    [Fact]
    public void CanadianTaxAddsTax2Total()
    {
        using (Plugin p = new Plugin(new TestData("CA"), MapAR))
        {
            p.Compare("A1");
            p.WaitForTxns();
            // For a Canadian company file, the first history row carries a TAX of 12.00.
            Assert.Equal("12.00", (string)p.Data.Rows("CONTHIST").First().Element("TAX"));
        }
    }

    [Fact]
    public void DoubleClickSendsOneValueAndASecondEditOfTheSameRecordWorks()
    {
        using (Plugin p = new Plugin(new TestData()))
        {
            p.Compare("A1");
            // Double-clicking the address arrow sends the GoldMine address; the QuickBooks bill
            // address is rebuilt with the company name, contact and street in its first three
            // lines.
            p.ClickArrow("cmpAdd1", "bDirectionRight");
            XElement address = p.Data.QBRecord("Customer", "C1").Element("BillAddress");
            Assert.Equal(new[] { "Acme Corp", "Jo Smith", "1 Main St" }, new[] { "Addr1", "Addr2", "Addr3" }.Select(a => (string)address.Element(a)));
            p.Type("cmpPhone", "555-0999");
            // A second edit of the same customer succeeds, so the control must keep the
            // EditSequence returned by the first edit.
            p.ClickArrow("cmpPhone", "bDirectionRight");
            Assert.Equal("555-0999", (string)p.Data.QBRecord("Customer", "C1").Element("Phone"));
            Assert.Equal("555-0999", p.Get<CompareFieldControl>("cmpPhone").RightValue);

            XDocument qb = p.Data.QB;
            // Changing the stored EditSequence on disk makes the one the control holds stale; the
            // edit is refused with an "out-of-date" message and the city stays unchanged.
            qb.Root.Elements("CustomerRet").First().Element("EditSequence").Value = "999";
            qb.Save(p.Data.QBFile);
            p.Type("cmpCity", "Chicago");
            string shown = Plugin.AnswerMessageBox(() => p.ClickArrow("cmpCity", "bDirectionRight"));
            Assert.Contains("out-of-date", shown);
            Assert.Equal("Springfield", (string)p.Data.QBRecord("Customer", "C1").Element("BillAddress").Element("City"));

            // A vendor's edits hand on their EditSequence too.
            p.Compare("A2");
            p.ClickArrow("cmpAdd1", "bDirectionRight");
            p.Type("cmpCity", "Kettering");
            p.ClickArrow("cmpCity", "bDirectionRight");
            Assert.Equal("Kettering", (string)p.Data.QBRecord("Vendor", "V1").Element("VendorAddress").Element("City"));
        }
    }

    [Fact]
    public void SyncSendsTheChosenValuesToQuickBooksAndGoldMine()
    {
        using (Plugin p = new Plugin(new TestData()))
        {
            p.Compare("A1");
            p.Type("cmpCompany", "Acme Corporation");
            p.Type("cmpCity", "Chicago");
            CompareFieldControl email = p.Get<CompareFieldControl>("cmpEmail");
            // Clearing ForcedDirection enables the left arrow; a single click only sets this row
            // to QBToGM, and btnSync then applies every row's chosen direction.
            email.ForcedDirection = Direction.None;
            email.RightValue = "sales@acme.test";
            p.ClickArrow("cmpEmail", "bDirectionLeft", false);
            p.Click("btnSync");
            XElement customer = p.Data.QBRecord("Customer", "C1");
            // The QuickBooks Name is rebuilt as the company followed by the contact in
            // parentheses.
            Assert.Equal("Acme Corporation (Jo Smith)", (string)customer.Element("Name"));
            Assert.Equal("Acme Corporation", (string)customer.Element("CompanyName"));
            Assert.Equal(new[] { "Acme Corporation", "Jo Smith", "1 Main St", "Chicago" }, new[] { "Addr1", "Addr2", "Addr3", "City" }.Select(a => (string)customer.Element("BillAddress").Element(a)));
            Assert.Equal("sales@acme.test", (string)p.Data.Rows("CONTACT1").First().Element("EMAIL"));
            // The right side is refreshed with the new company name after the sync, so the test
            // waits for it.
            Assert.True(TestData.Pump(() => p.Get<CompareFieldControl>("cmpCompany").RightValue == "Acme Corporation"));
        }
    }

    [Fact]
    public void LinkingOffersUnlinkedRecordsPreselectsVendorAndCanCreateACustomer()
    {
        // With UTYPE as the auto-sync field and "Vendor OR Supplier" as the vendor values, the
        // unlinked contact A3 is preselected as a vendor.
        using (Plugin p = new Plugin(new TestData(), () => { Settings.sharedSettings.AutoSyncField = "UTYPE"; Settings.sharedSettings.VendorMapValues = "Vendor OR Supplier"; }))
        {
            p.Compare("A3");
            Assert.True(p.Get<Panel>("pnlSyncToQB").Visible);
            string[] customers = p.Get<ComboBox>("cmbQBCustomerList").Items.Cast<string>().ToArray();
            // Only customers that are not yet linked are offered; the vendor list starts with a
            // "-=New Vendor=-" entry, and the unlinked panel reports tab 2.
            Assert.Contains("Smith and Sons (C2)", customers);
            Assert.DoesNotContain("Acme Corp (C1)", customers);
            Assert.Equal(new[] { "-=New Vendor=-", "Ink Inc (V2)" }, p.Get<ComboBox>("cmbVendorList").Items.Cast<string>().ToArray());
            Assert.True(p.Get<RadioButton>("rdSyncAsVendor").Checked);
            Assert.Contains(2, p.Tabs);

            p.Get<RadioButton>("rdSyncAsCustomer").Checked = true;
            // Syncing as a customer creates a new QuickBooks customer and links record R3 to its
            // ListID with isCustomer set, after which the compare panel appears.
            p.Click("btnSyncToQB");
            XElement created = p.Data.QB.Root.Elements("CustomerRet").Single(c => (string)c.Element("Name") == "New Co (Ann New)");
            Assert.Equal("5 Elm St", (string)created.Element("BillAddress").Element("Addr3"));
            bool isCustomer = false;
            Assert.Equal((string)created.Element("ListID"), GMConnection.GoldMineCalls.GetQBID("R3", ref isCustomer));
            Assert.True(isCustomer);
            Assert.True(TestData.Pump(() => p.Get<Panel>("pnlCompare").Visible));
        }
    }

    [Fact]
    public void UnlinkRemovesTheLinkItsTransactionsAndTheARValues()
    {
        using (Plugin p = new Plugin(new TestData(), MapAR))
        {
            p.Compare("A1");
            p.WaitForTxns();
            // Removing the link clears the QuickBooks ID, the contact's stored transactions and
            // the mapped AR fields, then shows the link panel again.
            p.Click("btnRemove");
            bool isCustomer = false;
            Assert.Equal("", GMConnection.GoldMineCalls.GetQBID("R1", ref isCustomer));
            Assert.Empty(GMConnection.GoldMineCalls.GetAllTxnsForContact("R1"));
            XElement contact2 = p.Data.Rows("CONTACT2").Single(r => (string)r.Element("ACCOUNTNO") == "A1");
            Assert.Equal("", (string)contact2.Element("UBALANCE"));
            Assert.Equal("", (string)contact2.Element("U60"));
            Assert.True(TestData.Pump(() => p.Get<Panel>("pnlSyncToQB").Visible));
        }
    }

    [Fact]
    public void MassSyncWritesHistoryAndCalendarOnceAndUpdatesThemWhenQuickBooksChanges()
    {
        using (Plugin p = new Plugin(new TestData(), () =>
        {
            MapAR();
            // Estimates are stored with option 1 and sales orders with option 0; the asserts show
            // option 1 writes history rows while option 0 writes a calendar entry.
            Settings.sharedSettings.SyncSalesOrders = Settings.sharedSettings.SyncEstimates = Settings.sharedSettings.SyncPOsAsHistory = true;
            Settings.sharedSettings.SyncSalesOrdersAs = 0;
            Settings.sharedSettings.SyncEstimatesAs = 1;
        }))
        {
            Action sync = () =>
            {
                p.Click("btnSyncAllTrans");
                // The run is over once btnSyncAllTrans is visible again.
                Assert.True(TestData.Pump(() => p.Get<Control>("btnSyncAllTrans").Visible));
            };
            sync();
            // A REF such as "Invoice - INV1 (100.00) ..." is split at " - " and then at the first
            // space, leaving "INV1".
            Assert.Equal(new[] { "INV1", "INV2", "INV3", "EST1", "PO1" }, p.Data.Rows("CONTHIST").Select(r => ((string)r.Element("REF")).Split(new[] { " - " }, StringSplitOptions.None)[1].Split(' ')[0]));
            Assert.Equal("Sales Order - SO1 (60.00) Due: " + TestData.Day(5) + " (OUTSTANDING)", (string)p.Data.Rows("CAL").Single().Element("REF"));
            // A second run finds every transaction already written and adds no rows.
            sync();
            Assert.Equal(5, p.Data.Rows("CONTHIST").Length);

            XDocument qb = p.Data.QB;
            XElement inv = qb.Root.Elements("InvoiceRet").First();
            // A new EditSequence and a paid flag make the next run update the existing row in
            // place, so there are still 5 rows and the first one ends in "(PAID)".
            inv.Element("EditSequence").Value = "101";
            inv.Element("IsPaid").Value = "true";
            qb.Save(p.Data.QBFile);
            sync();
            Assert.Equal(5, p.Data.Rows("CONTHIST").Length);
            Assert.EndsWith("(PAID)", (string)p.Data.Rows("CONTHIST").First().Element("REF"));

            // With ClearAllonTxnSync on, the contact still tracks 5 transactions, yet the history
            // table grows to 10 rows.
            Settings.sharedSettings.ClearAllonTxnSync = true;
            sync();
            Assert.Equal(5, GMConnection.GoldMineCalls.GetAllTxnsForContact("R1").Count);
            Assert.Equal(10, p.Data.Rows("CONTHIST").Length);
        }
    }

    [Fact]
    public void DestructAndShutdownCloseQuickBooksAndReleaseGoldMine()
    {
        using (Plugin p = new Plugin(new TestData()))
        {
            p.Compare("A1");
            // A session opened by hand is closed by GMOnDestruct, which also releases GMRec.
            QBConnection.QBConnection.OpenQBSession();
            p.AlteRo.GMOnDestruct();
            Assert.False(QBConnection.QBConnection.bHasActiveSession);
            Assert.Null(p.Get<object>("GMRec"));
        }
        using (Plugin p = new Plugin(new TestData()))
        {
            p.Compare("A1");
            // After GoldMine shuts down, GMSys is released, and a later record change no longer
            // raises TabChanged.
            GoldMine.Data.ShutDown();
            Assert.Null(p.Get<object>("GMSys"));
            p.Tabs.Clear();
            GoldMine.Data.SetCurrentRecord("A3");
            Plugin.Settle();
            Assert.Empty(p.Tabs);
        }
    }

    [Fact]
    public void RegisterClassWritesAndUnregisterClassRemovesControlAndCodeBase()
    {
        // A fresh CLSID key keeps the test away from any real registration; the key tree is
        // deleted at the end.
        string clsid = @"CLSID\{" + Guid.NewGuid() + "}";
        Registry.ClassesRoot.CreateSubKey(clsid + @"\InprocServer32").Close();
        // RegisterClass adds a Control subkey and a CodeBase ending in SyveVel.dll;
        // UnregisterClass removes both but keeps InprocServer32.
        AlteRo.RegisterClass(@"HKEY_CLASSES_ROOT\" + clsid);
        Assert.NotNull(Registry.ClassesRoot.OpenSubKey(clsid + @"\Control"));
        Assert.EndsWith("SyveVel.dll", (string)Registry.ClassesRoot.OpenSubKey(clsid + @"\InprocServer32").GetValue("CodeBase"));
        AlteRo.UnregisterClass(@"HKEY_CLASSES_ROOT\" + clsid);
        Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid + @"\Control"));
        Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid + @"\InprocServer32").GetValue("CodeBase"));
        Registry.ClassesRoot.DeleteSubKeyTree(clsid);
    }
}
