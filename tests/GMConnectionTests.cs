/*
 * Checks GoldMineCalls against the tables that TestData provides. Each test opens a TestData in a
 * using block, so it is disposed when the test ends. Contacts are read and written by field name,
 * QuickBooks links and stored transactions are written, read back and deleted, and history and
 * calendar rows are made and then changed in place. The last test reads the field list and macros.
 * Where a call's own results can't show an effect, the test reads the table itself through
 * data.Rows.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using GMConnection;
using Xunit;

public class GMConnectionTests
{
    [Fact]
    public void ReadContactHoldsEveryFieldUnderItsUpperCaseName()
    {
        using (new TestData())
        {
            // The lower-case "a1" still finds account A1, so the lookup ignores case. A field that
            // is empty in the record, such as ADDRESS2 here, comes back as an empty string rather
            // than null.
            HybridDictionary contact = GoldMineCalls.ReadContact("a1");
            Assert.Equal("R1", contact["RECID"]);
            Assert.Equal("A1", contact["ACCOUNTNO"]);
            Assert.Equal("Acme Corp", contact["COMPANY"]);
            Assert.Equal("jo@acme.test", contact["EMAIL"]);
            Assert.Equal("0.00", contact["UBALANCE"]);
            Assert.Equal(string.Empty, contact["ADDRESS2"]);
            Assert.Equal(string.Empty, GoldMineCalls.ReadContact("A2")["UBALANCE"]);
            // An account number with no contact gives null, not an empty dictionary.
            Assert.Null(GoldMineCalls.ReadContact("NONE"));
        }
    }

    [Fact]
    public void WriteContactChangesOnlyTheNamedFields()
    {
        using (TestData data = new TestData())
        {
            // The key "city" is lower-case yet still changes CITY, so field names given to
            // WriteContact are matched whatever their case. The checks after it show that only the
            // named fields of only R2 change: ADDRESS1 and contact A1 keep their values.
            Assert.True(GoldMineCalls.WriteContact(new HybridDictionary { { "RECID", "R2" }, { "city", "Toledo" }, { "UBALANCE", "12.00" } }));
            HybridDictionary contact = GoldMineCalls.ReadContact("A2");
            Assert.Equal("Toledo", contact["CITY"]);
            Assert.Equal("12.00", contact["UBALANCE"]);
            Assert.Equal("9 Mill Rd", contact["ADDRESS1"]);
            Assert.Equal("Springfield", GoldMineCalls.ReadContact("A1")["CITY"]);
            // WriteContact returns false, rather than throwing, both when the RECID matches no
            // contact and when a field name is unknown.
            Assert.False(GoldMineCalls.WriteContact(new HybridDictionary { { "RECID", "NONE" }, { "CITY", "X" } }));
            Assert.False(GoldMineCalls.WriteContact(new HybridDictionary { { "RECID", "R2" }, { "NOSUCHFIELD", "X" } }));
        }
    }

    [Fact]
    public void LinksToQuickBooks()
    {
        using (new TestData())
        {
            bool isCustomer = true;
            // GetQBID returns the linked QuickBooks ID and reports through isCustomer whether that
            // link is a customer (true) or a vendor (false). R2 is linked to vendor V1.
            Assert.Equal("V1", GoldMineCalls.GetQBID("R2", ref isCustomer));
            Assert.False(isCustomer);
            Assert.Equal(string.Empty, GoldMineCalls.GetQBID("R3", ref isCustomer));
            GoldMineCalls.writeQBContactLinkToEnvironmentTable("R3", "C2", true);
            Assert.Equal("C2", GoldMineCalls.GetQBID("R3", ref isCustomer));
            Assert.True(isCustomer);
            // R3 is linked again, now to vendor V2. The list below holds V2 but not C2, so a
            // contact keeps one link and a new write replaces the old one rather than adding to
            // it.
            GoldMineCalls.writeQBContactLinkToEnvironmentTable("R3", "V2", false);
            Assert.Equal(new[] { "C1", "V1", "V2" }, GoldMineCalls.GetAllQBIDsFromEnvironment().ToArray());
            Assert.Equal(new[] { "A1", "A2", "A3" }, GoldMineCalls.GetAllGMContactsFromEnvironment().Select(c => (string)c["ACCOUNTNO"]).ToArray());
        }
    }

    /// <summary>
    /// Builds a minimal item with a FullAmount. When envRecId is given it is set as the EnvRecID
    /// attribute, which the second write below uses to name the stored row it replaces.
    /// </summary>
    static XmlDocument Item(string amount, string envRecId = null)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(envRecId == null ? "<Item><FullAmount>" + amount + "</FullAmount></Item>" : "<Item EnvRecID=\"" + envRecId + "\"><FullAmount>" + amount + "</FullAmount></Item>");
        return doc;
    }

    [Fact]
    public void TransactionsAreStoredUpdatedAndDeleted()
    {
        using (TestData data = new TestData())
        {
            Assert.True(GoldMineCalls.writeQBTxnDataToEnvironmentTable("R1", "INV1", Item("10.00"), true));
            GoldMineCalls.writeQBTxnDataToEnvironmentTable("R1", "INV2", Item("20.00"), true);
            GoldMineCalls.writeQBTxnDataToEnvironmentTable("R2", "PO1", Item("30.00"), true);
            XmlDocument stored = new XmlDocument();
            stored.LoadXml((string)GoldMineCalls.GetAllTxnsForContact("R1")["INV1"]);
            // The stored item carries a record ID as its first attribute. Passing it back, with
            // false as the last argument, updates INV1 in place. The count of 2 shows no third row
            // was added, and the amount now reads 15.00.
            string envRecId = stored.DocumentElement.Attributes[0].InnerText;
            Assert.True(GoldMineCalls.writeQBTxnDataToEnvironmentTable("R1", "INV1", Item("15.00", envRecId), false));
            HybridDictionary txns = GoldMineCalls.GetAllTxnsForContact("R1");
            Assert.Equal(2, txns.Count);
            Assert.Contains("<FullAmount>15.00</FullAmount>", (string)txns["INV1"]);

            GoldMineCalls.deleteParentRecFromEnvironment("INV2", false, true);
            Assert.Equal(new[] { "INV1" }, GoldMineCalls.GetAllTxnsForContact("R1").Keys.Cast<string>().ToArray());
            // Deleting C1 with the flags (false, true) removes R1's link and its remaining
            // transaction. Deleting R2 with (true, false) removes only the link, so PO1 survives
            // until deleteTxnsFromEnvironment clears it. The empty ENVIRONMENT table at the end
            // shows that links and transactions are both kept there.
            GoldMineCalls.deleteParentRecFromEnvironment("C1", false, true);
            bool isCustomer = false;
            Assert.Equal(string.Empty, GoldMineCalls.GetQBID("R1", ref isCustomer));
            Assert.Empty(GoldMineCalls.GetAllTxnsForContact("R1"));
            GoldMineCalls.deleteParentRecFromEnvironment("R2", true, false);
            Assert.Equal(string.Empty, GoldMineCalls.GetQBID("R2", ref isCustomer));
            Assert.Single(GoldMineCalls.GetAllTxnsForContact("R2"));
            GoldMineCalls.deleteTxnsFromEnvironment("R2");
            Assert.Empty(data.Rows("ENVIRONMENT"));
        }
    }

    [Fact]
    public void HistoryAndCalendarAreCreatedThenUpdated()
    {
        using (TestData data = new TestData())
        {
            string hist = string.Empty, cal = string.Empty;
            // hist and cal start empty, so the calls create new rows and set the variables to the
            // new records' IDs. Calling WriteHistory again with that ID updates the same row: the
            // ID is unchanged, there is still a single row, and its REF is the new text.
            Assert.True(GoldMineCalls.WriteHistory(ref hist, "A1", "QBTXN", "Invoice 1", "1.00", "10.00", "1/2/2026", "10:00", "<html/>", "QBI", "Acme Corp", "S", "COM"));
            Assert.True(GoldMineCalls.WriteCAL(ref cal, "A1", "QBTXN", "Order 1", "0.00", "5.00", "1/2/2026", "10:00", "<html/>", "QBO", "Acme Corp", "S"));
            string firstHist = hist;
            Assert.True(GoldMineCalls.WriteHistory(ref hist, "A1", "QBTXN", "Invoice 1 (PAID)", "1.00", "10.00", "1/3/2026", "10:00", "<html/>", "QBI", "Acme Corp", "S", "COM"));
            Assert.Equal(firstHist, hist);
            Assert.Equal("Invoice 1 (PAID)", (string)data.Rows("CONTHIST").Single().Element("REF"));
            Assert.Equal("COM", (string)data.Rows("CONTHIST").Single().Element("RESULTCODE"));
            Assert.Equal(cal, (string)data.Rows("CAL").Single().Element("RECID"));
            string missing = "NOSUCHREC";
            // WriteCAL with an ID that matches no row returns false, and the null arguments make
            // no difference.
            Assert.False(GoldMineCalls.WriteCAL(ref missing, "A1", "QBTXN", "x", null, null, null, null, null, null, null, null));
        }
    }

    [Fact]
    public void FieldListAndTheCurrentRecord()
    {
        // master: false sets up a data set in which IsMaster reports false.
        using (new TestData(master: false))
        {
            XmlDocument fields = GoldMineCalls.ReadGMFieldsOneWayOrAnother(true);
            // The XML that ReadGMFieldsOneWayOrAnother returns has one child element for each
            // entry of FieldList. UTYPE shows that each entry carries its table, type, length and
            // description.
            Assert.Equal(GoldMineCalls.FieldList.Count, fields.DocumentElement.ChildNodes.Count);
            GMField type = GoldMineCalls.FieldList.Single(f => f.sName == "UTYPE");
            Assert.Equal("CONTACT2", type.sDB);
            Assert.Equal("C", type.sType);
            Assert.Equal(20, type.nLen);
            Assert.Equal("Contact Type", type.sDescription);
            Assert.False(GoldMineCalls.IsMaster());
            // GetMacro gives the same current record with or without a GoldMine UI object, here as
            // account A1 and record R1. &SysInfo returns an XML document in which the License
            // value is held in a data element named License.
            Assert.Equal("A1", GoldMineCalls.GetMacro("&AccountNo"));
            Assert.Equal("R1", GoldMineCalls.GetMacro(new GoldMine.UIClass(), "Contact1->Recid"));
            XmlDocument info = new XmlDocument();
            info.LoadXml(GoldMineCalls.GetMacro("&SysInfo"));
            Assert.Equal("G123456789", info.SelectSingleNode("*/*/data[@name='License']").InnerText);
        }
    }
}
