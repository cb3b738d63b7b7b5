/*
 * Copies receivables data for one contact from the accounting connection into GoldMine, and shows
 * the result on this control. For a customer, addARandTxns first writes the balance and aging
 * buckets into contact fields, then turns each invoice, sales order, sales receipt and estimate
 * into a history or calendar record. For a vendor, it does the same with purchase orders. A map of
 * stored transaction XML, keyed by accounting TxnID, decides whether a transaction is new, changed
 * or unchanged. AfterFetch and AfterSync are async callbacks that marshal their label and button
 * updates onto the UI thread.
 */
using GMConnection;

using System;
using System.Collections.Specialized;
using System.Xml;

namespace SyveVel
{
    public partial class AlteRo : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Syncs the balance, aging and selected transaction types for one GoldMine contact, whose
        /// fields are in dictGM. sQBID is the accounting-side ID, sAccNo is the GoldMine account
        /// passed to every write, and bIsCustomer picks the customer or the purchase-order branch.
        /// Each transaction is compared with its stored snapshot in dictHistory, and it is written
        /// only when it is new or differs. The snapshot is refreshed only after a write succeeds,
        /// so a failed write is tried again on a later run.
        /// </summary>
        private void addARandTxns(HybridDictionary dictGM, string sBalance, string sQBID, string sAccNo, bool bIsCustomer)
        {
            // dictGM must hold a RECID entry, or this throws. Its text is the contact key used for
            // the history lookup, for every setARBalVal call and for every environment-table write
            // below.
            string strCID = dictGM["RECID"].ToString();
            // Nothing below runs unless transaction sync is set up for a customer or purchase
            // orders are synced as history. If neither holds, the method returns without touching
            // the balance field.
            if ((HasTxnSyncSet() && bIsCustomer) || ThreadHelper.ThreadHelper.sharedSettings.SyncPOsAsHistory)
            {
                // Loaded once per call and only read afterwards. Each value is an XML snapshot of
                // a transaction that was synced before, keyed by its accounting TxnID. Writes made
                // during this call update the table, not this dictionary.
                HybridDictionary dictHistory = GoldMineCalls.GetAllTxnsForContact(strCID);
                // The balance field is written before the customer or vendor branch is chosen, so
                // it is set for either kind of contact whenever a field name is configured.
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.BalanceField))
                {
                    // The setting's field name is upper-cased before use, as it is for each aging
                    // field below.
                    setARBalVal(strCID, dictGM, sBalance, ThreadHelper.ThreadHelper.sharedSettings.BalanceField.ToUpper());
                }
                if (bIsCustomer)
                {
                    // One request fills doc with the aging report, when aging fields are mapped,
                    // and with every transaction type whose sync flag is passed. If the call
                    // returns false, nothing past the balance is written for this customer.
                    XmlDocument doc = new XmlDocument();
                    bool bGetAging = HasAgingMappings();
                    if (QBConnection.QBConnection.GetAllReleventTypesOfArAndTxnForCustomer(ref doc, sQBID, bGetAging,
                            ThreadHelper.ThreadHelper.sharedSettings.SyncInvoicesAsHistory,
                            ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrders,
                            ThreadHelper.ThreadHelper.sharedSettings.SyncSalesReceiptsAsHistory,
                            ThreadHelper.ThreadHelper.sharedSettings.SyncEstimates))
                    {
                        if (bGetAging)
                        {
                            // The six wildcard steps reach the ColData cells of the report rows in
                            // the response. Only the first seven matches matter here.
                            XmlNodeList nlColData = doc.SelectNodes(@"*/*/*/*/*/*/ColData");
                            // At least seven cells must be present before indexes 1 to 5 are read.
                            // With fewer, all aging fields are left unchanged, and no exception is
                            // thrown.
                            if (nlColData != null && nlColData.Count >= 7)
                            {
                                // Cells 1 to 5 map in order to current, 1–30, 31–60, 61–90 and
                                // over-90 days. Cell 0 and cells 6 and up are not read.
                                XmlNode nCurr = nlColData[1];
                                XmlNode n01 = nlColData[2];
                                XmlNode n30 = nlColData[3];
                                XmlNode n60 = nlColData[4];
                                XmlNode n90 = nlColData[5];

                                // Each bucket is written only when its cell has a value attribute.
                                // A missing attribute skips just that field, and the other buckets
                                // are still written.
                                if (nCurr != null && nCurr.Attributes.GetNamedItem("value") != null)
                                    setARBalVal(strCID, dictGM, nCurr.Attributes["value"].InnerText, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField.ToUpper());
                                if (n01 != null && n01.Attributes.GetNamedItem("value") != null)
                                    setARBalVal(strCID, dictGM, n01.Attributes["value"].InnerText, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field.ToUpper());
                                if (n30 != null && n30.Attributes.GetNamedItem("value") != null)
                                    setARBalVal(strCID, dictGM, n30.Attributes["value"].InnerText, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field.ToUpper());
                                if (n60 != null && n60.Attributes.GetNamedItem("value") != null)
                                    setARBalVal(strCID, dictGM, n60.Attributes["value"].InnerText, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field.ToUpper());
                                if (n90 != null && n90.Attributes.GetNamedItem("value") != null)
                                    setARBalVal(strCID, dictGM, n90.Attributes["value"].InnerText, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field.ToUpper());
                            }
                        }
                        if (ThreadHelper.ThreadHelper.sharedSettings.SyncInvoicesAsHistory)
                        {
                            // Each InvoiceRet is handled on its own. A write failure for one
                            // invoice does not stop the loop, and that invoice simply stays out of
                            // the environment table.
                            XmlNodeList nlInvoices = doc.DocumentElement.SelectNodes(@"QBXMLMsgsRs/InvoiceQueryRs/InvoiceRet");
                            foreach (XmlNode nInv in nlInvoices)
                            {
                                // Every returned transaction must have TxnID and EditSequence
                                // children, because InnerText is read without a null check.
                                string sQBIDOfInvoice = nInv.SelectSingleNode("TxnID").InnerText;
                                string sEditSeqOfInvoice = nInv.SelectSingleNode("EditSequence").InnerText;

                                // These defaults apply when an element is absent. With no IsPaid
                                // the invoice counts as outstanding, with no TimeModified the
                                // current time is used, and tax and subtotal count as zero.
                                string sGMHistID = string.Empty;
                                bool isPaid = false;
                                string sInvoiceNmbr = string.Empty;

                                string sSalesTax = "0.0";
                                string sSubtotal = "0.00";

                                string sDueDate = string.Empty;
                                string sCustRef = string.Empty;

                                DateTime modDate = DateTime.Now;

                                XmlNode nC = null;
                                // Convert.ToBoolean and Convert.ToDateTime throw on text they
                                // cannot parse. Such an exception leaves this method, and any
                                // transactions not yet processed are skipped.
                                nC = nInv.SelectSingleNode(@"IsPaid"); if (nC != null) isPaid = Convert.ToBoolean(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"TimeModified"); if (nC != null) modDate = Convert.ToDateTime(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"RefNumber"); if (nC != null) sInvoiceNmbr = nC.InnerText;
                                nC = null;
                                // SelectSingleNode returns only the first LinkedTxn. Only that
                                // link is used further down, to remove the linked transaction's
                                // stored record after a successful write.
                                XmlNode nLinkedTxn = nInv.SelectSingleNode(@"LinkedTxn");
                                // Outside Canadian and UK instances, the single SalesTaxTotal is
                                // used. In those two instances, the tax is the sum of Tax1Total
                                // and Tax2Total.
                                if (!QBConnection.QBConnection.gbIsCanadian && !QBConnection.QBConnection.gbIsUKInstance)
                                {
                                    nC = nInv.SelectSingleNode(@"SalesTaxTotal"); if (nC != null) sSalesTax = string.Format("{0:0.00}", nC.InnerText);
                                    nC = null;
                                }
                                else
                                {
                                    double gstVal = 0;
                                    double pstVal = 0;
                                    nC = nInv.SelectSingleNode(@"Tax1Total"); if (nC != null) gstVal = Convert.ToDouble(nC.InnerText);
                                    nC = nInv.SelectSingleNode(@"Tax2Total"); if (nC != null) pstVal = Convert.ToDouble(nC.InnerText);
                                    nC = null;
                                    // For example, Tax1Total 5.00 and Tax2Total 7.50 give
                                    // sSalesTax "12.50". When either element is missing, its part
                                    // stays 0.
                                    sSalesTax = string.Format("{0:0.00}", (pstVal + gstVal));
                                }
                                nC = nInv.SelectSingleNode(@"Subtotal");
                                if (nC != null)
                                {
                                    sSubtotal = string.Format("{0:0.00}", nC.InnerText);
                                }

                                nC = null;
                                // The full amount is rebuilt from tax plus subtotal and formatted
                                // to two decimals. For example, tax "12.50" and subtotal "100"
                                // give "112.50". This string is compared as text with the stored
                                // FullAmount further down.
                                string sFullAmt = string.Format("{0:0.00}", (Convert.ToDouble(sSalesTax) + Convert.ToDouble(sSubtotal)));

                                nC = nInv.SelectSingleNode(@"DueDate"); if (nC != null) sDueDate = nC.InnerText;
                                nC = null;
                                nC = nInv.SelectSingleNode(@"CustomerRef/FullName"); if (nC != null) sCustRef = nC.InnerText;
                                // The line items are kept only for CreateTxnNotes, which builds
                                // the notes text of the GoldMine record together with the tax.
                                XmlNodeList nlInvLines = nInv.SelectNodes(@"InvoiceLineRet");
                                // When a stored snapshot exists, the transaction is rewritten only
                                // if it changed. When none exists, a new record is always written.
                                if (dictHistory.Contains(sQBIDOfInvoice))
                                {
                                    XmlDocument doc2 = new XmlDocument();
                                    doc2.LoadXml(dictHistory[sQBIDOfInvoice].ToString());
                                    bool isAccurateReceivable = true;
                                    XmlNode node2 = doc2.DocumentElement.SelectSingleNode(@"Paid");
                                    if (node2 != null)
                                    {
                                        // This is true when the stored Paid flag matches the
                                        // current IsPaid, and also when the snapshot has no Paid
                                        // element. It is false only when a stored flag disagrees,
                                        // so a change of paid status alone forces a rewrite.
                                        isAccurateReceivable = !(Convert.ToBoolean(node2.InnerText) != isPaid);
                                    }
                                    // The snapshot's root must carry at least one attribute. The
                                    // first one is read as the GoldMine record ID and is passed
                                    // back unchanged into the refreshed snapshot.
                                    string sGMRecID = doc2.DocumentElement.Attributes[0].InnerText;
                                    XmlNode nESTxn = doc2.DocumentElement.SelectSingleNode(@"EditSequence");
                                    string sESTxn = nESTxn.InnerText;
                                    XmlNode nAmt = doc2.DocumentElement.SelectSingleNode(@"FullAmount");
                                    string sCurrAmt = (nAmt == null) ? string.Empty : nAmt.InnerText;
                                    // Any one difference triggers a rewrite: EditSequence, the
                                    // full-amount text, or the paid status. For example, stored
                                    // "112.50" against a current "115.00" rewrites even when
                                    // EditSequence matches. A snapshot without FullAmount compares
                                    // as empty, so it always differs.
                                    if (sESTxn != sEditSeqOfInvoice || sFullAmt != sCurrAmt || isAccurateReceivable == false)
                                    {
                                        // On the update path the stored HistoryRecID is passed by
                                        // ref. Whatever value the call leaves in it is what goes
                                        // into the new snapshot.
                                        sGMHistID = doc2.DocumentElement.SelectSingleNode(@"HistoryRecID").InnerText;
                                        // For example, invoice 1042 with total 112.50 and an
                                        // unpaid status gives "Invoice - 1042 (112.50) Due:
                                        // <DueDate> (OUTSTANDING)". The due date is the raw
                                        // element text, and it is empty when the element is
                                        // absent.
                                        string sDescHistory = "Invoice - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "PAID" : "OUTSTANDING") + ")";
                                        // Invoices are always written as history records with
                                        // "QBI" and "COM" as arguments. Sales orders pass "QBO",
                                        // receipts "QBR", estimates "QBE" and purchase orders
                                        // "QBPO" at this position.
                                        if (GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBI", sCustRef, "S", "COM"))
                                        {
                                            if (nLinkedTxn != null)
                                            {
                                                // The first linked transaction's ID is passed to
                                                // deleteParentRecFromEnvironment. This happens only
                                                // after the write succeeded, never when it failed.
                                                GoldMineCalls.deleteParentRecFromEnvironment(nLinkedTxn.SelectSingleNode("TxnID").InnerText, false, true);
                                            }
                                            // The snapshot is rebuilt from the current values and
                                            // saved with false as the last argument. That is the
                                            // update path's value, against true for new
                                            // transactions.
                                            doc2 = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, sGMRecID, isPaid.ToString()); GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, doc2, false);
                                        }
                                    }
                                }
                                else
                                {
                                    // A new transaction starts with an empty history ID.
                                    // WriteHistory may set it through ref, and that value is then
                                    // stored in the snapshot.
                                    sGMHistID = string.Empty;
                                    string sDescHistory = "Invoice - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "PAID" : "OUTSTANDING") + ")";
                                    if (GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBI", sCustRef, "S", "COM"))
                                    {
                                        if (nLinkedTxn != null)
                                        {
                                            GoldMineCalls.deleteParentRecFromEnvironment(nLinkedTxn.SelectSingleNode("TxnID").InnerText, false, true);
                                        }
                                        // A null GoldMine record ID is passed for a new
                                        // transaction, where the update path passes the ID read
                                        // from the snapshot's first attribute.
                                        XmlDocument doc2 = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, null, isPaid.ToString());
                                        GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, doc2, true);
                                    }
                                }
                                nlInvLines = null;
                            }
                            nlInvoices = null;
                        }

                        if (ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrders)
                        {
                            // Sales orders follow the same shape as invoices: IsPaid defaults to
                            // false, the tax rules are the same and change detection is the same.
                            // The record type depends on a setting, and the line items come from
                            // SalesOrderLineRet.
                            XmlNodeList nlInvoices = doc.DocumentElement.SelectNodes(@"QBXMLMsgsRs/SalesOrderQueryRs/SalesOrderRet");
                            foreach (XmlNode nInv in nlInvoices)
                            {
                                string sQBIDOfInvoice = nInv.SelectSingleNode("TxnID").InnerText;
                                string sEditSeqOfInvoice = nInv.SelectSingleNode("EditSequence").InnerText;

                                string sGMHistID = string.Empty;
                                bool isPaid = false;
                                string sInvoiceNmbr = string.Empty;

                                string sSalesTax = "0.0";
                                string sSubtotal = "0.00";

                                string sDueDate = string.Empty;
                                string sCustRef = string.Empty;

                                DateTime modDate = DateTime.Now;

                                XmlNode nC = null;
                                nC = nInv.SelectSingleNode(@"IsPaid"); if (nC != null) isPaid = Convert.ToBoolean(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"TimeModified"); if (nC != null) modDate = Convert.ToDateTime(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"RefNumber"); if (nC != null) sInvoiceNmbr = nC.InnerText;
                                nC = null;
                                XmlNode nLinkedTxn = nInv.SelectSingleNode(@"LinkedTxn");
                                if (!QBConnection.QBConnection.gbIsCanadian && !QBConnection.QBConnection.gbIsUKInstance)
                                {
                                    nC = nInv.SelectSingleNode(@"SalesTaxTotal"); if (nC != null) sSalesTax = string.Format("{0:0.00}", nC.InnerText);
                                    nC = null;
                                }
                                else
                                {
                                    double gstVal = 0;
                                    double pstVal = 0;
                                    nC = nInv.SelectSingleNode(@"Tax1Total"); if (nC != null) gstVal = Convert.ToDouble(nC.InnerText);
                                    nC = nInv.SelectSingleNode(@"Tax2Total"); if (nC != null) pstVal = Convert.ToDouble(nC.InnerText);
                                    nC = null;
                                    sSalesTax = string.Format("{0:0.00}", (pstVal + gstVal));
                                }
                                nC = nInv.SelectSingleNode(@"Subtotal");
                                if (nC != null)
                                {
                                    sSubtotal = string.Format("{0:0.00}", nC.InnerText);
                                }

                                nC = null;
                                string sFullAmt = string.Format("{0:0.00}", (Convert.ToDouble(sSalesTax) + Convert.ToDouble(sSubtotal)));

                                nC = nInv.SelectSingleNode(@"DueDate"); if (nC != null) sDueDate = nC.InnerText;
                                nC = null;
                                nC = nInv.SelectSingleNode(@"CustomerRef/FullName"); if (nC != null) sCustRef = nC.InnerText;
                                XmlNodeList nlInvLines = nInv.SelectNodes(@"SalesOrderLineRet");
                                if (dictHistory.Contains(sQBIDOfInvoice))
                                {
                                    XmlDocument doc2 = new XmlDocument();
                                    doc2.LoadXml(dictHistory[sQBIDOfInvoice].ToString());
                                    bool isAccurateReceivable = true;
                                    XmlNode node2 = doc2.DocumentElement.SelectSingleNode(@"Paid");
                                    if (node2 != null)
                                    {
                                        isAccurateReceivable = !(Convert.ToBoolean(node2.InnerText) != isPaid);
                                    }
                                    string sGMRecID = doc2.DocumentElement.Attributes[0].InnerText;
                                    XmlNode nESTxn = doc2.DocumentElement.SelectSingleNode(@"EditSequence");
                                    string sESTxn = nESTxn.InnerText;
                                    XmlNode nAmt = doc2.DocumentElement.SelectSingleNode(@"FullAmount");
                                    string sCurrAmt = (nAmt == null) ? string.Empty : nAmt.InnerText;
                                    if (sESTxn != sEditSeqOfInvoice || sFullAmt != sCurrAmt || isAccurateReceivable == false)
                                    {
                                        sGMHistID = doc2.DocumentElement.SelectSingleNode(@"HistoryRecID").InnerText;
                                        string sDescHistory = "Sales Order - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "PAID" : "OUTSTANDING") + ")";
                                        bool bSuccessfulWrite = false;
                                        // A SyncSalesOrdersAs of 1 writes a history record. Any
                                        // other value writes a calendar entry through WriteCAL,
                                        // which takes one fewer argument.
                                        if (ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrdersAs == 1)
                                        {
                                            bSuccessfulWrite = GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBO", sCustRef, "S", null);
                                        }
                                        else
                                            bSuccessfulWrite = GoldMineCalls.WriteCAL(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBO", sCustRef, "S"); 
                                            // This check runs after either write, because the else
                                            // above controls only the single WriteCAL statement.
                                            if (bSuccessfulWrite)
                                            {
                                                if (nLinkedTxn != null)
                                                {
                                                    GoldMineCalls.deleteParentRecFromEnvironment(nLinkedTxn.SelectSingleNode("TxnID").InnerText, false, true);
                                                }
                                                doc2 = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, sGMRecID, isPaid.ToString()); GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, doc2, false);
                                            }
                                        }
                                }
                                else
                                {
                                    sGMHistID = string.Empty;
                                    string sDescHistory = "Sales Order - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "PAID" : "OUTSTANDING") + ")";
                                    bool bSuccessfulWrite = false;
                                    if (ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrdersAs == 1)
                                    {
                                        bSuccessfulWrite = GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBO", sCustRef, "S", null);
                                    }
                                    else
                                        bSuccessfulWrite = GoldMineCalls.WriteCAL(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBO", sCustRef, "S");

                                    // The environment table is updated only when the history or
                                    // calendar write reported success.
                                    if (bSuccessfulWrite)
                                    {
                                        if (nLinkedTxn != null)
                                        {
                                            GoldMineCalls.deleteParentRecFromEnvironment(nLinkedTxn.SelectSingleNode("TxnID").InnerText, false, true);
                                        }
                                        XmlDocument doc2 = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, null, isPaid.ToString());
                                        GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, doc2, true);
                                    }
                                }
                                nlInvLines = null;
                            }
                            nlInvoices = null;
                        }

                        if (ThreadHelper.ThreadHelper.sharedSettings.SyncSalesReceiptsAsHistory)
                        {
                            // Sales receipts are always written as history records with "QBR" and
                            // "PD", and their line items come from SalesReceiptLineRet.
                            XmlNodeList nlInvoices = doc.DocumentElement.SelectNodes(@"QBXMLMsgsRs/SalesReceiptQueryRs/SalesReceiptRet");
                            foreach (XmlNode nInv in nlInvoices)
                            {
                                string sQBIDOfInvoice = nInv.SelectSingleNode("TxnID").InnerText;
                                string sEditSeqOfInvoice = nInv.SelectSingleNode("EditSequence").InnerText;

                                string sGMHistID = string.Empty;
                                // This default differs from invoices: a receipt with no IsPaid
                                // element counts as paid, so it is labelled PAID and stored with a
                                // true paid flag.
                                bool isPaid = true;
                                string sInvoiceNmbr = string.Empty;

                                string sSalesTax = "0.0";
                                string sSubtotal = "0.00";

                                string sDueDate = string.Empty;
                                string sCustRef = string.Empty;

                                DateTime modDate = DateTime.Now;

                                XmlNode nC = null;
                                nC = nInv.SelectSingleNode(@"IsPaid"); if (nC != null) isPaid = Convert.ToBoolean(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"TimeModified"); if (nC != null) modDate = Convert.ToDateTime(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"RefNumber"); if (nC != null) sInvoiceNmbr = nC.InnerText;
                                nC = null;
                                XmlNode nLinkedTxn = nInv.SelectSingleNode(@"LinkedTxn");
                                if (!QBConnection.QBConnection.gbIsCanadian && !QBConnection.QBConnection.gbIsUKInstance)
                                {
                                    nC = nInv.SelectSingleNode(@"SalesTaxTotal"); if (nC != null) sSalesTax = string.Format("{0:0.00}", nC.InnerText);
                                    nC = null;
                                }
                                else
                                {
                                    double gstVal = 0;
                                    double pstVal = 0;
                                    nC = nInv.SelectSingleNode(@"Tax1Total"); if (nC != null) gstVal = Convert.ToDouble(nC.InnerText);
                                    nC = nInv.SelectSingleNode(@"Tax2Total"); if (nC != null) pstVal = Convert.ToDouble(nC.InnerText);
                                    nC = null;
                                    sSalesTax = string.Format("{0:0.00}", (pstVal + gstVal));
                                }
                                nC = nInv.SelectSingleNode(@"Subtotal");
                                if (nC != null)
                                {
                                    sSubtotal = string.Format("{0:0.00}", nC.InnerText);
                                }

                                nC = null;
                                string sFullAmt = string.Format("{0:0.00}", (Convert.ToDouble(sSalesTax) + Convert.ToDouble(sSubtotal)));

                                nC = nInv.SelectSingleNode(@"DueDate"); if (nC != null) sDueDate = nC.InnerText;
                                nC = null;
                                nC = nInv.SelectSingleNode(@"CustomerRef/FullName"); if (nC != null) sCustRef = nC.InnerText;
                                XmlNodeList nlInvLines = nInv.SelectNodes(@"SalesReceiptLineRet");
                                if (dictHistory.Contains(sQBIDOfInvoice))
                                {
                                    XmlDocument doc2 = new XmlDocument();
                                    doc2.LoadXml(dictHistory[sQBIDOfInvoice].ToString());
                                    bool isAccurateReceivable = true;
                                    XmlNode node2 = doc2.DocumentElement.SelectSingleNode(@"Paid");
                                    if (node2 != null)
                                    {
                                        isAccurateReceivable = !(Convert.ToBoolean(node2.InnerText) != isPaid);
                                    }
                                    string sGMRecID = doc2.DocumentElement.Attributes[0].InnerText;
                                    XmlNode nESTxn = doc2.DocumentElement.SelectSingleNode(@"EditSequence");
                                    string sESTxn = nESTxn.InnerText;
                                    XmlNode nAmt = doc2.DocumentElement.SelectSingleNode(@"FullAmount");
                                    string sCurrAmt = (nAmt == null) ? string.Empty : nAmt.InnerText;
                                    if (sESTxn != sEditSeqOfInvoice || sFullAmt != sCurrAmt || isAccurateReceivable == false)
                                    {
                                        sGMHistID = doc2.DocumentElement.SelectSingleNode(@"HistoryRecID").InnerText;
                                        string sDescHistory = "Sales Receipt - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "PAID" : "OUTSTANDING") + ")";
                                        // For a receipt this field is always empty unless the
                                        // response carries a DueDate element, so the description
                                        // often ends with "Due:  (PAID)".
                                        if (GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBR", sCustRef, "S", "PD"))
                                        {
                                            if (nLinkedTxn != null)
                                            {
                                                GoldMineCalls.deleteParentRecFromEnvironment(nLinkedTxn.SelectSingleNode("TxnID").InnerText, false, true);
                                            }
                                            XmlDocument docCurrent = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, sGMRecID, isPaid.ToString());
                                            GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, docCurrent, false);
                                        }
                                    }
                                }
                                else
                                {
                                    sGMHistID = string.Empty;
                                    string sDescHistory = "Sales Receipt - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "PAID" : "OUTSTANDING") + ")";
                                    if (GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBR", sCustRef, "S", "PD"))
                                    {
                                        if (nLinkedTxn != null)
                                        {
                                            GoldMineCalls.deleteParentRecFromEnvironment(nLinkedTxn.SelectSingleNode("TxnID").InnerText, false, true);
                                        }
                                        XmlDocument docCurrent = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, null, isPaid.ToString());
                                        GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, docCurrent, true);
                                    }
                                }
                                nlInvLines = null;
                            }
                            nlInvoices = null;
                        }

                        if (ThreadHelper.ThreadHelper.sharedSettings.SyncEstimates)
                        {
                            // Estimates use their own rules. The status comes from IsActive, there
                            // is no LinkedTxn handling and there is no paid comparison, and the
                            // total is worked out differently in Canadian and UK instances.
                            XmlNodeList nlInvoices = doc.DocumentElement.SelectNodes(@"QBXMLMsgsRs/EstimateQueryRs/EstimateRet");
                            foreach (XmlNode nInv in nlInvoices)
                            {
                                string sQBIDOfInvoice = nInv.SelectSingleNode("TxnID").InnerText;
                                string sEditSeqOfInvoice = nInv.SelectSingleNode("EditSequence").InnerText;

                                bool isPaid = false;
                                string sInvoiceNmbr = string.Empty;
                                string sSalesTax = "0.00";
                                string sSubtotal = "0.00";
                                string sDueDate = string.Empty;
                                string sCustRef = string.Empty;

                                DateTime modDate = DateTime.Now;

                                XmlNode nC = null;
                                nC = nInv.SelectSingleNode(@"TimeModified"); if (nC != null) modDate = Convert.ToDateTime(nC.InnerText);
                                nC = null;
                                // Here isPaid holds the IsActive flag. It only selects the
                                // "Active" or "Inactive" label, and it defaults to false, so an
                                // estimate without IsActive reads as Inactive.
                                nC = nInv.SelectSingleNode(@"IsActive"); if (nC != null) isPaid = Convert.ToBoolean(nC.InnerText);
                                nC = null;
                                nC = nInv.SelectSingleNode(@"RefNumber"); if (nC != null) sInvoiceNmbr = nC.InnerText;
                                nC = null;

                                // sFullAmt stays "0.00" in Canadian and UK instances when
                                // TotalAmount is missing.
                                string sFullAmt = "0.00";

                                if (!QBConnection.QBConnection.gbIsCanadian && !QBConnection.QBConnection.gbIsUKInstance)
                                {
                                    nC = nInv.SelectSingleNode(@"SalesTaxTotal"); if (nC != null) sSalesTax = string.Format("{0:0.00}", nC.InnerText);
                                    nC = null;
                                    nC = nInv.SelectSingleNode(@"Subtotal");
                                    if (nC != null)
                                    {
                                        sSubtotal = string.Format("{0:0.00}", nC.InnerText);
                                    }

                                    nC = null;
                                    // For example, SalesTaxTotal "8.00" and Subtotal "92" give
                                    // "100.00".
                                    sFullAmt = string.Format("{0:0.00}", (Convert.ToDouble(sSalesTax) + Convert.ToDouble(sSubtotal)));
                                }
                                else
                                {
                                    // In Canadian and UK instances only TotalAmount is used.
                                    // sSalesTax and sSubtotal keep "0.00", so the write receives
                                    // zero tax and subtotal even when the description shows a
                                    // total.
                                    nC = nInv.SelectSingleNode(@"TotalAmount");
                                    if (nC != null)
                                    {
                                        sFullAmt = string.Format("{0:0.00}", Convert.ToDouble(nC.InnerText));
                                    }
                                }

                                nC = nInv.SelectSingleNode(@"DueDate"); if (nC != null) sDueDate = nC.InnerText;
                                nC = null;
                                nC = nInv.SelectSingleNode(@"CustomerRef/FullName"); if (nC != null) sCustRef = nC.InnerText;
                                XmlNodeList nlInvLines = nInv.SelectNodes(@"EstimateLineRet");
                                if (dictHistory.Contains(sQBIDOfInvoice))
                                {
                                    XmlDocument doc2 = new XmlDocument();
                                    doc2.LoadXml(dictHistory[sQBIDOfInvoice].ToString());
                                    string sGMRecID = doc2.DocumentElement.Attributes[0].InnerText;
                                    XmlNode nESTxn = doc2.DocumentElement.SelectSingleNode(@"EditSequence");
                                    string sESTxn = nESTxn.InnerText;
                                    XmlNode nAmt = doc2.DocumentElement.SelectSingleNode(@"FullAmount");
                                    string sCurrAmt = (nAmt == null) ? string.Empty : nAmt.InnerText;
                                    // Only EditSequence and the amount text are compared. A change
                                    // of the active flag alone does not cause a rewrite.
                                    if (sESTxn != sEditSeqOfInvoice || sFullAmt != sCurrAmt)
                                    {
                                        string sGMHistID = doc2.DocumentElement.SelectSingleNode(@"HistoryRecID").InnerText;
                                        string sDescHistory = "Estimate - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "Active" : "Inactive") + ")";
                                        bool bSuccessfulWrite = false;
                                        // The setting's values work the other way from sales
                                        // orders: here 0 selects WriteCAL and any other value
                                        // selects WriteHistory.
                                        if (ThreadHelper.ThreadHelper.sharedSettings.SyncEstimatesAs == 0)
                                        {
                                            bSuccessfulWrite = GoldMineCalls.WriteCAL(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBE", sCustRef, "S");
                                        }
                                        else
                                            bSuccessfulWrite = GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBE", sCustRef, "S", null);
                                        if (bSuccessfulWrite)
                                        {
                                            // No paid value is stored for estimates, so null is
                                            // passed where the other customer types pass isPaid.
                                            doc2 = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, sGMRecID, null); GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, doc2, false);
                                        }
                                    }
                                }
                                else
                                {
                                    string sGMHistID = string.Empty;
                                    string sDescHistory = "Estimate - " + sInvoiceNmbr + " (" + sFullAmt + ") Due: " + sDueDate + " (" + (isPaid == true ? "Active" : "Inactive") + ")";
                                    bool bSuccessfulWrite = false;
                                    if (ThreadHelper.ThreadHelper.sharedSettings.SyncEstimatesAs == 0)
                                    {
                                        bSuccessfulWrite = GoldMineCalls.WriteCAL(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBE", sCustRef, "S");
                                    }
                                    else
                                        bSuccessfulWrite = GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, sSalesTax, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, sSalesTax), "QBE", sCustRef, "S", null);
 
                                    if (bSuccessfulWrite)
                                    {
                                        // New estimates are stored with a null record ID and a
                                        // null paid value, and with true as the last argument, the
                                        // same as the other new-record paths.
                                        XmlDocument doc2 = createTxnDetails(sFullAmt, sGMHistID, sQBIDOfInvoice, sEditSeqOfInvoice, sAccNo, strCID, null, null);
                                        GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfInvoice, doc2, true);
                                    }
                                }
                                nlInvLines = null;
                            }
                            nlInvoices = null;
                        }
                    }
                }
                else if (ThreadHelper.ThreadHelper.sharedSettings.SyncPOsAsHistory)
                {
                    // This is the vendor branch, reached only for non-customers while
                    // SyncPOsAsHistory is on. Purchase orders are fetched into a separate
                    // document, and only EditSequence decides whether a stored one is rewritten.
                    XmlDocument doc2 = new XmlDocument();
                    QBConnection.QBConnection.GetAllPurchaseOrdersForVendor(ref doc2, sQBID);
                    // The response must have a document element, since DocumentElement is used
                    // without a null check, even when the vendor has no purchase orders.
                    XmlNodeList nlHistories = doc2.DocumentElement.SelectNodes(@"QBXMLMsgsRs/PurchaseOrderQueryRs/PurchaseOrderRet");
                    foreach (XmlNode nHist in nlHistories)
                    {
                        string sQBIDOfHistory = nHist.SelectSingleNode("TxnID").InnerText;
                        string sEditSeqOfHistory = nHist.SelectSingleNode("EditSequence").InnerText;

                        string sGMHistID = string.Empty;
                        DateTime modDate = DateTime.Now;
                        string sInvoiceNmbr = string.Empty;
                        string sSubtotal = "0.00";
                        string sDueDate = string.Empty;
                        string sOrderName = string.Empty;
                        string sOrderQBID = string.Empty;
                        // This records whether TimeModified was found, so that DueDate can stand
                        // in for the record date only when it is missing.
                        bool dtChanged = false;

                        XmlNode nC = null;
                        // The record date comes from TimeModified when present, otherwise from
                        // DueDate, and otherwise it stays the current time.
                        nC = nHist.SelectSingleNode(@"TimeModified"); 
                        if (nC != null)
                        { 
                            modDate = Convert.ToDateTime(nC.InnerText);
                            dtChanged = true;
                        }
                        nC = null;
                        nC = nHist.SelectSingleNode(@"RefNumber"); if (nC != null) sInvoiceNmbr = nC.InnerText;
                        nC = null;
                        // TotalAmount is used as it is, without reformatting. The same text goes
                        // into the description, into the write and into the stored snapshot.
                        nC = nHist.SelectSingleNode(@"TotalAmount"); if (nC != null) sSubtotal = nC.InnerText;
                        nC = null;
                        nC = nHist.SelectSingleNode(@"DueDate"); 
                        if (nC != null)
                        { 
                            sDueDate = nC.InnerText;
                            // Only when TimeModified was missing is the due date parsed as the
                            // record date. Due-date text that cannot be parsed throws here.
                            if (!dtChanged)
                                modDate = Convert.ToDateTime(sDueDate);
                        }
                        nC = null;
                        nC = nHist.SelectSingleNode(@"VendorRef/FullName");
                        if (nC != null)
                        {
                            sOrderName = nC.InnerText;
                            // When VendorRef/FullName is present, a VendorRef/ListID is expected
                            // next to it, because it is read without a null check. The vendor's
                            // full name is what gets passed to WriteHistory.
                            sOrderQBID = nHist.SelectSingleNode(@"VendorRef/ListID").InnerText;
                        }
                        XmlNodeList nlInvLines = nHist.SelectNodes(@"PurchaseOrderLineRet");
                        if (dictHistory.Contains(sQBIDOfHistory))
                        {
                            XmlDocument doc3 = new XmlDocument();
                            doc3.LoadXml(dictHistory[sQBIDOfHistory].ToString());
                            string sCARecID = doc3.DocumentElement.Attributes[0].InnerText;
                            string sESTxn = doc3.DocumentElement.SelectSingleNode(@"EditSequence").InnerText;
                            // Unlike the customer types, only a change of EditSequence rewrites a
                            // purchase order. The amount is not compared.
                            if (sESTxn != sEditSeqOfHistory)
                            {
                                sGMHistID = doc3.DocumentElement.SelectSingleNode(@"HistoryRecID").InnerText;
                                string sDescHistory = "Purchase Order - " + sInvoiceNmbr + " (" + sSubtotal + ") Due: " + sDueDate;
                                // As for the customer types, the stored record is updated only
                                // after a successful write, so a failed write is tried again.
                                if (GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, null, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, string.Empty), "QBPO", sOrderName, null, null))
                                {
                                    // The stored record ID from the first attribute is carried
                                    // over. The paid value is null, because purchase orders have
                                    // no paid status here.
                                    doc3 = createTxnDetails(sSubtotal, sGMHistID, sQBIDOfHistory, sEditSeqOfHistory, sAccNo, strCID, sCARecID, null); GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfHistory, doc3, false);
                                }
                            }
                        }
                        else
                        {
                            sGMHistID = string.Empty;
                            string sDescHistory = "Purchase Order - " + sInvoiceNmbr + " (" + sSubtotal + ") Due: " + sDueDate;
                            // A new purchase order is stored only once its history is written,
                            // so a failed write is tried again on the next run.
                            if (GoldMineCalls.WriteHistory(ref sGMHistID, sAccNo, "QBTXN", sDescHistory, null, sSubtotal, modDate.ToShortDateString(), modDate.ToShortTimeString(), CreateTxnNotes(nlInvLines, string.Empty), "QBPO", sOrderName, null, null))
                            {
                                XmlDocument docCurrent = createTxnDetails(sSubtotal, sGMHistID, sQBIDOfHistory, sEditSeqOfHistory, sAccNo, strCID, null, null); GoldMineCalls.writeQBTxnDataToEnvironmentTable(strCID, sQBIDOfHistory, docCurrent, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Async completion callback for the transaction fetch. It can run on a worker thread, so
        /// the label update is queued onto the control's UI thread with BeginInvoke when
        /// InvokeRequired is true. Otherwise it is called directly. The result argument is not
        /// read.
        /// </summary>
        private void AfterFetch(IAsyncResult result)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { lblTxnsStateUpdate(); });
            }
            else
            {
                lblTxnsStateUpdate();
            }
        }
        /// <summary>
        /// Async completion callback for the mass sync. It marshals the same way as AfterFetch:
        /// BeginInvoke from a worker thread, a direct call on the UI thread. The result argument is
        /// not read.
        /// </summary>
        private void AfterSync(IAsyncResult result)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { btnEnableForMassSync(); });
            }
            else
            {
                btnEnableForMassSync();
            }
        }

        /// <summary>
        /// This only sets the status text. It runs on the UI thread through AfterFetch.
        /// </summary>
        private void lblTxnsStateUpdate()
        {
            this.lblTxnsState.Text = "Transactions Synchronized!";
        }
        /// <summary>
        /// Shows the sync panel first through SetSyncPanelVisible and then makes the sync-all
        /// button visible again. Both steps reach it through AfterSync on the UI thread.
        /// </summary>
        private void btnEnableForMassSync()
        {
            SetSyncPanelVisible();
            this.btnSyncAllTrans.Visible = true;
        }
    }
}
