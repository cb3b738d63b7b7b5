/*
 * Reads and writes GoldMine data through Data as rows of column name to string value. Contacts are
 * split across CONTACT1 and CONTACT2, joined on ACCOUNTNO. The FIELDS table decides which columns
 * belong to which table, and it supplies the upper-case keys callers see. The ENVIRONMENT table
 * holds two kinds of plug-in row, told apart by KIND. LINK rows tie a GMRECID to a QuickBooks QBID
 * and an ISCUSTOMER flag. TXN rows keep one transaction's XML under the contact's GMRECID, with
 * the TxnID in QBID.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GoldMine;

namespace GMConnection
{
    /// <summary>One GoldMine field definition.</summary>
    public class GMField
    {
        /// <summary>
        /// sDB holds TABLENAME upper-cased by Fields, so comparing it with "CONTACT1" or "CONTACT2"
        /// does not depend on how the table name is stored.
        /// </summary>
        public string sDB;
        public string sName;
        public string sType;
        /// <summary>
        /// Parsed with Convert.ToInt32, so a non-numeric FLDLEN makes Fields throw.
        /// </summary>
        public int nLen;
        public string sDescription;
    }

    /// <summary>The tab pages the plug-in reports to GoldMine through tabChanged.</summary>
    public static class TAB_PAGES_METHOD
    {
        public const int COMPARE_CONTACTS = 1;
    }

    /// <summary>
    /// The plug-in's access to GoldMine: the current record, contacts, field definitions, history
    /// and calendar, and the plug-in's own records in GoldMine's ENVIRONMENT table (a link of a
    /// contact to a QuickBooks customer or vendor, and the transactions written for it).
    /// </summary>
    public static class GoldMineCalls
    {
        /// <summary>
        /// The KIND values below let link rows and transaction rows share one table.
        /// </summary>
        private const string Environment = "ENVIRONMENT";
        private const string LinkKind = "LINK";
        private const string TxnKind = "TXN";

        /// <summary>
        /// Only ReadGMFieldsOneWayOrAnother fills this cache, and it stays empty until that runs.
        /// ToHybrid and WriteContact do not use it; they read FIELDS again on each call.
        /// </summary>
        public static List<GMField> FieldList = new List<GMField>();

        public static bool IsMaster()
        {
            return Data.IsMaster;
        }

        public static string GetMacro(string sMacro)
        {
            // A new UIClass is made for each evaluation.
            return GetMacro(new UIClass(), sMacro);
        }

        public static string GetMacro(UI gmUI, string sMacro)
        {
            return gmUI.Evaluate(sMacro);
        }

        public static DialogResult GMMsgBox(string sText, MessageBoxButtons buttons)
        {
            return MessageBox.Show(sText, "GoldMine", buttons);
        }

        /// <summary>
        /// One instance shared by every caller of RecObjRefresh.
        /// </summary>
        private static readonly RecObj recObj = new RecObj();

        /// <summary>Has GoldMine raise RecordObjectHasChanged again for the current record.</summary>
        public static void RecObjRefresh()
        {
            recObj.Refresh();
        }

        /// <summary>
        /// Each Contact1 or Contact2 field becomes an upper-case key, so "Company" is read back as
        /// "COMPANY". When a name is in both tables, whichever comes first in FIELDS wins. A
        /// missing value, or no CONTACT2 row at all, gives "". contact1 must not be null.
        /// </summary>
        private static HybridDictionary ToHybrid(Dictionary<string, string> contact1, Dictionary<string, string> contact2)
        {
            HybridDictionary dict = new HybridDictionary();
            foreach (GMField fld in Fields().Where(f => f.sDB == "CONTACT1" || f.sDB == "CONTACT2"))
            {
                Dictionary<string, string> row = fld.sDB == "CONTACT1" ? contact1 : contact2;
                string sValue;
                if (!dict.Contains(fld.sName.ToUpper()))
                    dict.Add(fld.sName.ToUpper(), row != null && row.TryGetValue(fld.sName, out sValue) ? sValue : string.Empty);
            }
            // This runs after the loop, so the CONTACT1 record's RECID and account number replace
            // any field of the same name.
            dict["RECID"] = contact1["RECID"];
            dict["ACCOUNTNO"] = contact1.ContainsKey("ACCOUNTNO") ? contact1["ACCOUNTNO"] : string.Empty;
            return dict;
        }

        /// <summary>The contact with that account number, every Contact1 and Contact2 field under its upper-case name; null when there is none.</summary>
        public static HybridDictionary ReadContact(string sAccountNo)
        {
            // Only the first row with that account number is used.
            Dictionary<string, string> contact1 = Data.Select("CONTACT1", "ACCOUNTNO", sAccountNo).FirstOrDefault();
            if (contact1 == null)
                return null;
            return ToHybrid(contact1, Data.Select("CONTACT2", "ACCOUNTNO", sAccountNo).FirstOrDefault());
        }

        /// <summary>Writes every key but RECID to the contact whose RECID the dictionary holds.</summary>
        public static bool WriteContact(HybridDictionary dict)
        {
            // A missing RECID converts to "", which makes the method return false before anything
            // is written.
            string sRecID = Convert.ToString(dict["RECID"]);
            Dictionary<string, string> contact1 = string.IsNullOrEmpty(sRecID) ? null : Data.Select("CONTACT1", "RECID", sRecID).FirstOrDefault();
            if (contact1 == null)
                return false;
            Dictionary<string, string> to1 = new Dictionary<string, string>();
            Dictionary<string, string> to2 = new Dictionary<string, string>();
            List<GMField> fields = Fields();
            foreach (System.Collections.DictionaryEntry entry in dict)
            {
                string sKey = entry.Key.ToString();
                if (sKey == "RECID")
                    continue;
                // Keys are matched to field names ignoring case, and the write uses the name as
                // FIELDS spells it. One unknown key returns false before any update, so none of
                // the dictionary is written.
                GMField fld = fields.FirstOrDefault(f => (f.sDB == "CONTACT1" || f.sDB == "CONTACT2") && f.sName.Equals(sKey, StringComparison.OrdinalIgnoreCase));
                if (fld == null)
                    return false;
                (fld.sDB == "CONTACT1" ? to1 : to2)[fld.sName] = Convert.ToString(entry.Value);
            }
            // CONTACT1 is written before CONTACT2.
            if (to1.Count > 0)
                Data.Update("CONTACT1", sRecID, to1);
            if (to2.Count > 0)
            {
                // Without a CONTACT2 row, one is appended carrying the contact's ACCOUNTNO, so
                // that a later ReadContact joins it.
                Dictionary<string, string> contact2 = Data.Select("CONTACT2", "ACCOUNTNO", contact1["ACCOUNTNO"]).FirstOrDefault();
                if (contact2 == null)
                {
                    to2["ACCOUNTNO"] = contact1["ACCOUNTNO"];
                    Data.Append("CONTACT2", to2);
                }
                else
                    Data.Update("CONTACT2", contact2["RECID"], to2);
            }
            return true;
        }

        private static List<GMField> Fields()
        {
            // Reads the whole FIELDS table on every call. FLDDESC is optional and becomes "" when
            // the column is absent.
            return Data.Select("FIELDS").Select(r => new GMField
            {
                sDB = r["TABLENAME"].ToUpper(),
                sName = r["FLDNAME"],
                sType = r["FLDTYPE"],
                nLen = Convert.ToInt32(r["FLDLEN"]),
                sDescription = r.ContainsKey("FLDDESC") ? r["FLDDESC"] : string.Empty
            }).ToList();
        }

        /// <summary>Fills FieldList with GoldMine's field definitions and returns them as XML.</summary>
        public static XmlDocument ReadGMFieldsOneWayOrAnother(bool bReload)
        {
            // Reloads on request or while the cache is empty. An empty FIELDS table is therefore
            // read again on every call.
            if (bReload || FieldList.Count == 0)
                FieldList = Fields();
            XmlDocument doc = new XmlDocument();
            // The root is Fields, with one Field element per definition whose attributes hold DB,
            // Name, Type, Len and Description.
            doc.LoadXml("<Fields/>");
            foreach (GMField fld in FieldList)
            {
                XmlElement e = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("Field"));
                e.SetAttribute("DB", fld.sDB);
                e.SetAttribute("Name", fld.sName);
                e.SetAttribute("Type", fld.sType);
                e.SetAttribute("Len", fld.nLen.ToString());
                e.SetAttribute("Description", fld.sDescription);
            }
            return doc;
        }

        private static List<Dictionary<string, string>> EnvRows(string sKind, string sField, string sValue)
        {
            // Rows are selected on the given column first, then filtered by KIND in memory.
            return Data.Select(Environment, sField, sValue).Where(r => r["KIND"] == sKind).ToList();
        }

        public static void writeQBContactLinkToEnvironmentTable(string sGMRecID, string sQBListID, bool bIsCustomer)
        {
            // ISCUSTOMER is stored as "1" or "0", and GetQBID reads it back by comparing with "1".
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { "KIND", LinkKind }, { "GMRECID", sGMRecID }, { "QBID", sQBListID }, { "ISCUSTOMER", bIsCustomer ? "1" : "0" }
            };
            // A GoldMine record keeps at most one link written here. An existing link is replaced
            // in place rather than added to.
            Dictionary<string, string> link = EnvRows(LinkKind, "GMRECID", sGMRecID).FirstOrDefault();
            if (link == null)
                Data.Append(Environment, values);
            else
                Data.Update(Environment, link["RECID"], values);
        }

        /// <summary>The QuickBooks ListID linked to the contact, "" when it is not linked.</summary>
        public static string GetQBID(string sGMRecID, ref bool bIsCustomer)
        {
            // When the contact is not linked, bIsCustomer is left as the caller set it, so callers
            // start it at a known value.
            Dictionary<string, string> link = EnvRows(LinkKind, "GMRECID", sGMRecID).FirstOrDefault();
            if (link == null)
                return string.Empty;
            bIsCustomer = link["ISCUSTOMER"] == "1";
            return link["QBID"];
        }

        public static List<string> GetAllQBIDsFromEnvironment()
        {
            // Returns the QBID of every link row in table order, duplicates included.
            return Data.Select(Environment, "KIND", LinkKind).Select(r => r["QBID"]).ToList();
        }

        /// <summary>Every linked contact, read as ReadContact reads it.</summary>
        public static List<HybridDictionary> GetAllGMContactsFromEnvironment()
        {
            List<HybridDictionary> contacts = new List<HybridDictionary>();
            // A link whose GMRECID no longer has a CONTACT1 row is skipped. The others are reread
            // through their account number.
            foreach (Dictionary<string, string> link in Data.Select(Environment, "KIND", LinkKind))
            {
                Dictionary<string, string> contact1 = Data.Select("CONTACT1", "RECID", link["GMRECID"]).FirstOrDefault();
                if (contact1 != null)
                    contacts.Add(ReadContact(contact1["ACCOUNTNO"]));
            }
            return contacts;
        }

        /// <summary>
        /// Stores a transaction written for the contact: a new record, or an update of the one the
        /// document's EnvRecID attribute names.
        /// </summary>
        public static bool writeQBTxnDataToEnvironmentTable(string sGMRecID, string sTxnID, XmlDocument xDoc, bool bIsNew)
        {
            // The stored copy drops EnvRecID, while the caller's document keeps it for choosing
            // the row to update. GetAllTxnsForContact adds it back from the row's RECID.
            XmlDocument xStored = (XmlDocument)xDoc.Clone();
            xStored.DocumentElement.RemoveAttribute("EnvRecID");
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { "KIND", TxnKind }, { "GMRECID", sGMRecID }, { "QBID", sTxnID }, { "DATA", xStored.OuterXml }
            };
            if (bIsNew)
                return !string.IsNullOrEmpty(Data.Append(Environment, values));
            // Updates the row named by EnvRecID; GetAttribute gives "" when the attribute is
            // missing.
            return Data.Update(Environment, xDoc.DocumentElement.GetAttribute("EnvRecID"), values);
        }

        /// <summary>The contact's stored transactions: TxnID to XML whose root has EnvRecID as its first attribute.</summary>
        public static HybridDictionary GetAllTxnsForContact(string sGMRecID)
        {
            // Keyed by TxnID, so when two rows carry the same TxnID, the one read later replaces
            // the earlier.
            HybridDictionary txns = new HybridDictionary();
            foreach (Dictionary<string, string> row in EnvRows(TxnKind, "GMRECID", sGMRecID))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(row["DATA"]);
                XmlAttribute envRecID = xDoc.CreateAttribute("EnvRecID");
                envRecID.Value = row["RECID"];
                // Prepend puts EnvRecID before any attribute the stored XML already has.
                xDoc.DocumentElement.Attributes.Prepend(envRecID);
                txns[row["QBID"]] = xDoc.OuterXml;
            }
            return txns;
        }

        public static void deleteTxnsFromEnvironment(string sGMRecID)
        {
            // Removes each TXN row of the contact one at a time, by RECID.
            foreach (Dictionary<string, string> row in EnvRows(TxnKind, "GMRECID", sGMRecID))
                Data.Delete(Environment, "RECID", row["RECID"]);
        }

        /// <summary>
        /// Removes the records of a QuickBooks ListID or TxnID, or (idIsGMRecId) the link of a
        /// GoldMine contact; with children, the transactions stored under a removed link go too.
        /// </summary>
        public static void deleteParentRecFromEnvironment(string sID, bool bIDIsGMRecID, bool bWithChildren)
        {
            // An empty id returns at once, so it can never select rows by an empty value.
            if (string.IsNullOrEmpty(sID))
                return;
            // In GoldMine-record mode only LINK rows match. Otherwise every row whose QBID equals
            // the id matches, so a ListID removes links and a TxnID removes transaction rows.
            List<Dictionary<string, string>> rows = bIDIsGMRecID ? EnvRows(LinkKind, "GMRECID", sID) : Data.Select(Environment, "QBID", sID);
            foreach (Dictionary<string, string> row in rows)
            {
                Data.Delete(Environment, "RECID", row["RECID"]);
                // Children are removed only for link rows, and then all transaction rows of that
                // link's GoldMine record go.
                if (bWithChildren && row["KIND"] == LinkKind)
                    deleteTxnsFromEnvironment(row["GMRECID"]);
            }
        }

        /// <summary>
        /// The columns CONTHIST and CAL records share. Date, time and amount are passed on as
        /// strings, unchanged.
        /// </summary>
        private static Dictionary<string, string> Activity(string sAccountNo, string sUserID, string sRef, string sTax, string sAmount, string sDate, string sTime, string sNotes, string sActvCode, string sCompany, string sRecType)
        {
            return new Dictionary<string, string>
            {
                { "ACCOUNTNO", sAccountNo }, { "USERID", sUserID }, { "REF", sRef }, { "TAX", sTax }, { "AMOUNT", sAmount },
                { "ONDATE", sDate }, { "ONTIME", sTime }, { "NOTES", sNotes }, { "ACTVCODE", sActvCode }, { "COMPANY", sCompany }, { "RECTYPE", sRecType }
            };
        }

        /// <summary>
        /// A non-empty RECID updates that record. An empty one appends a new record and hands its
        /// RECID back through the ref, and success then means that RECID is not empty.
        /// </summary>
        private static bool WriteActivity(string sTable, ref string sRecID, Dictionary<string, string> values)
        {
            if (!string.IsNullOrEmpty(sRecID))
                return Data.Update(sTable, sRecID, values);
            sRecID = Data.Append(sTable, values);
            return !string.IsNullOrEmpty(sRecID);
        }

        /// <summary>Creates a history record for the contact and gives back its RECID, or updates the one whose RECID is passed in.</summary>
        public static bool WriteHistory(ref string sRecID, string sAccountNo, string sUserID, string sRef, string sTax, string sAmount, string sDate, string sTime, string sNotes, string sActvCode, string sCompany, string sRecType, string sResultCode)
        {
            Dictionary<string, string> values = Activity(sAccountNo, sUserID, sRef, sTax, sAmount, sDate, sTime, sNotes, sActvCode, sCompany, sRecType);
            // Only history records get a RESULTCODE; WriteCAL writes none.
            values["RESULTCODE"] = sResultCode;
            return WriteActivity("CONTHIST", ref sRecID, values);
        }

        /// <summary>Creates a calendar record for the contact and gives back its RECID, or updates the one whose RECID is passed in.</summary>
        public static bool WriteCAL(ref string sRecID, string sAccountNo, string sUserID, string sRef, string sTax, string sAmount, string sDate, string sTime, string sNotes, string sActvCode, string sCompany, string sRecType)
        {
            return WriteActivity("CAL", ref sRecID, Activity(sAccountNo, sUserID, sRef, sTax, sAmount, sDate, sTime, sNotes, sActvCode, sCompany, sRecType));
        }
    }
}
