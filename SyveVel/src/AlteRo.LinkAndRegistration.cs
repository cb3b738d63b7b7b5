/*
 * Links the GoldMine contact shown in the control to a QuickBooks customer or vendor. It either
 * takes the ID from the picked list entry or creates a new QuickBooks record from the GoldMine
 * labels. It can also remove that link and blank the mapped aging and balance fields. It stores
 * the tool-tip, estimate, sales-order and clear-on-sync choices in ThreadHelper.sharedSettings,
 * and provides the COM register and unregister hooks. After each link change, SetSyncPanelVisible
 * runs first and GoldMineCalls.RecObjRefresh second, so the panel and the GoldMine record show the
 * new state.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GoldMine;
using GMConnection;
using System.Xml.XPath;
using QBConnection;
using ThreadHelper;
using Microsoft.Win32;

namespace SyveVel
{
    public partial class AlteRo : UserControl
    {
        /// <summary>
        /// Picks customer or vendor from the radio buttons, and does nothing for either if neither
        /// is checked. A SelectedIndex above 0 means an existing QuickBooks entry was picked, so
        /// index 0 (or -1 for no selection) leads to creating a new record instead. The true/false
        /// passed to writeQBContactLinkToEnvironmentTable separates the customer link from the
        /// vendor link.
        /// </summary>
        private void btnSyncToQB_Click(object sender, EventArgs e)
        {
            string sNewID;

            if (this.rdSyncAsCustomer.Checked)
            {
                if (this.cmbQBCustomerList.SelectedIndex > 0)
                {
                    // The ID is the text after the last "(" with any ")" removed, so "Acme Corp
                    // (80000001-1234)" gives "80000001-1234". If there is no "(", LastIndexOf
                    // returns -1 and the whole text, minus ")", becomes the ID.
                    sNewID = cmbQBCustomerList.Text.Substring(cmbQBCustomerList.Text.LastIndexOf("(") + 1).Replace(")", string.Empty);

                    GoldMineCalls.writeQBContactLinkToEnvironmentTable(sCurGMRecID, sNewID, true);
                }
                else
                {
                    //no selected QBCust so Add a new one
                    HybridDictionary hdItem = new HybridDictionary();
                    // The four ADDR slots are filled in order from company, contact, then address
                    // lines, skipping an empty company or contact so the address has no blank
                    // leading lines. When both company and contact are set, Address3 is dropped
                    // because only four slots exist. When both are empty, only ADDR1 to ADDR3 are
                    // sent.
                    hdItem.Add("COMPANYNAME", lblGMCompany.Text);
                    hdItem.Add("CONTACT", lblGMContact.Text);

                    if (!string.IsNullOrEmpty(lblGMCompany.Text))
                    {
                        hdItem.Add("ADDR1", lblGMCompany.Text);
                        if (!string.IsNullOrEmpty(lblGMContact.Text))
                        {
                            hdItem.Add("ADDR2", lblGMContact.Text);
                            hdItem.Add("ADDR3", lblGMAddress1.Text);
                            hdItem.Add("ADDR4", lblGMAddress2.Text);
                        }
                        else
                        {
                            hdItem.Add("ADDR2", lblGMAddress1.Text);
                            hdItem.Add("ADDR3", lblGMAddress2.Text);
                            hdItem.Add("ADDR4", lblGMAddress3.Text);
                        }
                    }
                    else if (!string.IsNullOrEmpty(lblGMContact.Text))
                    {
                        // Company is empty but contact is set, so the contact name moves up to the
                        // first address line. Example: contact "Jane Doe" gives ADDR1 "Jane Doe",
                        // ADDR2 Address1, ADDR3 Address2, ADDR4 Address3.
                        hdItem.Add("ADDR1", lblGMContact.Text);
                        hdItem.Add("ADDR2", lblGMAddress1.Text);
                        hdItem.Add("ADDR3", lblGMAddress2.Text);
                        hdItem.Add("ADDR4", lblGMAddress3.Text);
                    }
                    else
                    {
                        hdItem.Add("ADDR1", lblGMAddress1.Text);
                        hdItem.Add("ADDR2", lblGMAddress2.Text);
                        hdItem.Add("ADDR3", lblGMAddress3.Text);
                    }

                    hdItem.Add("CITY", lblGMCity.Text);
                    hdItem.Add("STATE", lblGMState.Text);
                    hdItem.Add("POSTALCODE", lblGMZip.Text);
                    hdItem.Add("COUNTRY", lblGMCountry.Text);
                    hdItem.Add("EMAIL", lblGMEmail.Text);

                    hdItem.Add("ALTPHONE", lblGMPhone2.Text);
                    hdItem.Add("PHONE", lblGMPhone1.Text);
                    hdItem.Add("FAX", lblGMFax.Text);

                    string sErr = string.Empty;
                    // The link is written only when the add reports success. The new ID is read
                    // back as LISTID from the same dictionary that was passed in, so the add call
                    // must put it there. Otherwise the null entry makes ToString throw.
                    if (QBConnection.QBConnection.AddCustomer(hdItem, ref sErr))
                    {
                        sNewID = hdItem["LISTID"].ToString();
                        GoldMineCalls.writeQBContactLinkToEnvironmentTable(sCurGMRecID, sNewID, true);
                    }
                    else
                    {
                        // On failure, no link is written and the error text filled in through sErr
                        // is shown in a GoldMine message box.
                        GoldMineCalls.GMMsgBox(sErr, MessageBoxButtons.OK);
                    }
                }
            }
            else if (this.rdSyncAsVendor.Checked)
            {
                if (this.cmbVendorList.SelectedIndex > 0)
                {
                    string sSrv = this.cmbVendorList.Text;
                    sNewID = sSrv.Substring(sSrv.LastIndexOf("(") + 1).Replace(")", string.Empty);

                    GoldMineCalls.writeQBContactLinkToEnvironmentTable(sCurGMRecID, sNewID, false);
                }
                else
                {
                    //no selected vendor so Add a new vendor
                    HybridDictionary hdItem = new HybridDictionary();

                    // Builds the same field set as the customer branch, using the same rules for
                    // shifting address lines, but sends it to AddVendor.
                    hdItem.Add("COMPANYNAME", lblGMCompany.Text);
                    hdItem.Add("CONTACT", lblGMContact.Text);

                    if (!string.IsNullOrEmpty(lblGMCompany.Text))
                    {
                        hdItem.Add("ADDR1", lblGMCompany.Text);
                        if (!string.IsNullOrEmpty(lblGMContact.Text))
                        {
                            hdItem.Add("ADDR2", lblGMContact.Text);
                            hdItem.Add("ADDR3", lblGMAddress1.Text);
                            hdItem.Add("ADDR4", lblGMAddress2.Text);
                        }
                        else
                        {
                            hdItem.Add("ADDR2", lblGMAddress1.Text);
                            hdItem.Add("ADDR3", lblGMAddress2.Text);
                            hdItem.Add("ADDR4", lblGMAddress3.Text);
                        }
                    }
                    else if (!string.IsNullOrEmpty(lblGMContact.Text))
                    {
                        hdItem.Add("ADDR1", lblGMContact.Text);
                        hdItem.Add("ADDR2", lblGMAddress1.Text);
                        hdItem.Add("ADDR3", lblGMAddress2.Text);
                        hdItem.Add("ADDR4", lblGMAddress3.Text);
                    }
                    else
                    {
                        hdItem.Add("ADDR1", lblGMAddress1.Text);
                        hdItem.Add("ADDR2", lblGMAddress2.Text);
                        hdItem.Add("ADDR3", lblGMAddress3.Text);
                    }
                    hdItem.Add("CITY", lblGMCity.Text);
                    hdItem.Add("STATE", lblGMState.Text);
                    hdItem.Add("POSTALCODE", lblGMZip.Text);
                    hdItem.Add("COUNTRY", lblGMCountry.Text);
                    hdItem.Add("EMAIL", lblGMEmail.Text);
                    hdItem.Add("ALTPHONE", lblGMPhone2.Text);
                    hdItem.Add("PHONE", lblGMPhone1.Text);
                    hdItem.Add("FAX", lblGMFax.Text);

                    string sErr = string.Empty;
                    if (QBConnection.QBConnection.AddVendor(hdItem, ref sErr))
                    {
                        sNewID = hdItem["LISTID"].ToString();
                        GoldMineCalls.writeQBContactLinkToEnvironmentTable(sCurGMRecID, sNewID, false);
                    }
                    else
                    {
                        GoldMineCalls.GMMsgBox(sErr, MessageBoxButtons.OK);
                    }
                }
            }


            // Runs on every path, including failed adds and the case where neither radio button is
            // checked, so the panel always reflects the stored link.
            this.SetSyncPanelVisible();
            GoldMineCalls.RecObjRefresh();
        }

        private void chkShowToolTips_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is stored before SetTT because SetTT reads it back from sharedSettings
            // rather than from the checkbox.
            ThreadHelper.ThreadHelper.sharedSettings.ShowToolTips = this.chkShowToolTips.Checked;
            this.SetTT();
            this.SetSyncPanelVisible();
        }
        private void SetTT()
        {
            // The chained assignment copies the shared setting right to left into every comparison
            // control, the tooltip component and the checkbox itself. Setting the checkbox to the
            // value it already holds does not raise CheckedChanged again.
            this.chkShowToolTips.Checked = this.toolTip1.Active = this.cmpAdd1.ShowToolTips = this.cmpAdd2.ShowToolTips =
                this.cmpAdd3.ShowToolTips = this.cmpAltPhone.ShowToolTips = this.cmpCity.ShowToolTips = this.cmpCompany.ShowToolTips =
                this.cmpContact.ShowToolTips = this.cmpCountry.ShowToolTips = this.cmpEmail.ShowToolTips = this.cmpFax.ShowToolTips =
                this.cmpPC.ShowToolTips = this.cmpPhone.ShowToolTips = this.cmpState.ShowToolTips = ThreadHelper.ThreadHelper.sharedSettings.ShowToolTips;
        }

        #region IRegsiterComObject Members

        /// <summary>
        /// Called during COM registration with the full key path of the class. Removing the
        /// "HKEY_CLASSES_ROOT\" prefix leaves a path relative to Registry.ClassesRoot, which
        /// OpenSubKey needs.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterClass(string key)
        {
            // Strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it
            StringBuilder sb = new StringBuilder(key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open the CLSID\{guid} key for write access
            RegistryKey k = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // And create the 'Control' key - this allows it to show up in 
            // the ActiveX control container 
            RegistryKey ctrl = k.CreateSubKey("Control");
            ctrl.Close();


            // Next create the CodeBase entry - needed if not string named and GACced.
            RegistryKey inprocSvr32 = k.OpenSubKey("InprocServer32", true);
            // CodeBase is the assembly's location as a URL, written under the existing
            // InprocServer32 key so the COM runtime can find the file.
            inprocSvr32.SetValue("CodeBase", System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            inprocSvr32.Close();

            // Finally close the main key
            k.Close();
        }

        /// <summary>
        /// Undoes RegisterClass by removing the Control subkey and the CodeBase value. The false
        /// arguments stop an exception when either is already gone, so unregistering twice is
        /// harmless.
        /// </summary>
        [ComUnregisterFunction()]
        public static void UnregisterClass(string key)
        {
            // Strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it
            StringBuilder sb = new StringBuilder(key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open HKCR\CLSID\{guid} for write access
            RegistryKey k = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // Delete the 'Control' key, but don't throw an exception if it does not exist
            k.DeleteSubKey("Control", false);

            // Next open up InprocServer32
            RegistryKey inprocSvr32 = k.OpenSubKey("InprocServer32", true);

            // And delete the CodeBase value, again not throwing if missing
            inprocSvr32.DeleteValue("CodeBase", false);
            inprocSvr32.Close();

            // Finally close the main key
            k.Close();
        }

        #endregion

        private void tabPageSetup_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes links in two steps: first by the QuickBooks list ID held by cmpAdd1, then by the
        /// GoldMine Contact1 record ID read through a macro. The two calls differ only in their
        /// first flag.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            //if the customer is a QB customer then try to delete it
            GoldMineCalls.deleteParentRecFromEnvironment(cmpAdd1.QBListID, false, true);


            GoldMine.UI gmUI = new GoldMine.UIClass();
            string sSQLRecid = GoldMineCalls.GetMacro(gmUI, "Contact1->Recid");
            // The GoldMine UI COM object is released right after the single macro read, so no
            // reference to it outlives this handler.
            if (Marshal.IsComObject(gmUI)) Marshal.FinalReleaseComObject(gmUI);
            gmUI = null;

            GoldMineCalls.deleteParentRecFromEnvironment(sSQLRecid, true, true);

            // Blanking runs only if some aging mapping or a balance field is configured. Each
            // configured field name becomes a key with an empty value, and empty setting names are
            // skipped so no blank key is added. Two settings naming the same field would make Add
            // throw ArgumentException.
            if (this.HasAgingMappings() || !string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.BalanceField)) {
                HybridDictionary hdItem = new HybridDictionary();
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField)) {
                    hdItem.Add(ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, "");
                }
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field)) {
                    hdItem.Add(ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, "");
                }
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field)) {
                    hdItem.Add(ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, "");
                }
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field)) {
                    hdItem.Add(ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, "");
                }
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field)) {
                    hdItem.Add(ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, "");
                }
                if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.BalanceField)) {
                    hdItem.Add(ThreadHelper.ThreadHelper.sharedSettings.BalanceField, "");
                }
                // RECID tells WriteContact which contact the blanked fields belong to.
                hdItem.Add("RECID", sSQLRecid);
                GoldMineCalls.WriteContact(hdItem);
            }
            this.SetSyncPanelVisible();
            GoldMineCalls.RecObjRefresh();
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }
        private void btnSyncAllTrans_Click(object sender, EventArgs e)
        {
            // The button is hidden before the run starts. BeginInvoke on the MassSync delegate
            // runs MassUpdateARandTxns on a thread-pool thread, and AfterSync is called when it
            // finishes, with "state" as its AsyncState.
            this.btnSyncAllTrans.Visible = false;
            MassSync masSync = new MassSync(MassUpdateARandTxns);
            masSync.BeginInvoke(new AsyncCallback(AfterSync), "state");
        }

        private void lblStatus_TextChanged(object sender, EventArgs e)
        {
            // Echoes each non-blank status message to the console. Text that is empty or only
            // whitespace is not written.
            if (!string.IsNullOrEmpty(this.lblStatus.Text.Trim()))
                System.Console.WriteLine(this.lblStatus.Text);
        }

        private void cmbEstTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index itself is stored, so the order of items in cmbEstTo is the
            // meaning of the saved value. The sales-order combo below follows the same rule.
            ThreadHelper.ThreadHelper.sharedSettings.SyncEstimatesAs = this.cmbEstTo.SelectedIndex;
            this.SetSyncPanelVisible();
        }

        private void cmbSOsTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrdersAs = this.cmbSOsTo.SelectedIndex;
            this.SetSyncPanelVisible();
        }

        private void chkClearTxnsOnSync_CheckedChanged(object sender, EventArgs e)
        {
            // Only stores the flag. Unlike the other setting handlers, it does not refresh the
            // sync panel.
            ThreadHelper.ThreadHelper.sharedSettings.ClearAllonTxnSync = this.chkClearTxnsOnSync.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not from the finalizer
            // path. base.Dispose always runs so the control's own handle and resources are freed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
