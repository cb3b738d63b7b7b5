using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using QBConnection;
using QBIntShared;
using GMConnection;
using CompareField;

namespace SyveVel
{
	public partial class AlteRo : UserControl
	{
		/// <summary>
		/// Builds both tabs; the compare, loading and no-QuickBooks panels start hidden. Sync
		/// button overlaps progress bar.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.tabPrimary = new System.Windows.Forms.TabControl();
			this.tabPageSetup = new System.Windows.Forms.TabPage();
			this.panelSettings = new System.Windows.Forms.Panel();
			this.grpLicense = new System.Windows.Forms.GroupBox();
			this.lblLicense = new System.Windows.Forms.Label();
			this.grpHist = new System.Windows.Forms.GroupBox();
			this.cmbSOsTo = new System.Windows.Forms.ComboBox();
			this.cmbEstTo = new System.Windows.Forms.ComboBox();
			this.chkSalesReceipts = new System.Windows.Forms.CheckBox();
			this.chkSOHist = new System.Windows.Forms.CheckBox();
			this.chkQBInvoices = new System.Windows.Forms.CheckBox();
			this.chkPOToHistory = new System.Windows.Forms.CheckBox();
			this.chkSyncEstimatesAsHistory = new System.Windows.Forms.CheckBox();
			this.chkShowToolTips = new System.Windows.Forms.CheckBox();
			this.grpQB = new System.Windows.Forms.GroupBox();
			this.btnGrantAccess = new System.Windows.Forms.Button();
			this.chkLaunchQBUI = new System.Windows.Forms.CheckBox();
			this.btnQBW = new System.Windows.Forms.Button();
			this.txtQBWFile = new System.Windows.Forms.TextBox();
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.label39 = new System.Windows.Forms.Label();
			this.txtVendorAutoValue = new System.Windows.Forms.TextBox();
			this.label40 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.txtCustomerAutoValue = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.cmbAutoSyncMap = new System.Windows.Forms.ComboBox();
			this.label36 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.cmbOver90 = new System.Windows.Forms.ComboBox();
			this.label21 = new System.Windows.Forms.Label();
			this.cmbAgingCurrent = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cmbBalance = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.cmb90Days = new System.Windows.Forms.ComboBox();
			this.cmb60Days = new System.Windows.Forms.ComboBox();
			this.cmb30Days = new System.Windows.Forms.ComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.tabPageCompare = new System.Windows.Forms.TabPage();
			this.pnlLoadingMessage = new System.Windows.Forms.Panel();
			this.lblLoadingMessage = new System.Windows.Forms.Label();
			this.pnlSyncToQB = new System.Windows.Forms.Panel();
			this.cmbVendorList = new System.Windows.Forms.ComboBox();
			this.cmbQBCustomerList = new System.Windows.Forms.ComboBox();
			this.btnSyncToQB = new System.Windows.Forms.Button();
			this.rdSyncAsVendor = new System.Windows.Forms.RadioButton();
			this.rdSyncAsCustomer = new System.Windows.Forms.RadioButton();
			this.lblGMFax = new System.Windows.Forms.Label();
			this.lblGMEmail = new System.Windows.Forms.Label();
			this.lblGMCountry = new System.Windows.Forms.Label();
			this.lblGMZip = new System.Windows.Forms.Label();
			this.lblGMState = new System.Windows.Forms.Label();
			this.lblGMCity = new System.Windows.Forms.Label();
			this.lblGMAddress3 = new System.Windows.Forms.Label();
			this.lblGMAddress2 = new System.Windows.Forms.Label();
			this.lblGMAddress1 = new System.Windows.Forms.Label();
			this.lblGMPhone2 = new System.Windows.Forms.Label();
			this.lblGMPhone1 = new System.Windows.Forms.Label();
			this.lblGMContact = new System.Windows.Forms.Label();
			this.lblGMCompany = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.pnlCompare = new System.Windows.Forms.Panel();
			this.pnlSyncButtons = new System.Windows.Forms.Panel();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnSync = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lblTxnsState = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblCompFax = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panelNoQB = new System.Windows.Forms.Panel();
			this.lblNoCanWorkie = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblStatus = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btnSyncAllTrans = new System.Windows.Forms.Button();
			this.panelSyncStatus = new System.Windows.Forms.Panel();
			this.chkClearTxnsOnSync = new System.Windows.Forms.CheckBox();
			this.cmpFax = new CompareField.CompareFieldControl();
			this.cmpEmail = new CompareField.CompareFieldControl();
			this.cmpCountry = new CompareField.CompareFieldControl();
			this.cmpPC = new CompareField.CompareFieldControl();
			this.cmpState = new CompareField.CompareFieldControl();
			this.cmpCity = new CompareField.CompareFieldControl();
			this.cmpAdd3 = new CompareField.CompareFieldControl();
			this.cmpAdd2 = new CompareField.CompareFieldControl();
			this.cmpAdd1 = new CompareField.CompareFieldControl();
			this.cmpAltPhone = new CompareField.CompareFieldControl();
			this.cmpPhone = new CompareField.CompareFieldControl();
			this.cmpContact = new CompareField.CompareFieldControl();
			this.cmpCompany = new CompareField.CompareFieldControl();
			this.tabPrimary.SuspendLayout();
			this.tabPageSetup.SuspendLayout();
			this.panelSettings.SuspendLayout();
			this.grpLicense.SuspendLayout();
			this.grpHist.SuspendLayout();
			this.grpQB.SuspendLayout();
			this.grpOptions.SuspendLayout();
			this.tabPageCompare.SuspendLayout();
			this.pnlLoadingMessage.SuspendLayout();
			this.pnlSyncToQB.SuspendLayout();
			this.pnlCompare.SuspendLayout();
			this.pnlSyncButtons.SuspendLayout();
			this.panelNoQB.SuspendLayout();
			this.panelSyncStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPrimary
			// 
			this.tabPrimary.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabPrimary.Controls.Add(this.tabPageSetup);
			this.tabPrimary.Controls.Add(this.tabPageCompare);
			this.tabPrimary.Location = new System.Drawing.Point(2, 3);
			this.tabPrimary.Name = "tabPrimary";
			this.tabPrimary.SelectedIndex = 0;
			this.tabPrimary.Size = new System.Drawing.Size(798, 654);
			this.tabPrimary.TabIndex = 0;
			this.tabPrimary.Resize += new System.EventHandler(this.tabPrimary_Resize);
			this.tabPrimary.TabIndexChanged += new System.EventHandler(this.tabPrimary_TabIndexChanged);
			this.tabPrimary.SelectedIndexChanged += new System.EventHandler(this.tabPrimary_SelectedIndexChanged);
			// 
			// tabPageSetup
			// 
			this.tabPageSetup.BackColor = System.Drawing.Color.Transparent;
			this.tabPageSetup.Controls.Add(this.panelSettings);
			this.tabPageSetup.Location = new System.Drawing.Point(4, 25);
			this.tabPageSetup.Name = "tabPageSetup";
			this.tabPageSetup.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSetup.Size = new System.Drawing.Size(790, 625);
			this.tabPageSetup.TabIndex = 0;
			this.tabPageSetup.Text = "Setup";
			this.tabPageSetup.Click += new System.EventHandler(this.tabPageSetup_Click);
			// 
			// panelSettings
			// 
			this.panelSettings.Controls.Add(this.grpLicense);
			this.panelSettings.Controls.Add(this.grpHist);
			this.panelSettings.Controls.Add(this.chkShowToolTips);
			this.panelSettings.Controls.Add(this.grpQB);
			this.panelSettings.Controls.Add(this.grpOptions);
			this.panelSettings.Location = new System.Drawing.Point(6, 6);
			this.panelSettings.Name = "panelSettings";
			this.panelSettings.Size = new System.Drawing.Size(1178, 596);
			this.panelSettings.TabIndex = 5;
			this.panelSettings.Resize += new System.EventHandler(this.panelSettings_Resize);
			// 
			// grpLicense
			// 
			this.grpLicense.Controls.Add(this.lblLicense);
			this.grpLicense.Location = new System.Drawing.Point(10, 500);
			this.grpLicense.Name = "grpLicense";
			this.grpLicense.Size = new System.Drawing.Size(532, 71);
			this.grpLicense.TabIndex = 3;
			this.grpLicense.TabStop = false;
			this.grpLicense.Text = "Licensing";
			// 
			// lblLicense
			// 
			this.lblLicense.Location = new System.Drawing.Point(0, 16);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(532, 52);
			this.lblLicense.TabIndex = 0;
			this.lblLicense.Text = "You have XX days left in your 30 day trial.";
			this.lblLicense.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// grpHist
			// 
			this.grpHist.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.grpHist.Controls.Add(this.chkClearTxnsOnSync);
			this.grpHist.Controls.Add(this.cmbSOsTo);
			this.grpHist.Controls.Add(this.cmbEstTo);
			this.grpHist.Controls.Add(this.chkSalesReceipts);
			this.grpHist.Controls.Add(this.chkSOHist);
			this.grpHist.Controls.Add(this.chkQBInvoices);
			this.grpHist.Controls.Add(this.chkPOToHistory);
			this.grpHist.Controls.Add(this.chkSyncEstimatesAsHistory);
			this.grpHist.Location = new System.Drawing.Point(10, 86);
			this.grpHist.Name = "grpHist";
			this.grpHist.Size = new System.Drawing.Size(532, 81);
			this.grpHist.TabIndex = 1;
			this.grpHist.TabStop = false;
			this.grpHist.Text = "Automatically sync to GoldMine";
			// 
			// cmbSOsTo
			// 
			this.cmbSOsTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSOsTo.FormattingEnabled = true;
			this.cmbSOsTo.Items.AddRange(new object[] {
            "As Pending Sales",
            "As Completed Sales"});
			this.cmbSOsTo.Location = new System.Drawing.Point(153, 37);
			this.cmbSOsTo.Name = "cmbSOsTo";
			this.cmbSOsTo.Size = new System.Drawing.Size(121, 21);
			this.cmbSOsTo.TabIndex = 3;
			this.cmbSOsTo.SelectedIndexChanged += new System.EventHandler(this.cmbSOsTo_SelectedIndexChanged);
			// 
			// cmbEstTo
			// 
			this.cmbEstTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEstTo.FormattingEnabled = true;
			this.cmbEstTo.Items.AddRange(new object[] {
            "As Pending Sales",
            "As Completed Sales"});
			this.cmbEstTo.Location = new System.Drawing.Point(153, 17);
			this.cmbEstTo.Name = "cmbEstTo";
			this.cmbEstTo.Size = new System.Drawing.Size(121, 21);
			this.cmbEstTo.TabIndex = 1;
			this.cmbEstTo.SelectedIndexChanged += new System.EventHandler(this.cmbEstTo_SelectedIndexChanged);
			// 
			// chkSalesReceipts
			// 
			this.chkSalesReceipts.AutoSize = true;
			this.chkSalesReceipts.Location = new System.Drawing.Point(280, 39);
			this.chkSalesReceipts.Name = "chkSalesReceipts";
			this.chkSalesReceipts.Size = new System.Drawing.Size(249, 17);
			this.chkSalesReceipts.TabIndex = 5;
			this.chkSalesReceipts.Text = "QuickBooks Sales Receipts as Completed Sales";
			this.toolTip1.SetToolTip(this.chkSalesReceipts, "Create History in GoldMine based on a customer\'s Sales Receipts in QuickBooks.");
			this.chkSalesReceipts.UseVisualStyleBackColor = true;
			this.chkSalesReceipts.CheckedChanged += new System.EventHandler(this.chkSalesReceipts_CheckedChanged);
			// 
			// chkSOHist
			// 
			this.chkSOHist.AutoSize = true;
			this.chkSOHist.Location = new System.Drawing.Point(6, 39);
			this.chkSOHist.Name = "chkSOHist";
			this.chkSOHist.Size = new System.Drawing.Size(147, 17);
			this.chkSOHist.TabIndex = 2;
			this.chkSOHist.Text = "QuickBooks Sales Orders";
			this.toolTip1.SetToolTip(this.chkSOHist, "Create History or Pending Sales in GoldMine based on a customer\'s Sales Orders in" +
					" QuickBooks.");
			this.chkSOHist.UseVisualStyleBackColor = true;
			this.chkSOHist.CheckedChanged += new System.EventHandler(this.chkSOHist_CheckedChanged);
			// 
			// chkQBInvoices
			// 
			this.chkQBInvoices.AutoSize = true;
			this.chkQBInvoices.Location = new System.Drawing.Point(280, 19);
			this.chkQBInvoices.Name = "chkQBInvoices";
			this.chkQBInvoices.Size = new System.Drawing.Size(218, 17);
			this.chkQBInvoices.TabIndex = 4;
			this.chkQBInvoices.Text = "QuickBooks Invoices as Completed Sales";
			this.toolTip1.SetToolTip(this.chkQBInvoices, "Create Completed Sales in GoldMine based on a customer\'s invoices in QuickBooks.");
			this.chkQBInvoices.UseVisualStyleBackColor = true;
			this.chkQBInvoices.CheckedChanged += new System.EventHandler(this.chkQBInvoices_CheckedChanged);
			// 
			// chkPOToHistory
			// 
			this.chkPOToHistory.AutoSize = true;
			this.chkPOToHistory.Location = new System.Drawing.Point(280, 57);
			this.chkPOToHistory.Name = "chkPOToHistory";
			this.chkPOToHistory.Size = new System.Drawing.Size(257, 17);
			this.chkPOToHistory.TabIndex = 6;
			this.chkPOToHistory.Text = "QuickBooks Purchase Orders as Completed Sales";
			this.toolTip1.SetToolTip(this.chkPOToHistory, "Create History in GoldMine based on a vendor\'s PO\'s in QuickBooks.");
			this.chkPOToHistory.UseVisualStyleBackColor = true;
			this.chkPOToHistory.CheckedChanged += new System.EventHandler(this.chkPOToHistory_CheckedChanged);
			// 
			// chkSyncEstimatesAsHistory
			// 
			this.chkSyncEstimatesAsHistory.AutoSize = true;
			this.chkSyncEstimatesAsHistory.Location = new System.Drawing.Point(6, 19);
			this.chkSyncEstimatesAsHistory.Name = "chkSyncEstimatesAsHistory";
			this.chkSyncEstimatesAsHistory.Size = new System.Drawing.Size(132, 17);
			this.chkSyncEstimatesAsHistory.TabIndex = 0;
			this.chkSyncEstimatesAsHistory.Text = "QuickBooks Estimates";
			this.toolTip1.SetToolTip(this.chkSyncEstimatesAsHistory, "Create History or Pending Sales in GoldMine based on a customer\'s Estimates in Qu" +
					"ickBooks.");
			this.chkSyncEstimatesAsHistory.UseVisualStyleBackColor = true;
			this.chkSyncEstimatesAsHistory.CheckedChanged += new System.EventHandler(this.chkSyncEstimatesAsHistory_CheckedChanged);
			// 
			// chkShowToolTips
			// 
			this.chkShowToolTips.AutoSize = true;
			this.chkShowToolTips.Location = new System.Drawing.Point(225, 574);
			this.chkShowToolTips.Name = "chkShowToolTips";
			this.chkShowToolTips.Size = new System.Drawing.Size(100, 17);
			this.chkShowToolTips.TabIndex = 4;
			this.chkShowToolTips.Text = "Show Tool Tips";
			this.chkShowToolTips.UseVisualStyleBackColor = true;
			this.chkShowToolTips.CheckedChanged += new System.EventHandler(this.chkShowToolTips_CheckedChanged);
			// 
			// grpQB
			// 
			this.grpQB.Controls.Add(this.btnGrantAccess);
			this.grpQB.Controls.Add(this.chkLaunchQBUI);
			this.grpQB.Controls.Add(this.btnQBW);
			this.grpQB.Controls.Add(this.txtQBWFile);
			this.grpQB.Location = new System.Drawing.Point(10, 3);
			this.grpQB.Name = "grpQB";
			this.grpQB.Size = new System.Drawing.Size(532, 81);
			this.grpQB.TabIndex = 0;
			this.grpQB.TabStop = false;
			this.grpQB.Text = "QuickBooks Company File Location";
			// 
			// btnGrantAccess
			// 
			this.btnGrantAccess.Location = new System.Drawing.Point(403, 48);
			this.btnGrantAccess.Name = "btnGrantAccess";
			this.btnGrantAccess.Size = new System.Drawing.Size(127, 23);
			this.btnGrantAccess.TabIndex = 3;
			this.btnGrantAccess.Text = "Grant Access";
			this.toolTip1.SetToolTip(this.btnGrantAccess, "In order to be synchronize with QuickBooks, you must grant access to this applica" +
					"tion to use the QuickBooks Company File.");
			this.btnGrantAccess.UseVisualStyleBackColor = true;
			this.btnGrantAccess.Click += new System.EventHandler(this.btnGrantAccess_Click);
			// 
			// chkLaunchQBUI
			// 
			this.chkLaunchQBUI.AutoSize = true;
			this.chkLaunchQBUI.Location = new System.Drawing.Point(11, 51);
			this.chkLaunchQBUI.Name = "chkLaunchQBUI";
			this.chkLaunchQBUI.Size = new System.Drawing.Size(202, 17);
			this.chkLaunchQBUI.TabIndex = 2;
			this.chkLaunchQBUI.Text = "Attempt to launch the QuickBooks UI";
			this.toolTip1.SetToolTip(this.chkLaunchQBUI, "If QuickBooks is not running, then attempt to start it\'s User Interface when atte" +
					"mpting to read data from it. This speeds things up considerably.");
			this.chkLaunchQBUI.UseVisualStyleBackColor = true;
			this.chkLaunchQBUI.CheckedChanged += new System.EventHandler(this.chkLaunchQBUI_CheckedChanged);
			// 
			// btnQBW
			// 
			this.btnQBW.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnQBW.Location = new System.Drawing.Point(501, 19);
			this.btnQBW.Name = "btnQBW";
			this.btnQBW.Size = new System.Drawing.Size(29, 23);
			this.btnQBW.TabIndex = 1;
			this.btnQBW.Text = "...";
			this.toolTip1.SetToolTip(this.btnQBW, "Use this button to browse for the QuickBooks Company File used to synchronize wit" +
					"h AlteRo.");
			this.btnQBW.UseVisualStyleBackColor = true;
			this.btnQBW.Click += new System.EventHandler(this.btnQBW_Click);
			// 
			// txtQBWFile
			// 
			this.txtQBWFile.Location = new System.Drawing.Point(6, 21);
			this.txtQBWFile.Name = "txtQBWFile";
			this.txtQBWFile.Size = new System.Drawing.Size(489, 20);
			this.txtQBWFile.TabIndex = 0;
			this.toolTip1.SetToolTip(this.txtQBWFile, "This field indicates the location of the QuickBooks Company file that AlteRo wi" +
					"ll attempt to synchronize with.");
			this.txtQBWFile.TextChanged += new System.EventHandler(this.txtQBWFile_TextChanged);
			// 
			// grpOptions
			// 
			this.grpOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.grpOptions.Controls.Add(this.label39);
			this.grpOptions.Controls.Add(this.txtVendorAutoValue);
			this.grpOptions.Controls.Add(this.label40);
			this.grpOptions.Controls.Add(this.label38);
			this.grpOptions.Controls.Add(this.txtCustomerAutoValue);
			this.grpOptions.Controls.Add(this.label37);
			this.grpOptions.Controls.Add(this.cmbAutoSyncMap);
			this.grpOptions.Controls.Add(this.label36);
			this.grpOptions.Controls.Add(this.label35);
			this.grpOptions.Controls.Add(this.label34);
			this.grpOptions.Controls.Add(this.cmbOver90);
			this.grpOptions.Controls.Add(this.label21);
			this.grpOptions.Controls.Add(this.cmbAgingCurrent);
			this.grpOptions.Controls.Add(this.label15);
			this.grpOptions.Controls.Add(this.cmbBalance);
			this.grpOptions.Controls.Add(this.label17);
			this.grpOptions.Controls.Add(this.cmb90Days);
			this.grpOptions.Controls.Add(this.cmb60Days);
			this.grpOptions.Controls.Add(this.cmb30Days);
			this.grpOptions.Controls.Add(this.label20);
			this.grpOptions.Controls.Add(this.label19);
			this.grpOptions.Controls.Add(this.label18);
			this.grpOptions.Location = new System.Drawing.Point(10, 171);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(532, 330);
			this.grpOptions.TabIndex = 2;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Options";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(421, 305);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(100, 13);
			this.label39.TabIndex = 21;
			this.label39.Text = "mark it as a vendor.";
			// 
			// txtVendorAutoValue
			// 
			this.txtVendorAutoValue.Location = new System.Drawing.Point(63, 301);
			this.txtVendorAutoValue.Name = "txtVendorAutoValue";
			this.txtVendorAutoValue.Size = new System.Drawing.Size(352, 20);
			this.txtVendorAutoValue.TabIndex = 20;
			this.txtVendorAutoValue.Text = "Vendor OR Supplier";
			this.toolTip1.SetToolTip(this.txtVendorAutoValue, "Values that indicate the contact should be synchronized automatically as a QuickB" +
					"ooks Vendor. Separate each value with OR to allow for multiple words to trigger " +
					"the field.");
			this.txtVendorAutoValue.TextChanged += new System.EventHandler(this.txtVendorAutoValue_TextChanged);
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(8, 305);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(55, 13);
			this.label40.TabIndex = 19;
			this.label40.Text = "is equal to";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(421, 276);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(110, 13);
			this.label38.TabIndex = 18;
			this.label38.Text = "mark it as a customer.";
			// 
			// txtCustomerAutoValue
			// 
			this.txtCustomerAutoValue.Location = new System.Drawing.Point(63, 272);
			this.txtCustomerAutoValue.Name = "txtCustomerAutoValue";
			this.txtCustomerAutoValue.Size = new System.Drawing.Size(352, 20);
			this.txtCustomerAutoValue.TabIndex = 17;
			this.txtCustomerAutoValue.Text = "Customer OR Client OR Prospect";
			this.toolTip1.SetToolTip(this.txtCustomerAutoValue, "Values that indicate the contact should be synchronized automatically as a QuickB" +
					"ooks Customer. Separate each value with OR to allow for multiple words to trigge" +
					"r the field.");
			this.txtCustomerAutoValue.TextChanged += new System.EventHandler(this.txtCustomerAutoValue_TextChanged);
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(8, 276);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(55, 13);
			this.label37.TabIndex = 16;
			this.label37.Text = "is equal to";
			// 
			// cmbAutoSyncMap
			// 
			this.cmbAutoSyncMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAutoSyncMap.FormattingEnabled = true;
			this.cmbAutoSyncMap.Location = new System.Drawing.Point(63, 245);
			this.cmbAutoSyncMap.Name = "cmbAutoSyncMap";
			this.cmbAutoSyncMap.Size = new System.Drawing.Size(467, 21);
			this.cmbAutoSyncMap.TabIndex = 15;
			this.toolTip1.SetToolTip(this.cmbAutoSyncMap, "GoldMine field used to determine the contact type for synchronizing to QuickBooks" +
					".");
			this.cmbAutoSyncMap.SelectedIndexChanged += new System.EventHandler(this.cmbAutoSyncMap_SelectedIndexChanged);
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(6, 248);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(56, 13);
			this.label36.TabIndex = 14;
			this.label36.Text = "If the field ";
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(7, 221);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(243, 13);
			this.label35.TabIndex = 13;
			this.label35.Text = "Unmatched GoldMine Contact Type pre-selection:";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(6, 22);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(351, 13);
			this.label34.TabIndex = 0;
			this.label34.Text = "A/R Fields will automatically be synchronized to GoldMine when mapped.";
			// 
			// cmbOver90
			// 
			this.cmbOver90.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOver90.FormattingEnabled = true;
			this.cmbOver90.Location = new System.Drawing.Point(73, 160);
			this.cmbOver90.Name = "cmbOver90";
			this.cmbOver90.Size = new System.Drawing.Size(458, 21);
			this.cmbOver90.TabIndex = 10;
			this.toolTip1.SetToolTip(this.cmbOver90, "Maps the Aged Balances over 90 Days in QuickBooks to the chosen GoldMine field.");
			this.cmbOver90.SelectedIndexChanged += new System.EventHandler(this.cmbOver90_SelectedIndexChanged);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(20, 164);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(48, 13);
			this.label21.TabIndex = 9;
			this.label21.Text = "Over 90:";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbAgingCurrent
			// 
			this.cmbAgingCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAgingCurrent.FormattingEnabled = true;
			this.cmbAgingCurrent.Location = new System.Drawing.Point(72, 44);
			this.cmbAgingCurrent.Name = "cmbAgingCurrent";
			this.cmbAgingCurrent.Size = new System.Drawing.Size(458, 21);
			this.cmbAgingCurrent.TabIndex = 2;
			this.toolTip1.SetToolTip(this.cmbAgingCurrent, "Maps the Balances created recently in QuickBooks to the chosen GoldMine field.");
			this.cmbAgingCurrent.SelectedIndexChanged += new System.EventHandler(this.cmbAgingCurrent_SelectedIndexChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(24, 48);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(44, 13);
			this.label15.TabIndex = 1;
			this.label15.Text = "Current:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbBalance
			// 
			this.cmbBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBalance.FormattingEnabled = true;
			this.cmbBalance.Location = new System.Drawing.Point(72, 189);
			this.cmbBalance.Name = "cmbBalance";
			this.cmbBalance.Size = new System.Drawing.Size(458, 21);
			this.cmbBalance.TabIndex = 12;
			this.toolTip1.SetToolTip(this.cmbBalance, "Maps the Balance in QuickBooks to the chosen GoldMine field.");
			this.cmbBalance.SelectedIndexChanged += new System.EventHandler(this.cmbBalance_SelectedIndexChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(19, 193);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(49, 13);
			this.label17.TabIndex = 11;
			this.label17.Text = "Balance:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmb90Days
			// 
			this.cmb90Days.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb90Days.FormattingEnabled = true;
			this.cmb90Days.Location = new System.Drawing.Point(72, 131);
			this.cmb90Days.Name = "cmb90Days";
			this.cmb90Days.Size = new System.Drawing.Size(458, 21);
			this.cmb90Days.TabIndex = 8;
			this.toolTip1.SetToolTip(this.cmb90Days, "Maps the Aged Balances from 61 to 90 Days in QuickBooks to the chosen GoldMine fi" +
					"eld.");
			this.cmb90Days.SelectedIndexChanged += new System.EventHandler(this.cmb90Days_SelectedIndexChanged);
			// 
			// cmb60Days
			// 
			this.cmb60Days.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb60Days.FormattingEnabled = true;
			this.cmb60Days.Location = new System.Drawing.Point(72, 102);
			this.cmb60Days.Name = "cmb60Days";
			this.cmb60Days.Size = new System.Drawing.Size(458, 21);
			this.cmb60Days.TabIndex = 6;
			this.toolTip1.SetToolTip(this.cmb60Days, "Maps the Aged Balances from 31 to 60 Days in QuickBooks to the chosen GoldMine fi" +
					"eld.");
			this.cmb60Days.SelectedIndexChanged += new System.EventHandler(this.cmb60Days_SelectedIndexChanged);
			// 
			// cmb30Days
			// 
			this.cmb30Days.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb30Days.FormattingEnabled = true;
			this.cmb30Days.Location = new System.Drawing.Point(72, 73);
			this.cmb30Days.Name = "cmb30Days";
			this.cmb30Days.Size = new System.Drawing.Size(458, 21);
			this.cmb30Days.TabIndex = 4;
			this.toolTip1.SetToolTip(this.cmb30Days, "Maps the Aged Balances from 1 to 30 Days in QuickBooks to the chosen GoldMine fie" +
					"ld.");
			this.cmb30Days.SelectedIndexChanged += new System.EventHandler(this.cmb30Days_SelectedIndexChanged);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(4, 135);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(64, 13);
			this.label20.TabIndex = 7;
			this.label20.Text = "61-90 Days:";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(4, 106);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(64, 13);
			this.label19.TabIndex = 5;
			this.label19.Text = "31-60 Days:";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(10, 77);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(58, 13);
			this.label18.TabIndex = 3;
			this.label18.Text = "1-30 Days:";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tabPageCompare
			// 
			this.tabPageCompare.BackColor = System.Drawing.Color.Transparent;
			this.tabPageCompare.Controls.Add(this.pnlLoadingMessage);
			this.tabPageCompare.Controls.Add(this.pnlSyncToQB);
			this.tabPageCompare.Controls.Add(this.pnlCompare);
			this.tabPageCompare.Location = new System.Drawing.Point(4, 25);
			this.tabPageCompare.Name = "tabPageCompare";
			this.tabPageCompare.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageCompare.Size = new System.Drawing.Size(790, 625);
			this.tabPageCompare.TabIndex = 1;
			this.tabPageCompare.Text = "Contact Compare";
			// 
			// pnlLoadingMessage
			// 
			this.pnlLoadingMessage.Controls.Add(this.lblLoadingMessage);
			this.pnlLoadingMessage.Location = new System.Drawing.Point(658, 3);
			this.pnlLoadingMessage.Name = "pnlLoadingMessage";
			this.pnlLoadingMessage.Size = new System.Drawing.Size(49, 26);
			this.pnlLoadingMessage.TabIndex = 70000;
			this.pnlLoadingMessage.Visible = false;
			this.pnlLoadingMessage.SizeChanged += new System.EventHandler(this.pnlLoadingMessage_SizeChanged);
			// 
			// lblLoadingMessage
			// 
			this.lblLoadingMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLoadingMessage.Location = new System.Drawing.Point(24, 29);
			this.lblLoadingMessage.Name = "lblLoadingMessage";
			this.lblLoadingMessage.Size = new System.Drawing.Size(183, 85);
			this.lblLoadingMessage.TabIndex = 0;
			this.lblLoadingMessage.Text = "One Moment Please while reading values. Please note that having QuickBooks open w" +
				"ill speed up this operation.";
			this.lblLoadingMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlSyncToQB
			// 
			this.pnlSyncToQB.Controls.Add(this.cmbVendorList);
			this.pnlSyncToQB.Controls.Add(this.cmbQBCustomerList);
			this.pnlSyncToQB.Controls.Add(this.btnSyncToQB);
			this.pnlSyncToQB.Controls.Add(this.rdSyncAsVendor);
			this.pnlSyncToQB.Controls.Add(this.rdSyncAsCustomer);
			this.pnlSyncToQB.Controls.Add(this.lblGMFax);
			this.pnlSyncToQB.Controls.Add(this.lblGMEmail);
			this.pnlSyncToQB.Controls.Add(this.lblGMCountry);
			this.pnlSyncToQB.Controls.Add(this.lblGMZip);
			this.pnlSyncToQB.Controls.Add(this.lblGMState);
			this.pnlSyncToQB.Controls.Add(this.lblGMCity);
			this.pnlSyncToQB.Controls.Add(this.lblGMAddress3);
			this.pnlSyncToQB.Controls.Add(this.lblGMAddress2);
			this.pnlSyncToQB.Controls.Add(this.lblGMAddress1);
			this.pnlSyncToQB.Controls.Add(this.lblGMPhone2);
			this.pnlSyncToQB.Controls.Add(this.lblGMPhone1);
			this.pnlSyncToQB.Controls.Add(this.lblGMContact);
			this.pnlSyncToQB.Controls.Add(this.lblGMCompany);
			this.pnlSyncToQB.Controls.Add(this.label16);
			this.pnlSyncToQB.Controls.Add(this.label22);
			this.pnlSyncToQB.Controls.Add(this.label23);
			this.pnlSyncToQB.Controls.Add(this.label24);
			this.pnlSyncToQB.Controls.Add(this.label25);
			this.pnlSyncToQB.Controls.Add(this.label26);
			this.pnlSyncToQB.Controls.Add(this.label27);
			this.pnlSyncToQB.Controls.Add(this.label28);
			this.pnlSyncToQB.Controls.Add(this.label29);
			this.pnlSyncToQB.Controls.Add(this.label30);
			this.pnlSyncToQB.Controls.Add(this.label31);
			this.pnlSyncToQB.Controls.Add(this.label32);
			this.pnlSyncToQB.Controls.Add(this.label33);
			this.pnlSyncToQB.Location = new System.Drawing.Point(646, 414);
			this.pnlSyncToQB.Name = "pnlSyncToQB";
			this.pnlSyncToQB.Size = new System.Drawing.Size(778, 535);
			this.pnlSyncToQB.TabIndex = 70000;
			// 
			// cmbVendorList
			// 
			this.cmbVendorList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cmbVendorList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmbVendorList.Enabled = false;
			this.cmbVendorList.FormattingEnabled = true;
			this.cmbVendorList.Location = new System.Drawing.Point(387, 366);
			this.cmbVendorList.Name = "cmbVendorList";
			this.cmbVendorList.Size = new System.Drawing.Size(238, 21);
			this.cmbVendorList.TabIndex = 4;
			// 
			// cmbQBCustomerList
			// 
			this.cmbQBCustomerList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cmbQBCustomerList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmbQBCustomerList.FormattingEnabled = true;
			this.cmbQBCustomerList.Location = new System.Drawing.Point(387, 340);
			this.cmbQBCustomerList.Name = "cmbQBCustomerList";
			this.cmbQBCustomerList.Size = new System.Drawing.Size(238, 21);
			this.cmbQBCustomerList.TabIndex = 1;
			// 
			// btnSyncToQB
			// 
			this.btnSyncToQB.Location = new System.Drawing.Point(550, 396);
			this.btnSyncToQB.Name = "btnSyncToQB";
			this.btnSyncToQB.Size = new System.Drawing.Size(75, 23);
			this.btnSyncToQB.TabIndex = 5;
			this.btnSyncToQB.Text = "Sync";
			this.btnSyncToQB.UseVisualStyleBackColor = true;
			this.btnSyncToQB.Click += new System.EventHandler(this.btnSyncToQB_Click);
			// 
			// rdSyncAsVendor
			// 
			this.rdSyncAsVendor.AutoSize = true;
			this.rdSyncAsVendor.Location = new System.Drawing.Point(199, 367);
			this.rdSyncAsVendor.Name = "rdSyncAsVendor";
			this.rdSyncAsVendor.Size = new System.Drawing.Size(170, 17);
			this.rdSyncAsVendor.TabIndex = 3;
			this.rdSyncAsVendor.Text = "Sync as a QuickBooks Vendor";
			this.rdSyncAsVendor.UseVisualStyleBackColor = true;
			this.rdSyncAsVendor.CheckedChanged += new System.EventHandler(this.rdSyncAsVendor_CheckedChanged);
			// 
			// rdSyncAsCustomer
			// 
			this.rdSyncAsCustomer.AutoSize = true;
			this.rdSyncAsCustomer.Checked = true;
			this.rdSyncAsCustomer.Location = new System.Drawing.Point(199, 342);
			this.rdSyncAsCustomer.Name = "rdSyncAsCustomer";
			this.rdSyncAsCustomer.Size = new System.Drawing.Size(181, 17);
			this.rdSyncAsCustomer.TabIndex = 0;
			this.rdSyncAsCustomer.TabStop = true;
			this.rdSyncAsCustomer.Text = "Sync As a QuickBooks Customer";
			this.rdSyncAsCustomer.UseVisualStyleBackColor = true;
			this.rdSyncAsCustomer.CheckedChanged += new System.EventHandler(this.rdSyncAsCustomer_CheckedChanged);
			// 
			// lblGMFax
			// 
			this.lblGMFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMFax.Location = new System.Drawing.Point(87, 111);
			this.lblGMFax.Name = "lblGMFax";
			this.lblGMFax.Size = new System.Drawing.Size(538, 17);
			this.lblGMFax.TabIndex = 61;
			this.lblGMFax.Text = "Fax:";
			this.lblGMFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMEmail
			// 
			this.lblGMEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMEmail.Location = new System.Drawing.Point(87, 311);
			this.lblGMEmail.Name = "lblGMEmail";
			this.lblGMEmail.Size = new System.Drawing.Size(538, 17);
			this.lblGMEmail.TabIndex = 60;
			this.lblGMEmail.Text = "Email:";
			this.lblGMEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMCountry
			// 
			this.lblGMCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMCountry.Location = new System.Drawing.Point(87, 286);
			this.lblGMCountry.Name = "lblGMCountry";
			this.lblGMCountry.Size = new System.Drawing.Size(538, 17);
			this.lblGMCountry.TabIndex = 59;
			this.lblGMCountry.Text = "Country:";
			this.lblGMCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMZip
			// 
			this.lblGMZip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMZip.Location = new System.Drawing.Point(87, 261);
			this.lblGMZip.Name = "lblGMZip";
			this.lblGMZip.Size = new System.Drawing.Size(538, 17);
			this.lblGMZip.TabIndex = 58;
			this.lblGMZip.Text = "Postal Code:";
			this.lblGMZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMState
			// 
			this.lblGMState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMState.Location = new System.Drawing.Point(87, 236);
			this.lblGMState.Name = "lblGMState";
			this.lblGMState.Size = new System.Drawing.Size(538, 17);
			this.lblGMState.TabIndex = 57;
			this.lblGMState.Text = "State:";
			this.lblGMState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMCity
			// 
			this.lblGMCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMCity.Location = new System.Drawing.Point(87, 211);
			this.lblGMCity.Name = "lblGMCity";
			this.lblGMCity.Size = new System.Drawing.Size(538, 17);
			this.lblGMCity.TabIndex = 56;
			this.lblGMCity.Text = "City:";
			this.lblGMCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMAddress3
			// 
			this.lblGMAddress3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMAddress3.Location = new System.Drawing.Point(87, 186);
			this.lblGMAddress3.Name = "lblGMAddress3";
			this.lblGMAddress3.Size = new System.Drawing.Size(538, 17);
			this.lblGMAddress3.TabIndex = 55;
			this.lblGMAddress3.Text = "Address 3:";
			this.lblGMAddress3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMAddress2
			// 
			this.lblGMAddress2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMAddress2.Location = new System.Drawing.Point(87, 161);
			this.lblGMAddress2.Name = "lblGMAddress2";
			this.lblGMAddress2.Size = new System.Drawing.Size(538, 17);
			this.lblGMAddress2.TabIndex = 54;
			this.lblGMAddress2.Text = "Address 2:";
			this.lblGMAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMAddress1
			// 
			this.lblGMAddress1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMAddress1.Location = new System.Drawing.Point(87, 136);
			this.lblGMAddress1.Name = "lblGMAddress1";
			this.lblGMAddress1.Size = new System.Drawing.Size(538, 17);
			this.lblGMAddress1.TabIndex = 53;
			this.lblGMAddress1.Text = "Address1:";
			// 
			// lblGMPhone2
			// 
			this.lblGMPhone2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMPhone2.Location = new System.Drawing.Point(87, 86);
			this.lblGMPhone2.Name = "lblGMPhone2";
			this.lblGMPhone2.Size = new System.Drawing.Size(538, 17);
			this.lblGMPhone2.TabIndex = 52;
			this.lblGMPhone2.Text = "Alt. Phone:";
			this.lblGMPhone2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMPhone1
			// 
			this.lblGMPhone1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMPhone1.Location = new System.Drawing.Point(87, 61);
			this.lblGMPhone1.Name = "lblGMPhone1";
			this.lblGMPhone1.Size = new System.Drawing.Size(538, 17);
			this.lblGMPhone1.TabIndex = 51;
			this.lblGMPhone1.Text = "Phone:";
			this.lblGMPhone1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMContact
			// 
			this.lblGMContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMContact.Location = new System.Drawing.Point(87, 36);
			this.lblGMContact.Name = "lblGMContact";
			this.lblGMContact.Size = new System.Drawing.Size(538, 17);
			this.lblGMContact.TabIndex = 50;
			this.lblGMContact.Text = "Contact:";
			this.lblGMContact.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGMCompany
			// 
			this.lblGMCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGMCompany.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblGMCompany.Location = new System.Drawing.Point(87, 11);
			this.lblGMCompany.Name = "lblGMCompany";
			this.lblGMCompany.Size = new System.Drawing.Size(538, 17);
			this.lblGMCompany.TabIndex = 49;
			this.lblGMCompany.Text = "Company:";
			this.lblGMCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(45, 113);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(27, 13);
			this.label16.TabIndex = 48;
			this.label16.Text = "Fax:";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(37, 313);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(35, 13);
			this.label22.TabIndex = 47;
			this.label22.Text = "Email:";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(26, 288);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(46, 13);
			this.label23.TabIndex = 46;
			this.label23.Text = "Country:";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(5, 263);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(67, 13);
			this.label24.TabIndex = 45;
			this.label24.Text = "Postal Code:";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(37, 238);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(35, 13);
			this.label25.TabIndex = 44;
			this.label25.Text = "State:";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(45, 213);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(27, 13);
			this.label26.TabIndex = 43;
			this.label26.Text = "City:";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(15, 188);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(57, 13);
			this.label27.TabIndex = 42;
			this.label27.Text = "Address 3:";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(15, 163);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(57, 13);
			this.label28.TabIndex = 41;
			this.label28.Text = "Address 2:";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(18, 138);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(54, 13);
			this.label29.TabIndex = 40;
			this.label29.Text = "Address1:";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(13, 88);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(59, 13);
			this.label30.TabIndex = 39;
			this.label30.Text = "Alt. Phone:";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(31, 63);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(41, 13);
			this.label31.TabIndex = 38;
			this.label31.Text = "Phone:";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(25, 38);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(47, 13);
			this.label32.TabIndex = 37;
			this.label32.Text = "Contact:";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label33.Location = new System.Drawing.Point(18, 13);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(54, 13);
			this.label33.TabIndex = 36;
			this.label33.Text = "Company:";
			// 
			// pnlCompare
			// 
			this.pnlCompare.Controls.Add(this.pnlSyncButtons);
			this.pnlCompare.Controls.Add(this.lblTxnsState);
			this.pnlCompare.Controls.Add(this.cmpFax);
			this.pnlCompare.Controls.Add(this.cmpEmail);
			this.pnlCompare.Controls.Add(this.cmpCountry);
			this.pnlCompare.Controls.Add(this.cmpPC);
			this.pnlCompare.Controls.Add(this.cmpState);
			this.pnlCompare.Controls.Add(this.cmpCity);
			this.pnlCompare.Controls.Add(this.cmpAdd3);
			this.pnlCompare.Controls.Add(this.cmpAdd2);
			this.pnlCompare.Controls.Add(this.cmpAdd1);
			this.pnlCompare.Controls.Add(this.cmpAltPhone);
			this.pnlCompare.Controls.Add(this.cmpPhone);
			this.pnlCompare.Controls.Add(this.cmpContact);
			this.pnlCompare.Controls.Add(this.cmpCompany);
			this.pnlCompare.Controls.Add(this.label3);
			this.pnlCompare.Controls.Add(this.lblCompFax);
			this.pnlCompare.Controls.Add(this.label5);
			this.pnlCompare.Controls.Add(this.label14);
			this.pnlCompare.Controls.Add(this.label13);
			this.pnlCompare.Controls.Add(this.label12);
			this.pnlCompare.Controls.Add(this.label11);
			this.pnlCompare.Controls.Add(this.label10);
			this.pnlCompare.Controls.Add(this.label9);
			this.pnlCompare.Controls.Add(this.label8);
			this.pnlCompare.Controls.Add(this.label7);
			this.pnlCompare.Controls.Add(this.label6);
			this.pnlCompare.Controls.Add(this.label4);
			this.pnlCompare.Controls.Add(this.label1);
			this.pnlCompare.Controls.Add(this.label2);
			this.pnlCompare.Location = new System.Drawing.Point(13, 6);
			this.pnlCompare.Name = "pnlCompare";
			this.pnlCompare.Size = new System.Drawing.Size(771, 533);
			this.pnlCompare.TabIndex = 7;
			this.pnlCompare.Visible = false;
			this.pnlCompare.Resize += new System.EventHandler(this.pnlCompare_Resize);
			// 
			// pnlSyncButtons
			// 
			this.pnlSyncButtons.Controls.Add(this.btnRemove);
			this.pnlSyncButtons.Controls.Add(this.btnSync);
			this.pnlSyncButtons.Controls.Add(this.btnRefresh);
			this.pnlSyncButtons.Location = new System.Drawing.Point(516, 362);
			this.pnlSyncButtons.Name = "pnlSyncButtons";
			this.pnlSyncButtons.Size = new System.Drawing.Size(231, 25);
			this.pnlSyncButtons.TabIndex = 70001;
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(0, 0);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(74, 23);
			this.btnRemove.TabIndex = 37;
			this.btnRemove.Text = "Unlink";
			this.toolTip1.SetToolTip(this.btnRemove, "Remove the link to QuickBooks for this contact.");
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnSync
			// 
			this.btnSync.Location = new System.Drawing.Point(158, 0);
			this.btnSync.Name = "btnSync";
			this.btnSync.Size = new System.Drawing.Size(74, 23);
			this.btnSync.TabIndex = 31;
			this.btnSync.Text = "Sync";
			this.toolTip1.SetToolTip(this.btnSync, "Perform a synchronization based on the values and directions above");
			this.btnSync.UseVisualStyleBackColor = true;
			this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(79, 0);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(74, 23);
			this.btnRefresh.TabIndex = 36;
			this.btnRefresh.Text = "Refresh";
			this.toolTip1.SetToolTip(this.btnRefresh, "Refresh the data for the current contact.");
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// lblTxnsState
			// 
			this.lblTxnsState.AutoSize = true;
			this.lblTxnsState.Location = new System.Drawing.Point(72, 362);
			this.lblTxnsState.Name = "lblTxnsState";
			this.lblTxnsState.Size = new System.Drawing.Size(0, 13);
			this.lblTxnsState.TabIndex = 37;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label3.Location = new System.Drawing.Point(17, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Company:";
			// 
			// lblCompFax
			// 
			this.lblCompFax.AutoSize = true;
			this.lblCompFax.Location = new System.Drawing.Point(44, 132);
			this.lblCompFax.Name = "lblCompFax";
			this.lblCompFax.Size = new System.Drawing.Size(27, 13);
			this.lblCompFax.TabIndex = 35;
			this.lblCompFax.Text = "Fax:";
			this.lblCompFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(36, 332);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(35, 13);
			this.label5.TabIndex = 33;
			this.label5.Text = "Email:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(25, 307);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(46, 13);
			this.label14.TabIndex = 28;
			this.label14.Text = "Country:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(4, 282);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(67, 13);
			this.label13.TabIndex = 26;
			this.label13.Text = "Postal Code:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(36, 257);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(35, 13);
			this.label12.TabIndex = 24;
			this.label12.Text = "State:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(44, 232);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(27, 13);
			this.label11.TabIndex = 22;
			this.label11.Text = "City:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(14, 207);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(57, 13);
			this.label10.TabIndex = 20;
			this.label10.Text = "Address 3:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(14, 182);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(57, 13);
			this.label9.TabIndex = 18;
			this.label9.Text = "Address 2:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(17, 157);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(54, 13);
			this.label8.TabIndex = 16;
			this.label8.Text = "Address1:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 107);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(59, 13);
			this.label7.TabIndex = 14;
			this.label7.Text = "Alt. Phone:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(30, 82);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(41, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Phone:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 57);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Contact:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(109, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 15);
			this.label1.TabIndex = 4;
			this.label1.Text = "GoldMine:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(458, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(86, 15);
			this.label2.TabIndex = 5;
			this.label2.Text = "QuickBooks:";
			// 
			// panelNoQB
			// 
			this.panelNoQB.Controls.Add(this.lblNoCanWorkie);
			this.panelNoQB.Location = new System.Drawing.Point(693, 650);
			this.panelNoQB.Name = "panelNoQB";
			this.panelNoQB.Size = new System.Drawing.Size(382, 100);
			this.panelNoQB.TabIndex = 70000;
			this.panelNoQB.Visible = false;
			// 
			// lblNoCanWorkie
			// 
			this.lblNoCanWorkie.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNoCanWorkie.Location = new System.Drawing.Point(10, 10);
			this.lblNoCanWorkie.Name = "lblNoCanWorkie";
			this.lblNoCanWorkie.Size = new System.Drawing.Size(363, 80);
			this.lblNoCanWorkie.TabIndex = 0;
			this.lblNoCanWorkie.Text = "QuickBooks does not appear to be installed. You will need to install QuickBooks t" +
				"o use this GoldMine plug-in.";
			this.lblNoCanWorkie.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "QBW";
			this.openFileDialog1.DereferenceLinks = false;
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "\"QuickBooks Company File\"|*.QBW";
			this.openFileDialog1.Title = "Please choose your QuickBooks Company File";
			// 
			// lblStatus
			// 
			this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.lblStatus.Location = new System.Drawing.Point(5, 2);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(359, 23);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblStatus.TextChanged += new System.EventHandler(this.lblStatus_TextChanged);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(370, 2);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(144, 23);
			this.progressBar1.TabIndex = 1;
			this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
			// 
			// btnSyncAllTrans
			// 
			this.btnSyncAllTrans.Location = new System.Drawing.Point(371, 2);
			this.btnSyncAllTrans.Name = "btnSyncAllTrans";
			this.btnSyncAllTrans.Size = new System.Drawing.Size(144, 23);
			this.btnSyncAllTrans.TabIndex = 2;
			this.btnSyncAllTrans.Text = "Sync Linked Txns && AR";
			this.btnSyncAllTrans.UseVisualStyleBackColor = true;
			this.btnSyncAllTrans.Click += new System.EventHandler(this.btnSyncAllTrans_Click);
			// 
			// panelSyncStatus
			// 
			this.panelSyncStatus.Controls.Add(this.btnSyncAllTrans);
			this.panelSyncStatus.Controls.Add(this.progressBar1);
			this.panelSyncStatus.Controls.Add(this.lblStatus);
			this.panelSyncStatus.Location = new System.Drawing.Point(280, 3);
			this.panelSyncStatus.Name = "panelSyncStatus";
			this.panelSyncStatus.Size = new System.Drawing.Size(516, 28);
			this.panelSyncStatus.TabIndex = 6;
			// 
			// chkClearTxnsOnSync
			// 
			this.chkClearTxnsOnSync.AutoSize = true;
			this.chkClearTxnsOnSync.Location = new System.Drawing.Point(6, 60);
			this.chkClearTxnsOnSync.Name = "chkClearTxnsOnSync";
			this.chkClearTxnsOnSync.Size = new System.Drawing.Size(230, 17);
			this.chkClearTxnsOnSync.TabIndex = 7;
			this.chkClearTxnsOnSync.Text = "Clear Transactions and AR on Sync Linked";
			this.toolTip1.SetToolTip(this.chkClearTxnsOnSync, "Removes Accounts Receivable data and Transactions on a mass sync. Makes sure that" +
					" data is fully refreshed.");
			this.chkClearTxnsOnSync.UseVisualStyleBackColor = true;
			this.chkClearTxnsOnSync.CheckedChanged += new System.EventHandler(this.chkClearTxnsOnSync_CheckedChanged);
			// 
			// cmpFax
			// 
			this.cmpFax.AllowEdits = false;
			this.cmpFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpFax.ForcedDirection = CompareField.Direction.Neither;
			this.cmpFax.GMC1RecID = "";
			this.cmpFax.IsCustomer = true;
			this.cmpFax.LeftName = "GoldMine Fax (Contact1.FAX)";
			this.cmpFax.LeftValue = "";
			this.cmpFax.Location = new System.Drawing.Point(72, 125);
			this.cmpFax.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpFax.Name = "cmpFax";
			this.cmpFax.QBEditSequence = "";
			this.cmpFax.QBListID = "";
			this.cmpFax.RightName = "QuickBooks Fax";
			this.cmpFax.RightValue = "";
			this.cmpFax.ShowToolTips = true;
			this.cmpFax.Size = new System.Drawing.Size(675, 26);
			this.cmpFax.TabIndex = 34;
			this.cmpFax.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpFax_ButtonDoubleClick);
			this.cmpFax.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpFax_ButtonClick);
			// 
			// cmpEmail
			// 
			this.cmpEmail.AllowEdits = false;
			this.cmpEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpEmail.ForcedDirection = CompareField.Direction.Neither;
			this.cmpEmail.GMC1RecID = "";
			this.cmpEmail.IsCustomer = true;
			this.cmpEmail.LeftName = "GoldMine Primary Email";
			this.cmpEmail.LeftValue = "";
			this.cmpEmail.Location = new System.Drawing.Point(72, 325);
			this.cmpEmail.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpEmail.Name = "cmpEmail";
			this.cmpEmail.QBEditSequence = "";
			this.cmpEmail.QBListID = "";
			this.cmpEmail.RightName = "QuickBooks Email";
			this.cmpEmail.RightValue = "";
			this.cmpEmail.ShowToolTips = true;
			this.cmpEmail.Size = new System.Drawing.Size(675, 26);
			this.cmpEmail.TabIndex = 32;
			this.cmpEmail.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpEmail_ButtonDoubleClick);
			this.cmpEmail.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpEmail_ButtonClick);
			// 
			// cmpCountry
			// 
			this.cmpCountry.AllowEdits = false;
			this.cmpCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpCountry.ForcedDirection = CompareField.Direction.Neither;
			this.cmpCountry.GMC1RecID = "";
			this.cmpCountry.IsCustomer = true;
			this.cmpCountry.LeftName = "GoldMine Country (Contact1.Country)";
			this.cmpCountry.LeftValue = "";
			this.cmpCountry.Location = new System.Drawing.Point(72, 300);
			this.cmpCountry.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpCountry.Name = "cmpCountry";
			this.cmpCountry.QBEditSequence = "";
			this.cmpCountry.QBListID = "";
			this.cmpCountry.RightName = "QuickBooks Country";
			this.cmpCountry.RightValue = "";
			this.cmpCountry.ShowToolTips = true;
			this.cmpCountry.Size = new System.Drawing.Size(675, 26);
			this.cmpCountry.TabIndex = 27;
			this.cmpCountry.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpCountry_ButtonDoubleClick);
			this.cmpCountry.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpCountry_ButtonClick);
			// 
			// cmpPC
			// 
			this.cmpPC.AllowEdits = false;
			this.cmpPC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpPC.ForcedDirection = CompareField.Direction.Neither;
			this.cmpPC.GMC1RecID = "";
			this.cmpPC.IsCustomer = true;
			this.cmpPC.LeftName = "GoldMine Postal Code (Contact1.Zip)";
			this.cmpPC.LeftValue = "";
			this.cmpPC.Location = new System.Drawing.Point(72, 275);
			this.cmpPC.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpPC.Name = "cmpPC";
			this.cmpPC.QBEditSequence = "";
			this.cmpPC.QBListID = "";
			this.cmpPC.RightName = "QuickBooks Postal Code";
			this.cmpPC.RightValue = "";
			this.cmpPC.ShowToolTips = true;
			this.cmpPC.Size = new System.Drawing.Size(675, 26);
			this.cmpPC.TabIndex = 25;
			this.cmpPC.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpPC_ButtonDoubleClick);
			this.cmpPC.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpPC_ButtonClick);
			// 
			// cmpState
			// 
			this.cmpState.AllowEdits = false;
			this.cmpState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpState.ForcedDirection = CompareField.Direction.Neither;
			this.cmpState.GMC1RecID = "";
			this.cmpState.IsCustomer = true;
			this.cmpState.LeftName = "GoldMine State (Contact1.State)";
			this.cmpState.LeftValue = "";
			this.cmpState.Location = new System.Drawing.Point(72, 250);
			this.cmpState.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpState.Name = "cmpState";
			this.cmpState.QBEditSequence = "";
			this.cmpState.QBListID = "";
			this.cmpState.RightName = "QuickBooks State, Province or County";
			this.cmpState.RightValue = "";
			this.cmpState.ShowToolTips = true;
			this.cmpState.Size = new System.Drawing.Size(675, 26);
			this.cmpState.TabIndex = 23;
			this.cmpState.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpState_ButtonDoubleClick);
			this.cmpState.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpState_ButtonClick);
			// 
			// cmpCity
			// 
			this.cmpCity.AllowEdits = false;
			this.cmpCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpCity.ForcedDirection = CompareField.Direction.Neither;
			this.cmpCity.GMC1RecID = "";
			this.cmpCity.IsCustomer = true;
			this.cmpCity.LeftName = "GoldMine City (Contact1.City)";
			this.cmpCity.LeftValue = "";
			this.cmpCity.Location = new System.Drawing.Point(72, 225);
			this.cmpCity.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpCity.Name = "cmpCity";
			this.cmpCity.QBEditSequence = "";
			this.cmpCity.QBListID = "";
			this.cmpCity.RightName = "QuickBooks City";
			this.cmpCity.RightValue = "";
			this.cmpCity.ShowToolTips = true;
			this.cmpCity.Size = new System.Drawing.Size(675, 26);
			this.cmpCity.TabIndex = 21;
			this.cmpCity.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpCity_ButtonDoubleClick);
			this.cmpCity.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpCity_ButtonClick);
			// 
			// cmpAdd3
			// 
			this.cmpAdd3.AllowEdits = false;
			this.cmpAdd3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpAdd3.ForcedDirection = CompareField.Direction.Neither;
			this.cmpAdd3.GMC1RecID = "";
			this.cmpAdd3.IsCustomer = true;
			this.cmpAdd3.LeftName = "GoldMine Address 3 (Contact1.Address3)";
			this.cmpAdd3.LeftValue = "";
			this.cmpAdd3.Location = new System.Drawing.Point(72, 200);
			this.cmpAdd3.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpAdd3.Name = "cmpAdd3";
			this.cmpAdd3.QBEditSequence = "";
			this.cmpAdd3.QBListID = "";
			this.cmpAdd3.RightName = "the third line in the QuickBooks address block";
			this.cmpAdd3.RightValue = "";
			this.cmpAdd3.ShowToolTips = true;
			this.cmpAdd3.Size = new System.Drawing.Size(675, 26);
			this.cmpAdd3.TabIndex = 19;
			this.cmpAdd3.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpAdd3_ButtonDoubleClick);
			this.cmpAdd3.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpAdd3_ButtonClick);
			// 
			// cmpAdd2
			// 
			this.cmpAdd2.AllowEdits = false;
			this.cmpAdd2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpAdd2.ForcedDirection = CompareField.Direction.Neither;
			this.cmpAdd2.GMC1RecID = "";
			this.cmpAdd2.IsCustomer = true;
			this.cmpAdd2.LeftName = "GoldMine Address 2 (Contact1.Address2)";
			this.cmpAdd2.LeftValue = "";
			this.cmpAdd2.Location = new System.Drawing.Point(72, 175);
			this.cmpAdd2.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpAdd2.Name = "cmpAdd2";
			this.cmpAdd2.QBEditSequence = "";
			this.cmpAdd2.QBListID = "";
			this.cmpAdd2.RightName = "the second line in the QuickBooks address block";
			this.cmpAdd2.RightValue = "";
			this.cmpAdd2.ShowToolTips = true;
			this.cmpAdd2.Size = new System.Drawing.Size(675, 26);
			this.cmpAdd2.TabIndex = 17;
			this.cmpAdd2.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpAdd2_ButtonDoubleClick);
			this.cmpAdd2.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpAdd2_ButtonClick);
			// 
			// cmpAdd1
			// 
			this.cmpAdd1.AllowEdits = false;
			this.cmpAdd1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpAdd1.ForcedDirection = CompareField.Direction.Neither;
			this.cmpAdd1.GMC1RecID = "";
			this.cmpAdd1.IsCustomer = true;
			this.cmpAdd1.LeftName = "GoldMine Address 1 (Contact1.Address1)";
			this.cmpAdd1.LeftValue = "";
			this.cmpAdd1.Location = new System.Drawing.Point(72, 150);
			this.cmpAdd1.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpAdd1.Name = "cmpAdd1";
			this.cmpAdd1.QBEditSequence = "";
			this.cmpAdd1.QBListID = "";
			this.cmpAdd1.RightName = "the first line in the QuickBooks address block";
			this.cmpAdd1.RightValue = "";
			this.cmpAdd1.ShowToolTips = true;
			this.cmpAdd1.Size = new System.Drawing.Size(675, 26);
			this.cmpAdd1.TabIndex = 15;
			this.cmpAdd1.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpAdd1_ButtonDoubleClick);
			this.cmpAdd1.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpAdd1_ButtonClick);
			// 
			// cmpAltPhone
			// 
			this.cmpAltPhone.AllowEdits = false;
			this.cmpAltPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpAltPhone.ForcedDirection = CompareField.Direction.Neither;
			this.cmpAltPhone.GMC1RecID = "";
			this.cmpAltPhone.IsCustomer = true;
			this.cmpAltPhone.LeftName = "GoldMine Phone2 (Contact1.Phone2)";
			this.cmpAltPhone.LeftValue = "";
			this.cmpAltPhone.Location = new System.Drawing.Point(72, 100);
			this.cmpAltPhone.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpAltPhone.Name = "cmpAltPhone";
			this.cmpAltPhone.QBEditSequence = "";
			this.cmpAltPhone.QBListID = "";
			this.cmpAltPhone.RightName = "QuickBooks Alternate Phone";
			this.cmpAltPhone.RightValue = "";
			this.cmpAltPhone.ShowToolTips = true;
			this.cmpAltPhone.Size = new System.Drawing.Size(675, 26);
			this.cmpAltPhone.TabIndex = 13;
			this.cmpAltPhone.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpAltPhone_ButtonDoubleClick);
			this.cmpAltPhone.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpAltPhone_ButtonClick);
			// 
			// cmpPhone
			// 
			this.cmpPhone.AllowEdits = false;
			this.cmpPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpPhone.ForcedDirection = CompareField.Direction.Neither;
			this.cmpPhone.GMC1RecID = "";
			this.cmpPhone.IsCustomer = true;
			this.cmpPhone.LeftName = "GoldMine Phone1 (Contact1.Phone1)";
			this.cmpPhone.LeftValue = "";
			this.cmpPhone.Location = new System.Drawing.Point(72, 75);
			this.cmpPhone.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpPhone.Name = "cmpPhone";
			this.cmpPhone.QBEditSequence = "";
			this.cmpPhone.QBListID = "";
			this.cmpPhone.RightName = "QuickBooks Phone";
			this.cmpPhone.RightValue = "";
			this.cmpPhone.ShowToolTips = true;
			this.cmpPhone.Size = new System.Drawing.Size(675, 26);
			this.cmpPhone.TabIndex = 11;
			this.cmpPhone.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpPhone_ButtonDoubleClick);
			this.cmpPhone.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpPhone_ButtonClick);
			// 
			// cmpContact
			// 
			this.cmpContact.AllowEdits = false;
			this.cmpContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpContact.ForcedDirection = CompareField.Direction.Neither;
			this.cmpContact.GMC1RecID = "";
			this.cmpContact.IsCustomer = true;
			this.cmpContact.LeftName = "GoldMine Contact (Contact1.Contact)";
			this.cmpContact.LeftValue = "";
			this.cmpContact.Location = new System.Drawing.Point(72, 50);
			this.cmpContact.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpContact.Name = "cmpContact";
			this.cmpContact.QBEditSequence = "";
			this.cmpContact.QBListID = "";
			this.cmpContact.RightName = "QuickBooks Contact";
			this.cmpContact.RightValue = "";
			this.cmpContact.ShowToolTips = true;
			this.cmpContact.Size = new System.Drawing.Size(675, 26);
			this.cmpContact.TabIndex = 7;
			this.cmpContact.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpContact_ButtonDoubleClick);
			this.cmpContact.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpContact_ButtonClick);
			// 
			// cmpCompany
			// 
			this.cmpCompany.AllowEdits = false;
			this.cmpCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmpCompany.ForcedDirection = CompareField.Direction.Neither;
			this.cmpCompany.GMC1RecID = "";
			this.cmpCompany.IsCustomer = true;
			this.cmpCompany.LeftName = "GoldMine Company (Contact1.Company)";
			this.cmpCompany.LeftValue = "";
			this.cmpCompany.Location = new System.Drawing.Point(72, 25);
			this.cmpCompany.MinimumSize = new System.Drawing.Size(200, 26);
			this.cmpCompany.Name = "cmpCompany";
			this.cmpCompany.QBEditSequence = "";
			this.cmpCompany.QBListID = "";
			this.cmpCompany.RightName = "QuickBooks Company Name";
			this.cmpCompany.RightValue = "";
			this.cmpCompany.ShowToolTips = true;
			this.cmpCompany.Size = new System.Drawing.Size(675, 26);
			this.cmpCompany.TabIndex = 0;
			this.cmpCompany.ButtonDoubleClick += new CompareField.CompareFieldButtonDoubleClickHandler(this.cmpCompany_ButtonDoubleClick);
			this.cmpCompany.ButtonClick += new CompareField.CompareFieldButtonClickHandler(this.cmpCompany_ButtonClick);
			// 
			// AlteRo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelSyncStatus);
			this.Controls.Add(this.panelNoQB);
			this.Controls.Add(this.tabPrimary);
			this.Name = "AlteRo";
			this.Size = new System.Drawing.Size(804, 657);
			this.Load += new System.EventHandler(this.AlteRo_Load);
			this.Resize += new System.EventHandler(this.AlteRo_Resize);
			this.SizeChanged += new System.EventHandler(this.AlteRo_Resize);
			this.tabPrimary.ResumeLayout(false);
			this.tabPageSetup.ResumeLayout(false);
			this.panelSettings.ResumeLayout(false);
			this.panelSettings.PerformLayout();
			this.grpLicense.ResumeLayout(false);
			this.grpHist.ResumeLayout(false);
			this.grpHist.PerformLayout();
			this.grpQB.ResumeLayout(false);
			this.grpQB.PerformLayout();
			this.grpOptions.ResumeLayout(false);
			this.grpOptions.PerformLayout();
			this.tabPageCompare.ResumeLayout(false);
			this.pnlLoadingMessage.ResumeLayout(false);
			this.pnlSyncToQB.ResumeLayout(false);
			this.pnlSyncToQB.PerformLayout();
			this.pnlCompare.ResumeLayout(false);
			this.pnlCompare.PerformLayout();
			this.pnlSyncButtons.ResumeLayout(false);
			this.panelNoQB.ResumeLayout(false);
			this.panelSyncStatus.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
