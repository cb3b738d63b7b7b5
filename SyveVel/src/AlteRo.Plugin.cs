/*
 * Hosts a GoldMine plugin user control that compares the current GoldMine contact with a
 * QuickBooks customer or vendor and pushes chosen field values either way. On load it checks the
 * QuickBooks SDK registration, the master-user and setup state, and a license file or trial
 * period, and it stops at the first failure. Only after these pass does it subscribe to GoldMine
 * record-change and shutdown events and check QuickBooks access, which decides whether the compare
 * tab is shown. Each record change starts a thread that runs CompareContact under a lock. The Sync
 * button gathers each field's direction into two dictionaries, reshapes the QuickBooks address
 * block, writes each side and refreshes the GoldMine record, reading settings from the shared
 * settings object held by ThreadHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using GoldMine;

using GMConnection;

using QBConnection;

using QBIntShared;

using ThreadHelper;

namespace SyveVel
{
	public partial class AlteRo : System.Windows.Forms.UserControl
	{
		#region QBStuff
		// Added this for use of the down arrow key
		[System.Runtime.InteropServices.DllImport("User32.dll",CharSet=System.Runtime.InteropServices.CharSet.Auto,CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi)]
		public static extern Int16 GetAsyncKeyState(System.Windows.Forms.Keys vKey);

		[System.Runtime.InteropServices.DllImport("User32.dll",CharSet=System.Runtime.InteropServices.CharSet.Auto,CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi)]
		public static extern Int16 GetAsyncKeyState(int vKey);

		#endregion

		bool bInittingCombos = false;

		/// <summary>
		/// GoldMine event sources, created by initGMObjects during load and set back to null by
		/// destructGMObjects. They stay null if load stops at an earlier check.
		/// </summary>
		GoldMine.RecObj GMRec = null;
		GoldMine.GMSystemEvents GMSys = null;

		string sCurrentQBID = string.Empty;
		bool bCurrentIsCustomer = true;

		// Added to control response to active tab changing
		System.Windows.Forms.TabPage currentTab = null;

		/// <summary>
		/// Account number of the newest record reported by GMRec_RecordObjectHasChanged. It is
		/// written on the GoldMine event thread and read by each compare thread once that thread
		/// holds compareLock.
		/// </summary>
		string gCurAccNo = string.Empty;
		string sCurGMRecID = string.Empty;

		/// <summary>
		/// Refers only to the thread started by the latest record change. Earlier threads keep
		/// running and are no longer referenced here.
		/// </summary>
		System.Threading.Thread compareThread = null;
		/// <summary>
		/// Private lock object, so only one CompareContact runs at a time and no outside code can
		/// take the same lock.
		/// </summary>
		readonly object compareLock = new object();

		void ThreadedCompareContact()
		{
			// One thread at a time reads the newest record and queues its compare, so the last
			// compare queued is for the record GoldMine shows now.
			lock (compareLock)
				CompareContact(gCurAccNo);
		}

		#region Designer Stuff
		/// <summary>
		/// Backing delegate for TabChanged, which stays null until a handler subscribes.
		/// </summary>
		private ChangedTab changedTabHandler;
		private System.Windows.Forms.TabControl tabPrimary;
		private System.Windows.Forms.TabPage tabPageSetup;
		private System.Windows.Forms.TabPage tabPageCompare;
		private global::CompareField.CompareFieldControl cmpCompany;
		private System.Windows.Forms.Panel pnlCompare;
		private System.Windows.Forms.Label label4;
		private global::CompareField.CompareFieldControl cmpContact;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label7;
		private global::CompareField.CompareFieldControl cmpAltPhone;
		private System.Windows.Forms.Label label6;
		private global::CompareField.CompareFieldControl cmpPhone;
		private System.Windows.Forms.Label label13;
		private global::CompareField.CompareFieldControl cmpPC;
		private System.Windows.Forms.Label label12;
		private global::CompareField.CompareFieldControl cmpState;
		private System.Windows.Forms.Label label11;
		private global::CompareField.CompareFieldControl cmpCity;
		private System.Windows.Forms.Label label10;
		private global::CompareField.CompareFieldControl cmpAdd3;
		private System.Windows.Forms.Label label9;
		private global::CompareField.CompareFieldControl cmpAdd2;
		private System.Windows.Forms.Label label8;
		private global::CompareField.CompareFieldControl cmpAdd1;
		private System.Windows.Forms.Label label14;
		private global::CompareField.CompareFieldControl cmpCountry;
		private System.Windows.Forms.GroupBox grpQB;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Button btnSync;
		private System.Windows.Forms.Panel panelNoQB;
		private System.Windows.Forms.Label lblNoCanWorkie;
		private System.Windows.Forms.TextBox txtQBWFile;
		private System.Windows.Forms.Button btnQBW;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.GroupBox grpOptions;
		private System.Windows.Forms.ComboBox cmb90Days;
		private System.Windows.Forms.ComboBox cmb60Days;
		private System.Windows.Forms.ComboBox cmb30Days;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Panel panelSettings;
		private System.Windows.Forms.CheckBox chkLaunchQBUI;
		private System.Windows.Forms.CheckBox chkSyncEstimatesAsHistory;
		private System.Windows.Forms.Button btnGrantAccess;
		private System.Windows.Forms.ComboBox cmbBalance;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label5;
		private global::CompareField.CompareFieldControl cmpEmail;
		private System.Windows.Forms.ComboBox cmbAgingCurrent;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox cmbOver90;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label lblCompFax;
		private global::CompareField.CompareFieldControl cmpFax;
		private System.Windows.Forms.Panel pnlLoadingMessage;
		private System.Windows.Forms.Label lblLoadingMessage;
		private System.Windows.Forms.Panel pnlSyncToQB;
		private System.Windows.Forms.Label lblGMFax;
		private System.Windows.Forms.Label lblGMEmail;
		private System.Windows.Forms.Label lblGMCountry;
		private System.Windows.Forms.Label lblGMZip;
		private System.Windows.Forms.Label lblGMState;
		private System.Windows.Forms.Label lblGMCity;
		private System.Windows.Forms.Label lblGMAddress3;
		private System.Windows.Forms.Label lblGMAddress2;
		private System.Windows.Forms.Label lblGMAddress1;
		private System.Windows.Forms.Label lblGMPhone2;
		private System.Windows.Forms.Label lblGMPhone1;
		private System.Windows.Forms.Label lblGMContact;
		private System.Windows.Forms.Label lblGMCompany;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.RadioButton rdSyncAsVendor;
		private System.Windows.Forms.RadioButton rdSyncAsCustomer;
		private System.Windows.Forms.ComboBox cmbVendorList;
		private System.Windows.Forms.ComboBox cmbQBCustomerList;
		private System.Windows.Forms.Button btnSyncToQB;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.CheckBox chkPOToHistory;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.TextBox txtCustomerAutoValue;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.ComboBox cmbAutoSyncMap;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.TextBox txtVendorAutoValue;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox chkShowToolTips;
		private System.Windows.Forms.GroupBox grpHist;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblTxnsState;
		private System.Windows.Forms.Panel pnlSyncButtons;
		private System.Windows.Forms.GroupBox grpLicense;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.CheckBox chkQBInvoices;
		private System.Windows.Forms.CheckBox chkSOHist;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button btnSyncAllTrans;
		private System.Windows.Forms.Panel panelSyncStatus;
		private System.Windows.Forms.CheckBox chkSalesReceipts;
		private System.Windows.Forms.ComboBox cmbSOsTo;
		private System.Windows.Forms.ComboBox cmbEstTo;
		private System.Windows.Forms.CheckBox chkClearTxnsOnSync;
		#endregion

		#region Plugin functions

        public AlteRo()
		{
			InitializeComponent();
		}

		~AlteRo()
		{
		}

		/// <summary>
		/// Called when the plugin is torn down. It closes the shared QuickBooks session before
		/// dropping the GoldMine event subscriptions.
		/// </summary>
		public void GMOnDestruct()
		{
			// Close any open QuickBooks connections
			QBConnection.QBConnection.CloseQBSession();

			// Release all GoldMine object variables to be tidy
			destructGMObjects();
		}
		#endregion

		#region License Functions
		/// <summary>
		/// Returns true if the plugin may run and fills lblLicense with trial or license text. On
		/// false, FailedReason holds the cause. The license file is looked for beside the calling
		/// assembly, and without it the trial dates in SharedSettings decide.
		/// </summary>
		private bool CheckLicense(ref string FailedReason)
		{
			SharedSettings myPluginSettings = new SharedSettings();
			string sDllDir = Assembly.GetCallingAssembly().Location;
			// Keeps the directory part including its trailing separator, so C:\Plugins\x.dll
			// becomes C:\Plugins\ and the file name can be appended.
			sDllDir = sDllDir.Substring(0,sDllDir.LastIndexOfAny(new char[] {'\\','/'}) + 1);
			sDllDir += "license.xml";

			if (!File.Exists(sDllDir))
			{
				DateTime TrialEndDate = myPluginSettings.TrialEndDate;

				// 1/1/1900 marks an unset trial. The first run with no license file starts a trial
				// ending one calendar month from now and records the check time.
				if (TrialEndDate == Convert.ToDateTime("1/1/1900"))
				{
					TrialEndDate = DateTime.Now.AddMonths(1);
					myPluginSettings.TrialEndDate = TrialEndDate;
					myPluginSettings.LastChecked = DateTime.Now;
					this.lblLicense.Text = "There are 30 days left in your trial period.";
					return true;
				}
				// Fails if the trial end has passed, or if the stored last check time is later
				// than now, as happens when the system clock is set back after a check.
				if (TrialEndDate < DateTime.Now || myPluginSettings.LastChecked > DateTime.Now)
				{
					FailedReason = "Expired license";
					return false;
				}
				myPluginSettings.LastChecked = DateTime.Now;
				// Days is the whole-day part only, so 2 days and 20 hours left shows as 2.
				System.TimeSpan ts = myPluginSettings.TrialEndDate - myPluginSettings.LastChecked;
				this.lblLicense.Text = "There are " + ts.Days.ToString() + " days left in your trial.";
				return true;
			}

			QBIntShared.Licensing myLicenses = new Licensing();
			QBIntShared.Licensing.LicenseData myLicense = myLicenses.ReadLicense(sDllDir);

			if (myLicense == null)
			{
				FailedReason = "License data does not exist";
				return false;
			}
			// Accepts only product names starting with "AlteRo 1." in any letter case: "ALTERO
			// 1.2" passes and "AlteRo 2.0" fails.
			if (!myLicense.ProductName.StartsWith("AlteRo 1.", StringComparison.InvariantCultureIgnoreCase))
			{
				FailedReason = "License is for a different version or product.";
				return false;
			}

			// A valid license resets both trial dates to the unset marker, so a later run without
			// the file goes through the first-run trial branch.
			DateTime resetDate = Convert.ToDateTime("1/1/1900");
			myPluginSettings.TrialEndDate = resetDate;
			myPluginSettings.LastChecked = resetDate;

			this.lblLicense.Text = "Licensed to";
			if (!string.IsNullOrEmpty(myLicense.Company))
			{
				this.lblLicense.Text += "\n" + myLicense.Company;
			}
			if (!string.IsNullOrEmpty(myLicense.Contact))
			{
				this.lblLicense.Text += "\n" + myLicense.Contact;
			}
			// A single Replace pass turns "a  b" into "a b", but three spaces only become two.
			this.lblLicense.Text = this.lblLicense.Text.Replace("  ", " ");
			// Counts of 9999 or more are shown as a site license instead of a number.
			if (myLicense.LicenseCount < 9999)
			{
				this.lblLicense.Text += "\nLicense Count: ";
				this.lblLicense.Text += myLicense.LicenseCount.ToString();
			}
			else
			{
				this.lblLicense.Text += "\nSite License";
			}

			if (myLicense.TieToGMLicense)
			{
				XmlDocument xDoc = new System.Xml.XmlDocument();
				// The &SysInfo macro returns XML. The data element named License, two element
				// levels below the root, holds the GoldMine license string compared below.
				xDoc.LoadXml(GoldMineCalls.GetMacro("&SysInfo"));
				XmlNode node = xDoc.SelectSingleNode("*/*/data[@name='License']");

				bool bGMInvalidLic = false;

				// GMLicense may list several licenses separated by CRLF, and blank lines are
				// dropped.
				string[] licenses = myLicense.GMLicense.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				for (int lcnt = 0; lcnt < licenses.Length; lcnt++)
				{
					string compLicense = licenses[lcnt];

					// A stored license matches either exactly ignoring case, or on everything
					// after its first character with case respected. For example, X123 matches
					// Y123.
					if (compLicense.Equals(node.InnerText,StringComparison.InvariantCultureIgnoreCase))
					{
						bGMInvalidLic = true;
						break;
					}
					if (compLicense.Length > 1 && compLicense.Substring(1).Equals(node.InnerText.Substring(1)))
					{
						bGMInvalidLic = true;
						break;
					}
				}
				// bGMInvalidLic is true only when some listed license matched. With no match, or
				// an empty list, the check fails.
				if (bGMInvalidLic == false)
				{
					FailedReason = "License doesn't match the GoldMine licenses.";
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Form Functions
		/// <summary>
		/// Shows the sync status panel only for a master user who has a QuickBooks file path and
		/// granted access, and who has at least one thing to sync: a balance field, an aging field
		/// or a transaction history type.
		/// </summary>
		private void SetSyncPanelVisible()
		{
			bool ourIsMaster = GoldMineCalls.IsMaster();
            this.panelSyncStatus.Visible = ourIsMaster && !string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath) && ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess &&
				((!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.BalanceField) || HasAgingMappings()) || HasTxnSyncSet());
		}

		/// <summary>
		/// Runs the start-up checks in order and returns at the first failure, showing panelNoQB
		/// and disabling the whole control. initGMObjects and the later setup run only when every
		/// check passes, so otherwise no GoldMine events are hooked.
		/// </summary>
		private void AlteRo_Load(object sender, System.EventArgs e)
		{
			bool ourIsMaster = GoldMineCalls.IsMaster();
			this.progressBar1.Visible = false;

			// Runs before the checks, so the sync panel state is set even when loading stops
			// early.
			SetSyncPanelVisible();

			// First off, try to find our QBFC dll
			string sSearch = ThreadHelper.ThreadHelper.ReadRegistry(@"HKEY_CLASSES_ROOT\QBFC7.QBSessionManager\CLSID",string.Empty);
			// An empty result means no CLSID was read for the QuickBooks session manager class.
			if (string.IsNullOrEmpty(sSearch))
			{
				this.panelNoQB.Visible = true;
				this.Enabled = false;
				return;
			}
			// Non-master users can go on only when the file path and access are already stored.
			// Master users continue so they can do the setup.
			if ((string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath) || !ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess) && !ourIsMaster)
			{
				this.lblNoCanWorkie.Text = "The QuickBooks Integration cannot be used because you are not a master user and the application has not been set up.";
				this.panelNoQB.Visible = true;
				this.Enabled = false;
				return;
			}
			
			// Second, try to read our license file
			string sFailedReason = string.Empty;
			if (!CheckLicense(ref sFailedReason))
			{
				this.lblNoCanWorkie.Text = "Your trial has expired or your license is invalid.\n\nPlease contact Prireno or your AlteRo reseller to purchase or replace licenses.";
				if (!string.IsNullOrEmpty(sFailedReason))
				{
					this.lblNoCanWorkie.Text += "\n\nReason returned was:\n" + sFailedReason;
				}
				this.panelNoQB.Visible = true;
				this.Enabled = false;
				return;
			}
			
			// Third, initialize all of our GoldMine stuff
			initGMObjects();

			// Now, lets connect to our QuickBooks and hopefully grab our customers or vendors
			CheckQBAccess(false);
			
			buildGMFieldsCombos();
			SetTT();
			txtQBWFile.Text = ThreadHelper.ThreadHelper.sharedSettings.QBWPath;
			this.chkLaunchQBUI.Checked = ThreadHelper.ThreadHelper.sharedSettings.LaunchQBUI;
			this.chkSyncEstimatesAsHistory.Checked = ThreadHelper.ThreadHelper.sharedSettings.SyncEstimates;
			chkQBInvoices.Checked = ThreadHelper.ThreadHelper.sharedSettings.SyncInvoicesAsHistory;
			chkPOToHistory.Checked = ThreadHelper.ThreadHelper.sharedSettings.SyncPOsAsHistory;
			chkSOHist.Checked = ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrders;
			chkSalesReceipts.Checked = ThreadHelper.ThreadHelper.sharedSettings.SyncSalesReceiptsAsHistory;
			this.txtCustomerAutoValue.Text = ThreadHelper.ThreadHelper.sharedSettings.CustomerMapValues;
			this.txtVendorAutoValue.Text = ThreadHelper.ThreadHelper.sharedSettings.VendorMapValues;
			this.cmbEstTo.SelectedIndex = ThreadHelper.ThreadHelper.sharedSettings.SyncEstimatesAs;
			this.cmbSOsTo.SelectedIndex = ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrdersAs;
			chkClearTxnsOnSync.Checked = ThreadHelper.ThreadHelper.sharedSettings.ClearAllonTxnSync;
			// Only master users may change these settings. The chained assignment gives every
			// listed control the same Enabled value.
			chkClearTxnsOnSync.Enabled = txtCustomerAutoValue.Enabled = txtVendorAutoValue.Enabled = chkQBInvoices.Enabled = chkSalesReceipts.Enabled = chkSOHist.Enabled = chkPOToHistory.Enabled = btnQBW.Enabled = txtQBWFile.Enabled = chkLaunchQBUI.Enabled = chkSyncEstimatesAsHistory.Enabled = ourIsMaster;

			// Each target combo is usable only when its checkbox is both checked and enabled, so
			// for non-master users it stays disabled.
			cmbEstTo.Enabled = this.chkSyncEstimatesAsHistory.Checked && this.chkSyncEstimatesAsHistory.Enabled;
			cmbSOsTo.Enabled = this.chkSOHist.Checked && this.chkSOHist.Enabled;

			// This can only turn the button off: an already disabled Grant Access button stays
			// disabled even for a master user.
			if (this.btnGrantAccess.Enabled)
			{
				this.btnGrantAccess.Enabled = ourIsMaster;
			}
		}
		#endregion

		#region GoldMine Callbacks
		public event ChangedTab TabChanged
		{
			// Synchronized accessors lock on this instance while combining or removing delegates.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				changedTabHandler+=value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				changedTabHandler-=value;
			}
		}

		/// <summary>
		/// Raises TabChanged. With no subscribers the delegate is null, and the empty catch
		/// swallows the resulting exception as well as any exception thrown by a handler.
		/// </summary>
		protected virtual void tabChanged(int iPage)
		{
			try
			{
				changedTabHandler(iPage);
			}
			catch
			{}
		}

		/// <summary>
		/// Same unsubscribing as GMOnDestruct, but without closing the QuickBooks session.
		/// </summary>
		private void GMSys_GoldMineShutDown()
		{
			destructGMObjects();
		}

		/// <summary>
		/// Creates the record and system event sources and subscribes to them. destructGMObjects
		/// removes exactly these two subscriptions.
		/// </summary>
		private void initGMObjects()
		{
			GMRec = new GoldMine.RecObj();
			GMRec.RecordObjectHasChanged += GMRec_RecordObjectHasChanged;
			GMSys = new GoldMine.GMSystemEvents();
			GMSys.GoldMineShutDown += GMSys_GoldMineShutDown;
		}

		/// <summary>
		/// The null checks let this run twice, for example on GoldMine shutdown and again in
		/// GMOnDestruct.
		/// </summary>
		private void destructGMObjects()
		{
			if (GMRec != null)
				GMRec.RecordObjectHasChanged -= GMRec_RecordObjectHasChanged;
			if (GMSys != null)
				GMSys.GoldMineShutDown -= GMSys_GoldMineShutDown;
			GMRec = null;
			GMSys = null;
		}
		
		/// <summary>
		/// Each record change starts a new thread to compare the record, without waiting for or
		/// stopping the previous one. The threads take turns, and each compares the newest record
		/// in gCurAccNo, which may be newer than the one that started it.
		/// </summary>
		void GMRec_RecordObjectHasChanged(string sCurrentRecord)
		{
			// Any exception from creating or starting the thread is swallowed, and gCurAccNo keeps
			// the new value for the next compare.
			try
			{
				// Set before the thread starts, so the new thread, or one already waiting on the
				// lock, compares this record.
				gCurAccNo = sCurrentRecord;
			
				compareThread = new Thread(new ThreadStart(ThreadedCompareContact));
				compareThread.Start();
				return;
			}
			catch {}
		}
		#endregion

		#region Changing Functions
		/// <summary>
		/// Returns whether QuickBooks access is granted. Without stored access it removes the
		/// compare tab and calls GrantAccess with the stored file path, and it shows the failure
		/// reason only when showMessage is true.
		/// </summary>
		private bool CheckQBAccess(bool showMessage)
		{
			// Check our current auth status
			if (!ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess)
			{
				this.tabPrimary.TabPages.Remove(this.tabPageCompare);
				string sQuickbooksPath = ThreadHelper.ThreadHelper.sharedSettings.QBWPath;
				string sFailedReason = string.Empty;
				if (QBConnection.QBConnection.GrantAccess(sQuickbooksPath, ref sFailedReason, false) == false)
				{
					if (showMessage)
					{
						MessageBox.Show(sFailedReason);
					}
					return false;
				}
			}


			// If we have access, make sure our compare tab is showing
			if (ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess && !this.tabPrimary.TabPages.Contains(this.tabPageCompare))
			{
				// Access is read again from shared settings after GrantAccess, and the Contains
				// test keeps the tab from being added twice.
				this.tabPrimary.TabPages.Add(this.tabPageCompare);
			}

			return ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess;
		}
		#endregion

		#region Helper Functions
		/// <summary>
		/// Decides which side receives one field's value. With no forced direction it follows the
		/// control's direction: Left adds LeftValue to dictToLeft under sLeftField, and Right adds
		/// RightValue to dictToRight. A null dictionary skips that side. HybridDictionary.Add
		/// throws on a key already present, so each field name must be passed once per dictionary.
		/// </summary>
		void AddValToDictForSync(HybridDictionary dictToLeft, HybridDictionary dictToRight, global::CompareField.CompareFieldControl cmp, string sLeftField, string sRightField)
		{
			if (cmp.ForcedDirection == CompareField.Direction.None)
			{
				if (cmp.direction == CompareField.Direction.Left && dictToLeft != null)
				{
					dictToLeft.Add(sLeftField, cmp.LeftValue);
				}
				else if (cmp.direction == CompareField.Direction.Right && dictToRight != null)
				{
					dictToRight.Add(sRightField, cmp.RightValue);
				}
			}
			else
			{
				// A forced direction copies the opposite side's value, and only when the values
				// differ and the key is non-empty. Forced Left with left "A" and right "B" adds
				// "B" under sLeftField; with both "A" nothing is added.
				if (cmp.ForcedDirection == CompareField.Direction.Left && cmp.LeftValue != cmp.RightValue && !string.IsNullOrEmpty(sLeftField) && dictToLeft != null)
				{
					dictToLeft.Add(sLeftField, cmp.RightValue);
				}
				else if (cmp.ForcedDirection == CompareField.Direction.Right && cmp.LeftValue != cmp.RightValue && !string.IsNullOrEmpty(sRightField) && dictToRight != null)
				{
					dictToRight.Add(sRightField, cmp.LeftValue);
				}
			}
		}

		/// <summary>
		/// Rebuilds QuickBooks ADDR1 to ADDR4 as company, contact, street 1 and street 2 whenever a
		/// name or street line is being sent. Values not being sent are taken from the QuickBooks
		/// side of the compare controls. Empty lines are filled by shifting the lines below them
		/// up, and city, state and postal code are untouched.
		/// </summary>
		void buildQBStyleAddressBlock(HybridDictionary dictToQB)
		{
			if (dictToQB.Contains("COMPANYNAME") || dictToQB.Contains("CONTACT") || dictToQB.Contains("ADDR1") || dictToQB.Contains("ADDR2") || dictToQB.Contains("ADDR3"))
			{
				string qbCompany = dictToQB.Contains("COMPANYNAME") ? dictToQB["COMPANYNAME"].ToString() : this.cmpCompany.RightValue;
				string qbContact =  dictToQB.Contains("CONTACT") ? dictToQB["CONTACT"].ToString() : this.cmpContact.RightValue;
				string qbAdd1 = dictToQB.Contains("ADDR1") ? dictToQB["ADDR1"].ToString() : this.cmpAdd1.RightValue;
				string qbAdd2 = dictToQB.Contains("ADDR2") ? dictToQB["ADDR2"].ToString() : this.cmpAdd2.RightValue;
				string qbAdd3;
				int lmt = 0;
				// With no company, every line moves up one place and ADDR3 becomes the last line.
				// Company "", contact "Ann", add1 "1 Main" and add2 "" give ADDR1 "Ann", ADDR2 "1
				// Main", and ADDR3 and ADDR4 empty.
				if (string.IsNullOrEmpty(qbCompany))
				{
					qbCompany = qbContact;
					qbContact = qbAdd1;
					qbAdd1 = qbAdd2;
					qbAdd2 = dictToQB.Contains("ADDR3") ? dictToQB["ADDR3"].ToString() : this.cmpAdd3.RightValue;
					lmt = 0;
					// Each loop shifts up again while its line is still empty. lmt caps the passes
					// so that all-empty input ends as empty strings instead of looping forever.
					while (string.IsNullOrEmpty(qbCompany))
					{
						lmt++;
						if (lmt > 4)
							break;
						qbCompany = qbContact;
						qbContact = qbAdd1;
						qbAdd1 = qbAdd2;
						qbAdd2 = string.Empty;
					}
					lmt = 0;
					while (string.IsNullOrEmpty(qbContact))
					{
						lmt++;
						if (lmt > 3)
							break;
						qbContact = qbAdd1;
						qbAdd1 = qbAdd2;
						qbAdd2 = string.Empty;
					}
					if (string.IsNullOrEmpty(qbAdd1))
					{
						qbAdd1 = qbAdd2;
						qbAdd2 = string.Empty;
					}
				}
				else if (string.IsNullOrEmpty(qbContact))
				{
					qbContact = qbAdd1;
					qbAdd1 = qbAdd2;
					qbAdd2 = dictToQB.Contains("ADDR3") ? dictToQB["ADDR3"].ToString() : this.cmpAdd3.RightValue;
					lmt = 0;
					while (string.IsNullOrEmpty(qbContact))
					{
						lmt++;
						if (lmt > 3)
							break;
						qbContact = qbAdd1;
						qbAdd1 = qbAdd2;
						qbAdd2 = string.Empty;
					}
					if (string.IsNullOrEmpty(qbAdd1))
					{
						qbAdd1 = qbAdd2;
						qbAdd2 = string.Empty;
					}
				}
				// These loops also run after either branch above. The contact loop keeps lmt from
				// the company loop without resetting it, so how many passes it gets depends on how
				// many shifts the company loop made.
				lmt = 0;
				while (string.IsNullOrEmpty(qbCompany))
				{
					lmt++;
					if (lmt > 4)
						break;
					qbCompany = qbContact;
					qbContact = qbAdd1;
					qbAdd1 = qbAdd2;
					qbAdd2 = string.Empty;
				}
				while (string.IsNullOrEmpty(qbContact))
				{
					lmt++;
					if (lmt > 3)
						break;
					qbContact = qbAdd1;
					qbAdd1 = qbAdd2;
					qbAdd2 = string.Empty;
				}
				lmt = 0;
				if (string.IsNullOrEmpty(qbAdd1))
				{
					qbAdd1 = qbAdd2;
					qbAdd2 = string.Empty;
				}
				
				// ADDR4 gets whatever remains in the last slot.
				qbAdd3 = qbAdd2;

				// Existing keys are overwritten and missing ones are added, so ADDR1 to ADDR4 end
				// up holding the name block instead of the street values first put there.
				if (dictToQB.Contains("ADDR1"))
				{
					dictToQB["ADDR1"] = qbCompany;
				}
				else
				{
					dictToQB.Add("ADDR1", qbCompany);
				}
				if (dictToQB.Contains("ADDR2"))
				{
					dictToQB["ADDR2"] = qbContact;
				}
				else
				{
					dictToQB.Add("ADDR2", qbContact);
				}
				if (dictToQB.Contains("ADDR3"))
				{
					dictToQB["ADDR3"] = qbAdd1;
				}
				else
				{
					dictToQB.Add("ADDR3", qbAdd1);
				}
				if (dictToQB.Contains("ADDR4"))
				{
					dictToQB["ADDR4"] = qbAdd3;
				}
				else
				{
					dictToQB.Add("ADDR4", qbAdd3);
				}
			}
		}

		/// <summary>
		/// When only one of the company name and contact is being sent, this adds the other from
		/// the QuickBooks side if it is non-empty. If both or neither are present, nothing changes.
		/// </summary>
		void updateQBListName(HybridDictionary dictToQB)
		{
			if (dictToQB.Contains("COMPANYNAME") && !dictToQB.Contains("CONTACT"))
			{
				if (!string.IsNullOrEmpty(this.cmpContact.RightValue))
				{
					dictToQB.Add("CONTACT", this.cmpContact.RightValue);
				}
			}
			else if (!dictToQB.Contains("COMPANYNAME") && dictToQB.Contains("CONTACT"))
			{
				if (!string.IsNullOrEmpty(this.cmpCompany.RightValue))
				{
					dictToQB.Add("COMPANYNAME", this.cmpCompany.RightValue);
				}
			}
		}
		#endregion

		/// <summary>
		/// Collects each compare control's direction into a GoldMine-bound and a QuickBooks-bound
		/// dictionary, with GoldMine field names on the left and QuickBooks names on the right,
		/// then writes each side that has entries.
		/// </summary>
		private void btnSync_Click(object sender, System.EventArgs e)
		{
			HybridDictionary dictToGM = new HybridDictionary();
			HybridDictionary dictToQB = new HybridDictionary();

			// Add all of the fields up
			AddValToDictForSync(dictToGM, dictToQB, this.cmpContact, "CONTACT", "CONTACT");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpCompany, "COMPANY", "COMPANYNAME");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpPhone, "PHONE1", "PHONE");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpAltPhone, "PHONE2", "ALTPHONE");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpFax, "FAX", "FAX");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpAdd1, "ADDRESS1", "ADDR1");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpAdd2, "ADDRESS2", "ADDR2");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpAdd3, "ADDRESS3", "ADDR3");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpCity, "CITY", "CITY");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpState, "STATE", "STATE");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpPC, "ZIP", "POSTALCODE");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpCountry, "COUNTRY", "COUNTRY");
			AddValToDictForSync(dictToGM, dictToQB, this.cmpEmail, "EMAIL", "EMAIL");

			// Write our changes to QuickBooks
			if (dictToQB.Count > 0)
			{
				// ListID and EditSequence are added only after the count check, so they never
				// count as changes on their own. The contact control supplies the identifiers of
				// the QuickBooks record being edited.
				dictToQB.Add("ListID", this.cmpContact.QBListID);
				dictToQB.Add("EditSequence", this.cmpContact.QBEditSequence);

				// Address reshaping runs before updateQBListName, so it sees only the name fields
				// chosen for sending and fills the rest from the QuickBooks side itself.
				buildQBStyleAddressBlock(dictToQB);
				updateQBListName(dictToQB);

				// IsCustomer picks EditCustomer or EditVendor. A failure reason is shown in a
				// GoldMine message box, and the GoldMine write below still happens.
				if (this.cmpContact.IsCustomer)
				{
					string sAccess = string.Empty;
					string sFailedReason = string.Empty;
					if (!QBConnection.QBConnection.EditCustomer(dictToQB, ref sAccess, ref sFailedReason))
					{
						GoldMineCalls.GMMsgBox(sFailedReason, MessageBoxButtons.OK);
					}
				}
				else
				{
					string sAccess = string.Empty;
					string sFailedReason = string.Empty;
					if (!QBConnection.QBConnection.EditVendor(dictToQB, ref sAccess, ref sFailedReason))
					{
						GoldMineCalls.GMMsgBox(sFailedReason, MessageBoxButtons.OK);
					}
				}
			}
			if (dictToGM.Count > 0)
			{
				// RECID tells WriteContact which GoldMine record to update.
				dictToGM.Add("RECID", this.cmpContact.GMC1RecID);
				GoldMineCalls.WriteContact(dictToGM);
			}

			// Runs whether or not anything was written, so the shown record is reloaded after
			// every click.
			GoldMineCalls.RecObjRefresh();
		}

		/// <summary>
		/// True if any transaction type is set to sync into history.
		/// </summary>
		private bool HasTxnSyncSet()
		{
			return ThreadHelper.ThreadHelper.sharedSettings.SyncEstimates || ThreadHelper.ThreadHelper.sharedSettings.SyncInvoicesAsHistory || ThreadHelper.ThreadHelper.sharedSettings.SyncPOsAsHistory || ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrders || ThreadHelper.ThreadHelper.sharedSettings.SyncSalesReceiptsAsHistory;
		}

		/// <summary>
		/// True if any aging bucket field is mapped. The current, 1-to-30, 31-to-60 and 61-to-90
		/// fields are tested together and the over-90 field on its own, which gives the same result
		/// as testing all five.
		/// </summary>
		private bool HasAgingMappings()
		{
			return (!(string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField) && string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field) && string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field) && 
				string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field))) || !string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field);
		}
	}
}
