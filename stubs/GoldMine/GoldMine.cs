// Stand-in for GoldMine, the CRM that hosts the plug-in, which these machines lack: only the
// objects the plug-in names (RecObj, GMSystemEvents, UI/UIClass) and generic table operations for
// GMConnection. GoldMine's data is one XML file named by the GOLDMINE_DATA environment variable:
// <GoldMine User=".." Master="true|false" License=".." CurrentAccountNo="..">
//   <Table Name="CONTACT1"><Row><RECID>..</RECID><ACCOUNTNO>..</ACCOUNTNO>..</Row></Table>
//   <Table Name="FIELDS"> rows of TABLENAME, FLDNAME, FLDTYPE, FLDLEN, FLDDESC (field definitions)
// </GoldMine>
// Table and field names are matched without regard to case, as GoldMine does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace GoldMine
{
    public delegate void RecordObjectHasChangedHandler(string accountNo);
    public delegate void GoldMineShutDownHandler();

    /// <summary>GoldMine's record object: tells when the current contact record changes.</summary>
    public class RecObj
    {
        public event RecordObjectHasChangedHandler RecordObjectHasChanged;

        public RecObj()
        {
            lock (Data.Listeners)
                Data.RecObjs.Add(this);
        }

        /// <summary>Raises RecordObjectHasChanged again for the current record.</summary>
        public void Refresh()
        {
            Data.RaiseRecordChanged();
        }

        internal void Raise(string accountNo)
        {
            RecordObjectHasChanged?.Invoke(accountNo);
        }
    }

    public class GMSystemEvents
    {
        public event GoldMineShutDownHandler GoldMineShutDown;

        public GMSystemEvents()
        {
            lock (Data.Listeners)
                Data.SystemEvents.Add(this);
        }

        internal void Raise()
        {
            GoldMineShutDown?.Invoke();
        }
    }

    public interface UI
    {
        /// <summary>The value of a GoldMine macro or field expression for the current record.</summary>
        string Evaluate(string expression);
    }

    public class UIClass : UI
    {
        public string Evaluate(string expression)
        {
            return Data.Evaluate(expression);
        }
    }

    /// <summary>GoldMine's tables and state, read from and saved to the data file.</summary>
    public static class Data
    {
        internal static readonly object Listeners = new object();
        internal static readonly List<RecObj> RecObjs = new List<RecObj>();
        internal static readonly List<GMSystemEvents> SystemEvents = new List<GMSystemEvents>();
        private static readonly object fileLock = new object();

        public static string FilePath => Environment.GetEnvironmentVariable("GOLDMINE_DATA");

        private static T Use<T>(bool save, Func<XmlDocument, T> work)
        {
            lock (fileLock)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                T result = work(doc);
                if (save)
                    doc.Save(FilePath);
                return result;
            }
        }

        private static XmlElement Table(XmlDocument doc, string table, bool create)
        {
            XmlElement t = doc.DocumentElement.ChildNodes.OfType<XmlElement>()
                .FirstOrDefault(e => e.Name == "Table" && string.Equals(e.GetAttribute("Name"), table, StringComparison.OrdinalIgnoreCase));
            if (t == null && create)
            {
                t = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("Table"));
                t.SetAttribute("Name", table.ToUpperInvariant());
            }
            return t;
        }

        private static XmlElement Field(XmlElement row, string field)
        {
            return row.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => string.Equals(e.Name, field, StringComparison.OrdinalIgnoreCase));
        }

        private static Dictionary<string, string> Read(XmlElement row)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement f in row.ChildNodes.OfType<XmlElement>())
                values[f.Name] = f.InnerText;
            return values;
        }

        private static IEnumerable<XmlElement> Rows(XmlDocument doc, string table, string field, string value)
        {
            XmlElement t = Table(doc, table, false);
            if (t == null)
                return Enumerable.Empty<XmlElement>();
            return t.ChildNodes.OfType<XmlElement>()
                .Where(r => field == null || string.Equals(Field(r, field)?.InnerText ?? string.Empty, value ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>The rows of a table, all of them or those whose field holds the value.</summary>
        public static List<Dictionary<string, string>> Select(string table, string field = null, string value = null)
        {
            return Use(false, doc => Rows(doc, table, field, value).Select(Read).ToList());
        }

        /// <summary>Appends a row and returns its new RECID.</summary>
        public static string Append(string table, IDictionary<string, string> values)
        {
            return Use(true, doc =>
            {
                string recId = Guid.NewGuid().ToString("N").Substring(0, 15).ToUpperInvariant();
                XmlElement row = (XmlElement)Table(doc, table, true).AppendChild(doc.CreateElement("Row"));
                row.AppendChild(doc.CreateElement("RECID")).InnerText = recId;
                Set(row, values);
                return recId;
            });
        }

        private static void Set(XmlElement row, IDictionary<string, string> values)
        {
            foreach (KeyValuePair<string, string> v in values.Where(v => !string.Equals(v.Key, "RECID", StringComparison.OrdinalIgnoreCase)))
            {
                XmlElement f = Field(row, v.Key) ?? (XmlElement)row.AppendChild(row.OwnerDocument.CreateElement(v.Key.ToUpperInvariant()));
                f.InnerText = v.Value ?? string.Empty;
            }
        }

        /// <summary>Updates fields of the row with that RECID; false when there is none.</summary>
        public static bool Update(string table, string recId, IDictionary<string, string> values)
        {
            return Use(true, doc =>
            {
                XmlElement row = Rows(doc, table, "RECID", recId).FirstOrDefault();
                if (row != null)
                    Set(row, values);
                return row != null;
            });
        }

        /// <summary>Deletes the rows whose field holds the value; returns how many went.</summary>
        public static int Delete(string table, string field, string value)
        {
            return Use(true, doc =>
            {
                List<XmlElement> rows = Rows(doc, table, field, value).ToList();
                rows.ForEach(r => r.ParentNode.RemoveChild(r));
                return rows.Count;
            });
        }

        public static bool IsMaster => Use(false, doc => doc.DocumentElement.GetAttribute("Master") == "true");

        private static string CurrentAccountNo => Use(false, doc => doc.DocumentElement.GetAttribute("CurrentAccountNo"));

        /// <summary>
        /// &amp;AccountNo, Contact1->FIELD of the current record, and &amp;SysInfo (user and
        /// license as XML); anything else is empty.
        /// </summary>
        internal static string Evaluate(string expression)
        {
            return Use(false, doc =>
            {
                string accountNo = doc.DocumentElement.GetAttribute("CurrentAccountNo");
                if (expression.Equals("&AccountNo", StringComparison.OrdinalIgnoreCase))
                    return accountNo;
                if (expression.Equals("&SysInfo", StringComparison.OrdinalIgnoreCase))
                {
                    XmlDocument info = new XmlDocument();
                    info.LoadXml("<SysInfo><System><data name=\"User\"/><data name=\"License\"/></System></SysInfo>");
                    info.DocumentElement.FirstChild.ChildNodes[0].InnerText = doc.DocumentElement.GetAttribute("User");
                    info.DocumentElement.FirstChild.ChildNodes[1].InnerText = doc.DocumentElement.GetAttribute("License");
                    return info.OuterXml;
                }
                string[] parts = expression.Split(new[] { "->" }, StringSplitOptions.None);
                if (parts.Length == 2)
                {
                    XmlElement row = Rows(doc, parts[0], "ACCOUNTNO", accountNo).FirstOrDefault();
                    XmlElement f = row == null ? null : Field(row, parts[1]);
                    return f == null ? string.Empty : f.InnerText;
                }
                return string.Empty;
            });
        }

        /// <summary>Makes the contact current, as choosing it in GoldMine does, and tells every RecObj.</summary>
        public static void SetCurrentRecord(string accountNo)
        {
            Use(true, doc => { doc.DocumentElement.SetAttribute("CurrentAccountNo", accountNo); return 0; });
            RaiseRecordChanged();
        }

        internal static void RaiseRecordChanged()
        {
            string accountNo = CurrentAccountNo;
            List<RecObj> recObjs;
            lock (Listeners)
                recObjs = RecObjs.ToList();
            recObjs.ForEach(r => r.Raise(accountNo));
        }

        /// <summary>GoldMine closing: raises GoldMineShutDown.</summary>
        public static void ShutDown()
        {
            List<GMSystemEvents> events;
            lock (Listeners)
                events = SystemEvents.ToList();
            events.ForEach(e => e.Raise());
        }
    }
}
