// Part of the QuickBooks stand-in (see QBFC7Lib.cs): answers qbXML requests from a company file
// and saves the changes to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace QBFC7Lib
{
    /// <summary>
    /// Answers each qbXML request in a message set by loading the company XML file, dispatching on
    /// the request name minus its trailing Rq, and writing one Rs element per request that carries
    /// the same requestID plus a status code, severity and message; an unsupported or failing
    /// request gets an error status, and the rest of the set is still processed. Customer and
    /// vendor adds and mods set a shared flag so the file is saved once, after the whole set. Each
    /// load, answer and save runs under one static lock, and edit sequences come from a static
    /// counter that never repeats within a process.
    /// </summary>
    internal static class Company
    {
        private static readonly object fileLock = new object();
        private static long lastEditSequence;
        private static readonly string[] CommonVersions = { "1.0", "1.1", "2.0", "2.1", "3.0", "4.0", "4.1", "5.0", "6.0", "7.0", "8.0" };

        /// <summary>The file as Windows would find it: each part of the path matched without regard to case.</summary>
        public static string FindIgnoringCase(string path)
        {
            path = path.Trim();
            if (File.Exists(path))
                return path;
            string found = Path.IsPathRooted(path) ? Path.GetPathRoot(path) : ".";
            foreach (string part in path.Substring(Path.IsPathRooted(path) ? Path.GetPathRoot(path).Length : 0).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(found))
                    return null;
                found = Directory.GetFileSystemEntries(found).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                    return null;
            }
            return File.Exists(found) ? found : null;
        }

        private static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private static string Country(XmlDocument company) => company.DocumentElement.GetAttribute("Country").ToUpperInvariant();

        public static List<string> Versions(string path)
        {
            lock (fileLock)
                return Versions(Load(path));
        }

        /// <summary>The qbXML versions the company's edition takes: with CA2.0 or UK2.0 outside the US.</summary>
        private static List<string> Versions(XmlDocument company)
        {
            List<string> versions = CommonVersions.ToList();
            if (Country(company) == "CA" || Country(company) == "UK")
                versions.Add(Country(company) + "2.0");
            return versions;
        }

        public static XmlDocument Answer(string path, XmlDocument request)
        {
            lock (fileLock)
            {
                XmlDocument company = Load(path);
                XmlDocument response = new XmlDocument();
                response.LoadXml("<QBXML><QBXMLMsgsRs/></QBXML>");
                XmlElement msgs = (XmlElement)response.DocumentElement.FirstChild;
                bool changed = false;
                foreach (XmlElement rq in request.DocumentElement.FirstChild.ChildNodes)
                {
                    string type = rq.Name.Substring(0, rq.Name.Length - 2);
                    XmlElement rs = (XmlElement)msgs.AppendChild(response.CreateElement(type + "Rs"));
                    rs.SetAttribute("requestID", rq.GetAttribute("requestID"));
                    List<XmlElement> rets;
                    try
                    {
                        rets = Process(company, type, rq, ref changed);
                    }
                    catch (QBError e)
                    {
                        SetStatus(rs, e.Code, "Error", e.Message);
                        continue;
                    }
                    if (rets.Count == 0)
                        SetStatus(rs, 1, "Info", "A query request did not find a matching object in QuickBooks");
                    else
                        SetStatus(rs, 0, "Info", "Status OK");
                    foreach (XmlElement ret in rets)
                        rs.AppendChild(response.ImportNode(ret, true));
                }
                if (changed)
                    company.Save(path);
                return response;
            }
        }

        private class QBError : Exception
        {
            public int Code;
            public QBError(int code, string message) : base(message) { Code = code; }
        }

        private static void SetStatus(XmlElement rs, int code, string severity, string message)
        {
            rs.SetAttribute("statusCode", code.ToString());
            rs.SetAttribute("statusSeverity", severity);
            rs.SetAttribute("statusMessage", message);
        }

        private static string Text(XmlNode parent, string path)
        {
            XmlNode n = parent.SelectSingleNode(path);
            return n == null ? null : n.InnerText;
        }

        private static List<XmlElement> Records(XmlDocument company, string name) => company.DocumentElement.SelectNodes(name).Cast<XmlElement>().ToList();

        private static List<XmlElement> Process(XmlDocument company, string type, XmlElement rq, ref bool changed)
        {
            switch (type)
            {
                case "HostQuery":
                    return new List<XmlElement> { HostRet(company) };
                case "CustomerQuery":
                case "VendorQuery":
                    return ListQuery(company, type.Replace("Query", "Ret"), rq);
                case "CustomerAdd":
                case "VendorAdd":
                    changed = true;
                    return new List<XmlElement> { Add(company, type.Replace("Add", ""), (XmlElement)rq.FirstChild) };
                case "CustomerMod":
                case "VendorMod":
                    changed = true;
                    return new List<XmlElement> { Mod(company, type.Replace("Mod", ""), (XmlElement)rq.FirstChild) };
                case "InvoiceQuery":
                case "SalesOrderQuery":
                case "SalesReceiptQuery":
                case "EstimateQuery":
                case "PurchaseOrderQuery":
                    return TxnQuery(company, type.Replace("Query", ""), rq);
                case "AgingReportQuery":
                    return new List<XmlElement> { Aging(company, Text(rq, ".//ListIDWithChildren")) };
                default:
                    throw new QBError(3, "The request " + type + "Rq is not supported.");
            }
        }

        private static XmlElement HostRet(XmlDocument company)
        {
            XmlElement ret = company.CreateElement("HostRet");
            Append(ret, "ProductName", "QuickBooks stand-in");
            Append(ret, "MajorVersion", "17");
            Append(ret, "MinorVersion", "0");
            Append(ret, "Country", Country(company));
            Versions(company).ForEach(v => Append(ret, "SupportedQBXMLVersion", v));
            return ret;
        }

        private static XmlElement Append(XmlElement parent, string name, string text)
        {
            XmlElement e = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            e.InnerText = text;
            return e;
        }

        private static List<XmlElement> ListQuery(XmlDocument company, string retName, XmlElement rq)
        {
            List<string> ids = rq.SelectNodes("ListID").Cast<XmlNode>().Select(n => n.InnerText).ToList();
            List<string> names = rq.SelectNodes("FullName").Cast<XmlNode>().Select(n => n.InnerText).ToList();
            List<string> include = rq.SelectNodes("IncludeRetElement").Cast<XmlNode>().Select(n => n.InnerText).ToList();
            List<XmlElement> rets = new List<XmlElement>();
            foreach (XmlElement rec in Records(company, retName))
            {
                if (ids.Count > 0 && !ids.Contains(Text(rec, "ListID")))
                    continue;
                if (names.Count > 0 && !names.Any(n => string.Equals(n, Text(rec, "FullName") ?? Text(rec, "Name"), StringComparison.OrdinalIgnoreCase)))
                    continue;
                XmlElement ret = (XmlElement)rec.CloneNode(true);
                if (include.Count > 0)
                    foreach (XmlElement child in ret.ChildNodes.OfType<XmlElement>().ToList())
                        if (!include.Contains(child.Name))
                            ret.RemoveChild(child);
                rets.Add(ret);
            }
            return rets;
        }

        private static string NewEditSequence()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            lastEditSequence = Math.Max(now, lastEditSequence + 1);
            return lastEditSequence.ToString();
        }

        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>A name is unique across the customer and vendor lists.</summary>
        private static void CheckName(XmlDocument company, string name, XmlElement self)
        {
            if (string.IsNullOrEmpty(name))
                throw new QBError(3180, "The Name of the list element cannot be blank.");
            foreach (XmlElement rec in Records(company, "CustomerRet").Concat(Records(company, "VendorRet")))
                if (rec != self && string.Equals(Text(rec, "Name"), name, StringComparison.OrdinalIgnoreCase))
                    throw new QBError(3100, "The name \"" + name + "\" of the list element is already in use.");
        }

        private static XmlElement Add(XmlDocument company, string list, XmlElement fields)
        {
            string name = Text(fields, "Name");
            CheckName(company, name, null);
            int count = Records(company, "CustomerRet").Count + Records(company, "VendorRet").Count;
            string edit = NewEditSequence();
            XmlElement rec = company.CreateElement(list + "Ret");
            Append(rec, "ListID", (0x80000001L + count).ToString("X8") + "-" + edit);
            Append(rec, "TimeCreated", Now());
            Append(rec, "TimeModified", Now());
            Append(rec, "EditSequence", edit);
            Append(rec, "Name", name);
            if (list == "Customer")
                Append(rec, "FullName", name);
            Append(rec, "IsActive", "true");
            foreach (XmlElement field in fields.ChildNodes.OfType<XmlElement>().Where(f => f.Name != "Name"))
                rec.AppendChild(company.ImportNode(field, true));
            Append(rec, "Balance", "0.00");
            company.DocumentElement.AppendChild(rec);
            return rec;
        }

        private static XmlElement Mod(XmlDocument company, string list, XmlElement fields)
        {
            string id = Text(fields, "ListID");
            XmlElement rec = Records(company, list + "Ret").FirstOrDefault(r => Text(r, "ListID") == id);
            if (rec == null)
                throw new QBError(500, "The " + list + " with ListID \"" + id + "\" could not be found.");
            string edit = Text(fields, "EditSequence");
            if (edit != Text(rec, "EditSequence"))
                throw new QBError(3200, "The provided edit sequence \"" + edit + "\" is out-of-date.");
            if (fields.SelectSingleNode("Name") != null)
                CheckName(company, Text(fields, "Name"), rec);
            foreach (XmlElement field in fields.ChildNodes.OfType<XmlElement>().Where(f => f.Name != "ListID" && f.Name != "EditSequence"))
            {
                if (field.HasChildNodes && field.FirstChild is XmlElement)
                {
                    XmlElement block = (XmlElement)rec.SelectSingleNode(field.Name) ?? (XmlElement)rec.AppendChild(company.CreateElement(field.Name));
                    foreach (XmlElement part in field.ChildNodes)
                        SetField(block, part.Name, part.InnerText);
                }
                else
                {
                    SetField(rec, field.Name, field.InnerText);
                    if (field.Name == "Name" && list == "Customer")
                        SetField(rec, "FullName", field.InnerText);
                }
            }
            SetField(rec, "EditSequence", NewEditSequence());
            SetField(rec, "TimeModified", Now());
            return rec;
        }

        /// <summary>Sets a field of a record; an empty value clears it.</summary>
        private static void SetField(XmlElement rec, string name, string value)
        {
            XmlNode n = rec.SelectSingleNode(name);
            if (string.IsNullOrEmpty(value))
            {
                if (n != null)
                    rec.RemoveChild(n);
            }
            else if (n != null)
                n.InnerText = value;
            else
                Append(rec, name, value);
        }

        /// <summary>The customer and every job under it (records whose ParentRef chain leads to it).</summary>
        private static HashSet<string> WithChildren(XmlDocument company, string id)
        {
            HashSet<string> ids = new HashSet<string> { id };
            bool grew = true;
            while (grew)
            {
                grew = false;
                foreach (XmlElement rec in Records(company, "CustomerRet"))
                    if (ids.Contains(Text(rec, "ParentRef/ListID") ?? "") && ids.Add(Text(rec, "ListID")))
                        grew = true;
            }
            return ids;
        }

        private static List<XmlElement> TxnQuery(XmlDocument company, string txn, XmlElement rq)
        {
            XmlNode filter = rq.SelectSingleNode(".//EntityFilter");
            HashSet<string> ids = null;
            if (filter != null)
            {
                ids = new HashSet<string>(filter.SelectNodes("ListID").Cast<XmlNode>().Select(n => n.InnerText));
                foreach (XmlNode n in filter.SelectNodes("ListIDWithChildren"))
                    ids.UnionWith(WithChildren(company, n.InnerText));
            }
            bool lines = Text(rq, "IncludeLineItems") == "true";
            string entityRef = txn == "PurchaseOrder" ? "VendorRef/ListID" : "CustomerRef/ListID";
            List<XmlElement> rets = new List<XmlElement>();
            foreach (XmlElement rec in Records(company, txn + "Ret"))
            {
                if (ids != null && !ids.Contains(Text(rec, entityRef) ?? ""))
                    continue;
                XmlElement ret = (XmlElement)rec.CloneNode(true);
                if (!lines)
                    foreach (XmlElement line in ret.ChildNodes.OfType<XmlElement>().Where(e => e.Name.EndsWith("LineRet")).ToList())
                        ret.RemoveChild(line);
                rets.Add(ret);
            }
            return rets;
        }

        /// <summary>
        /// A/R aging as of today of the customer and its jobs, from the open invoices' BalanceRemaining
        /// and DueDate, in one row: label, current, 1-30, 31-60, 61-90, over 90, total.
        /// </summary>
        private static XmlElement Aging(XmlDocument company, string id)
        {
            HashSet<string> ids = WithChildren(company, id);
            decimal[] buckets = new decimal[5];
            foreach (XmlElement inv in Records(company, "InvoiceRet"))
            {
                if (!ids.Contains(Text(inv, "CustomerRef/ListID") ?? ""))
                    continue;
                decimal open = decimal.Parse(Text(inv, "BalanceRemaining") ?? "0", CultureInfo.InvariantCulture);
                if (open == 0)
                    continue;
                DateTime due = DateTime.Parse(Text(inv, "DueDate") ?? Text(inv, "TxnDate"), CultureInfo.InvariantCulture);
                int days = (DateTime.Today - due.Date).Days;
                buckets[days <= 0 ? 0 : days <= 30 ? 1 : days <= 60 ? 2 : days <= 90 ? 3 : 4] += open;
            }
            XmlElement ret = company.CreateElement("ReportRet");
            Append(ret, "ReportTitle", "A/R Aging");
            XmlElement row = company.CreateElement("DataRow");
            ret.AppendChild(company.CreateElement("ReportData")).AppendChild(row);
            row.SetAttribute("rowNumber", "1");
            XmlElement customer = Records(company, "CustomerRet").FirstOrDefault(r => Text(r, "ListID") == id);
            List<string> cells = new List<string> { customer == null ? id : Text(customer, "FullName") };
            cells.AddRange(buckets.Select(b => b.ToString("0.00", CultureInfo.InvariantCulture)));
            cells.Add(buckets.Sum().ToString("0.00", CultureInfo.InvariantCulture));
            for (int i = 0; i < cells.Count; i++)
            {
                XmlElement col = Append(row, "ColData", string.Empty);
                col.SetAttribute("colID", (i + 1).ToString());
                col.SetAttribute("value", cells[i]);
            }
            return ret;
        }
    }
}
