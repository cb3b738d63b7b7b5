/*
 * Exercises the static QBConnection.QBConnection API against the company file that TestData
 * provides. The tests cover granting access, session nesting, customer and vendor queries, adds
 * and edits, AR and transaction queries, and version handling. Queries fill an XmlDocument passed
 * by ref, and the XPath strings walk the qbXML response from the root through the message set and
 * the query response to the Ret elements. OpenCount lets a call reuse a session that is already
 * open: a call made inside an open session leaves it open, and the session ends only when its
 * count is closed down.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using Xunit;
using QB = QBConnection.QBConnection;

public class QBConnectionTests
{
    static XmlDocument Doc() => new XmlDocument();

    static string[] Names(XmlDocument doc, string ret) => doc.SelectNodes("*/*/*/" + ret + "/Name").Cast<XmlNode>().Select(n => n.InnerText).ToArray();

    [Fact]
    public void GrantAccessGivesAccessToAnExistingFileAndRefusesAMissingOne()
    {
        using (TestData data = new TestData())
        {
            string msg = string.Empty;
            // The stored path is emptied first so the test can see the grant store the new path.
            ThreadHelper.ThreadHelper.sharedSettings.QBWPath = string.Empty;
            Assert.True(QB.GrantAccess(data.QBFile, ref msg, false));
            Assert.True(ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess);
            Assert.Equal(data.QBFile, ThreadHelper.ThreadHelper.sharedSettings.QBWPath);

            // A missing file returns false with this exact message and also withdraws HasQBAccess
            // that was granted a moment before.
            Assert.False(QB.GrantAccess(data.Dir + "/missing.qbw", ref msg, false));
            Assert.Equal("The QuickBooks company file doesn't appear to exist.", msg);
            Assert.False(ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess);
        }
    }

    [Fact]
    public void OpenCountNestsSessions()
    {
        using (new TestData())
        {
            Assert.True(QB.OpenQBSession());
            Assert.Equal(1, QB.OpenCount);
            XmlDocument doc = Doc();
            // A query inside an open session reuses it and leaves OpenCount at 1.
            Assert.True(QB.GetACustomer(ref doc, "C1", true));
            Assert.Equal(1, QB.OpenCount);
            // Raising the count by hand makes the next close keep the session active; lowering it
            // back lets the following close end it, leaving the count at 0.
            QB.OpenCount++;
            QB.CloseQBSession();
            Assert.True(QB.bHasActiveSession);
            QB.OpenCount--;
            QB.CloseQBSession();
            Assert.False(QB.bHasActiveSession);
            Assert.Equal(0, QB.OpenCount);
            // Without an active session, no message set request can be created.
            Assert.Null(QB.CreateMsgSetRequest());
        }
    }

    [Fact]
    public void AFailedRequestStillClosesOrGivesBackTheSession()
    {
        using (TestData data = new TestData())
        {
            string seq = string.Empty, msg = string.Empty;
            XmlDocument doc = Doc();
            // With the path pointing at a moved file, the failed query and the failed add both
            // leave gQBSessionManager null; the add also fills msg.
            ThreadHelper.ThreadHelper.sharedSettings.QBWPath = data.Dir + "/moved.qbw";
            Assert.False(QB.GetACustomer(ref doc, "C1", true));
            Assert.Null(QB.gQBSessionManager);
            Assert.False(QB.AddCustomer(new HybridDictionary { { "COMPANYNAME", "Bolt Ltd" } }, ref msg));
            Assert.NotEmpty(msg);
            Assert.Null(QB.gQBSessionManager);

            ThreadHelper.ThreadHelper.sharedSettings.QBWPath = data.QBFile;
            Assert.True(QB.OpenQBSession());
            // Here the file moves only after a session was opened, and the failures inside it
            // leave that session's OpenCount at 1.
            System.IO.File.Move(data.QBFile, data.QBFile + ".moved");
            Assert.False(QB.GetACustomer(ref doc, "C1", true));
            Assert.False(QB.EditVendor(new HybridDictionary { { "LISTID", "V1" }, { "EDITSEQUENCE", "20" } }, ref seq, ref msg));
            Assert.Equal(1, QB.OpenCount);
        }
    }

    [Fact]
    public void CustomerQueriesDropJobsAndCanSpellAndAsAmpersand()
    {
        using (new TestData())
        {
            XmlDocument doc = Doc();
            // With false the lookup is by name; with true, as for "J1", it is by ListID, and a job
            // yields no CustomerRet.
            Assert.True(QB.GetACustomer(ref doc, "Acme Corp", false));
            Assert.Equal("Jo Smith", doc.SelectSingleNode("*/*/*/CustomerRet/Contact").InnerText);
            doc = Doc();
            Assert.True(QB.GetACustomer(ref doc, "J1", true));
            Assert.Empty(Names(doc, "CustomerRet"));
            doc = Doc();
            // The list of all customers has no Contact elements; passing true spells " and " in
            // names as "&".
            Assert.True(QB.GetAllCustomers(ref doc, false));
            Assert.Contains("Smith and Sons", Names(doc, "CustomerRet"));
            Assert.Null(doc.SelectSingleNode("*/*/*/CustomerRet/Contact"));
            doc = Doc();
            QB.GetAllCustomers(ref doc, true);
            Assert.Contains("Smith & Sons", Names(doc, "CustomerRet"));
        }
    }

    [Fact]
    public void VendorQueriesAndBalances()
    {
        using (new TestData())
        {
            XmlDocument doc = Doc();
            Assert.True(QB.GetAVendor(ref doc, "V1", true));
            Assert.Equal("Paper Supply", doc.SelectSingleNode("*/*/*/VendorRet/CompanyName").InnerText);
            doc = Doc();
            Assert.True(QB.GetAllVendors(ref doc, false));
            Assert.Equal(new[] { "Paper Supply", "Ink Inc" }, Names(doc, "VendorRet"));
            doc = Doc();
            // The vendor balance query returns only the Name and Balance children.
            Assert.True(QB.GetAVendorBalance(ref doc, "Paper Supply", false));
            Assert.Equal(new[] { "Name", "Balance" }, doc.SelectSingleNode("*/*/*/VendorRet").ChildNodes.Cast<XmlNode>().Select(n => n.Name).ToArray());
            doc = Doc();
            // The customer balance query by ListID returns 350.00 and no Contact element.
            Assert.True(QB.GetACustomerBalance(ref doc, "C1", true));
            Assert.Equal("350.00", doc.SelectSingleNode("*/*/*/CustomerRet/Balance").InnerText);
            Assert.Null(doc.SelectSingleNode("*/*/*/CustomerRet/Contact"));
        }
    }

    [Fact]
    public void AddCustomerAndVendorBuildTheNameAndRefuseADuplicate()
    {
        using (TestData data = new TestData())
        {
            string msg = string.Empty;
            HybridDictionary cust = new HybridDictionary { { "COMPANYNAME", "Bolt Ltd" }, { "CONTACT", "Mary Ann Smith" }, { "CITY", "Reno" }, { "FAX", "" } };
            // AddCustomer writes the new ListID back into the dictionary, builds the Name as
            // company and contact in parentheses, uses every word of the contact but the last as
            // the first name, and fills the city.
            Assert.True(QB.AddCustomer(cust, ref msg));
            string listId = (string)cust["LISTID"];
            Assert.Equal("Bolt Ltd (Mary Ann Smith)", (string)data.QBRecord("Customer", listId).Element("Name"));
            Assert.Equal("Mary Ann", (string)data.QBRecord("Customer", listId).Element("FirstName"));
            Assert.Equal("Reno", (string)data.QBRecord("Customer", listId).Element("BillAddress").Element("City"));

            HybridDictionary vend = new HybridDictionary { { "COMPANY", "Bolt Ltd" }, { "CONTACT", "Mary Ann Smith" } };
            Assert.True(QB.AddVendor(vend, ref msg));
            // The vendor Name puts the contact in braces instead of parentheses.
            Assert.Equal("Bolt Ltd {Mary Ann Smith}", (string)data.QBRecord("Vendor", (string)vend["LISTID"]).Element("Name"));

            // Adding the same name again, or an existing vendor's name, fails with "already in
            // use" in msg.
            Assert.False(QB.AddCustomer(new HybridDictionary { { "COMPANYNAME", "Bolt Ltd" }, { "CONTACT", "Mary Ann Smith" } }, ref msg));
            Assert.Contains("already in use", msg);
            msg = string.Empty;
            Assert.False(QB.AddVendor(new HybridDictionary { { "COMPANYNAME", "Ink Inc" } }, ref msg));
            Assert.Contains("already in use", msg);
        }
    }

    [Fact]
    public void EditsHandBackTheNewEditSequenceAndRefuseAStaleOne()
    {
        using (TestData data = new TestData())
        {
            string seq = string.Empty, msg = string.Empty;
            // A successful edit returns the new EditSequence through seq, matching the stored one,
            // and leaves unsent fields such as Name unchanged.
            Assert.True(QB.EditCustomer(new HybridDictionary { { "LISTID", "C1" }, { "EDITSEQUENCE", "10" }, { "PHONE", "555-0199" } }, ref seq, ref msg));
            Assert.Equal((string)data.QBRecord("Customer", "C1").Element("EditSequence"), seq);
            Assert.Equal("555-0199", (string)data.QBRecord("Customer", "C1").Element("Phone"));
            Assert.Equal("Acme Corp", (string)data.QBRecord("Customer", "C1").Element("Name"));
            // Reusing the EditSequence of 10 after it has changed is refused with "out-of-date".
            Assert.False(QB.EditCustomer(new HybridDictionary { { "LISTID", "C1" }, { "EDITSEQUENCE", "10" }, { "PHONE", "1" } }, ref seq, ref msg));
            Assert.Contains("out-of-date", msg);

            seq = msg = string.Empty;
            Assert.True(QB.EditVendor(new HybridDictionary { { "LISTID", "V1" }, { "EDITSEQUENCE", "20" }, { "CITY", "Dayton" } }, ref seq, ref msg));
            Assert.Equal("Dayton", (string)data.QBRecord("Vendor", "V1").Element("VendorAddress").Element("City"));
            Assert.False(QB.EditVendor(new HybridDictionary { { "LISTID", "V1" }, { "EDITSEQUENCE", "20" } }, ref seq, ref msg));
            Assert.Contains("out-of-date", msg);
        }
    }

    [Fact]
    public void ArAndTransactionsOfACustomerAndItsJob()
    {
        using (new TestData())
        {
            XmlDocument doc = Doc();
            // With every flag false the call returns false; the flags set below give aging data,
            // invoices with their lines and sales receipts, but no sales orders.
            Assert.False(QB.GetAllReleventTypesOfArAndTxnForCustomer(ref doc, "C1", false, false, false, false, false));
            Assert.True(QB.GetAllReleventTypesOfArAndTxnForCustomer(ref doc, "C1", true, true, false, true, false));
            // ColData values start with the customer name and end with the total, 350.00, which is
            // 250.00 plus 100.00.
            string[] aging = doc.SelectNodes("*/*/*/*/*/*/ColData").Cast<XmlNode>().Select(n => n.Attributes["value"].Value).ToArray();
            Assert.Equal(new[] { "Acme Corp", "250.00", "0.00", "100.00", "0.00", "0.00", "350.00" }, aging);
            string[] invoices = doc.SelectNodes("*/*/InvoiceQueryRs/InvoiceRet/TxnID").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            Assert.Equal(new[] { "INV1", "INV2", "INV3" }, invoices);
            Assert.NotNull(doc.SelectSingleNode("*/*/InvoiceQueryRs/InvoiceRet/InvoiceLineRet"));
            Assert.Equal("SR1", doc.SelectSingleNode("*/*/SalesReceiptQueryRs/SalesReceiptRet/TxnID").InnerText);
            Assert.Null(doc.SelectSingleNode("*/*/SalesOrderQueryRs"));
        }
    }

    [Fact]
    public void PurchaseOrdersOfAVendor()
    {
        using (new TestData())
        {
            XmlDocument doc = Doc();
            Assert.True(QB.GetAllPurchaseOrdersForVendor(ref doc, "V1"));
            Assert.Equal("PO1", doc.SelectSingleNode("*/*/*/PurchaseOrderRet/TxnID").InnerText);
            Assert.NotNull(doc.SelectSingleNode("*/*/*/PurchaseOrderRet/PurchaseOrderLineRet"));
            doc = Doc();
            // A vendor without purchase orders returns no PurchaseOrderRet; its query response
            // carries statusCode 1 instead.
            QB.GetAllPurchaseOrdersForVendor(ref doc, "V2");
            Assert.Equal("1", doc.SelectSingleNode("*/*/PurchaseOrderQueryRs/@statusCode").Value);
        }
    }

    [Fact]
    public void LatestVersionIsStrippedAndCappedAtSeven()
    {
        using (new TestData("CA"))
        {
            // StripVersion trims the spaces and the CA prefix; IsNumeric accepts a sign and
            // decimals, but not a trailing dot or an exponent.
            Assert.Equal("2.0", QB.StripVersion(" CA2.0 "));
            Assert.True(QB.IsNumeric("-1.5"));
            Assert.False(QB.IsNumeric("1."));
            Assert.False(QB.IsNumeric("1e5"));
            Assert.True(QB.OpenQBSession());
            Assert.True(QB.gbIsCanadian);
            QBFC7Lib.QBSessionManager manager = QB.gQBSessionManager;
            // The latest reported version is 8.0, yet the qbXML version is capped at 7.0.
            Assert.Equal("8.0", QB.QBFCLatestVersion(ref manager, false));
            Assert.Equal(7, QB.QBXML_MAJORVERSION);
            Assert.Equal(0, QB.QBXML_MINORVERSION);
        }
    }
}
