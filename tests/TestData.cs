/*
 * Builds a fresh data set for each test: a temp folder with an XML contact file and an XML company
 * file, with process-wide settings, registry, environment and static connection state reset to
 * point at them. The constructor does all of this before any code under test runs. Because that
 * state is shared by the whole process, the assembly turns off parallel test runs. Tests read
 * results back through GM, QB, Rows and QBRecord, which reload the files on every access, and use
 * Pump to wait on UI work. Dispose closes the session and removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Writes a GoldMine data file and a QuickBooks company file for one test, points the stand-ins
/// at them and registers QBFC as its installer would.
/// </summary>
public class TestData : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own folder and
    /// tests never see each other's files.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "qbint-" + Guid.NewGuid().ToString("N"));
    public string GMFile => Path.Combine(Dir, "gm.xml");
    public string QBFile => Path.Combine(Dir, "Company.QBW");

    /// <summary>
    /// Dates are relative to today so due and overdue states stay stable; Day(-45) gives the date
    /// 45 days ago as yyyy-MM-dd.
    /// </summary>
    public static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

    public TestData(string country = "US", bool master = true)
    {
        Directory.CreateDirectory(Dir);
        // Points the contact connection at this instance's file through the environment.
        Environment.SetEnvironmentVariable("GOLDMINE_DATA", GMFile);
        // The settings of a fresh install.
        object settings = typeof(QBIntShared.SharedSettings).Assembly.GetType("QBIntShared.Properties.Settings").GetProperty("Default").GetValue(null);
        // Reflection reaches the settings object and resets it to its defaults, so nothing saved
        // by an earlier test carries over.
        settings.GetType().GetMethod("Reset").Invoke(settings, null);
        Registry.ClassesRoot.CreateSubKey(@"QBFC7.QBSessionManager\CLSID").SetValue("", "{1E5C4E6E-0000-0000-0000-QBFC7}");
        ThreadHelper.ThreadHelper.sharedSettings.QBWPath = QBFile;
        ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess = true;
        // These static flags and the static field list outlive each test, so they are cleared here
        // and rebuilt from the new files.
        QBConnection.QBConnection.gbIsCanadian = QBConnection.QBConnection.gbIsUKInstance = false;
        GMConnection.GoldMineCalls.FieldList.Clear();
        WriteGM(master);
        WriteQB(country);
    }

    /// <summary>
    /// Takes alternating names and values. Even indexes become elements holding the next item, and
    /// odd indexes yield null and are dropped; Row("A","1","B","2") gives
    /// &lt;Row&gt;&lt;A&gt;1&lt;/A&gt;&lt;B&gt;2&lt;/B&gt;&lt;/Row&gt;. An odd count throws when
    /// the last name looks for its value.
    /// </summary>
    static XElement Row(params object[] fields) =>
        new XElement("Row", fields.Select((f, i) => i % 2 == 0 ? new XElement((string)f, fields[i + 1]) : null).Where(e => e != null));

    void WriteGM(bool master)
    {
        // Each entry is NAME:LENGTH, and the second list may add :DESCRIPTION, which becomes
        // FLDDESC or an empty string.
        string[] c1 = { "COMPANY:40", "CONTACT:40", "ADDRESS1:40", "ADDRESS2:40", "ADDRESS3:40", "CITY:30", "STATE:20", "ZIP:10", "COUNTRY:20", "PHONE1:25", "PHONE2:25", "FAX:25", "EMAIL:60", "KEY1:20", "LASTNAME:25" };
        string[] c2 = { "UBALANCE:15:Balance", "UCURRENT:15", "U30:15", "U60:15", "U90:15", "UOVER90:15", "UTYPE:20:Contact Type", "USHORT:5" };
        XElement fields = new XElement("Table", new XAttribute("Name", "FIELDS"),
            c1.Select(f => Row("TABLENAME", "CONTACT1", "FLDNAME", f.Split(':')[0], "FLDTYPE", "C", "FLDLEN", f.Split(':')[1])),
            c2.Select(f => Row("TABLENAME", "CONTACT2", "FLDNAME", f.Split(':')[0], "FLDTYPE", "C", "FLDLEN", f.Split(':')[1], "FLDDESC", f.Split(':').Length > 2 ? f.Split(':')[2] : "")),
            Row("TABLENAME", "CONTACT2", "FLDNAME", "UNUMBER", "FLDTYPE", "N", "FLDLEN", "12"));
        // A2 has no CONTACT2 row and A3 has no ENVIRONMENT link. Only R1 is linked to a customer
        // (C1) and R2 to a vendor (V1).
        new XDocument(new XElement("GoldMine", new XAttribute("User", "MASTER"), new XAttribute("Master", master ? "true" : "false"),
            new XAttribute("License", "G123456789"), new XAttribute("CurrentAccountNo", "A1"),
            fields,
            new XElement("Table", new XAttribute("Name", "CONTACT1"),
                Row("RECID", "R1", "ACCOUNTNO", "A1", "COMPANY", "Acme Corp", "CONTACT", "Jo Smith", "ADDRESS1", "1 Main St", "CITY", "Springfield", "STATE", "IL", "ZIP", "62701", "COUNTRY", "USA", "PHONE1", "555-0100", "EMAIL", "jo@acme.test"),
                Row("RECID", "R2", "ACCOUNTNO", "A2", "COMPANY", "Paper Supply", "CONTACT", "Al Paper", "ADDRESS1", "9 Mill Rd", "CITY", "Dayton"),
                Row("RECID", "R3", "ACCOUNTNO", "A3", "COMPANY", "New Co", "CONTACT", "Ann New", "ADDRESS1", "5 Elm St", "CITY", "Austin", "PHONE1", "555-0300")),
            new XElement("Table", new XAttribute("Name", "CONTACT2"),
                Row("RECID", "S1", "ACCOUNTNO", "A1", "UBALANCE", "0.00"),
                Row("RECID", "S3", "ACCOUNTNO", "A3", "UTYPE", "Supplier")),
            new XElement("Table", new XAttribute("Name", "ENVIRONMENT"),
                Row("RECID", "E1", "KIND", "LINK", "GMRECID", "R1", "QBID", "C1", "ISCUSTOMER", "1"),
                Row("RECID", "E2", "KIND", "LINK", "GMRECID", "R2", "QBID", "V1", "ISCUSTOMER", "0"))))
            .Save(GMFile);
    }

    /// <summary>
    /// TxnID and RefNumber share the id, and the entity reference uses the same value for ListID
    /// and FullName. IsPaid is true only when open is 0. Null extras are skipped by LINQ to XML,
    /// and the one line item has quantity 1 at the subtotal's rate.
    /// </summary>
    static XElement Txn(string type, string id, string entity, string entityRef, string due, decimal subtotal, decimal open, params XElement[] extra) =>
        new XElement(type + "Ret", new XElement("TxnID", id), new XElement("TimeModified", Day(-50) + "T10:00:00"), new XElement("EditSequence", "100"),
            new XElement("RefNumber", id), new XElement(entityRef, new XElement("ListID", entity), new XElement("FullName", entity)),
            new XElement("TxnDate", Day(-90)), new XElement("DueDate", due), new XElement("Subtotal", subtotal.ToString("0.00")),
            new XElement("SalesTaxTotal", "0.00"), new XElement("BalanceRemaining", open.ToString("0.00")), new XElement("IsPaid", open == 0 ? "true" : "false"),
            extra, new XElement(type + "LineRet", new XElement("ItemRef", new XElement("FullName", "Widget")), new XElement("Desc", "Widget"), new XElement("Quantity", "1"), new XElement("Rate", subtotal.ToString("0.00"))));

    void WriteQB(string country)
    {
        // Only non-US companies get tax totals: INV1 then carries 5.00 and 7.00.
        XElement tax = country == "US" ? null : new XElement("Tax1Total", "5.00");
        // C1's balance of 350 is the 100 open on INV1 plus the 250 open on INV2 of its job J1.
        // INV1 is overdue, INV2 is not yet due, and INV3 is fully paid.
        new XDocument(new XElement("QBCompany", new XAttribute("Country", country),
            new XElement("CustomerRet", new XElement("ListID", "C1"), new XElement("EditSequence", "10"), new XElement("Name", "Acme Corp"), new XElement("FullName", "Acme Corp"),
                new XElement("CompanyName", "Acme Corp"), new XElement("Contact", "Jo Smith"),
                new XElement("BillAddress", new XElement("Addr1", "Acme Corp"), new XElement("Addr2", "Jo Smith"), new XElement("Addr3", "1 Main Street"), new XElement("City", "Springfield"), new XElement("State", "IL"), new XElement("PostalCode", "62701")),
                new XElement("Phone", "555-0100"), new XElement("Email", "jo@acme.test"), new XElement("Balance", "350.00")),
            new XElement("CustomerRet", new XElement("ListID", "J1"), new XElement("EditSequence", "10"), new XElement("Name", "Warehouse"), new XElement("FullName", "Acme Corp:Warehouse"),
                new XElement("ParentRef", new XElement("ListID", "C1")), new XElement("Balance", "250.00")),
            new XElement("CustomerRet", new XElement("ListID", "C2"), new XElement("EditSequence", "10"), new XElement("Name", "Smith and Sons"), new XElement("FullName", "Smith and Sons"), new XElement("Balance", "0.00")),
            new XElement("VendorRet", new XElement("ListID", "V1"), new XElement("EditSequence", "20"), new XElement("Name", "Paper Supply"), new XElement("CompanyName", "Paper Supply"), new XElement("Balance", "120.00")),
            new XElement("VendorRet", new XElement("ListID", "V2"), new XElement("EditSequence", "20"), new XElement("Name", "Ink Inc"), new XElement("Balance", "0.00")),
            Txn("Invoice", "INV1", "C1", "CustomerRef", Day(-45), 100, 100, tax, country == "US" ? null : new XElement("Tax2Total", "7.00")),
            Txn("Invoice", "INV2", "J1", "CustomerRef", Day(10), 250, 250),
            Txn("Invoice", "INV3", "C1", "CustomerRef", Day(-100), 40, 0),
            Txn("SalesOrder", "SO1", "C1", "CustomerRef", Day(5), 60, 60),
            Txn("SalesReceipt", "SR1", "C1", "CustomerRef", Day(0), 30, 0),
            Txn("Estimate", "EST1", "C1", "CustomerRef", Day(20), 500, 0),
            Txn("PurchaseOrder", "PO1", "V1", "VendorRef", Day(15), 80, 80)))
            .Save(QBFile);
    }

    /// <summary>
    /// Each access reloads from disk, so changes written since the last read show up.
    /// </summary>
    public XDocument GM => XDocument.Load(GMFile);
    public XDocument QB => XDocument.Load(QBFile);

    /// <summary>The rows of a GoldMine table as the stand-in keeps them.</summary>
    public XElement[] Rows(string table) => GM.Root.Elements("Table").Where(t => (string)t.Attribute("Name") == table).Elements("Row").ToArray();

    /// <summary>
    /// Customers and vendors are matched by ListID, transactions by TxnID; Single throws unless
    /// exactly one record matches.
    /// </summary>
    public XElement QBRecord(string list, string id) => QB.Root.Elements(list + "Ret").Single(r => (string)r.Element(list == "Customer" || list == "Vendor" ? "ListID" : "TxnID") == id);

    /// <summary>Keeps the message loop running until the condition holds or ten seconds pass.</summary>
    public static bool Pump(Func<bool> until)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!until() && DateTime.Now < end)
        {
            // Runs pending window messages so UI-thread work can complete between checks.
            Application.DoEvents();
            Thread.Sleep(10);
        }
        // Checks once more so the result reflects the final state even when time ran out.
        return until();
    }

    public void Dispose()
    {
        // Closes the session before the folder is removed; a failed delete is ignored.
        QBConnection.QBConnection.CloseQBSession();
        try { Directory.Delete(Dir, true); } catch { }
    }
}
