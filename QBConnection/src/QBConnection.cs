/*
 * Wraps the QBFC session manager in static members, so the rest of the program can query, add and
 * edit QuickBooks customers, vendors and transactions through one shared connection. OpenQBSession
 * creates the manager, connects and begins a session. It then calls DetermineCountry and
 * QBFCLatestVersion, which set the edition flags and the qbXML version that CreateMsgSetRequest
 * reads later. The data methods either open a session themselves and close it at the end, or
 * borrow an active one by raising OpenCount and lowering it afterwards; CloseQBSession tears down
 * only when OpenCount is at most one. Requests go out through CreateMsgSetResponse, and the reply
 * XML is loaded into the caller's XmlDocument or its first status is read. GrantAccess checks a
 * company file with a separate, local manager.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using QBFC7Lib;
using System.Runtime.InteropServices;
using ThreadHelper;

namespace QBConnection
{
    /// <summary>
    /// All members are static and the constructor is private, so all state lives in the static
    /// fields at the end of the class and is shared by every caller in the process.
    /// </summary>
    public sealed class QBConnection
    {
        /// <summary>
        /// Win32 FindWindowA in its ANSI form: returns the handle of a top-level window matching
        /// the given class name and/or title, or zero when none matches.
        /// </summary>
        [DllImport("User32", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr FindWindowA(string lpClassName, string lpWindowName);

        /// <summary>
        /// Passing null as the title makes the search match on class name alone. The handle is
        /// converted with ToInt32, and any non-zero value counts as found; IsQBRunningorOnline
        /// calls this with "MauiFrame".
        /// </summary>
        public static bool FindWin(String sApp)
        {
            return (FindWindowA(sApp,null).ToInt32() != 0);
        }

        private QBConnection()
        {

        }
        /// <summary>
        /// Sends any instance through the same static close path and then drops the shared manager
        /// reference.
        /// </summary>
        ~QBConnection()
        {
            CloseQBSession();
            gQBSessionManager = null;
        }
        /// <summary>
        /// Tears the shared session down only when OpenCount is zero or one. Example: a data method
        /// opens a fresh session (OpenCount goes from 0 to 1) and then calls this with 1, so the
        /// session ends and the count returns to 0. With a count of 2 the call does nothing at all,
        /// not even clearing bHasActiveSession.
        /// </summary>
        public static void CloseQBSession()
        {
            if (OpenCount <= 1)
            {
                try
                {
                    if (gQBSessionManager != null)
                    {
                        // EndSession comes before CloseConnection because the session runs on the
                        // open connection. An exception from either skips the rest of the try, but
                        // the finally block below still clears the shared state.
                        gQBSessionManager.EndSession();
                        WriteInfoToLog("EndSession success");

                        gQBSessionManager.CloseConnection();
                        WriteInfoToLog("Connection from AlteRo closed. Destructing Session Manager");
                    }
                    else
                    {
                        WriteInfoToLog(NO_SESSION);
                    }
                }
                catch (Exception ex)
                {
                    WriteInfoToLog(ex.ToString());
                }
                finally
                {
                    // Cleared even when EndSession or CloseConnection threw, so the data methods
                    // stop treating the manager as usable and the next OpenQBSession builds a new
                    // one.
                    bHasActiveSession = false;
                    if (gQBSessionManager != null)
                    {
                        if (OpenCount <= 1)
                        {
                            try
                            {
                                // FinalReleaseComObject drops the runtime wrapper's references to
                                // the COM manager. A failure here is ignored, because the
                                // reference is nulled and OpenCount is reset to zero in the
                                // finally either way.
                                Marshal.FinalReleaseComObject(gQBSessionManager);
                            }
                            catch
                            {

                            }
                            finally
                            {
                                gQBSessionManager = null;
                                OpenCount = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when there is no active session or the COM call throws. Callers that skip
        /// the null check fail at their first Append call. When both flags are set, UK wins over
        /// CA. The version comes from QBXML_MAJORVERSION and QBXML_MINORVERSION, which stay at 2.0
        /// until QBFCLatestVersion has run.
        /// </summary>
        public static IMsgSetRequest CreateMsgSetRequest()
        {
            IMsgSetRequest CreateMsgSetRequest = null;
            try
            {
                // bHasActiveSession turns true only after BeginSession succeeds in OpenQBSession,
                // so a manager that connected but never began a session also takes the NO_SESSION
                // branch and returns null.
                if ((gQBSessionManager != null) && (bHasActiveSession))
                {
                    // With neither flag set, the request is built for QB_COUNTRY. The flags come
                    // from DetermineCountry or GrantAccess, and the code only ever sets them to
                    // true.
                    if ((gbIsCanadian == false) && (gbIsUKInstance == false))
                    {
                        CreateMsgSetRequest = gQBSessionManager.CreateMsgSetRequest(
                                                                QB_COUNTRY,
                                                                QBXML_MAJORVERSION,
                                                                QBXML_MINORVERSION);
                    }
                    else
                    {
                        if (gbIsUKInstance == true)
                        {
                            CreateMsgSetRequest = gQBSessionManager.CreateMsgSetRequest(
                                                                    "UK",
                                                                    QBXML_MAJORVERSION,
                                                                    QBXML_MINORVERSION);
                        }
                        else
                        {
                            CreateMsgSetRequest = gQBSessionManager.CreateMsgSetRequest(
                                                                    "CA",
                                                                    QBXML_MAJORVERSION,
                                                                    QBXML_MINORVERSION);
                        }
                    }
                }
                else
                    WriteInfoToLog(NO_SESSION);
            }
            catch (Exception ex)
            {
                WriteInfoToLog(ex.ToString());
            }
            return CreateMsgSetRequest;
        }

        /// <summary>
        /// Sends RequestSet as given. A DoRequests failure is caught and passed to WriteErrorToLog,
        /// and null is returned, so callers must check the result before reading it.
        /// </summary>
        public static IMsgSetResponse CreateMsgSetResponse(IMsgSetRequest RequestSet, string sCall)
        {
            IMsgSetResponse CreateMsgSetResponse = null;
            try
            {
                if (gQBSessionManager != null && bHasActiveSession)
                {
                    try
                    {
                        CreateMsgSetResponse = gQBSessionManager.DoRequests(RequestSet);
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                }
                else
                    WriteInfoToLog(NO_SESSION);
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }
            return CreateMsgSetResponse;
        }

        /// <summary>
        /// Works like the two-argument overload but also requires RequestSet to be non-null, so a
        /// null from CreateMsgSetRequest returns null here instead of reaching DoRequests. Every
        /// data method in this class calls this overload.
        /// </summary>
        public static IMsgSetResponse CreateMsgSetResponse(IMsgSetRequest RequestSet)
        {
            IMsgSetResponse CreateMsgSetResponse = null;
            try
            {
                if (gQBSessionManager != null && RequestSet != null && bHasActiveSession)
                {
                    try
                    {
                        CreateMsgSetResponse = gQBSessionManager.DoRequests(RequestSet);
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                }
                else
                    WriteInfoToLog(NO_SESSION);
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }
            return CreateMsgSetResponse;
        }

        /// <summary>
        /// Scans the qbXML versions the session supports for the exact entries "CA2.0" and "UK2.0"
        /// and sets gbIsCanadian or gbIsUKInstance; both flags can end up set. Returns true only
        /// after the list was scanned without an exception, and a false result leaves the flags as
        /// they were. Example: {"1.0","2.0","CA2.0"} sets gbIsCanadian and returns true.
        /// </summary>
        public static bool DetermineCountry(bool bLogit)
        {
            bool bReturn = false;
            if (gQBSessionManager != null && bHasActiveSession)
            {
                Array QBXMLVersionArray;
                try
                {
                    // Read only while a session is active, because the list describes the session
                    // just begun.
                    QBXMLVersionArray = gQBSessionManager.QBXMLVersionsForSession;
                    if (QBXMLVersionArray != null)
                    {
                        if (QBXMLVersionArray.GetUpperBound(0) > 0)
                        {
                            try
                            {
                                int ct = QBXMLVersionArray.GetUpperBound(0);
                                // ct is the upper bound, so idx runs from 0 through ct inclusive;
                                // for three entries ct is 2.
                                for (int idx = 0; idx <= ct; idx++)
                                {
                                    String sCountryVersion = (String)QBXMLVersionArray.GetValue(idx);
                                    sCountryVersion.ToUpper().Trim();
                                    if ("CA2.0".Equals(sCountryVersion))
                                    {
                                        gbIsCanadian = true;
                                    }
                                    else if ("UK2.0".Equals(sCountryVersion))
                                    {
                                        gbIsUKInstance = true;
                                    }
                                }
                                bReturn = true;
                                // With bLogit set, the detected edition is reported. Canadian is
                                // checked before UK, so when both flags are set only the Canadian
                                // message is produced. OpenQBSession passes false.
                                if (bLogit == true)
                                    if (gbIsCanadian == true)
                                        WriteInfoToLog("Canadian QuickBooks Detected");
                                    else if (gbIsUKInstance == true)
                                        WriteInfoToLog("United Kingdom QuickBooks Detected");
                                    else
                                        WriteInfoToLog("US QuickBooks Detected");
                            }
                            catch (Exception ex)
                            {
                                WriteErrorToLog(ex.ToString());
                            }
                        }
                        else
                            ThreadHelper.ThreadHelper.WriteLogFileLine("QB Returned an array of 0 length, so assuming its US QB");

                    }
                    else
                        ThreadHelper.ThreadHelper.WriteLogFileLine("QB did not return an array.");
                }
                catch (Exception ex)
                {
                    WriteErrorToLog(ex.ToString());
                }
            }
            else
                WriteErrorToLog(NO_SESSION);
            return bReturn;
        }
        /// <summary>
        /// Returns false in every case, so any caller that asks it takes the local-file path and
        /// never selects ctRemoteQBOE through this method.
        /// </summary>
        public static bool IsQBOnlineMode()
        {
            return false;
        }

        /// <summary>
        /// Passes a throwaway string for the message argument, for callers that only need the
        /// result.
        /// </summary>
        public static bool OpenQBSession()
        {
            string sDummy = string.Empty;
            return OpenQBSession(ref sDummy);
        }

        /// <summary>
        /// Because IsQBOnlineMode is false, this is true exactly when a top-level window with class
        /// name "MauiFrame" exists.
        /// </summary>
        public static bool IsQBRunningorOnline()
        {
            return(IsQBOnlineMode() || FindWin("MauiFrame"));
        }

        /// <summary>
        /// Opens the shared session only when there is no manager or no active session. With a
        /// session already active it returns false without touching OpenCount, so false does not by
        /// itself mean that no session is available. Success needs the connection, BeginSession and
        /// both follow-up calls to complete, and OpenCount and bHasActiveSession change only after
        /// BeginSession succeeds.
        /// </summary>
        public static bool OpenQBSession(ref string sMessage)
        {
            bool bReturn = false;
            bool bWasSessionStarted = false;
            if (gQBSessionManager == null || bHasActiveSession == false)
            {
                WriteInfoToLog("Creating New Session Manager Instance");
                // A manager left without an active session is closed and released before it is
                // replaced.
                if (gQBSessionManager != null)
                    CloseQBSession();
                try
                {
                    // Each open builds a fresh manager; any previous one was closed and released
                    // by CloseQBSession above.
                    gQBSessionManager = new QBSessionManagerClass();
                    if (gQBSessionManager != null)
                    {
                        try
                        {
                            // The connection type is plain local by default, the launch-UI variant
                            // when the shared LaunchQBUI setting is on, and the remote type when
                            // online mode is reported, which overrides both. QB_APPID is converted
                            // to a string and passed to OpenConnection2 together with
                            // g_sApplicationName.
                            ENConnectionType OpenType = ENConnectionType.ctLocalQBD;
                            if (ThreadHelper.ThreadHelper.sharedSettings.LaunchQBUI == true)
                            {
                                OpenType = ENConnectionType.ctLocalQBDLaunchUI;
                            }

                            bool bisOnline = IsQBOnlineMode();
                            if (bisOnline)
                            {
                                OpenType = ENConnectionType.ctRemoteQBOE;
                            }

                            // Connect to QuickBooks and begin a session
                            gQBSessionManager.OpenConnection2(System.Convert.ToString(QB_APPID), g_sApplicationName, OpenType);
                            WriteInfoToLog("OpenConnection Success to AlteRo");

                            // omDontCare lets BeginSession accept the company file in whatever
                            // open mode it already has.
                            ENOpenMode OpenPref = ENOpenMode.omDontCare;

                            try
                            {
                                WriteInfoToLog("Attempting to BeginSession.");
                                // An empty QBWPath makes BeginSession below use the company file
                                // currently open in QuickBooks. When QuickBooks is also not
                                // running, the warning is written but BeginSession is still
                                // attempted, and its failure is handled by the catch.
                                String QBWFile = ThreadHelper.ThreadHelper.sharedSettings.QBWPath;
                                //If QB is NOT currently running, they really need to set the QBW path...
                                if (String.IsNullOrEmpty(QBWFile) == true)
                                {
                                    if (IsQBRunningorOnline() == false)
                                    {
                                        ThreadHelper.ThreadHelper.WriteLogFileLine("QB is not open with no QBW file setting!");
                                    }
                                }
                                if (bisOnline)
                                {
                                    gQBSessionManager.BeginSession(string.Empty, OpenPref);
                                }
                                else
                                {
                                    gQBSessionManager.BeginSession(QBWFile, OpenPref);
                                    // After a session on the open file, the file name is read back
                                    // and stored in the shared settings, so later sessions and log
                                    // lines name the same file.
                                    if (string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath) == true)
                                    {
                                        QBWFile = gQBSessionManager.GetCurrentCompanyFileName();
                                        ThreadHelper.ThreadHelper.sharedSettings.QBWPath = QBWFile;
                                    }
                                }
                                // CreateMsgSetRequest, CreateMsgSetResponse and DetermineCountry
                                // refuse to work until bHasActiveSession is true. The raised
                                // OpenCount is what lets CloseQBSession end this session later.
                                OpenCount++;
                                bWasSessionStarted = true;
                                bHasActiveSession = true;
                            }
                            catch(Exception ex)
                            {
                                WriteInfoToLog("BeginSession error - " + ex.ToString());
                                // The connection opened above is closed again, so a retry does not
                                // leave it open.
                                gQBSessionManager.CloseConnection();
                            }
                        }
                        catch(Exception ex)
                        {
                            WriteErrorToLog("OpenConnection error - " + ex.ToString());
                        }

                        // DetermineCountry must run before QBFCLatestVersion, which reads the
                        // edition flags to choose the country and the starting version of its
                        // HostQuery.
                        if (bWasSessionStarted == true)
                        {
                            try
                            {

                                DetermineCountry(false);
                                QBFCLatestVersion(ref gQBSessionManager, true);

                                // Both calls catch their own exceptions, so true is returned once
                                // they come back, even if version detection failed and the qbXML
                                // version kept its previous value.
                                bReturn = true;

                                if (string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath) == false)
                                    WriteInfoToLog("QBXML Session opened for QuickBooks Company File \"" + ThreadHelper.ThreadHelper.sharedSettings.QBWPath + "\".");
                                else
                                    WriteInfoToLog("QBXML Session opened for currently opened file.");
                            }
                            catch (Exception ex)
                            {
                                // On this path bHasActiveSession and OpenCount were already
                                // raised, so the session stays open although false is returned.
                                WriteInfoToLog("QuickBooks could not create a session. Error returned was " + ex.ToString());
                            }
                        }
                    }
                    else
                        WriteErrorToLog("Could not create the SessionManager object!");
                }
                catch (Exception ex)
                {
                    WriteErrorToLog(ex.ToString());
                }
            }
            else
            {
                ThreadHelper.ThreadHelper.WriteLogFileLine("OpenQBSession called, but there is already an active session.");
            }
            return bReturn;
        }


        /// <summary>
        /// Sends a HostQuery at the lowest version for the edition (US 1.0, CA or UK 2.0), takes
        /// the highest entry of SupportedQBXMLVersionList, and stores it in QBXML_MAJORVERSION and
        /// QBXML_MINORVERSION, capped at 7.0. Example: the list 2.0, 6.0, 8.0 gives 8.0, which is
        /// stored as 7 and 0. The returned string is the uncapped value, "8.0" in that example.
        /// </summary>
        public static String QBFCLatestVersion(ref QBSessionManager SessionManager, bool bLogit)
        {
            string strVersion = string.Empty;
            try
            {
                // dblControlVersion holds the highest value seen so far; starting it at 0.0 means
                // any first entry above zero is taken.
                double dblLatestVersion = 1.0;
                double dblControlVersion = 0.0;
                IMsgSetRequest msgSetRequest;
                // Built directly on SessionManager rather than through CreateMsgSetRequest, so it
                // does not depend on bHasActiveSession or on the current QBXML_MAJORVERSION and
                // QBXML_MINORVERSION.
                if ((gbIsCanadian == false) && (gbIsUKInstance == false))
                    msgSetRequest = SessionManager.CreateMsgSetRequest(
                                                            QB_COUNTRY,
                                                            1,
                                                            0);
                else
                {
                    if (gbIsUKInstance)
                    {
                        msgSetRequest = SessionManager.CreateMsgSetRequest(
                                                               "UK",
                                                               2,
                                                               0);
                    }
                    else
                    {
                        msgSetRequest = SessionManager.CreateMsgSetRequest(
                                                               "CA",
                                                               2,
                                                               0);
                    }
                }

                // The HostQuery is the only request, so its answer is at index 0 of ResponseList.
                // A null Detail makes the read of SupportedQBXMLVersionList throw into the outer
                // catch.
                msgSetRequest.AppendHostQueryRq();
                IMsgSetResponse msgSetResponse = SessionManager.DoRequests(msgSetRequest);
                IResponse response = msgSetResponse.ResponseList.GetAt(0);
                IHostRet hostRetType = (IHostRet)response.Detail;
                IBSTRList strList = hostRetType.SupportedQBXMLVersionList;
                // Keeps the numerically largest entry. Example: the list "1.0", "CA2.0", "6.0"
                // becomes 1.0, 2.0 and 6.0 after stripping, and strVersion ends as "6.0".
                for (int i = 0; i <= strList.Count - 1; i++)
                {
                    // StripVersion removes letters such as a country prefix before the conversion.
                    // An entry that still does not convert throws and ends the scan in the outer
                    // catch.
                    dblLatestVersion = Convert.ToDouble(StripVersion(strList.GetAt(i)));
                    if (dblLatestVersion > dblControlVersion)
                    {
                        dblControlVersion = dblLatestVersion;
                        strVersion = StripVersion(strList.GetAt(i));
                    }
                }
                if (string.IsNullOrEmpty(strVersion) == false)
                {
                    // Example: "6.1" splits into "6" and "1", which are stored as 6 and 1. These
                    // values are set only when some entry was taken; otherwise the previous values
                    // stay.
                    QBXML_MAJORVERSION = byte.Parse(strVersion.Split('.')[0]);
                    QBXML_MINORVERSION = byte.Parse(strVersion.Split('.')[1]);
                }

                // Example: 8.0 and 7.1 both become 7.0, while 6.1 is left as it is.
                if (QBXML_MAJORVERSION >= 7)
                {
                    QBXML_MAJORVERSION = 7;
                    QBXML_MINORVERSION = 0;
                }

                if (bLogit == true)
                    WriteInfoToLog("QBXML Version set to "
                                        + ((gbIsCanadian == true) ? "CA " : (gbIsUKInstance == true) ? "UK " :  string.Empty)
                                        + QBXML_MAJORVERSION.ToString() + "." + QBXML_MINORVERSION.ToString()
                                        + " for " + hostRetType.ProductName.GetValue() + " Version "
                                        + hostRetType.MajorVersion.GetValue() + "." + hostRetType.MinorVersion.GetValue());

                // The COM wrappers are released from the innermost object outward. Any failure is
                // ignored, so release problems cannot turn a found version into an error.
                try
                {
                    if (strList != null)
                    {
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(strList);
                        strList = null;
                    }
                    if (hostRetType != null)
                    {
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(hostRetType);
                        hostRetType = null;
                    }
                    if (response != null)
                    {
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(response);
                        response = null;
                    }
                    if (msgSetResponse != null)
                    {
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(msgSetResponse);
                        msgSetResponse = null;
                    }
                    if (msgSetRequest != null)
                    {
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(msgSetRequest);
                        msgSetRequest = null;
                    }
                }
                catch
                {

                }

                    // Normal exit. The return after the catch is reached only after an exception,
                    // with whatever strVersion held by then, which can be the empty string.
                    return strVersion;

            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }
            return strVersion;
        }

        /// <summary>
        /// Only the ASCII digits 0 to 9 count; other Unicode digits return false.
        /// </summary>
        public static bool IsDigit(char pChar)
        {
            return ("0123456789".IndexOf(pChar) >= 0);
        }

        /// <summary>
        /// Accepts period, comma and minus, which IsNumeric allows as separators.
        /// </summary>
        public static bool IsPointSymbol(char pChar)
        {
            return (".,-".IndexOf(pChar) >= 0);
        }

        public static bool IsNumeric(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;

            bool bNumeric = true;
            char[] sCharArray = str.ToCharArray();
            try
            {
                System.Convert.ToDouble(str);
            }
            catch
            {
                bNumeric = false;
            }
            if (bNumeric)
            {
                foreach (char sChr in sCharArray)
                {
                    if (!IsDigit(sChr) && !IsPointSymbol(sChr))
                    {
                        bNumeric = false;
                    }
                }
                if (bNumeric)
                {
                    // && binds tighter than ||, so this reads: the first character is neither a
                    // digit nor a sign, or the last character is not a digit.
                    if (!IsDigit(sCharArray[0]) && sCharArray[0] != '-' && sCharArray[0] != '+' || !IsDigit(sCharArray[sCharArray.Length - 1]))
                    {
                        bNumeric = false;
                    }
                }
            }
            return bNumeric;
        }

        public static string StripVersion(string sVersion)
        {
            //Leave only numbers and periods
            string sNewVersion = string.Empty;
            try
            {
                sVersion = sVersion.Trim();
                for (short i = 0; i < sVersion.Length; i++)
                {
                    if (IsNumeric(sVersion.Substring(i, 1)))
                    {
                        sNewVersion += sVersion.Substring(i, 1);
                    }
                    else
                        if (sVersion.Substring(i, 1) == ".")
                        {
                            sNewVersion += sVersion.Substring(i, 1);
                        }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }
            return sNewVersion;
        }

        #region Log functions

        public static void WriteInfoToLog(string sData)
        {
        }
        public static void WriteErrorToLog(string sData)
        {
        }

        #endregion
        /// <summary>
        /// Loads the qbXML reply of a vendor query into docVend and returns true when a reply
        /// arrived. The reply can still carry an error status, which the caller must read from the
        /// XML. sListName is treated as a ListID when isKey is true and as a full name otherwise.
        /// </summary>
        public static bool GetAVendor(ref XmlDocument docVend, string sListName, bool isKey)
        {
            bool bReturn = false;
            try
            {
                bool bCloseSession = false;
                // With no usable session, one is opened here and closed at the end. Otherwise
                // OpenCount is raised for the length of the call and lowered again below, so the
                // count ends as it started.
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    try
                    {
                        OpenQBSession();
                        // bCloseSession is set even when OpenQBSession returns false, since only
                        // an exception skips this line. The close at the end then runs on whatever
                        // state the failed open left behind.
                        bCloseSession = true;
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                }
                else
                {
                    OpenCount++;
                }
                if (gQBSessionManager != null && bHasActiveSession)
                {
                    IMsgSetRequest requestMsgSet = null;
                    try
                    {
                        requestMsgSet = CreateMsgSetRequest();
                        IVendorQuery VendQ = requestMsgSet.AppendVendorQueryRq();
                        if (isKey == false)
                        {
                            VendQ.ORVendorListQuery.FullNameList.Add(sListName);
                        }
                        else
                        {
                            VendQ.ORVendorListQuery.ListIDList.Add(sListName);
                        }
                        // roeContinue asks QuickBooks to keep processing later requests in the set
                        // after one fails, instead of stopping.
                        requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                    // When CreateMsgSetRequest returned null, the append above throws and is
                    // caught, so requestMsgSet stays null and nothing is sent.
                    if (requestMsgSet != null)
                    {
                        IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                        if (responseMsgSet != null)
                        {
                            // LoadXml replaces any content already in docVend. docVend must be a
                            // non-null document, or the exception lands in the outer catch.
                            docVend.LoadXml(responseMsgSet.ToXMLString());
                            bReturn = true;
                            // Only the response wrapper is released here.
                            if (Marshal.IsComObject(responseMsgSet)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(responseMsgSet);
                        }
                    }
                }
                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }

            return bReturn;
        }
        /// <summary>
        /// Follows the same flow as GetAVendor. IncludeRetElementList restricts each returned
        /// vendor to Balance and Name, so other fields are absent from docVend.
        /// </summary>
        public static bool GetAVendorBalance(ref XmlDocument docVend, string sListName, bool isKey)
        {
            bool bReturn = false;
            try
            {
                bool bCloseSession = false;
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    try
                    {
                        OpenQBSession();
                        bCloseSession = true;
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                }
                else
                {
                    OpenCount++;
                }
                if (gQBSessionManager != null && bHasActiveSession)
                {
                    IMsgSetRequest requestMsgSet = null;
                    try
                    {
                        requestMsgSet = CreateMsgSetRequest();
                        IVendorQuery VendQ = requestMsgSet.AppendVendorQueryRq();
                        VendQ.IncludeRetElementList.Add("Balance");
                        VendQ.IncludeRetElementList.Add("Name");
                        if (isKey == false)
                        {
                            VendQ.ORVendorListQuery.FullNameList.Add(sListName);
                        }
                        else
                        {
                            VendQ.ORVendorListQuery.ListIDList.Add(sListName);
                        }
                        requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                    if (requestMsgSet != null)
                    {
                        IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                        if (responseMsgSet != null)
                        {
                            docVend.LoadXml(responseMsgSet.ToXMLString());
                            bReturn = true;
                            if (Marshal.IsComObject(responseMsgSet)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(responseMsgSet);
                        }
                    }
                }
                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }

            return bReturn;
        }



        /// <summary>
        /// Sends an unfiltered vendor query, so every vendor comes back, limited to Name and
        /// ListID.
        /// </summary>
        public static bool GetAllVendors(ref XmlDocument docVends, bool bAnd)
        {
            bool bReturn = false;
            try
            {
                bool bCloseSession = false;
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    try
                    {
                        OpenQBSession();
                        bCloseSession = true;
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                }
                else
                {
                    OpenCount++;
                }
                if (gQBSessionManager != null && bHasActiveSession)
                {
                    IMsgSetRequest requestMsgSet = null;
                    try
                    {
                        requestMsgSet = CreateMsgSetRequest();
                        IVendorQuery VendQ = requestMsgSet.AppendVendorQueryRq();
                        VendQ.IncludeRetElementList.Add("Name");
                        VendQ.IncludeRetElementList.Add("ListID");
                        requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    }
                    catch (Exception ex)
                    {
                        WriteErrorToLog(ex.ToString());
                    }
                    if (requestMsgSet != null)
                    {
                        IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                        if (responseMsgSet != null)
                        {
                            // With bAnd set, the word "and" between spaces, in the listed
                            // capitalisations, is replaced in the raw reply with an escaped
                            // ampersand, so a parsed name "Smith and Sons" reads "Smith & Sons".
                            // The replacement runs over the whole XML string, not only over names.
                            // If the changed text fails to parse, the unchanged reply is loaded
                            // instead.
                            if (bAnd == true)
                            {
                                string sRtnString = responseMsgSet.ToXMLString();
                                try
                                {
                                    docVends.LoadXml(sRtnString.Replace(" and ", " &amp; ")
                                                    .Replace(" And ", " &amp; ")
                                                    .Replace(" AND ", " &amp; ")
                                                    .Replace(" And ", " &amp; ")
                                                    .Replace(" ANd ", " &amp; ")
                                                    .Replace(" AnD ", " &amp; ")
                                                    .Replace(" anD ", " &amp; ")
                                                    .Replace(" aND ", " &amp; "));
                                }
                                catch
                                {
                                    docVends.LoadXml(sRtnString);
                                }
                            }
                            else
                            {
                                docVends.LoadXml(responseMsgSet.ToXMLString());
                            }
                            bReturn = true;
                        }
                    }
                }
                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
            }
            return bReturn;
        }
        /// <summary>
        /// Unlike the vendor methods, the steps here are not guarded by null checks. A missing
        /// session or reply makes a call on null throw into the catch, which returns false.
        /// </summary>
        public static bool GetACustomer(ref XmlDocument docCust, string sListName, bool isKey)
        {
            bool bReturn = false;
            bool bCloseSession = false;
            try
            {
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    OpenQBSession();
                    bCloseSession = true;
                }
                else
                {
                    OpenCount++;
                }
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                ICustomerQuery Reqcust = requestMsgSet.AppendCustomerQueryRq();
                if (isKey == false)
                {
                    Reqcust.ORCustomerListQuery.FullNameList.Add(sListName);
                }
                else
                {
                    Reqcust.ORCustomerListQuery.ListIDList.Add(sListName);
                }
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                docCust.LoadXml(responseMsgSet.ToXMLString());
                if (docCust != null && docCust.DocumentElement != null)
                {
                    // lCtr counts the children three levels down (root, its first child, that
                    // node's first child), which in a single-query reply are the returned records.
                    // It only decides whether the pruning loop runs.
                    long lCtr = 0;
                    if (docCust.DocumentElement.HasChildNodes)
                    {
                        if (docCust.DocumentElement.FirstChild.HasChildNodes)
                        {
                            if (docCust.DocumentElement.FirstChild.FirstChild.HasChildNodes)
                            {
                                lCtr = docCust.DocumentElement.FirstChild.FirstChild.ChildNodes.Count;
                            }
                        }
                    }
                    if (lCtr > 0)
                    {
                        // Removes every record that has a direct ParentRef child, leaving only
                        // records without a parent. Removing a node during foreach would break the
                        // enumeration, so each pass removes at most one node and starts over, and
                        // the loop ends on a pass that removes nothing. Example: five records, two
                        // of them with ParentRef, take three passes.
                        while (true)
                        {
                            bool bRemoved = false;
                            foreach (XmlNode nde in docCust.DocumentElement.ChildNodes[0].ChildNodes[0].ChildNodes)
                            {
                                XmlNode child = nde;
                                // first of all search for the child
                                XmlNode todel = child.SelectSingleNode("ParentRef");
                                if (todel != null)
                                {
                                    child.ParentNode.RemoveChild(child);
                                    bRemoved = true;
                                    break;
                                }
                            }
                            if (bRemoved == false)
                                break;
                        }
                    }

                    bReturn = true;
                }
                else
                {
                    bReturn = false;
                    // docCust is passed by ref, so this also sets the caller's variable to null.
                    docCust = null;
                }
                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
                // A request that fails still closes the session opened above, or gives back the
                // count.
                if (bCloseSession) CloseQBSession(); else OpenCount--;
            }

            return bReturn;
        }

        /// <summary>
        /// Same as GetACustomer, with the reply limited to Balance and Name and then passed through
        /// the same pruning loop.
        /// </summary>
        public static bool GetACustomerBalance(ref XmlDocument docCust, string sListName, bool isKey)
        {
            bool bReturn = false;
            bool bCloseSession = false;
            try
            {
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    OpenQBSession();
                    bCloseSession = true;
                }
                else
                {
                    OpenCount++;
                }
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                ICustomerQuery Reqcust = requestMsgSet.AppendCustomerQueryRq();
                if (isKey == false)
                {
                    Reqcust.ORCustomerListQuery.FullNameList.Add(sListName);
                }
                else
                {
                    Reqcust.ORCustomerListQuery.ListIDList.Add(sListName);
                }
                Reqcust.IncludeRetElementList.Add("Balance");
                Reqcust.IncludeRetElementList.Add("Name");
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                docCust.LoadXml(responseMsgSet.ToXMLString());
                if (docCust != null && docCust.DocumentElement != null)
                {
                    long lCtr = 0;
                    if (docCust.DocumentElement.HasChildNodes)
                    {
                        if (docCust.DocumentElement.FirstChild.HasChildNodes)
                        {
                            if (docCust.DocumentElement.FirstChild.FirstChild.HasChildNodes)
                            {
                                lCtr = docCust.DocumentElement.FirstChild.FirstChild.ChildNodes.Count;
                            }
                        }
                    }
                    if (lCtr > 0)
                    {
                        while (true)
                        {
                            bool bRemoved = false;
                            foreach (XmlNode nde in docCust.DocumentElement.ChildNodes[0].ChildNodes[0].ChildNodes)
                            {
                                XmlNode child = nde;
                                // first of all search for the child
                                XmlNode todel = child.SelectSingleNode("ParentRef");
                                if (todel != null)
                                {
                                    child.ParentNode.RemoveChild(child);
                                    bRemoved = true;
                                    break;
                                }
                            }
                            if (bRemoved == false)
                                break;
                        }
                    }

                    bReturn = true;
                }
                else
                {
                    bReturn = false;
                    docCust = null;
                }
                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
                if (bCloseSession) CloseQBSession(); else OpenCount--;
            }

            return bReturn;
        }


        /// <summary>
        /// Unfiltered customer query limited to Name and ListID. It uses the same optional " and "
        /// replacement as GetAllVendors and the same removal of records that carry ParentRef.
        /// </summary>
        public static bool GetAllCustomers(ref XmlDocument docCusts, bool bAnd)
        {
            bool bReturn = false;
            bool bCloseSession = false;
            try
            {
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    OpenQBSession();
                    bCloseSession = true;
                }
                else
                {
                    OpenCount++;
                }
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                ICustomerQuery query = requestMsgSet.AppendCustomerQueryRq();
                query.IncludeRetElementList.Add("Name");
                query.IncludeRetElementList.Add("ListID");
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                // A null responseMsgSet makes ToXMLString throw into the catch, which closes or
                // gives back the session.
                if (bAnd == true)
                {
                    string sRtnString = responseMsgSet.ToXMLString();
                    try
                    {
                        docCusts.LoadXml(sRtnString  .Replace(" and ", " &amp; ")
                                                    .Replace(" And ", " &amp; ")
                                                    .Replace(" AND ", " &amp; ")
                                                    .Replace(" And ", " &amp; ")
                                                    .Replace(" ANd ", " &amp; ")
                                                    .Replace(" AnD ", " &amp; ")
                                                    .Replace(" anD ", " &amp; ")
                                                    .Replace(" aND ", " &amp; "));
                    }
                    catch
                    {
                        docCusts.LoadXml(sRtnString);
                    }
                }
                else
                {
                    docCusts.LoadXml(responseMsgSet.ToXMLString());
                }
                if (docCusts != null && docCusts.DocumentElement != null)
                {
                    long lCtr = 0;
                    if (docCusts.DocumentElement.HasChildNodes)
                    {
                        if (docCusts.DocumentElement.FirstChild.HasChildNodes)
                        {
                            if (docCusts.DocumentElement.FirstChild.FirstChild.HasChildNodes)
                            {
                                lCtr = docCusts.DocumentElement.FirstChild.FirstChild.ChildNodes.Count;
                            }
                        }
                    }
                    if (lCtr > 0)
                    {
                        while (true)
                        {
                            bool bRemoved = false;
                            foreach (XmlNode nde in docCusts.DocumentElement.ChildNodes[0].ChildNodes[0].ChildNodes)
                            {
                                XmlNode child = nde;
                                // first of all search for the child
                                XmlNode todel = child.SelectSingleNode("ParentRef");
                                if (todel != null)
                                {
                                    child.ParentNode.RemoveChild(child);
                                    bRemoved = true;
                                    break;
                                }
                            }
                            if (bRemoved == false)
                                break;
                        }
                    }
                    bReturn = true;
                }
                else
                {
                    bReturn = false;
                    docCusts = null;
                }

                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
                if (bCloseSession) CloseQBSession(); else OpenCount--;
            }

            return bReturn;
        }

        /// <summary>
        /// Asks for every purchase order whose entity is the vendor with ListID sListID, with line
        /// items included, and loads the whole reply into doc. True means a reply was loaded, not
        /// that any orders were found.
        /// </summary>
        public static bool GetAllPurchaseOrdersForVendor(ref XmlDocument doc, string sListID)
        {
            bool bReturn = false;
            bool bCloseSession = false;
            try
            {
                if (gQBSessionManager == null || bHasActiveSession == false)
                {
                    OpenQBSession();
                    bCloseSession = true;
                }
                else
                {
                    OpenCount++;
                }
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                IPurchaseOrderQuery query = requestMsgSet.AppendPurchaseOrderQueryRq();
                query.ORTxnQuery.TxnFilter.EntityFilter.OREntityFilter.ListIDList.Add(sListID);
                query.IncludeLineItems.SetValue(true);

                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                doc.LoadXml(responseMsgSet.ToXMLString());
                bReturn = true;
                if (bCloseSession)
                {
                    CloseQBSession();
                }
                else
                {
                    OpenCount--;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.ToString());
                if (bCloseSession) CloseQBSession(); else OpenCount--;
            }
            return bReturn;
        }

        /// <summary>
        /// With no flag set, returns false without touching the session. Otherwise it puts one
        /// request per set flag into a single message set, in the fixed order aging report,
        /// invoices, sales orders, sales receipts, estimates, and the replies appear in doc in the
        /// same order.
        /// </summary>
        public static bool GetAllReleventTypesOfArAndTxnForCustomer(ref XmlDocument doc, string sListID,
            bool bARData, bool bInvoices, bool bSalesOrders, bool bSalesReceipts, bool bEstimates)
        {
            bool bReturn = false;
            if (bInvoices || bSalesReceipts || bSalesOrders || bEstimates || bARData)
            {
                bool bCloseSession = false;
                try
                {
                    if (gQBSessionManager == null || bHasActiveSession == false)
                    {
                        OpenQBSession();
                        bCloseSession = true;
                    }
                    else
                    {
                        OpenCount++;
                    }
                    IMsgSetRequest requestMsgSet = CreateMsgSetRequest();

                    if (bARData)
                    {
                        // Requests an accounts-receivable aging detail report as of today,
                        // covering all transaction types, limited to receivable accounts and to
                        // this customer with its child entries.
                        IAgingReportQuery AgingReportQ = requestMsgSet.AppendAgingReportQueryRq();
                        AgingReportQ.AgingReportType.SetValue(ENAgingReportType.artARAgingDetail);
                        AgingReportQ.ReportEntityFilter.ORReportEntityFilter.ListIDWithChildren.SetValue(sListID);
                        AgingReportQ.ReportTxnTypeFilter.TxnTypeFilterList.Add(ENTxnTypeFilter.ttfAll);
                        AgingReportQ.ReportAgingAsOf.SetValue(ENReportAgingAsOf.raaoToday);
                        AgingReportQ.ReportAccountFilter.ORReportAccountFilter.AccountTypeFilter.SetValue(ENAccountTypeFilter.atfAccountsReceivable);
                    }

                    if (bInvoices)
                    {
                        IInvoiceQuery InvQ = requestMsgSet.AppendInvoiceQueryRq();
                        // ListIDWithChildren matches the customer and any entries below it in the
                        // customer list; line items are requested for each transaction type.
                        InvQ.ORInvoiceQuery.InvoiceFilter.EntityFilter.OREntityFilter.ListIDWithChildren.SetValue(sListID);
                        InvQ.IncludeLineItems.SetValue(true);
                    }

                    if (bSalesOrders)
                    {
                        ISalesOrderQuery query = requestMsgSet.AppendSalesOrderQueryRq();
                        query.ORTxnNoAccountQuery.TxnFilterNoAccount.EntityFilter.OREntityFilter.ListIDWithChildren.SetValue(sListID);
                        query.IncludeLineItems.SetValue(true);
                    }

                    if (bSalesReceipts)
                    {
                        ISalesReceiptQuery SalesReceiptsQ = requestMsgSet.AppendSalesReceiptQueryRq();
                        SalesReceiptsQ.ORTxnQuery.TxnFilter.EntityFilter.OREntityFilter.ListIDWithChildren.SetValue(sListID);
                        SalesReceiptsQ.IncludeLineItems.SetValue(true);
                    }

                    if (bEstimates)
                    {
                        IEstimateQuery estimateQ = requestMsgSet.AppendEstimateQueryRq();
                        estimateQ.ORTxnQuery.TxnFilter.EntityFilter.OREntityFilter.ListIDWithChildren.SetValue(sListID);
                        estimateQ.IncludeLineItems.SetValue(true);
                    }

                    // roeContinue keeps later requests running when an earlier one in the set
                    // fails, so doc can hold a mix of replies and error statuses.
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                    IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                    if (responseMsgSet != null)
                    {
                        doc.LoadXml(responseMsgSet.ToXMLString());
                        bReturn = true;
                    }
                    if (bCloseSession)
                    {
                        CloseQBSession();
                    }
                    else
                    {
                        OpenCount--;
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToLog(ex.ToString());
                    if (bCloseSession) CloseQBSession(); else OpenCount--;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Checks that a company file can be opened, using its own session manager so the shared
        /// session, OpenCount and bHasActiveSession are left alone. It can still change QBWPath,
        /// the edition flags and HasQBAccess. A blank sFile goes through the shared OpenQBSession
        /// and CloseQBSession instead, and sMsg is filled on the failure paths of the file branch.
        /// </summary>
        public static bool GrantAccess(string sFile, ref string sMsg, bool bIsOnline)
        {
            bool bReturn = false;
            if(sFile.Trim().Length > 0)
            {
                WriteInfoToLog("Acess Check Begin");

                WriteInfoToLog("Checking access to file " + sFile);
                
                // Online access skips the existence check, since there is no local file to look
                // for.
                if(bIsOnline || File.Exists(sFile))
                {
                    QBSessionManager SessionManager = null;
                    bool bSessionBegun = false;
                    try
                    {
                        WriteInfoToLog("File " + sFile + "exists.");


                        // Continues only when a QuickBooks main window exists; otherwise the else
                        // branch below sets sMsg and returns false at once.
                        if (IsQBRunningorOnline())
                        {
                            if(bIsOnline == false)
                            {
                                WriteInfoToLog("QuickBooks appears to be running.");
                            }
                            else
                            {
                                WriteInfoToLog("Online QuickBooks!");
                            }

                            // Create the session manager object
                            SessionManager = new QBSessionManagerClass();
                            ENConnectionType OpenType = ENConnectionType.ctLocalQBD;
                            if (ThreadHelper.ThreadHelper.sharedSettings.LaunchQBUI == true)
                            {
                                OpenType = ENConnectionType.ctLocalQBDLaunchUI;
                            }
                            if (bIsOnline)
                            {
                                OpenType = ENConnectionType.ctRemoteQBOE;
                            }

                            // Connect to QuickBooks and begin a session
                            SessionManager.OpenConnection2(System.Convert.ToString(QB_APPID), g_sApplicationName, OpenType);

                            try
                            {
                                // Set between OpenConnection2 and BeginSession so they apply to
                                // this session's authorization: read-write access, unattended mode
                                // required and personal data access required. A failure is
                                // ignored, and the session is still attempted.
                                SessionManager.QBAuthPreferences.PutIsReadOnly(false);
                                SessionManager.QBAuthPreferences.PutUnattendedModePref(ENUnattendedModePrefType.umpRequired);
                                SessionManager.QBAuthPreferences.PutPersonalDataPref(ENPersonalDataPrefType.pdpRequired);
                            }
                            catch
                            {

                            }

                            ENOpenMode OpenPref = ENOpenMode.omDontCare;

                            if (bIsOnline == false)
                            {
                                // The local path is lowercased and trimmed before it is passed to
                                // BeginSession.
                                SessionManager.BeginSession(sFile.ToLower().Trim(), OpenPref);
                            }
                            else
                            {
                                SessionManager.BeginSession(string.Empty, OpenPref);
                            }

                            // This flag is for the local manager, so the shared session's
                            // bHasActiveSession stays as it is. It is cleared after EndSession
                            // below.
                            bSessionBegun = true;

                            // Trace: for a local file with QBWPath empty, QBWPath becomes the name
                            // of the file just opened. When QBWPath was already set, or the access
                            // is online, it is set to the empty string.
                            if (bIsOnline == false && string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath))
                            {
                                ThreadHelper.ThreadHelper.sharedSettings.QBWPath = SessionManager.GetCurrentCompanyFileName();
                            }
                            else
                            {
                                ThreadHelper.ThreadHelper.sharedSettings.QBWPath = string.Empty;
                            }

                            if (string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath) == false)
                                WriteInfoToLog("QBXML Session opened for QuickBooks Company File \"" + ThreadHelper.ThreadHelper.sharedSettings.QBWPath + "\".");
                            else
                                WriteInfoToLog("QBXML Session opened for currently opened file.");

                            bReturn = true;
                        }
                        else
                        {
                            sMsg = "QuickBooks doesn't appear to be running. Please start QuickBooks and open the Company File you wish to use.";
                            WriteInfoToLog("Can't detect a running instance of QB, so aborting.");
                            // Returning here skips the HasQBAccess update and the closing log
                            // line. No manager was created, so nothing needs releasing.
                            return false;
                        }
                    }
                    catch(Exception ex)
                    {
                        sMsg = "QuickBooks returned:\n" + ex.Message;
                        WriteErrorToLog("QuickBooks could not create a session. Error returned was " + ex.ToString());
                        // A connection opened before the session failed is closed here, and the
                        // manager is released below.
                        if (!bSessionBegun)
                        {
                            try { SessionManager.CloseConnection(); } catch { }
                        }
                    }

                    // Runs the same edition scan as DetermineCountry on the local manager, setting
                    // gbIsCanadian or gbIsUKInstance for "CA2.0" or "UK2.0". It then ends the
                    // session before closing the connection.
                    if (SessionManager != null && bSessionBegun)
                    {
                        Array QBXMLVersionArray = SessionManager.QBXMLVersionsForSession;

                        int ct = QBXMLVersionArray.GetUpperBound(0);
                        for (int idx = 0; idx <= ct; idx++)
                        {
                            String sCountryVersion = (String)QBXMLVersionArray.GetValue(idx);
                            sCountryVersion.ToUpper().Trim();
                            if ("CA2.0".Equals(sCountryVersion))
                            {
                                gbIsCanadian = true;
                            }
                            else
                                if ("UK2.0".Equals(sCountryVersion))
                                {
                                    gbIsUKInstance = true;
                                }
                        }
                        try
                        {
                            SessionManager.EndSession();
                            bSessionBegun = false;
                            WriteInfoToLog("EndSession success");
                            SessionManager.CloseConnection();
                            WriteInfoToLog("Connection from AlteRo closed. Destructing Session Manager");
                        }
                        catch (Exception ex)
                        {
                            WriteErrorToLog(ex.ToString());
                        }
                    }

                    // Released whether or not the session began.
                    if (SessionManager != null)
                    {
                        if (Marshal.IsComObject(SessionManager)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(SessionManager);
                        SessionManager = null;
                    }
                }
                else
                {
                    sMsg = "The QuickBooks company file doesn't appear to exist.";
                    WriteErrorToLog("File " + sFile + " does not exist.");
                    bReturn = false;
                }

                WriteInfoToLog("Acess Check end");
            }
            else
            {
                // QBWPath takes sFile as given. When it is empty, OpenQBSession begins a session
                // on the file currently open in QuickBooks. The result is whether that shared open
                // succeeded, and the session is closed right away.
                ThreadHelper.ThreadHelper.sharedSettings.QBWPath = sFile;
                bReturn = OpenQBSession();
                CloseQBSession();
            }
            // Records the result in the shared settings on every path except the early return
            // above.
            ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess = bReturn;
            return bReturn;
        }

        /// <summary>
        /// A null or empty value clears the field with SetEmpty; any other value is cut to the
        /// field's maximum length. Example: a maximum of 41 and a 50-character value store the
        /// first 41 characters.
        /// </summary>
        private static void SetQBFieldVal(IQBStringType field, string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
                field.SetEmpty();
            else
            {
                int QBMaxLen = field.GetMaxLength();
                field.SetValue(sValue.Substring(0, Math.Min(QBMaxLen, sValue.Length)));
            }
        }

        /// <summary>
        /// Keys are matched without regard to case, unknown keys are ignored, and empty values are
        /// skipped. On success the new ListID is added to dict under "LISTID". HybridDictionary.Add
        /// fails if that exact key is already present, and the call then returns false.
        /// </summary>
        public static bool AddCustomer(HybridDictionary dict, ref string sMessage)
        {
            bool bReturn = false;

            bool bCloseSession = false;
            // The session is opened or borrowed before the try, and the close or release after the
            // try runs on both the normal and the failing path.
            if (gQBSessionManager == null || bHasActiveSession == false)
            {
                OpenQBSession();
                bCloseSession = true;
            }
            else
            {
                OpenCount++;
            }

            try
            {
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                ICustomerAdd custAdd = requestMsgSet.AppendCustomerAddRq();
                foreach (DictionaryEntry sField in dict)
                {
                    string sName = sField.Key.ToString();
                    // A null value makes ToString throw, which ends the request in the catch.
                    string sValue = sField.Value.ToString();

                    if (!string.IsNullOrEmpty(sValue))
                    {
                        switch (sName.ToUpper())
                        {
                            // Aliases map to the same field. If both are present, the one
                            // enumerated later overwrites the earlier value.
                            case "COMPANY":
                            case "COMPANYNAME":
                                SetQBFieldVal(custAdd.CompanyName, sValue);
                                break;
                            case "CONTACT":
                                SetQBFieldVal(custAdd.Contact, sValue);
                                // Contact is split only when its first space comes after index 2:
                                // FirstName gets everything before the last space and LastName
                                // everything after it. Example: "Mary Ann Lee" gives "Mary Ann"
                                // and "Lee", while "Al Lee" has its first space at index 2 and is
                                // stored only as Contact.
                                if (sValue.IndexOf(' ') > 2)
                                {
                                    SetQBFieldVal(custAdd.FirstName, sValue.Substring(0, sValue.LastIndexOf(' ')).Trim());
                                    SetQBFieldVal(custAdd.LastName, sValue.Substring(sValue.LastIndexOf(' ') + 1).Trim());
                                }
                                break;
                            case "ADDRESS1":
                            case "ADDR1":
                                SetQBFieldVal(custAdd.BillAddress.Addr1, sValue);
                                break;
                            case "ADDRESS2":
                            case "ADDR2":
                                SetQBFieldVal(custAdd.BillAddress.Addr2, sValue);
                                break;
                            case "ADDRESS3":
                            case "ADDR3":
                                SetQBFieldVal(custAdd.BillAddress.Addr3, sValue);
                                break;
                            case "ADDR4":
                                SetQBFieldVal(custAdd.BillAddress.Addr4, sValue);
                                break;
                            case "CITY":
                                SetQBFieldVal(custAdd.BillAddress.City, sValue);
                                break;
                            case "STATE":
                                SetQBFieldVal(custAdd.BillAddress.State, sValue);
                                break;
                            case "ZIP":
                            case "POSTALCODE":
                                SetQBFieldVal(custAdd.BillAddress.PostalCode, sValue);
                                break;
                            case "COUNTRY":
                                SetQBFieldVal(custAdd.BillAddress.Country, sValue);
                                break;
                            case "EMAIL":
                                SetQBFieldVal(custAdd.Email, sValue);
                                break;
                            case "PHONE2":
                            case "ALTPHONE":
                                SetQBFieldVal(custAdd.AltPhone, sValue);
                                break;
                            case "PHONE1":
                            case "PHONE":
                                SetQBFieldVal(custAdd.Phone, sValue);
                                break;
                            case "FAX":
                                SetQBFieldVal(custAdd.Fax, sValue);
                                break;
                        }
                    }//not empty
                }//foreach

                //Must have a unique Name

                setQBName(custAdd.CompanyName, custAdd.Contact, custAdd.Phone, custAdd.Name, true, true);

                // setQBName on the line above must run after the loop, because it builds Name from
                // the CompanyName, Contact and Phone values the loop set.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                string sRtnString = responseMsgSet.ToXMLString();
                // A StatusCode of 0 is success for the first and only request; any other code
                // returns its StatusMessage through sMessage. A null reply throws here and is
                // handled by the catch.
                bReturn = responseMsgSet.ResponseList.GetAt(0).StatusCode == 0;
                if (bReturn)
                {
                    ICustomerRet sRet = (ICustomerRet)responseMsgSet.ResponseList.GetAt(0).Detail;
                    dict.Add("LISTID", sRet.ListID.GetValue());
                    if (Marshal.IsComObject(sRet)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(sRet);
                    sRet = null;
                }
                else
                {
                    sMessage = responseMsgSet.ResponseList.GetAt(0).StatusMessage;
                }
                if (requestMsgSet != null)
                {
                    if (Marshal.IsComObject(requestMsgSet)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(requestMsgSet);
                    requestMsgSet = null;
                }
                if (responseMsgSet != null)
                {
                    if (Marshal.IsComObject(responseMsgSet)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(responseMsgSet);
                    requestMsgSet = null;
                }
                if (custAdd != null)
                {
                    if (Marshal.IsComObject(custAdd)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(custAdd);
                    custAdd = null;
                }
            }
            catch (Exception ex)
            {
                // A request that can't be made or answered returns false with the reason, and the
                // session is still closed or given back below.
                bReturn = false;
                sMessage = ex.Message;
                WriteErrorToLog(ex.ToString());
            }
            if (bCloseSession)
            {
                CloseQBSession();
            }
            else
            {
                OpenCount--;
            }
            return bReturn;
        }

        /// <summary>
        /// Unlike AddCustomer, empty values are not skipped: SetQBFieldVal clears the field with
        /// SetEmpty, so an empty entry in dict asks QuickBooks to blank that field. LISTID and
        /// EDITSEQUENCE select the record and the version being changed. On success, the record's
        /// new EditSequence comes back through sNewEditSeq for use in the next edit of the same
        /// record.
        /// </summary>
        public static bool EditCustomer(HybridDictionary dict, ref string sNewEditSeq, ref string sMessage)
        {
            // Starts as true but is overwritten on every path below.
            bool bReturn = true;

            bool bCloseSession = false;
            if (gQBSessionManager == null || bHasActiveSession == false)
            {
                OpenQBSession();
                bCloseSession = true;
            }
            else
            {
                OpenCount++;
            }
            try
            {
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                ICustomerMod custMod = requestMsgSet.AppendCustomerModRq();
                foreach (DictionaryEntry sField in dict)
                {
                    string sName = sField.Key.ToString();
                    string sValue = sField.Value.ToString();

                    // Unknown keys match no case and are ignored.
                    switch (sName.ToUpper())
                    {
                        case "LISTID":
                            custMod.ListID.SetValue(sValue);
                            break;
                        case "EDITSEQUENCE":
                            custMod.EditSequence.SetValue(sValue);
                            break;
                        case "COMPANY":
                        case "COMPANYNAME":
                            SetQBFieldVal(custMod.CompanyName, sValue);
                            break;
                        case "CONTACT":
                            SetQBFieldVal(custMod.Contact, sValue);
                            if (sValue.IndexOf(' ') > 2)
                            {
                                SetQBFieldVal(custMod.FirstName, sValue.Substring(0, sValue.LastIndexOf(' ')).Trim());
                                SetQBFieldVal(custMod.LastName, sValue.Substring(sValue.LastIndexOf(' ') + 1).Trim());
                            }
                            break;
                        case "ADDRESS1":
                        case "ADDR1":
                            SetQBFieldVal(custMod.BillAddress.Addr1, sValue);
                            break;
                        case "ADDRESS2":
                        case "ADDR2":
                            SetQBFieldVal(custMod.BillAddress.Addr2, sValue);
                            break;
                        case "ADDRESS3":
                        case "ADDR3":
                            SetQBFieldVal(custMod.BillAddress.Addr3, sValue);
                            break;
                        case "ADDR4":
                            SetQBFieldVal(custMod.BillAddress.Addr4, sValue);
                            break;
                        case "CITY":
                            SetQBFieldVal(custMod.BillAddress.City, sValue);
                            break;
                        case "STATE":
                            SetQBFieldVal(custMod.BillAddress.State, sValue);
                            break;
                        case "ZIP":
                        case "POSTALCODE":
                            SetQBFieldVal(custMod.BillAddress.PostalCode, sValue);
                            break;
                        case "COUNTRY":
                            SetQBFieldVal(custMod.BillAddress.Country, sValue);
                            break;
                        case "EMAIL":
                            SetQBFieldVal(custMod.Email, sValue);
                            break;
                        case "PHONE2":
                        case "ALTPHONE":
                            SetQBFieldVal(custMod.AltPhone, sValue);
                            break;
                        case "PHONE1":
                        case "PHONE":
                            SetQBFieldVal(custMod.Phone, sValue);
                            break;
                        case "FAX":
                            SetQBFieldVal(custMod.Fax, sValue);
                            break;
                    }
                }//foreach

                //Must have a unique Name
                setQBName(custMod.CompanyName, custMod.Contact, custMod.Phone, custMod.Name, false, true);

                // With isNew false, setQBName rebuilds Name only when this edit set CompanyName or
                // Contact; otherwise Name is not set on the request.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                string sRtnString = responseMsgSet.ToXMLString();
                bReturn = responseMsgSet.ResponseList.GetAt(0).StatusCode == 0;
                if (bReturn)
                {
                    ICustomerRet sRet = (ICustomerRet)responseMsgSet.ResponseList.GetAt(0).Detail;
                    sNewEditSeq = sRet.EditSequence.GetValue();
                }
                else
                {
                    sMessage = responseMsgSet.ResponseList.GetAt(0).StatusMessage;
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                sMessage = ex.Message;
                WriteErrorToLog(ex.ToString());
            }
            if (bCloseSession)
            {
                CloseQBSession();
            }
            else
            {
                OpenCount--;
            }
            return bReturn;
        }

        /// <summary>
        /// Builds the record's Name from fields already set on the request, so it must be called
        /// after them. Examples: Company "Acme" with Contact "Jo Lee" gives "Acme (Jo Lee)" for a
        /// customer and "Acme {Jo Lee}" for a vendor. Contact "Jo Lee" with Phone "12345" and no
        /// company gives "Jo Lee (12345)". The result goes through SetQBFieldVal, so it is cut to
        /// Name's maximum length.
        /// </summary>
        private static void setQBName(IQBStringType Company, IQBStringType Contact, IQBStringType Phone, IQBStringType Name, bool isNew, bool isCustomer)
        {
            //Limited to the maximum length of the Name field.
            //Format it as
            //  Company (Contact)
            // or
            //  Contact (Phone)

            if (Company.IsSet() || Contact.IsSet() || isNew)
			{
				// isCustomer picks the delimiters: parentheses for customers, braces for vendors.
				string sLeftParen = isCustomer ? " (" : " {";
                string sRightParen = isCustomer ? ")" : "}";

                if (Company.IsSet())
				{
					string sName = Company.GetValue();
					if (Contact.IsSet())
						sName = sName + sLeftParen + Contact.GetValue() + sRightParen;

					SetQBFieldVal(Name, sName);

				}
				else
					if (Contact.IsSet())
					{
						string sName = Contact.GetValue();
						if (Phone.IsSet())
							sName = sName + sLeftParen + Phone.GetValue() + sRightParen;

						SetQBFieldVal(Name, sName);
					}
					else
					{
						//Has to be a new one and no company or contact name.
						string sName = System.Guid.NewGuid().ToString("N");
						
						// The GUID in "N" format is 32 hexadecimal digits with no hyphens, which
						// gives a new record without a company or contact a Name that is unlikely
						// to clash.
						SetQBFieldVal(Name, sName);
					}
			}
        }

        /// <summary>
        /// Follows the same flow and key aliases as AddCustomer. The address is written to
        /// VendorAddress, Name is built with braces, and on success the new ListID is added to dict
        /// under "LISTID".
        /// </summary>
        public static bool AddVendor(HybridDictionary dict, ref string sMessage)
        {
            bool bReturn = false;
            bool bCloseSession = false;
            if (gQBSessionManager == null || bHasActiveSession == false)
            {
                OpenQBSession();
                bCloseSession = true;
            }
            else
            {
                OpenCount++;
            }
            try
            {
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                IVendorAdd vendAdd = requestMsgSet.AppendVendorAddRq();

                foreach (DictionaryEntry sField in dict)
                {
                    string sName = sField.Key.ToString();
                    string sValue = sField.Value.ToString();

                    if (!string.IsNullOrEmpty(sValue))
                    {
                        switch (sName.ToUpper())
                        {
                            case "COMPANY":
                            case "COMPANYNAME":
                                SetQBFieldVal(vendAdd.CompanyName, sValue);
                                break;
                            case "CONTACT":
                                SetQBFieldVal(vendAdd.Contact, sValue);
                                if (sValue.IndexOf(' ') > 2)
                                {
                                    SetQBFieldVal(vendAdd.FirstName, sValue.Substring(0, sValue.LastIndexOf(' ')).Trim());
                                    SetQBFieldVal(vendAdd.LastName, sValue.Substring(sValue.LastIndexOf(' ') + 1).Trim());
                                }
                                break;
                            case "ADDRESS1":
                            case "ADDR1":
                                SetQBFieldVal(vendAdd.VendorAddress.Addr1, sValue);
                                break;
                            case "ADDRESS2":
                            case "ADDR2":
                                SetQBFieldVal(vendAdd.VendorAddress.Addr2, sValue);
                                break;
                            case "ADDRESS3":
                            case "ADDR3":
                                SetQBFieldVal(vendAdd.VendorAddress.Addr3, sValue);
                                break;
                            case "ADDR4":
                                SetQBFieldVal(vendAdd.VendorAddress.Addr4, sValue);
                                break;
                            case "CITY":
                                SetQBFieldVal(vendAdd.VendorAddress.City, sValue);
                                break;
                            case "STATE":
                                SetQBFieldVal(vendAdd.VendorAddress.State, sValue);
                                break;
                            case "ZIP":
                            case "POSTALCODE":
                                SetQBFieldVal(vendAdd.VendorAddress.PostalCode, sValue);
                                break;
                            case "COUNTRY":
                                SetQBFieldVal(vendAdd.VendorAddress.Country, sValue);
                                break;
                            case "EMAIL":
                                SetQBFieldVal(vendAdd.Email, sValue);
                                break;
                            case "PHONE2":
                            case "ALTPHONE":
                                SetQBFieldVal(vendAdd.AltPhone, sValue);
                                break;
                            case "PHONE1":
                            case "PHONE":
                                SetQBFieldVal(vendAdd.Phone, sValue);
                                break;
                            case "FAX":
                                SetQBFieldVal(vendAdd.Fax, sValue);
                                break;
                        }
                    }//not empty
                }//foreach

                //Must have a unique Name
                setQBName(vendAdd.CompanyName, vendAdd.Contact, vendAdd.Phone, vendAdd.Name, true, false);

                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                bReturn = responseMsgSet.ResponseList.GetAt(0).StatusCode == 0;
                if (bReturn)
                {
                    IVendorRet sRet = (IVendorRet)responseMsgSet.ResponseList.GetAt(0).Detail;
                    // HybridDictionary.Add throws if "LISTID" is already present. The catch then
                    // returns false with that exception's message.
                    dict.Add("LISTID", sRet.ListID.GetValue());
                }
                else
                {
                    sMessage = responseMsgSet.ResponseList.GetAt(0).StatusMessage;
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                sMessage = ex.Message;
                WriteErrorToLog(ex.ToString());
            }
            if (bCloseSession)
            {
                CloseQBSession();
            }
            else
            {
                OpenCount--;
            }
            return bReturn;
        }

        /// <summary>
        /// Mirrors EditCustomer for vendors: empty values clear fields, LISTID and EDITSEQUENCE
        /// select the record and version, and the new EditSequence comes back through sNewEditSeq.
        /// </summary>
        public static bool EditVendor(HybridDictionary dict, ref string sNewEditSeq, ref string sMessage)
        {
            bool bReturn = true;

            bool bCloseSession = false;
            if (gQBSessionManager == null || bHasActiveSession == false)
            {
                OpenQBSession();
                bCloseSession = true;
            }
            else
            {
                OpenCount++;
            }
            try
            {
                IMsgSetRequest requestMsgSet = CreateMsgSetRequest();
                IVendorMod vendMod = requestMsgSet.AppendVendorModRq();

                foreach (DictionaryEntry sField in dict)
                {
                    string sName = sField.Key.ToString();
                    string sValue = sField.Value.ToString();

                    // Unknown keys match no case and are ignored.
                    switch (sName.ToUpper())
                    {
                        case "LISTID":
                            vendMod.ListID.SetValue(sValue);
                            break;
                        case "EDITSEQUENCE":
                            vendMod.EditSequence.SetValue(sValue);
                            break;
                        case "COMPANYNAME":
                        case "COMPANY":
                            SetQBFieldVal(vendMod.CompanyName, sValue);
                            break;
                        case "CONTACT":
                            SetQBFieldVal(vendMod.Contact, sValue);
                            if (sValue.IndexOf(' ') > 2)
                            {
                                SetQBFieldVal(vendMod.FirstName, sValue.Substring(0, sValue.LastIndexOf(' ')).Trim());
                                SetQBFieldVal(vendMod.LastName, sValue.Substring(sValue.LastIndexOf(' ') + 1).Trim());
                            }
                            break;
                        case "ADDRESS1":
                        case "ADDR1":
                            SetQBFieldVal(vendMod.VendorAddress.Addr1, sValue);
                            break;
                        case "ADDRESS2":
                        case "ADDR2":
                            SetQBFieldVal(vendMod.VendorAddress.Addr2, sValue);
                            break;
                        case "ADDRESS3":
                        case "ADDR3":
                            SetQBFieldVal(vendMod.VendorAddress.Addr3, sValue);
                            break;
                        case "ADDR4":
                            SetQBFieldVal(vendMod.VendorAddress.Addr4, sValue);
                            break;
                        case "CITY":
                            SetQBFieldVal(vendMod.VendorAddress.City, sValue);
                            break;
                        case "STATE":
                            SetQBFieldVal(vendMod.VendorAddress.State, sValue);
                            break;
                        case "ZIP":
                        case "POSTALCODE":
                            SetQBFieldVal(vendMod.VendorAddress.PostalCode, sValue);
                            break;
                        case "COUNTRY":
                            SetQBFieldVal(vendMod.VendorAddress.Country, sValue);
                            break;
                        case "EMAIL":
                            SetQBFieldVal(vendMod.Email, sValue);
                            break;
                        case "PHONE2":
                        case "ALTPHONE":
                            SetQBFieldVal(vendMod.AltPhone, sValue);
                            break;
                        case "PHONE1":
                        case "PHONE":
                            SetQBFieldVal(vendMod.Phone, sValue);
                            break;
                        case "FAX":
                            SetQBFieldVal(vendMod.Fax, sValue);
                            break;
                    }
                }//foreach
                //Must have a unique Name
                setQBName(vendMod.CompanyName, vendMod.Contact, vendMod.Phone, vendMod.Name, false, false);

                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet = CreateMsgSetResponse(requestMsgSet);
                bReturn = responseMsgSet.ResponseList.GetAt(0).StatusCode == 0;
                if (bReturn)
                {
                    IVendorRet sRet = (IVendorRet)responseMsgSet.ResponseList.GetAt(0).Detail;
                    sNewEditSeq = sRet.EditSequence.GetValue();
                }
                else
                {
                    sMessage = responseMsgSet.ResponseList.GetAt(0).StatusMessage;
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                sMessage = ex.Message;
                WriteErrorToLog(ex.ToString());
            }
            if (bCloseSession)
            {
                CloseQBSession();
            }
            else
            {
                OpenCount--;
            }
            return bReturn;
        }

        #region global constants

        /// <summary>
        /// CreateMsgSetRequest reads this version pair. QBFCLatestVersion overwrites both bytes,
        /// and since they are public static, any code can change them between calls.
        /// </summary>
        public static byte QBXML_MAJORVERSION = 2;

        public static byte QBXML_MINORVERSION = 0;

        /// <summary>
        /// Passed to OpenConnection2 as a string application ID, along with g_sApplicationName.
        /// </summary>
        public const int QB_APPID = 61391679;
        public const string g_sApplicationName = "AlteRo";
        public const string QB_COUNTRY = "US";
        public const string QB_ISONLINEMODE = "ONLINE";
        public const string QB_ONLINEENABLED = "OnlineEnabled";
        /// <summary>
        /// Text passed to the log calls when a method finds no manager or no active session.
        /// </summary>
        public const string NO_SESSION = "Session Manager is not instantiated.";
        #endregion

        #region member variables
        /// <summary>
        /// The one shared manager. It is null when no session has been created and after
        /// CloseQBSession has released it.
        /// </summary>
        public static QBSessionManager gQBSessionManager;
        /// <summary>
        /// True from a successful BeginSession in OpenQBSession until CloseQBSession runs its
        /// finally block. The data methods check it together with gQBSessionManager.
        /// </summary>
        public static bool bHasActiveSession = false;
        /// <summary>
        /// Set to true only by DetermineCountry and GrantAccess and never reset in this class, so
        /// an edition once detected carries over to later sessions.
        /// </summary>
        public static bool gbIsCanadian = false;
        public static bool gbIsUKInstance = false;
        /// <summary>
        /// Raised by a successful OpenQBSession and by each data method that borrows an active
        /// session. It is lowered when the borrower finishes and reset to 0 when CloseQBSession
        /// releases the manager.
        /// </summary>
        public static int OpenCount = 0;
        #endregion

    }

}
