// Stand-in for QuickBooks Desktop with its QBFC 7 SDK (QBFC7Lib), which these machines lack.
// Only the types and members that QBConnection calls. A company file is one XML file holding
// the records as qbXML returns them (<QBCompany Country="US|CA|UK"> with CustomerRet, VendorRet,
// InvoiceRet, SalesOrderRet, SalesReceiptRet, EstimateRet and PurchaseOrderRet children). Requests
// are written as qbXML, answered from that file, and changes are saved to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace QBFC7Lib
{
    public enum ENConnectionType { ctLocalQBD = 1, ctLocalQBDLaunchUI = 3, ctRemoteQBOE = 4 }
    public enum ENOpenMode { omDontCare = 2 }
    public enum ENRqOnError { roeStop = 0, roeContinue = 1 }
    public enum ENAgingReportType { artARAgingDetail = 1 }
    public enum ENTxnTypeFilter { ttfAll = 0 }
    public enum ENReportAgingAsOf { raaoToday = 1 }
    public enum ENAccountTypeFilter { atfAccountsReceivable = 1 }
    public enum ENUnattendedModePrefType { umpRequired = 0 }
    public enum ENPersonalDataPrefType { pdpRequired = 2 }

    public interface IQBStringType
    {
        void SetValue(string value);
        string GetValue();
        void SetEmpty();
        bool IsSet();
        int GetMaxLength();
    }

    /// <summary>The nested request elements QBConnection walks through or fills.</summary>
    public interface IQBNode : IQBStringType
    {
        void SetValue(object value);
        void Add(object value);
        QBNode ORVendorListQuery { get; }
        QBNode ORCustomerListQuery { get; }
        QBNode ORTxnQuery { get; }
        QBNode ORTxnNoAccountQuery { get; }
        QBNode ORInvoiceQuery { get; }
        QBNode OREntityFilter { get; }
        QBNode ORReportEntityFilter { get; }
        QBNode ORReportAccountFilter { get; }
        QBNode TxnFilter { get; }
        QBNode TxnFilterNoAccount { get; }
        QBNode InvoiceFilter { get; }
        QBNode EntityFilter { get; }
        QBNode FullNameList { get; }
        QBNode ListIDList { get; }
        QBNode ListIDWithChildren { get; }
        QBNode IncludeRetElementList { get; }
        QBNode IncludeLineItems { get; }
        QBNode AgingReportType { get; }
        QBNode ReportEntityFilter { get; }
        QBNode ReportTxnTypeFilter { get; }
        QBNode TxnTypeFilterList { get; }
        QBNode ReportAgingAsOf { get; }
        QBNode ReportAccountFilter { get; }
        QBNode AccountTypeFilter { get; }
        QBNode ListID { get; }
        QBNode EditSequence { get; }
        QBNode Name { get; }
        QBNode CompanyName { get; }
        QBNode Contact { get; }
        QBNode FirstName { get; }
        QBNode LastName { get; }
        QBNode BillAddress { get; }
        QBNode VendorAddress { get; }
        QBNode Addr1 { get; }
        QBNode Addr2 { get; }
        QBNode Addr3 { get; }
        QBNode Addr4 { get; }
        QBNode City { get; }
        QBNode State { get; }
        QBNode PostalCode { get; }
        QBNode Country { get; }
        QBNode Email { get; }
        QBNode Phone { get; }
        QBNode AltPhone { get; }
        QBNode Fax { get; }
    }

    public interface IVendorQuery : IQBNode { }
    public interface ICustomerQuery : IQBNode { }
    public interface IPurchaseOrderQuery : IQBNode { }
    public interface IAgingReportQuery : IQBNode { }
    public interface IInvoiceQuery : IQBNode { }
    public interface ISalesOrderQuery : IQBNode { }
    public interface ISalesReceiptQuery : IQBNode { }
    public interface IEstimateQuery : IQBNode { }
    public interface ICustomerAdd : IQBNode { }
    public interface ICustomerMod : IQBNode { }
    public interface IVendorAdd : IQBNode { }
    public interface IVendorMod : IQBNode { }

    /// <summary>
    /// One element of a request. Children are made on first use and written in that order; an
    /// OR… choice writes its children in place, and a …List writes one element per value added.
    /// </summary>
    public class QBNode : IVendorQuery, ICustomerQuery, IPurchaseOrderQuery, IAgingReportQuery, IInvoiceQuery, ISalesOrderQuery,
        ISalesReceiptQuery, IEstimateQuery, ICustomerAdd, ICustomerMod, IVendorAdd, IVendorMod
    {
        // QuickBooks' field lengths; a field not named here takes 4095.
        private static readonly Dictionary<string, int> MaxLengths = new Dictionary<string, int>
        {
            { "Name", 41 }, { "CompanyName", 41 }, { "Contact", 41 }, { "FirstName", 25 }, { "LastName", 25 },
            { "Addr1", 41 }, { "Addr2", 41 }, { "Addr3", 41 }, { "Addr4", 41 }, { "City", 31 }, { "State", 21 },
            { "PostalCode", 13 }, { "Country", 31 }, { "Email", 1023 }, { "Phone", 21 }, { "AltPhone", 21 }, { "Fax", 21 }
        };

        private readonly List<QBNode> children = new List<QBNode>();
        private readonly List<string> values = new List<string>();
        private string value;

        public string ElementName { get; private set; }

        public QBNode(string name, string value = null)
        {
            ElementName = name;
            this.value = value;
        }

        internal QBNode Child(string name)
        {
            QBNode child = children.FirstOrDefault(c => c.ElementName == name);
            if (child == null)
            {
                child = new QBNode(name);
                children.Add(child);
            }
            return child;
        }

        private static string Text(object v)
        {
            if (v is bool)
                return (bool)v ? "true" : "false";
            if (v is Enum)
                return new string(v.ToString().SkipWhile(char.IsLower).ToArray());
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public void SetValue(string v) { value = v ?? string.Empty; }
        public void SetValue(object v) { value = Text(v); }
        public void SetEmpty() { value = string.Empty; }
        public bool IsSet() { return value != null; }
        public string GetValue() { return value; }
        public int GetMaxLength() { int n; return MaxLengths.TryGetValue(ElementName, out n) ? n : 4095; }
        public void Add(object v) { values.Add(Text(v)); }

        private bool HasContent => value != null || values.Count > 0 || children.Any(c => c.HasContent);

        /// <summary>Writes the element; one that nothing was set in is left out unless forced.</summary>
        public void WriteTo(XmlElement parent, bool force = false)
        {
            XmlDocument doc = parent.OwnerDocument;
            if (!force && !HasContent)
                return;
            if (ElementName.StartsWith("OR"))
            {
                children.ForEach(c => c.WriteTo(parent));
            }
            else if (ElementName.EndsWith("List"))
            {
                foreach (string v in values)
                    parent.AppendChild(doc.CreateElement(ElementName.Substring(0, ElementName.Length - 4))).InnerText = v;
            }
            else
            {
                XmlElement e = (XmlElement)parent.AppendChild(doc.CreateElement(ElementName));
                if (value != null)
                    e.InnerText = value;
                children.ForEach(c => c.WriteTo(e));
            }
        }

        public QBNode ORVendorListQuery => Child("ORVendorListQuery");
        public QBNode ORCustomerListQuery => Child("ORCustomerListQuery");
        public QBNode ORTxnQuery => Child("ORTxnQuery");
        public QBNode ORTxnNoAccountQuery => Child("ORTxnNoAccountQuery");
        public QBNode ORInvoiceQuery => Child("ORInvoiceQuery");
        public QBNode OREntityFilter => Child("OREntityFilter");
        public QBNode ORReportEntityFilter => Child("ORReportEntityFilter");
        public QBNode ORReportAccountFilter => Child("ORReportAccountFilter");
        public QBNode TxnFilter => Child("TxnFilter");
        public QBNode TxnFilterNoAccount => Child("TxnFilterNoAccount");
        public QBNode InvoiceFilter => Child("InvoiceFilter");
        public QBNode EntityFilter => Child("EntityFilter");
        public QBNode FullNameList => Child("FullNameList");
        public QBNode ListIDList => Child("ListIDList");
        public QBNode ListIDWithChildren => Child("ListIDWithChildren");
        public QBNode IncludeRetElementList => Child("IncludeRetElementList");
        public QBNode IncludeLineItems => Child("IncludeLineItems");
        public QBNode AgingReportType => Child("AgingReportType");
        public QBNode ReportEntityFilter => Child("ReportEntityFilter");
        public QBNode ReportTxnTypeFilter => Child("ReportTxnTypeFilter");
        public QBNode TxnTypeFilterList => Child("TxnTypeFilterList");
        public QBNode ReportAgingAsOf => Child("ReportAgingAsOf");
        public QBNode ReportAccountFilter => Child("ReportAccountFilter");
        public QBNode AccountTypeFilter => Child("AccountTypeFilter");
        public QBNode ListID => Child("ListID");
        public QBNode EditSequence => Child("EditSequence");
        public QBNode Name => Child("Name");
        public QBNode CompanyName => Child("CompanyName");
        public QBNode Contact => Child("Contact");
        public QBNode FirstName => Child("FirstName");
        public QBNode LastName => Child("LastName");
        public QBNode BillAddress => Child("BillAddress");
        public QBNode VendorAddress => Child("VendorAddress");
        public QBNode Addr1 => Child("Addr1");
        public QBNode Addr2 => Child("Addr2");
        public QBNode Addr3 => Child("Addr3");
        public QBNode Addr4 => Child("Addr4");
        public QBNode City => Child("City");
        public QBNode State => Child("State");
        public QBNode PostalCode => Child("PostalCode");
        public QBNode Country => Child("Country");
        public QBNode Email => Child("Email");
        public QBNode Phone => Child("Phone");
        public QBNode AltPhone => Child("AltPhone");
        public QBNode Fax => Child("Fax");
    }

    public interface IAttributes { ENRqOnError OnError { get; set; } }

    public interface IMsgSetRequest
    {
        IAttributes Attributes { get; }
        QBNode AppendHostQueryRq();
        IVendorQuery AppendVendorQueryRq();
        ICustomerQuery AppendCustomerQueryRq();
        IPurchaseOrderQuery AppendPurchaseOrderQueryRq();
        IAgingReportQuery AppendAgingReportQueryRq();
        IInvoiceQuery AppendInvoiceQueryRq();
        ISalesOrderQuery AppendSalesOrderQueryRq();
        ISalesReceiptQuery AppendSalesReceiptQueryRq();
        IEstimateQuery AppendEstimateQueryRq();
        ICustomerAdd AppendCustomerAddRq();
        ICustomerMod AppendCustomerModRq();
        IVendorAdd AppendVendorAddRq();
        IVendorMod AppendVendorModRq();
    }

    public class MsgSetRequest : IMsgSetRequest, IAttributes
    {
        private readonly List<QBNode> requests = new List<QBNode>();

        public IAttributes Attributes => this;
        public ENRqOnError OnError { get; set; }

        private QBNode Append(string request)
        {
            QBNode rq = new QBNode(request);
            requests.Add(rq);
            return rq;
        }

        public QBNode AppendHostQueryRq() => Append("HostQueryRq");
        public IVendorQuery AppendVendorQueryRq() => Append("VendorQueryRq");
        public ICustomerQuery AppendCustomerQueryRq() => Append("CustomerQueryRq");
        public IPurchaseOrderQuery AppendPurchaseOrderQueryRq() => Append("PurchaseOrderQueryRq");
        public IAgingReportQuery AppendAgingReportQueryRq() => Append("AgingReportQueryRq");
        public IInvoiceQuery AppendInvoiceQueryRq() => Append("InvoiceQueryRq");
        public ISalesOrderQuery AppendSalesOrderQueryRq() => Append("SalesOrderQueryRq");
        public ISalesReceiptQuery AppendSalesReceiptQueryRq() => Append("SalesReceiptQueryRq");
        public IEstimateQuery AppendEstimateQueryRq() => Append("EstimateQueryRq");
        public ICustomerAdd AppendCustomerAddRq() => AppendWrapped("CustomerAdd");
        public ICustomerMod AppendCustomerModRq() => AppendWrapped("CustomerMod");
        public IVendorAdd AppendVendorAddRq() => AppendWrapped("VendorAdd");
        public IVendorMod AppendVendorModRq() => AppendWrapped("VendorMod");

        // An add or modify request wraps its fields in one element, as <CustomerAdd>.
        private QBNode AppendWrapped(string body) => Append(body + "Rq").Child(body);

        /// <summary>The request set as a qbXML document.</summary>
        public XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<QBXML><QBXMLMsgsRq/></QBXML>");
            XmlElement msgs = (XmlElement)doc.DocumentElement.FirstChild;
            msgs.SetAttribute("onError", OnError == ENRqOnError.roeContinue ? "continueOnError" : "stopOnError");
            int id = 0;
            foreach (QBNode rq in requests)
            {
                rq.WriteTo(msgs, true);
                ((XmlElement)msgs.LastChild).SetAttribute("requestID", (++id).ToString());
            }
            return doc;
        }
    }

    public interface IBSTRList { int Count { get; } string GetAt(int index); }

    public interface IHostRet
    {
        IBSTRList SupportedQBXMLVersionList { get; }
        IQBStringType ProductName { get; }
        IQBStringType MajorVersion { get; }
        IQBStringType MinorVersion { get; }
    }

    public interface ICustomerRet { IQBStringType ListID { get; } IQBStringType EditSequence { get; } }
    public interface IVendorRet { IQBStringType ListID { get; } IQBStringType EditSequence { get; } }

    /// <summary>A record or host answer of a response, read from its qbXML element.</summary>
    public class QBRet : ICustomerRet, IVendorRet, IHostRet, IBSTRList
    {
        private readonly XmlElement element;
        private readonly List<string> list;

        public QBRet(XmlElement element)
        {
            this.element = element;
            list = element.SelectNodes("SupportedQBXMLVersion").Cast<XmlNode>().Select(n => n.InnerText).ToList();
        }

        private IQBStringType Field(string name)
        {
            XmlNode n = element.SelectSingleNode(name);
            return new QBNode(name, n == null ? null : n.InnerText);
        }

        public IQBStringType ListID => Field("ListID");
        public IQBStringType EditSequence => Field("EditSequence");
        public IQBStringType ProductName => Field("ProductName");
        public IQBStringType MajorVersion => Field("MajorVersion");
        public IQBStringType MinorVersion => Field("MinorVersion");
        public IBSTRList SupportedQBXMLVersionList => this;
        public int Count => list.Count;
        public string GetAt(int index) => list[index];
    }

    public interface IResponse { int StatusCode { get; } string StatusMessage { get; } object Detail { get; } }
    public interface IResponseList { int Count { get; } IResponse GetAt(int index); }
    public interface IMsgSetResponse { IResponseList ResponseList { get; } string ToXMLString(); }

    public class MsgSetResponse : IMsgSetResponse, IResponseList
    {
        private readonly XmlDocument doc;
        private readonly List<IResponse> responses = new List<IResponse>();

        private class Response : IResponse
        {
            public int StatusCode { get; set; }
            public string StatusMessage { get; set; }
            public object Detail { get; set; }
        }

        public MsgSetResponse(XmlDocument doc)
        {
            this.doc = doc;
            foreach (XmlElement rs in doc.DocumentElement.FirstChild.ChildNodes)
            {
                XmlElement ret = rs.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                responses.Add(new Response
                {
                    StatusCode = int.Parse(rs.GetAttribute("statusCode")),
                    StatusMessage = rs.GetAttribute("statusMessage"),
                    Detail = ret == null ? null : new QBRet(ret)
                });
            }
        }

        public IResponseList ResponseList => this;
        public int Count => responses.Count;
        public IResponse GetAt(int index) => responses[index];
        public string ToXMLString() => "<?xml version=\"1.0\" ?>\n" + doc.OuterXml;
    }

    public interface IQBAuthPreferences
    {
        void PutIsReadOnly(bool value);
        void PutUnattendedModePref(ENUnattendedModePrefType value);
        void PutPersonalDataPref(ENPersonalDataPrefType value);
    }

    public interface QBSessionManager
    {
        void OpenConnection2(string appID, string appName, ENConnectionType connType);
        void BeginSession(string qbFile, ENOpenMode openMode);
        void EndSession();
        void CloseConnection();
        IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion);
        IMsgSetResponse DoRequests(IMsgSetRequest request);
        Array QBXMLVersionsForSession { get; }
        string GetCurrentCompanyFileName();
        IQBAuthPreferences QBAuthPreferences { get; }
    }

    public class QBSessionManagerClass : QBSessionManager, IQBAuthPreferences
    {
        // The company file QuickBooks has open: the last one a session opened in this process.
        private static string openFile;
        private bool connected;
        private string sessionFile;

        /// <summary>
        /// The three preference setters keep nothing in this stub, whereas QBFC passes these
        /// settings to QuickBooks as the access preferences offered when the application asks to
        /// use the company file.
        /// </summary>
        public void PutIsReadOnly(bool value) { }
        public void PutUnattendedModePref(ENUnattendedModePrefType value) { }
        public void PutPersonalDataPref(ENPersonalDataPrefType value) { }
        public IQBAuthPreferences QBAuthPreferences => this;

        /// <summary>
        /// Only sets the flag that BeginSession checks. The application ID, name and connection
        /// type are ignored, unlike QBFC, which uses them to connect to QuickBooks and identify the
        /// application.
        /// </summary>
        public void OpenConnection2(string appID, string appName, ENConnectionType connType) { connected = true; }

        /// <summary>
        /// The open mode is ignored here, while QBFC passes it on to QuickBooks to ask for
        /// single-user, multi-user or either access.
        /// </summary>
        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
            if (!connected)
                throw new InvalidOperationException("The connection has not been opened.");
            if (string.IsNullOrEmpty(qbFile))
            {
                sessionFile = openFile ?? throw new InvalidOperationException("Could not start QuickBooks: no company file is open.");
                return;
            }
            sessionFile = openFile = Company.FindIgnoringCase(qbFile) ?? throw new FileNotFoundException("Could not find the QuickBooks company file " + qbFile + ".");
        }

        public void EndSession() { sessionFile = null; }
        public void CloseConnection() { connected = false; }

        private string Session => sessionFile ?? throw new InvalidOperationException("A session has not been begun.");

        /// <summary>
        /// The country and qbXML version are ignored, so every request set is written the same way,
        /// whereas QBFC builds the request set for the qbXML version and country edition given.
        /// </summary>
        public IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion) => new MsgSetRequest();

        public IMsgSetResponse DoRequests(IMsgSetRequest request) => new MsgSetResponse(Company.Answer(Session, ((MsgSetRequest)request).ToXml()));

        public Array QBXMLVersionsForSession => Company.Versions(Session).ToArray();

        public string GetCurrentCompanyFileName() => Session;
    }
}
