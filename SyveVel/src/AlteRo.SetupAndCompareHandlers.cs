/*
 * Event handlers for a settings-and-compare user control, linking its setup controls and compare
 * rows to the shared settings, GoldMine and QuickBooks. Setup checkboxes and text boxes write
 * straight into the static ThreadHelper.sharedSettings object, and nearly every handler ends by
 * calling SetSyncPanelVisible. The seven field-mapping combos are filled from
 * GoldMineCalls.FieldList, and each leaves out the fields already chosen by the other six. A
 * selection change stores the parsed field name and rebuilds all seven, with bInittingCombos
 * stopping the rebuild from re-entering the handlers. Double-clicks on compare rows go through
 * SyncSingleValue, which writes one value to one side and then hands the new QuickBooks edit
 * sequence to the thirteen compare controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Specialized;
using System.IO;

using ThreadHelper;
using CompareField;
using GMConnection;
using QBConnection;

namespace SyveVel
{
	public partial class AlteRo : UserControl
	{
        /// <summary>
        /// Opens the file dialog already pointed at the current path, but only when the text names
        /// a file that exists. The path is split at its last slash or backslash, so
        /// "C:\Data\co.qbw" gives FileName "co.qbw" and InitialDirectory "C:\Data". A bare name
        /// with no separator becomes the FileName alone.
        /// </summary>
        private void btnQBW_Click(object sender, EventArgs e)
        {
            string sFile = txtQBWFile.Text;
            char[] delimiters = new char[] { '\\', '/' };
            if (!string.IsNullOrEmpty(sFile) && File.Exists(sFile))
            {
                if (sFile.IndexOfAny(delimiters) > -1)
                {
                    openFileDialog1.FileName = sFile.Substring(sFile.LastIndexOfAny(delimiters) + 1);
                    openFileDialog1.InitialDirectory = sFile.Substring(0, sFile.LastIndexOfAny(delimiters));
                }
                else
                {
                    openFileDialog1.FileName = sFile;
                }
            }
            // The text box is changed only when the user confirms the dialog. Cancelling leaves
            // the old path in place.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtQBWFile.Text = openFileDialog1.FileName;
            }
            SetSyncPanelVisible();
        }

        private void chkLaunchQBUI_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is changed in the shared object at once. Nothing is saved here.
            ThreadHelper.ThreadHelper.sharedSettings.LaunchQBUI = chkLaunchQBUI.Checked;
            SetSyncPanelVisible();
        }

        private void chkSyncEstimatesAsHistory_CheckedChanged(object sender, EventArgs e)
        {
            // This chained assignment sets the shared setting and the combo's Enabled state to the
            // checkbox value in one step. Unchecking it greys out the estimate target combo.
            cmbEstTo.Enabled = ThreadHelper.ThreadHelper.sharedSettings.SyncEstimates = chkSyncEstimatesAsHistory.Checked;
            SetSyncPanelVisible();
        }

        private void chkQBInvoices_CheckedChanged(object sender, EventArgs e)
        {
            ThreadHelper.ThreadHelper.sharedSettings.SyncInvoicesAsHistory = chkQBInvoices.Checked;
            SetSyncPanelVisible();
        }

        private void chkSalesReceipts_CheckedChanged(object sender, EventArgs e)
        {
            ThreadHelper.ThreadHelper.sharedSettings.SyncSalesReceiptsAsHistory = chkSalesReceipts.Checked;
            SetSyncPanelVisible();
        }

        private void chkPOToHistory_CheckedChanged(object sender, EventArgs e)
        {
            ThreadHelper.ThreadHelper.sharedSettings.SyncPOsAsHistory = chkPOToHistory.Checked;
            SetSyncPanelVisible();
        }

        private void chkSOHist_CheckedChanged(object sender, EventArgs e)
        {
            // Same chained pattern as the estimates checkbox. The sales-order target combo is
            // enabled only while the option is checked.
            cmbSOsTo.Enabled = ThreadHelper.ThreadHelper.sharedSettings.SyncSalesOrders = chkSOHist.Checked;
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Returns false for names this control must never offer as a mapping target, and true for
        /// all others. The name is upper-cased first, so the match ignores case. Some entries must
        /// match exactly and some are prefixes, so "PHONE3" and "LASTNAME" are rejected. Any name
        /// containing TIME anywhere, such as "UDEFTIME", is also rejected, while a name like
        /// "USERDEF01" passes. The name must not be null, because ToUpper is called on it.
        /// </summary>
        private bool FieldIsntBanned(string sField)
        {
            string UCfield = sField.ToUpper();
            if (UCfield == "ACCOUNTNO")
                return false;
            else if (UCfield == "ACTIONON")
                return false;
            else if (UCfield.StartsWith("CALLBACK"))
                return false;
            else if (UCfield.StartsWith("CALLBK"))
                return false;
            else if (UCfield.StartsWith("CLOSED"))
                return false;
            else if (UCfield.StartsWith("MEETT"))
                return false;
            else if (UCfield == "COMMENTS")
                return false;
            else if (UCfield.StartsWith("CREATE"))
                return false;
            else if (UCfield == "ADDRESS1")
                return false;
            else if (UCfield == "ADDRESS2")
                return false;
            else if (UCfield == "ADDRESS3")
                return false;
            else if (UCfield == "CITY")
                return false;
            else if (UCfield == "COMPANY")
                return false;
            else if (UCfield == "CONTACT")
                return false;
            else if (UCfield == "COUNTRY")
                return false;
            else if (UCfield == "FAX")
                return false;
            else if (UCfield.StartsWith("LAST"))
                return false;
            else if (UCfield.StartsWith("MEETD"))
                return false;
            else if (UCfield == "MERGECODES")
                return false;
            else if (UCfield == "NEXTACTION")
                return false;
            else if (UCfield == "NOTES")
                return false;
            else if (UCfield == "OWNER")
                return false;
            else if (UCfield.StartsWith("PHONE"))
                return false;
            else if (UCfield.StartsWith("EXT"))
                return false;
            else if (UCfield.StartsWith("PREVRESULT"))
                return false;
            else if (UCfield.StartsWith("SECR"))
                return false;
            else if (UCfield.StartsWith("STATE"))
                return false;
            else if (UCfield.StartsWith("STATUS"))
                return false;
            else if (UCfield.StartsWith("ZIP"))
                return false;
            else if (UCfield.IndexOf("TIME") != -1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Fills one mapping combo, putting "Not Mapped" at index 0. It then adds one "Description
        /// (DB.Name)" entry for each qualifying field, or "Name (DB.Name)" when the description is
        /// empty. The counter i grows only when an item is added, so it always equals that item's
        /// index in the combo. For example, if the third item added matches sSelectedValue,
        /// nSelectedIndex becomes 3. If nothing matches, the combo falls back to "Not Mapped".
        /// </summary>
        private void fieldComboInit(ComboBox cmb, string sSelectedValue, string sOther1, string sOther2, string sOther3, string sOther4, string sOther5, string sOther6)
        {
            cmb.Items.Clear();
            cmb.Items.Add("Not Mapped");
            int i = 0;
            int nSelectedIndex = 0;
            string sTempField;
            foreach (GMField fld in GoldMineCalls.FieldList)
            {
                // Only fields whose sType is "C" and whose nLen is at least 10 are considered.
                if (fld.sType == "C" && fld.nLen >= 10)
                {
                    sTempField = fld.sDB + "." + fld.sName;
                    // Leaving out the fields held by the other six settings stops one field from
                    // being mapped to two roles. A null sOther value never equals a name, so an
                    // unmapped setting excludes nothing.
                    if (FieldIsntBanned(fld.sName)
                        && !fld.sName.Equals(sOther1, System.StringComparison.InvariantCultureIgnoreCase)
                        && !fld.sName.Equals(sOther2, System.StringComparison.InvariantCultureIgnoreCase)
                        && !fld.sName.Equals(sOther3, System.StringComparison.InvariantCultureIgnoreCase)
                        && !fld.sName.Equals(sOther4, System.StringComparison.InvariantCultureIgnoreCase)
                        && !fld.sName.Equals(sOther5, System.StringComparison.InvariantCultureIgnoreCase)
                        && !fld.sName.Equals(sOther6, System.StringComparison.InvariantCultureIgnoreCase)
                        )
                    {
                        i++;
                        if (!string.IsNullOrEmpty(fld.sDescription))
                            cmb.Items.Add(fld.sDescription + " (" + sTempField + ")");
                        else
                            cmb.Items.Add(fld.sName + " (" + sTempField + ")");
                        // The saved setting is matched against the bare field name, not the
                        // displayed text. The match ignores case.
                        if (!string.IsNullOrEmpty(sSelectedValue) && sSelectedValue.Equals(fld.sName, System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            nSelectedIndex = i;
                        }
                    }
                }
            }
            // Setting SelectedIndex can raise SelectedIndexChanged. The handlers ignore that event
            // because buildGMFieldsCombos holds bInittingCombos true during the rebuild.
            cmb.SelectedIndex = nSelectedIndex;
            // The combos can be edited only when GoldMineCalls.IsMaster returns true.
            cmb.Enabled = GoldMineCalls.IsMaster();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Rebuilds all seven mapping combos from the current shared settings. Each call passes the
        /// combo's own setting as the selection and the other six settings as exclusions.
        /// bInittingCombos stays true for the whole rebuild so the changes of selection do not run
        /// the handlers again.
        /// </summary>
        private void buildGMFieldsCombos()
        {
            bInittingCombos = true;
            XmlDocument xListXML = GoldMineCalls.ReadGMFieldsOneWayOrAnother(true);
            fieldComboInit(cmbAgingCurrent, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.BalanceField, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField);
            fieldComboInit(cmb30Days, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.BalanceField, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField);
            fieldComboInit(cmb60Days, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.BalanceField, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField);
            fieldComboInit(cmb90Days, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.BalanceField, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField);
            fieldComboInit(cmbOver90, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.BalanceField, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField);
            fieldComboInit(cmbBalance, ThreadHelper.ThreadHelper.sharedSettings.BalanceField, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField);
            fieldComboInit(cmbAutoSyncMap, ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField, ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, ThreadHelper.ThreadHelper.sharedSettings.BalanceField);
            bInittingCombos = false;
        }

        /// <summary>
        /// Stores the chosen field name for the current-aging mapping, or null for "Not Mapped".
        /// The name is taken after the last dot, and the closing parenthesis is stripped. So
        /// "Balance (CONTACT2.UBAL)" becomes "UBAL)" and then "UBAL". A dot inside the description
        /// does no harm, because the last dot is the one inside the parentheses.
        /// </summary>
        private void cmbAgingCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmbAgingCurrent.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField = cmbAgingCurrent.Text.Substring(cmbAgingCurrent.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            // All combos are rebuilt so the other six drop the newly taken field and offer again
            // the one just released.
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Same parse-and-rebuild pattern as the current-aging handler, applied to the 1–30 day
        /// setting.
        /// </summary>
        private void cmb30Days_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmb30Days.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field = cmb30Days.Text.Substring(cmb30Days.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Same pattern, applied to the 31–60 day setting.
        /// </summary>
        private void cmb60Days_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmb60Days.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field = cmb60Days.Text.Substring(cmb60Days.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Same pattern, applied to the 61–90 day setting.
        /// </summary>
        private void cmb90Days_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmb90Days.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field = cmb90Days.Text.Substring(cmb90Days.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Same pattern, applied to the over-90 setting.
        /// </summary>
        private void cmbOver90_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmbOver90.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field = cmbOver90.Text.Substring(cmbOver90.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Same pattern, applied to the balance setting.
        /// </summary>
        private void cmbBalance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmbBalance.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.BalanceField = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.BalanceField = cmbBalance.Text.Substring(cmbBalance.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Same pattern, applied to the auto-sync mapping setting.
        /// </summary>
        private void cmbAutoSyncMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInittingCombos) return;
            if (cmbAutoSyncMap.Text == "Not Mapped")
                ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField = null;
            else
                ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField = cmbAutoSyncMap.Text.Substring(cmbAutoSyncMap.Text.LastIndexOf(".") + 1).Replace(")", string.Empty);
            buildGMFieldsCombos();
            SetSyncPanelVisible();
        }

        /// <summary>
        /// The shared setting is overwritten on every keystroke, so it always holds the box's
        /// current text.
        /// </summary>
        private void txtCustomerAutoValue_TextChanged(object sender, EventArgs e)
        {
            ThreadHelper.ThreadHelper.sharedSettings.CustomerMapValues = txtCustomerAutoValue.Text;
            SetSyncPanelVisible();
        }

        private void txtVendorAutoValue_TextChanged(object sender, EventArgs e)
        {
            ThreadHelper.ThreadHelper.sharedSettings.VendorMapValues = txtVendorAutoValue.Text;
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Keeps panelSyncStatus 20 pixels in from the right edge and sizes the tab control to the
        /// whole control. panelSettings is made 14 pixels narrower than the setup tab page.
        /// </summary>
        private void AlteRo_Resize(object sender, EventArgs e)
        {
            panelSyncStatus.Left = this.Width - (panelSyncStatus.Width + 20);
            tabPrimary.Size = this.Size;
            tabPageSetup.Width = tabPrimary.Width;
            panelSettings.Size = tabPageSetup.Size;
            panelSettings.Width = panelSettings.Width - 14;

            panelNoQB.Size = this.Size;
            panelNoQB.Left = 0;
            panelNoQB.Top = 0;
            // Centres the label on the full-size panel. For a 600-pixel-high panel and a 20-pixel
            // label, Top becomes 300 - 10 = 290.
            lblNoCanWorkie.Top = panelNoQB.Height / 2 - lblNoCanWorkie.Height / 2;
            lblNoCanWorkie.Left = panelNoQB.Width / 2 - lblNoCanWorkie.Width / 2;
            SetSyncPanelVisible();
            this.tabPrimary.Refresh();
        }

        /// <summary>
        /// Both the sync panel and the compare panel are stretched to fill the tab control from its
        /// top-left corner.
        /// </summary>
        private void tabPrimary_Resize(object sender, EventArgs e)
        {
            pnlSyncToQB.Size = tabPrimary.Size;
            pnlSyncToQB.Left = 0;
            pnlSyncToQB.Top = 0;

            pnlCompare.Size = tabPrimary.Size;
            pnlCompare.Left = 0;
            pnlCompare.Top = 0;
            SetSyncPanelVisible();
        }

        private void pnlCompare_Resize(object sender, EventArgs e)
        {
            // Keeps a 25-pixel right margin. Every compare row is widened so its right edge sits
            // 25 pixels from the panel edge, taking cmpCompany's Left as the shared left edge. For
            // an 800-pixel panel and Left 120, each row becomes 655 pixels wide.
            pnlSyncButtons.Left = pnlCompare.Width - (25 + pnlSyncButtons.Width);
            cmpCompany.Width = cmpContact.Width = cmpAdd1.Width = cmpAdd2.Width = cmpAdd3.Width = cmpAltPhone.Width = cmpCity.Width = cmpCountry.Width = cmpEmail.Width = cmpFax.Width = cmpPC.Width = cmpPhone.Width = cmpState.Width = pnlCompare.Width - (25 + cmpCompany.Left);
            // label2 is placed 100 pixels to the right of the position cmpCompany reports for a
            // right-hand label.
            label2.Left = cmpCompany.LeftLocationForRightHandLabel + 100;
            SetSyncPanelVisible();
        }

        private void panelSettings_Resize(object sender, EventArgs e)
        {
            // The four group boxes are made 20 pixels narrower than the settings panel. The
            // license label is then stretched across its group.
            grpLicense.Width = grpOptions.Width = grpQB.Width = grpHist.Width = panelSettings.Width - 20;
            lblLicense.Left = 0;
            lblLicense.Width = grpLicense.Width;
            SetSyncPanelVisible();
        }

        private void pnlLoadingMessage_SizeChanged(object sender, EventArgs e)
        {
            lblLoadingMessage.Size = pnlLoadingMessage.Size;
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Resizes the compare panel to the compare tab page. It then reloads the comparison if
        /// that tab is current, or otherwise passes the COMPARE_CONTACTS value to tabChanged. Any
        /// exception thrown in these steps is discarded, and SetSyncPanelVisible is then skipped.
        /// </summary>
        private void checkTab()
        {
            try
            {
                pnlCompare.Size = tabPageCompare.Size;
                if (currentTab == tabPageCompare)
                {
                    CompareContact();
                }
                else
                {
                    tabChanged(TAB_PAGES_METHOD.COMPARE_CONTACTS);
                }
                SetSyncPanelVisible();
            }
            catch { }
        }

		/// <summary>
		/// The finally block makes sure checkTab runs even if reading SelectedTab throws.
		/// </summary>
		private void tabPrimary_SelectedIndexChanged(object sender, EventArgs e)
		{
			tabPrimary.Size = this.Size;
            try
            {
                currentTab = tabPrimary.SelectedTab;
            }
            finally
            {
                checkTab();
            }
		}

		/// <summary>
		/// Same currentTab update and checkTab call as the SelectedIndexChanged handler, run when
		/// the TabIndex changes.
		/// </summary>
		private void tabPrimary_TabIndexChanged(object sender, EventArgs e)
		{
            try
            {
                currentTab = tabPrimary.SelectedTab;
            }
            finally
            {
                checkTab();
            }
		}

		private void cmpCompany_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}
		private void cmpContact_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpFax_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpAltPhone_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpAdd2_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpAdd1_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpAdd3_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpCity_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpState_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

		private void cmpPC_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

		}

        private void cmpEmail_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
        {

        }

        private void cmpPhone_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
        {

        }

        private void cmpCountry_ButtonClick(object sender, CompareField.CompareFieldButtonEventArgs e)
        {

        }

		/// <summary>
		/// Each double-click handler passes two names. The first is the GoldMine field written for
		/// QuickBooks-to-GoldMine, and the second is the QuickBooks field written for the other
		/// direction.
		/// </summary>
		private void cmpCompany_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{

            SyncSingleValue(e, "COMPANY", "COMPANYNAME", cmpCompany);

		}

		private void cmpContact_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
            SyncSingleValue(e, "CONTACT", "CONTACT", cmpContact);
		}

		private void cmpFax_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
            SyncSingleValue(e, "FAX", "FAX", cmpFax);
		}

		private void cmpAltPhone_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
            // The names differ between the two sides: PHONE2 on GoldMine pairs with ALTPHONE on
            // QuickBooks.
            SyncSingleValue(e, "PHONE2", "ALTPHONE", cmpAltPhone);
		}

		private void cmpAdd2_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
            SyncSingleValue(e, "ADDRESS2", "ADDR2", cmpAdd2);
		}

		private void cmpAdd1_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
			SyncSingleValue(e, "ADDRESS1", "ADDR1", cmpAdd1);
		}

		private void cmpAdd3_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
			SyncSingleValue(e, "ADDRESS3", "ADDR3", cmpAdd3);
		}

		private void cmpCity_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
			SyncSingleValue(e, "CITY", "CITY", cmpCity);
		}

		private void cmpState_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
			SyncSingleValue(e, "STATE", "STATE", cmpState);
		}

		private void cmpPC_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
		{
			// ZIP on GoldMine pairs with POSTALCODE on QuickBooks.
			SyncSingleValue(e, "ZIP", "POSTALCODE", cmpPC);
		}

        private void cmpEmail_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
        {
            SyncSingleValue(e, "EMAIL", "EMAIL", cmpEmail);
        }

        private void cmpPhone_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
        {
            // PHONE1 on GoldMine pairs with PHONE on QuickBooks.
            SyncSingleValue(e, "PHONE1", "PHONE", cmpPhone);
        }

        private void cmpCountry_ButtonDoubleClick(object sender, CompareField.CompareFieldButtonEventArgs e)
        {
            SyncSingleValue(e, "COUNTRY", "COUNTRY", cmpCountry);
        }

        /// <summary>
        /// Writes one compared value to one side only, chosen by the button's direction. For
        /// QuickBooks to GoldMine it writes the contact record by RECID. For the other direction it
        /// edits the customer or vendor by ListID and EditSequence. Whatever the outcome, the
        /// control is reset afterwards.
        /// </summary>
        private void SyncSingleValue(CompareFieldButtonEventArgs e, string sGMField, string sQBField, CompareFieldControl cmp)
        {
            if (e.direction == Direction.QBToGM)
            {
                // The write sends only the record id and the one field. The left value is updated
                // and the record refreshed only when WriteContact returns true.
                if (GoldMineCalls.WriteContact(new HybridDictionary { { "RECID", e.GMC1RecID }, { sGMField, e.sText } }))
                {
                    cmp.LeftValue = e.sText;
                    GoldMineCalls.RecObjRefresh();
                }
            }
            else if (e.direction == Direction.GMToQB)
            {
                // The dictionary starts with the list id and edit sequence carried by the event,
                // plus the single edited field. buildQBStyleAddressBlock and updateQBListName then
                // act on it before the edit call.
                HybridDictionary BizData = new HybridDictionary();
                BizData.Add("LISTID", e.QBListID);
                BizData.Add("EDITSEQUENCE", e.QBEditSequence);
                BizData.Add(sQBField, e.sText);
                buildQBStyleAddressBlock(BizData);
                updateQBListName(BizData);
                string sEditSeq;
                string sErrorString;
                if (e.IsCustomer)
                {
                    sErrorString = string.Empty;
                    sEditSeq = string.Empty;
                    // On success, sEditSeq receives the edit sequence returned by the edit call.
                    if (QBConnection.QBConnection.EditCustomer(BizData, ref sEditSeq, ref sErrorString))
                    {
                        // All compare rows get the new sequence, because QuickBooks rejects an
                        // edit sent with an outdated EditSequence. Without this, the next row
                        // edited on the same record would fail.
                        setEditSequenceInControls(sEditSeq);
                        cmp.RightValue = e.sText;
                    }
                    else
                    {
                        // On failure the error text is shown and the right value is left as it
                        // was.
                        GoldMineCalls.GMMsgBox(sErrorString, MessageBoxButtons.OK);
                    }
                }
                else
                {
                    // The vendor path mirrors the customer path, but calls EditVendor.
                    sEditSeq = string.Empty;
                    sErrorString = string.Empty;
                    if (QBConnection.QBConnection.EditVendor(BizData, ref sEditSeq, ref sErrorString))
                    {
                        setEditSequenceInControls(sEditSeq);
                        cmp.RightValue = e.sText;
                    }
                    else
                    {
                        GoldMineCalls.GMMsgBox(sErrorString, MessageBoxButtons.OK);
                    }
                }
            }
            // Reset runs on every path: success, failure, and a direction that is neither of the
            // two handled.
            cmp.Reset();
        }

        /// <summary>
        /// Gives all thirteen compare controls the same QuickBooks edit sequence, so whichever row
        /// is edited next sends the current value.
        /// </summary>
        private void setEditSequenceInControls(string sEditSeq)
        {
            cmpCompany.QBEditSequence = cmpContact.QBEditSequence =
                cmpAdd1.QBEditSequence = cmpAdd2.QBEditSequence =
                cmpCity.QBEditSequence = cmpFax.QBEditSequence =
                cmpState.QBEditSequence = cmpPC.QBEditSequence =
                cmpAltPhone.QBEditSequence = cmpPhone.QBEditSequence =
                cmpAdd3.QBEditSequence = cmpEmail.QBEditSequence =
                cmpCountry.QBEditSequence = sEditSeq;
        }

        /// <summary>
        /// Writes one field to the GoldMine contact by RECID and shows the new left value only on
        /// success. Unlike SyncSingleValue, it does not call RecObjRefresh. The control is reset
        /// either way.
        /// </summary>
        private void SyncSingleToGMOnly(CompareFieldControl cmp, string sField, CompareFieldButtonEventArgs e)
        {
            if (GoldMineCalls.WriteContact(new HybridDictionary { { "RECID", e.GMC1RecID }, { sField, e.sText } }))
            {
                cmp.LeftValue = e.sText;
            }
            cmp.Reset();
        }

        /// <summary>
        /// Makes the customer and vendor options exclusive. Choosing customer unchecks vendor and
        /// enables only the customer list. When the button becomes unchecked, nothing changes here;
        /// the vendor handler sets the enables.
        /// </summary>
        private void rdSyncAsCustomer_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSyncAsCustomer.Checked)
            {
                rdSyncAsVendor.Checked = false;
                cmbVendorList.Enabled = false;
                cmbQBCustomerList.Enabled = true;
            }
            SetSyncPanelVisible();
        }

        /// <summary>
        /// Mirror of the customer handler: choosing vendor unchecks customer and enables only the
        /// vendor list.
        /// </summary>
        private void rdSyncAsVendor_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSyncAsVendor.Checked)
            {
                rdSyncAsCustomer.Checked = false;
                cmbQBCustomerList.Enabled = false;
                cmbVendorList.Enabled = true;
            }
            SetSyncPanelVisible();
        }
    }
}
