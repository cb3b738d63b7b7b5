/*
 * Clears and fills a screen that compares a record's fields with customer and vendor lists from
 * QBConnection. clearCmpFields empties every label and comparison pair and resets each one.
 * SetupGMToQBScreen copies the record's values from a dictionary into the labels, keeps its RECID
 * in sCurGMRecID, and fills the customer and vendor combo boxes. Entries whose ListID is already
 * in use elsewhere are left out of those combo boxes unless Control is held. The refresh button
 * and SetupGMToQBScreen both make the sync panel visible before anything else happens.
 */
#region

using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;
using CompareField;
using GMConnection;
using QBConnection;
using ThreadHelper;
using System.Collections.Generic;

#endregion

    namespace SyveVel
    {
        #region

        #endregion

        public partial class AlteRo : UserControl
        {
            private void clearCmpFields()
            {
                // The chained assignment runs right to left, so the label, both compared values
                // and both ids all end up as string.Empty; Reset is called only after that. The
                // same pattern repeats for each of the thirteen fields.
                lblGMCompany.Text = cmpCompany.LeftValue = cmpCompany.RightValue = cmpCompany.GMC1RecID = cmpCompany.QBListID = string.Empty;
                cmpCompany.Reset();
                lblGMContact.Text = cmpContact.LeftValue = cmpContact.RightValue = cmpContact.GMC1RecID = cmpContact.QBListID = string.Empty;
                cmpContact.Reset();
                lblGMAddress1.Text = cmpAdd1.LeftValue = cmpAdd1.RightValue = cmpAdd1.GMC1RecID = cmpAdd1.QBListID = string.Empty;
                cmpAdd1.Reset();
                lblGMAddress2.Text = cmpAdd2.LeftValue = cmpAdd2.RightValue = cmpAdd2.GMC1RecID = cmpAdd2.QBListID = string.Empty;
                cmpAdd2.Reset();
                lblGMAddress3.Text = cmpAdd3.LeftValue = cmpAdd3.RightValue = cmpAdd3.GMC1RecID = cmpAdd3.QBListID = string.Empty;
                cmpAdd3.Reset();
                lblGMCity.Text = cmpCity.LeftValue = cmpCity.RightValue = cmpCity.GMC1RecID = cmpCity.QBListID = string.Empty;
                cmpCity.Reset();
                lblGMState.Text = cmpState.LeftValue = cmpState.RightValue = cmpState.GMC1RecID = cmpState.QBListID = string.Empty;
                cmpState.Reset();
                lblGMZip.Text = cmpPC.LeftValue = cmpPC.RightValue = cmpPC.GMC1RecID = cmpPC.QBListID = string.Empty;
                cmpPC.Reset();
                lblGMCountry.Text = cmpCountry.LeftValue = cmpCountry.RightValue = cmpCountry.GMC1RecID = cmpCountry.QBListID = string.Empty;
                cmpCountry.Reset();
                lblGMEmail.Text = cmpEmail.LeftValue = cmpEmail.RightValue = cmpEmail.GMC1RecID = cmpEmail.QBListID = string.Empty;
                cmpEmail.Reset();
                lblGMPhone2.Text = cmpAltPhone.LeftValue = cmpAltPhone.RightValue = cmpAltPhone.GMC1RecID = cmpAltPhone.QBListID = string.Empty;
                cmpAltPhone.Reset();
                lblGMPhone1.Text = cmpPhone.LeftValue = cmpPhone.RightValue = cmpPhone.GMC1RecID = cmpPhone.QBListID = string.Empty;
                cmpPhone.Reset();
                lblGMFax.Text = cmpFax.LeftValue = cmpFax.RightValue = cmpFax.GMC1RecID = cmpFax.QBListID = string.Empty;
                cmpFax.Reset();
            }


            private void CompareContact() //Contact Type comparing methods
            {
                // The overload is given the value returned for the "&AccountNo" macro, so the
                // comparison always follows the record that is current when this runs.
                this.CompareContact(GoldMineCalls.GetMacro("&AccountNo"));
            }

            #region Buttons

            private void btnRefresh_Click(object sender, EventArgs e)
            {
                // The sync panel is shown before the record object is refreshed.
                this.SetSyncPanelVisible();
                GoldMineCalls.RecObjRefresh();
            }

            #endregion

            /// <summary>
            /// dictGM must hold every key read below. A missing key makes the HybridDictionary
            /// indexer return null, and ToString then throws; the catch block at the end turns that
            /// into a message box, leaving the screen partly filled.
            /// </summary>
            private void SetupGMToQBScreen(HybridDictionary dictGM)
            {
                SetSyncPanelVisible();
                try {

                    //Holding down Control makes the GUI show all available customers and vendors to permit doubles
                    bool bAllowDouble = (((GetAsyncKeyState(Keys.Control) & 0x8000) != 0) || ((GetAsyncKeyState(Keys.ControlKey) & 0x8000) != 0));

                    lblGMCompany.Text = dictGM["COMPANY"].ToString();
                    lblGMContact.Text = dictGM["CONTACT"].ToString();
                    lblGMAddress1.Text = dictGM["ADDRESS1"].ToString();
                    lblGMAddress2.Text = dictGM["ADDRESS2"].ToString();
                    lblGMAddress3.Text = dictGM["ADDRESS3"].ToString();
                    lblGMCity.Text = dictGM["CITY"].ToString();
                    lblGMState.Text = dictGM["STATE"].ToString();
                    lblGMZip.Text = dictGM["ZIP"].ToString();
                    lblGMCountry.Text = dictGM["COUNTRY"].ToString();
                    lblGMEmail.Text = dictGM["EMAIL"].ToString();
                    lblGMPhone2.Text = dictGM["PHONE2"].ToString();
                    lblGMPhone1.Text = dictGM["PHONE1"].ToString();
                    lblGMFax.Text = dictGM["FAX"].ToString();
                    sCurGMRecID = dictGM["RECID"].ToString();

                    // These ids act as the exclusion list for both combo boxes below.
                    List<string> lstQBIDUsed = GoldMineCalls.GetAllQBIDsFromEnvironment();


                    XmlDocument xdAllCust = new XmlDocument();
                    QBConnection.QBConnection.GetAllCustomers(ref xdAllCust, false);
                    cmbQBCustomerList.Items.Clear();
                    // The placeholder is always item 0, so setting SelectedIndex to 0 below
                    // selects "new customer" by default.
                    cmbQBCustomerList.Items.Add("-=New Customer=-");
                    // This XPath matches only CustomerRet elements that sit exactly three element
                    // levels below the root element.
                    XmlNodeList xnl = xdAllCust.SelectNodes("*/*/*/CustomerRet");

                    foreach (XmlNode xn in xnl)
                    {
                        XmlNode xnlistID = xn.SelectSingleNode("ListID");
                        XmlNode xnCoName = xn.SelectSingleNode("Name");

                        // If a ListID is already in lstQBIDUsed, it is skipped unless Control is
                        // held. For example, with Name "Acme" and ListID "80-1" not in use, the
                        // item "Acme (80-1)" is added. A customer with no ListID or Name node
                        // makes InnerText throw.
                        if (!lstQBIDUsed.Contains(xnlistID.InnerText) || bAllowDouble)
                            cmbQBCustomerList.Items.Add(xnCoName.InnerText + " (" + xnlistID.InnerText + ")");
                    }
                    cmbQBCustomerList.SelectedIndex = 0;
                    
                    

                    XmlDocument xdAllVend = new XmlDocument();
                    QBConnection.QBConnection.GetAllVendors(ref xdAllVend, false);

                    cmbVendorList.Items.Clear();
                    cmbVendorList.Items.Add("-=New Vendor=-");
                    XmlNodeList xnlVendor = xdAllVend.SelectNodes("*/*/*/VendorRet");
                    foreach (XmlNode xn in xnlVendor)
                    {
                        XmlNode xnlistID = xn.SelectSingleNode("ListID");

                        XmlNode xnCoName = xn.SelectSingleNode("Name");

                        // Vendors are filtered by the same used-id list and the same Control
                        // override, in the same "Name (ListID)" format.
                        if (!lstQBIDUsed.Contains(xnlistID.InnerText) || bAllowDouble)
                            cmbVendorList.Items.Add(xnCoName.InnerText + " (" + xnlistID.InnerText + ")");
                    }
                    cmbVendorList.SelectedIndex = 0;

                    //calculate if is vendor or customer to preselect the radiobutton                    
                    bool bRBSyncAsVendor = !string.IsNullOrEmpty(MatchFieldisVendor(dictGM));                    
                    
                    rdSyncAsVendor.Checked = bRBSyncAsVendor;
                    //here comes a little trick to minimize code dublication
                    //if first radio button is not checked, then the 2nd is checked.
                    rdSyncAsCustomer.Checked = !bRBSyncAsVendor;

                    // The panel is shown only after both lists and the radio buttons are filled,
                    // and Refresh then repaints it.
                    pnlSyncToQB.Visible = true;
                    Refresh();
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack trace, is shown, and controls
                    // filled before the failure keep their new values.
                    MessageBox.Show(ex.ToString());

                }

            }
        

        }
    }
