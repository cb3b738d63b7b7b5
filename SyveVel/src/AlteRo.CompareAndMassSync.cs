/*
 * Compares a GoldMine contact with its linked QuickBooks customer or vendor, refreshes
 * transactions and A/R for every linked contact, and renders QuickBooks transaction lines as an
 * HTML table. CompareContact and MassUpdateARandTxns both move onto the UI thread with
 * BeginInvoke. Each then resolves the QB ID with GoldMineCalls.GetQBID, fetches the QB record XML,
 * flattens its elements into an upper-cased HybridDictionary and hands the QB balance to
 * addARandTxns. CompareContact also fills the compare controls through setStandardFieldVal and
 * runs addARandTxns asynchronously, with AfterFetch as the callback. The two event handlers keep
 * the Grant Access button in step with the chosen company file and the shared settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QBConnection;
using GMConnection;
using System.IO;
using System.Xml.Schema;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace SyveVel
{
	public partial class AlteRo : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Appends one &lt;td&gt; cell for nItem to sLine. Any exception is written to the QB log
		/// and not rethrown, so sLine keeps whatever was appended before the failure. sWidth is
		/// read with .Length, so a null width throws and ends up in that log.
		/// </summary>
		private void buildTxnLineItem(XmlNode nItem, bool bNoWrap, string sWidth, ref StringBuilder sLine)
		{
			try
			{
				if (nItem != null)
				{
					string sVal = nItem.InnerText.Trim();
					// Whitespace-only text counts as empty because of the Trim above, and becomes
					// &nbsp; so the cell still renders. Example: "A & B\nC" becomes "A &amp; B<br
					// />C".
					if (string.IsNullOrEmpty(sVal))
						sVal = "&nbsp;";
					else
						sVal = System.Net.WebUtility.HtmlEncode(sVal.Trim()).Replace("\n", "<br />");
					// The four branches cover nowrap on or off and width given or not. A width is
					// added only when sWidth is non-empty.
					if (bNoWrap)
					{
						if (sWidth.Length > 0)
						{
							sLine.Append("<td nowrap=\"nowrap\" width=\"");
							sLine.Append(sWidth);
							sLine.Append("\"><span class=\"style3\">");
							sLine.Append(sVal);
							sLine.Append("</span></td>");
						}
						else
						{
							sLine.Append("<td nowrap=\"nowrap\"><span class=\"style3\">");
							sLine.Append(sVal);
							sLine.Append("</span></td>");
						}
					}
					else
					{
						if (sWidth.Length > 0)
						{
							sLine.Append("<td width=\"");
							sLine.Append(sWidth);
							sLine.Append("\"><span class=\"style3\">");
							sLine.Append(sVal);
							sLine.Append("</span></td>");
						}
						else
						{
							sLine.Append("<td><span class=\"style3\">");
							sLine.Append(sVal);
							sLine.Append("</span></td>");
						}
					}
				}
				else
				{
					// A missing node still emits a cell so the row keeps six columns. This branch
					// ignores bNoWrap and sWidth.
					sLine.Append("<td><span class=\"style3\">&nbsp;</span></td>");
				}
			}
			catch (Exception ex)
			{
				QBConnection.QBConnection.WriteErrorToLog(ex.ToString());
			}
		}

		/// <summary>
		/// Builds a complete XHTML page: a shaded header row with six columns, one row per line
		/// item in the order of nlLineItems, and an optional sales tax line after the table. An
		/// empty list yields just the header row.
		/// </summary>
		private string CreateTxnNotes(XmlNodeList nlLineItems, string sTaxAmount)
		{
			StringBuilder sbText = new StringBuilder("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
			sbText.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
			sbText.Append("<head>\n");
			sbText.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\" />\n");
			sbText.Append("<style type=\"text/css\">\n");
			sbText.Append("<!--\n");
			sbText.Append(".style3 {font-family: Arial, Helvetica, sans-serif; font-size: 11px; }\n");
			sbText.Append(".style6 {font-family: Arial, Helvetica, sans-serif; font-size: 12px; }\n");
			sbText.Append("-->\n");
			sbText.Append("</style>\n");
			sbText.Append("</head>\n");
			sbText.Append("<body><table border=\"0\" cellspacing=\"1\" cellpadding=\"0\" width=\"100%\">");
			sbText.Append("<tr bgcolor=\"#80FF00\"><th scope=\"col\" nowrap=\"nowrap\"><span class=\"style6\">QB ID</span></th>");
			sbText.Append("<th scope=\"col\"><span class=\"style6\" nowrap=\"nowrap\">Description</span></th>");
			sbText.Append("<th scope=\"col\"><span class=\"style6\" nowrap=\"nowrap\">Quantity</span></th>");
			sbText.Append("<th scope=\"col\"><span class=\"style6\" nowrap=\"nowrap\">Rate</span></th>");
			sbText.Append("<th scope=\"col\"><span class=\"style6\" nowrap=\"nowrap\">Svc. Date</span></th>");
			sbText.Append("<th scope=\"col\"><span class=\"style6\" nowrap=\"nowrap\">QB Tax Code</span></th>");
			sbText.Append("</tr>");
			
			// The flag starts true and is flipped before each row is written, so the first row is
			// plain, the second shaded, and so on.
			bool bEvenRow = true;
			foreach (XmlNode nLine in nlLineItems)
			{
				bEvenRow = !bEvenRow;
				StringBuilder sbLine = new StringBuilder();
				if (bEvenRow)
					sbLine.Append("<tr bgcolor=\"#EFFFDF\">");
				else
					sbLine.Append("<tr>");
				// These six calls must stay in the same order as the six header cells written
				// above, or values land under the wrong heading.
				buildTxnLineItem(nLine.SelectSingleNode("ItemRef/FullName"), true, "", ref sbLine);
				buildTxnLineItem(nLine.SelectSingleNode("Desc"), false, "30%", ref sbLine);
				buildTxnLineItem(nLine.SelectSingleNode("Quantity"), true, "", ref sbLine);
				XmlNode nItem = null;
				// EstimateLineRet rows put Amount in the Rate column, while every other line type
				// uses Rate.
				if (nLine.Name == "EstimateLineRet")
					nItem = nLine.SelectSingleNode("Amount");
				else
					nItem = nLine.SelectSingleNode("Rate");
				buildTxnLineItem(nItem, true, "", ref sbLine);
				buildTxnLineItem(nLine.SelectSingleNode("ServiceDate"), true, "", ref sbLine);
				buildTxnLineItem(nLine.SelectSingleNode("SalesTaxCodeRef/FullName"), true, "", ref sbLine);
				sbText.Append(sbLine.ToString());
				sbText.Append("</tr>");
			}

			sbText.Append("</table>");
			// The tax line is left out when sTaxAmount is null or empty, and the amount is
			// HTML-encoded like the cell values.
			if (!string.IsNullOrEmpty(sTaxAmount))
			{
				sbText.Append("<br /><span class=\"style3\">Sales Tax: ");
				sbText.Append(System.Net.WebUtility.HtmlEncode(sTaxAmount));
				sbText.Append("</span>");
			}
			sbText.Append("</body></html>");

			return sbText.ToString();
		}

		//MassUpdateARandTxns will loop thru each GMContact.  If ClearAllOnTxnSync is set to true,
		//delete all txns/AR from that client/vendor in altero, and if AR or balance fields are given, update
		//those fields to be nothing.  After that, if it is linked to QB, fetch all txns in QB for that QBID and insert them into Altero,
		//passing along the newest balance in Quickbooks.
		public void MassUpdateARandTxns()
		{
			// Off the UI thread, the call re-posts itself with BeginInvoke and returns at once, so
			// the caller does not wait. On the UI thread the whole loop runs synchronously, and
			// the explicit Refresh calls are what repaint the progress bar and status label
			// meanwhile.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					MassUpdateARandTxns();
				}));
			}
			else
			{
				// Nothing happens unless a company file path is set and QB access has been
				// granted.
				if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.QBWPath) && ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess)
				{
					// The setting is read once, so the same choice applies to every contact in
					// this run.
					bool bDoARDelete = ThreadHelper.ThreadHelper.sharedSettings.ClearAllonTxnSync;

					progressBar1.Visible = true;
					lblStatus.Text = "Reading linked GoldMine contacts";
					List<HybridDictionary> lContacts = GoldMineCalls.GetAllGMContactsFromEnvironment();
					progressBar1.Minimum = 0;
					// Value starts at 1 and each contact adds 1, so the last contact brings it to
					// Maximum. Example: 3 contacts give Maximum 4, and Value goes 1, 2, 3, 4.
					progressBar1.Maximum = lContacts.Count + 1;
					progressBar1.Value = 1;
					this.panelSyncStatus.Refresh();
					string sFailed = string.Empty;
					foreach (HybridDictionary dictGM in lContacts)
					{
						try
						{
							// A contact lacking RECID throws here. The catch below records it in
							// sFailed and the loop continues.
							string sRecid = dictGM["RECID"].ToString();
							if (bDoARDelete)
							{
								GoldMineCalls.deleteTxnsFromEnvironment(sRecid);
								// Each mapped aging or balance field is blanked in two places. It
								// is cleared in the cached dictGM under its upper-cased key, so
								// addARandTxns later sees it as empty. It is also added to
								// hdToBlank under the configured name for the write to GoldMine.
								if (HasAgingMappings() || !string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.BalanceField))
								{
									HybridDictionary hdToBlank = new HybridDictionary();
									if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField))
									{
										if (dictGM.Contains(ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField.ToUpper()))
										{
											dictGM[ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField.ToUpper()] = "";
										}
										// HybridDictionary.Add throws on a duplicate key. If two
										// of these settings name the same field, this contact goes
										// to sFailed.
										hdToBlank.Add(ThreadHelper.ThreadHelper.sharedSettings.AgingCurrentField, "");
									}
									if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field))
									{
										if (dictGM.Contains(ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field.ToUpper()))
										{
											dictGM[ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field.ToUpper()] = "";
										}
										hdToBlank.Add(ThreadHelper.ThreadHelper.sharedSettings.Aging1To30Field, "");
									}
									if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field))
									{
										if (dictGM.Contains(ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field.ToUpper()))
										{
											dictGM[ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field.ToUpper()] = "";
										}
										hdToBlank.Add(ThreadHelper.ThreadHelper.sharedSettings.Aging31To60Field, "");
									}
									if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field))
									{
										if (dictGM.Contains(ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field.ToUpper()))
										{
											dictGM[ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field.ToUpper()] = "";
										}
										hdToBlank.Add(ThreadHelper.ThreadHelper.sharedSettings.Aging61To90Field, "");
									}
									if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field))
									{
										if (dictGM.Contains(ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field.ToUpper()))
										{
											dictGM[ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field.ToUpper()] = "";
										}
										hdToBlank.Add(ThreadHelper.ThreadHelper.sharedSettings.AgingOver90Field, "");
									}
									if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.BalanceField))
									{
										if (dictGM.Contains(ThreadHelper.ThreadHelper.sharedSettings.BalanceField.ToUpper()))
										{
											dictGM[ThreadHelper.ThreadHelper.sharedSettings.BalanceField.ToUpper()] = "";
										}
										hdToBlank.Add(ThreadHelper.ThreadHelper.sharedSettings.BalanceField, "");
									}
									// RECID tells WriteContact which record to update. It is added
									// last, after the blanked fields.
									hdToBlank.Add("RECID", sRecid);
									GoldMineCalls.WriteContact(hdToBlank);
								}
							}
							string sAccountNo = dictGM["ACCOUNTNO"].ToString();
							bool bIsCustomer = false;
							// GetQBID sets bIsCustomer through the ref argument. An empty ID means
							// the contact is not linked; it is then skipped, apart from any
							// blanking done above.
							string sQBID = GoldMineCalls.GetQBID(sRecid, ref bIsCustomer);
							if (!string.IsNullOrEmpty(sQBID))
							{
								XmlDocument xResult = new XmlDocument();
								if (bIsCustomer)
								{
									lblStatus.Text = "Reading QB Customer " + sQBID;
									QBConnection.QBConnection.GetACustomerBalance(ref xResult, sQBID, true);
								}
								else
								{
									lblStatus.Text = "Reading QB Vendor " + sQBID;
									QBConnection.QBConnection.GetAVendorBalance(ref xResult, sQBID, true);
								}
								// The record is expected three element levels below the document
								// node. If it is absent, the contact is skipped without counting
								// as a failure.
								XmlNode nContact;
								if (bIsCustomer)
									nContact = xResult.SelectSingleNode("*/*/*/CustomerRet");
								else
									nContact = xResult.SelectSingleNode("*/*/*/VendorRet");
								if (nContact != null)
								{
									HybridDictionary dictQB = new HybridDictionary();
									// Only elements with exactly one child node are kept, as
									// upper-cased keys, which takes in plain text elements.
									// Elements with several children, such as address blocks, are
									// dropped. For a repeated name the first occurrence wins.
									foreach (XmlNode node in nContact)
									{
										if (node.ChildNodes.Count == 1)
										{
											string sKey = node.Name.ToUpper();
											if (!dictQB.Contains(sKey))
											{
												dictQB.Add(sKey, node.InnerText);
											}
										}
									}
									// Convert.ToString turns a missing NAME into an empty string
									// instead of throwing.
									lblStatus.Text = "Synching txns/AR for " + Convert.ToString(dictQB["NAME"]);
									// If BALANCE is absent, this line throws. The catch below
									// shows the message in the status label and keeps it for the
									// end of the sync, and the loop moves on to the next contact.
									addARandTxns(dictGM, dictQB["BALANCE"].ToString(), sQBID, sAccountNo, bIsCustomer);
								}
							}
						}
						catch (Exception e)
						{
							// Each failure adds a "COMPANY CONTACT: message" line, so one run can
							// list several contacts.
							lblStatus.Text = e.Message;
							sFailed += dictGM["COMPANY"] + " " + dictGM["CONTACT"] + ": " + e.Message + "\n";
						}
						// The bar advances for failed contacts too, so it still reaches Maximum.
						progressBar1.Value++;
						this.panelSyncStatus.Refresh();
					}
					lblStatus.Text = "";
					progressBar1.Value = 0;
					progressBar1.Visible = false;
					// The failures are shown once the sync ends, as the status label is overwritten.
					if (sFailed.Length > 0)
						GoldMineCalls.GMMsgBox(sFailed, MessageBoxButtons.OK);
				}
			}
		}
	
		/// <summary>
		/// Acts only when the Compare tab is current; on other tabs it just clears lblTxnsState. It
		/// stores the QB ID and customer flag in sCurrentQBID and bCurrentIsCustomer for other
		/// members of the class. Unlinked contacts, and contacts whose QB record is not returned,
		/// are sent to the GoldMine-to-QB setup screen unless AttemptAutoSync reports success.
		/// </summary>
		private void CompareContact(String sAccNo)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					CompareContact(sAccNo);
				}));
			}
			else
			{
				lblTxnsState.Text = string.Empty;
				Cursor c;
				if (currentTab == tabPageCompare)
				{
					// The three panels share the tab page's size and origin, so switching Visible
					// alone decides which one shows.
					pnlLoadingMessage.Size = pnlSyncToQB.Size = pnlCompare.Size = tabPageCompare.Size;
					pnlLoadingMessage.Left = pnlSyncToQB.Left = pnlCompare.Left = 0;
					pnlLoadingMessage.Top = pnlSyncToQB.Top = pnlCompare.Top = 0;
					pnlLoadingMessage.Visible = true;
					pnlCompare.Visible = pnlSyncToQB.Visible = false;
					if (QBConnection.QBConnection.IsQBRunningorOnline())
					{
						lblLoadingMessage.Text = "One Moment Please while reading values.";
					}
					else
					{
						lblLoadingMessage.Text = "One Moment Please while reading values.\nPlease note that having QuickBooks open will speed up this operation.";
					}
					// The finally block restores this cursor and hides the loading panel. That
					// also happens on the early return paths, since a return inside try still runs
					// finally.
					c = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					clearCmpFields();
					try
					{
						HybridDictionary hdGM = GoldMineCalls.ReadContact(sAccNo);
						string sC1RecID = hdGM["RECID"].ToString();
						// bCurrentIsCustomer is a field, and GetQBID sets it through ref for later
						// use by the compare controls.
						this.sCurrentQBID = GoldMineCalls.GetQBID(sC1RecID, ref bCurrentIsCustomer);
						if (!string.IsNullOrEmpty(this.sCurrentQBID))
						{
							XmlDocument xResult = new XmlDocument();
							if (this.bCurrentIsCustomer)
								QBConnection.QBConnection.GetACustomer(ref xResult, this.sCurrentQBID, true);
							else
								QBConnection.QBConnection.GetAVendor(ref xResult, this.sCurrentQBID, true);
							XmlNode nContact;
							if (this.bCurrentIsCustomer)
								nContact = xResult.SelectSingleNode("*/*/*/CustomerRet");
							else
								nContact = xResult.SelectSingleNode("*/*/*/VendorRet");
							if (nContact != null)
							{
								HybridDictionary dictQB = new HybridDictionary();
								// Unlike the mass sync, BillAddress and VendorAddress blocks are
								// unpacked (the names are matched case-insensitively). Their
								// children become keys such as ADDR1 or CITY, and PROVINCE and
								// COUNTY are stored as STATE. Whichever key is added first wins,
								// so a later STATE-mapped element is ignored.
								foreach (XmlNode node in nContact)
								{
									if (node.Name.Equals("BillAddress", StringComparison.InvariantCultureIgnoreCase) || node.Name.Equals("VendorAddress", StringComparison.InvariantCultureIgnoreCase))
									{
										foreach (XmlNode aNode in node)
										{
											string sKey = aNode.Name.ToUpper();
											if (sKey.Equals("PROVINCE", StringComparison.InvariantCultureIgnoreCase) || sKey.Equals("COUNTY", StringComparison.InvariantCultureIgnoreCase))
												sKey = "STATE";
											if (!dictQB.Contains(sKey))
											{
												dictQB.Add(sKey, aNode.InnerText);
											}
										}
									}
									else if (node.ChildNodes.Count == 1)
									{
										string sKey = node.Name.ToUpper();
										if (!dictQB.Contains(sKey))
										{
											dictQB.Add(sKey, node.InnerText);
										}
									}
								}
								//make sure we are always setting all fields to have information from QuickBooks
								if (!dictQB.Contains("COMPANYNAME"))
								{
									dictQB.Add("COMPANYNAME", string.Empty);
								}
								if (!dictQB.Contains("CONTACT"))
								{
									dictQB.Add("CONTACT", string.Empty);
								}
								if (!dictQB.Contains("ADDR1"))
								{
									dictQB.Add("ADDR1", string.Empty);
								}
								if (!dictQB.Contains("ADDR2"))
								{
									dictQB.Add("ADDR2", string.Empty);
								}
								if (!dictQB.Contains("ADDR3"))
								{
									dictQB.Add("ADDR3", string.Empty);
								}
								if (!dictQB.Contains("CITY"))
								{
									dictQB.Add("CITY", string.Empty);
								}
								if (!dictQB.Contains("STATE"))
								{
									dictQB.Add("STATE", string.Empty);
								}
								if (!dictQB.Contains("POSTALCODE"))
								{
									dictQB.Add("POSTALCODE", string.Empty);
								}
								if (!dictQB.Contains("COUNTRY"))
								{
									dictQB.Add("COUNTRY", string.Empty);
								}
								if (!dictQB.Contains("PHONE"))
								{
									dictQB.Add("PHONE", string.Empty);
								}
								if (!dictQB.Contains("ALTPHONE"))
								{
									dictQB.Add("ALTPHONE", string.Empty);
								}
								if (!dictQB.Contains("FAX"))
								{
									dictQB.Add("FAX", string.Empty);
								}
								if (!dictQB.Contains("EMAIL"))
								{
									dictQB.Add("EMAIL", string.Empty);
								}
								// EDITSEQUENCE gets no default here. If the record lacks it, the
								// ToString calls below throw, and the catch shows the message box.
								if (!dictQB.Contains("BALANCE"))
								{
									dictQB.Add("BALANCE", string.Empty);
								}
								// These six checks drop address lines that repeat the company or
								// contact name, and order matters because each one sees the
								// earlier shifts. Example: ADDR1 "X Co", ADDR2 "Y", ADDR3 "1 Main
								// St", company "X Co", contact "Y". The first shift gives ADDR1
								// "Y", ADDR2 "1 Main St", ADDR3 "". The contact check then gives
								// ADDR1 "1 Main St", ADDR2 "", ADDR3 "".
								if (!string.IsNullOrEmpty(dictQB["ADDR1"].ToString()) && dictQB["ADDR1"].ToString().Equals(dictQB["COMPANYNAME"].ToString(), StringComparison.InvariantCultureIgnoreCase))
								{
									dictQB["ADDR1"] = dictQB["ADDR2"].ToString();
									dictQB["ADDR2"] = dictQB["ADDR3"].ToString();
									if (dictQB.Contains("ADDR4"))
									{
										dictQB["ADDR3"] = dictQB["ADDR4"].ToString();
										dictQB.Remove("ADDR4");
									}
									else
										dictQB["ADDR3"] = string.Empty;
								}
								if (!string.IsNullOrEmpty(dictQB["ADDR1"].ToString()) && dictQB["ADDR1"].ToString().Equals(dictQB["CONTACT"].ToString(), StringComparison.InvariantCultureIgnoreCase))
								{
									dictQB["ADDR1"] = dictQB["ADDR2"].ToString();
									dictQB["ADDR2"] = dictQB["ADDR3"].ToString();
									if (dictQB.Contains("ADDR4"))
									{
										dictQB["ADDR3"] = dictQB["ADDR4"].ToString();
										dictQB.Remove("ADDR4");
									}
									else
										dictQB["ADDR3"] = string.Empty;
								}
								// The ADDR2 checks shift only ADDR3 and ADDR4 upward, and ADDR1 is
								// left as it is.
								if (!string.IsNullOrEmpty(dictQB["ADDR2"].ToString()) && dictQB["ADDR2"].ToString().Equals(dictQB["COMPANYNAME"].ToString(), StringComparison.InvariantCultureIgnoreCase))
								{
									dictQB["ADDR2"] = dictQB["ADDR3"].ToString();
									if (dictQB.Contains("ADDR4"))
									{
										dictQB["ADDR3"] = dictQB["ADDR4"].ToString();
										dictQB.Remove("ADDR4");
									}
									else
										dictQB["ADDR3"] = string.Empty;
								}
								if (!string.IsNullOrEmpty(dictQB["ADDR2"].ToString()) && dictQB["ADDR2"].ToString().Equals(dictQB["CONTACT"].ToString(), StringComparison.InvariantCultureIgnoreCase))
								{
									dictQB["ADDR2"] = dictQB["ADDR3"].ToString();
									if (dictQB.Contains("ADDR4"))
									{
										dictQB["ADDR3"] = dictQB["ADDR4"].ToString();
										dictQB.Remove("ADDR4");
									}
									else
										dictQB["ADDR3"] = string.Empty;
								}
								// For ADDR3 there is nothing below to shift except ADDR4, so ADDR3
								// takes ADDR4 or becomes empty.
								if (!string.IsNullOrEmpty(dictQB["ADDR3"].ToString()) && dictQB["ADDR3"].ToString().Equals(dictQB["COMPANYNAME"].ToString(), StringComparison.InvariantCultureIgnoreCase))
								{
									if (dictQB.Contains("ADDR4"))
									{
										dictQB["ADDR3"] = dictQB["ADDR4"].ToString();
										dictQB.Remove("ADDR4");
									}
									else
										dictQB["ADDR3"] = string.Empty;
								}
								if (!string.IsNullOrEmpty(dictQB["ADDR3"].ToString()) && dictQB["ADDR3"].ToString().Equals(dictQB["CONTACT"].ToString(), StringComparison.InvariantCultureIgnoreCase))
								{
									if (dictQB.Contains("ADDR4"))
									{
										dictQB["ADDR3"] = dictQB["ADDR4"].ToString();
										dictQB.Remove("ADDR4");
									}
									else
										dictQB["ADDR3"] = string.Empty;
								}
								// GoldMine values go on the left and QB values on the right.
								// GoldMine ZIP, PHONE1 and PHONE2 pair with QB POSTALCODE, PHONE
								// and ALTPHONE. A GoldMine key missing from hdGM makes ToString
								// throw into the catch below.
								setStandardFieldVal(cmpCompany, hdGM["COMPANY"].ToString(), dictQB["COMPANYNAME"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpContact, hdGM["CONTACT"].ToString(), dictQB["CONTACT"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);

								setStandardFieldVal(cmpAdd1, hdGM["ADDRESS1"].ToString(), dictQB["ADDR1"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpAdd2, hdGM["ADDRESS2"].ToString(), dictQB["ADDR2"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpAdd3, hdGM["ADDRESS3"].ToString(), dictQB["ADDR3"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpCity, hdGM["CITY"].ToString(), dictQB["CITY"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpState, hdGM["STATE"].ToString(), dictQB["STATE"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpPC, hdGM["ZIP"].ToString(), dictQB["POSTALCODE"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpCountry, hdGM["COUNTRY"].ToString(), dictQB["COUNTRY"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);

								setStandardFieldVal(cmpEmail, hdGM["EMAIL"].ToString(), dictQB["EMAIL"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpAltPhone, hdGM["PHONE2"].ToString(), dictQB["ALTPHONE"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpPhone, hdGM["PHONE1"].ToString(), dictQB["PHONE"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								setStandardFieldVal(cmpFax, hdGM["FAX"].ToString(), dictQB["FAX"].ToString(), sC1RecID, this.sCurrentQBID, dictQB["EDITSEQUENCE"].ToString(), this.bCurrentIsCustomer);
								tabChanged(TAB_PAGES_METHOD.COMPARE_CONTACTS);

								// The delegate's BeginInvoke runs addARandTxns on a thread-pool
								// thread, and AfterFetch runs when it finishes. The compare panel
								// is shown without waiting for the transactions.
								AddTxnsAndAR addD = new AddTxnsAndAR(addARandTxns);
								addD.BeginInvoke(hdGM, dictQB["BALANCE"].ToString(), this.sCurrentQBID, sAccNo, this.bCurrentIsCustomer, new AsyncCallback(AfterFetch), "state");
								pnlCompare.Visible = true;
							}
							else
							{
								// A QB ID whose record is not returned is handled the same way as
								// an unlinked contact.
								if (!AttemptAutoSync(hdGM))
								{
									tabChanged(2);
									SetupGMToQBScreen(hdGM);
								}
								else
								{
									// After a successful auto-sync the GoldMine record is
									// refreshed and the method returns. The finally block still
									// hides the loading panel.
									GoldMineCalls.RecObjRefresh();
									return;
								}
							}
						}
						else
						{
							if (!AttemptAutoSync(hdGM))
							{
								tabChanged(2);
								SetupGMToQBScreen(hdGM);
							}
							else
							{
								GoldMineCalls.RecObjRefresh();
								return;
							}
						}
					}
					catch (Exception e)
					{
						// Any failure is shown with its full exception text, stack trace included.
						MessageBox.Show(e.ToString());
					}
					finally
					{
						pnlLoadingMessage.Visible = false;
						Cursor.Current = c;
					}
				}
			}
		}

		/// <summary>
		/// Looks up the AutoSyncField value in dictGM with the setting's name as the key, unchanged
		/// in case, and compares it case-insensitively with each entry of CustomerMapValues. The
		/// entries are separated by " OR " or tabs. The entry is returned untrimmed, or empty when
		/// there is no match. Example: "Client OR Customer" with field value "customer" returns
		/// "Customer". A key missing from dictGM throws.
		/// </summary>
		private string MatchFieldisCustomer(HybridDictionary dictGM)
		{
			String sReturn = string.Empty;
			if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.CustomerMapValues) && !string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField))
			{
				string sGMVal = dictGM[ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField].ToString();
				if (!string.IsNullOrEmpty(sGMVal))
				{
					String sCustomerMapValues = ThreadHelper.ThreadHelper.sharedSettings.CustomerMapValues.Replace(" OR ", "\t");
					string[] sArVals = sCustomerMapValues.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string skey in sArVals)
					{
						if (skey.Trim().Equals(sGMVal, StringComparison.InvariantCultureIgnoreCase))
						{
							sReturn = skey;
							break;
						}
					}
				}
			}
			return sReturn;
		}

		/// <summary>
		/// Uses the same matching rules as MatchFieldisCustomer, applied to VendorMapValues.
		/// </summary>
		private string MatchFieldisVendor(HybridDictionary dictGM)
		{
			String sReturn = string.Empty;
			if (!string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.VendorMapValues) && !string.IsNullOrEmpty(ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField))
			{
				string sGMVal = dictGM[ThreadHelper.ThreadHelper.sharedSettings.AutoSyncField].ToString();
				if (!string.IsNullOrEmpty(sGMVal))
				{
					String sVendorMapValues = ThreadHelper.ThreadHelper.sharedSettings.VendorMapValues.Replace(" OR ", "\t");
					string[] sArVals = sVendorMapValues.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string skey in sArVals)
					{
						if (skey.Trim().Equals(sGMVal, StringComparison.InvariantCultureIgnoreCase))
						{
							sReturn = skey;
							break;
						}
					}
				}
			}
			return sReturn;
		}

		private bool AttemptAutoSync(HybridDictionary dictGM)
		{
			return false;
		}

		/// <summary>
		/// Builds an &lt;Item&gt; document with an EnvRecID attribute only when sEnvRecID is
		/// non-empty. Its children are AccountNo, C1RecID, ListID (filled from sTxnID),
		/// EditSequence, HistoryRecID and FullAmount, plus Paid only when sPaid is non-empty.
		/// Element order follows the AppendChild calls, not the order the values are assigned.
		/// </summary>
		private XmlDocument createTxnDetails(string sFullAmount, string sNewHistoryRecID, string sTxnID, string sEditSequence, string sAccNo, string sC1RecID, string sEnvRecID, string sPaid)
		{
			XmlDocument xTemp = new XmlDocument();
			xTemp.LoadXml("<Item/>");
			XmlNode nTxnRoot = xTemp.DocumentElement;
			if (!string.IsNullOrEmpty(sEnvRecID))
			{
				XmlAttribute xa = xTemp.CreateAttribute("EnvRecID");
				xa.InnerText = sEnvRecID;
				xTemp.DocumentElement.Attributes.Append(xa);
			}
			XmlElement xeListID = xTemp.CreateElement("ListID");
			XmlElement xeEditSequence = xTemp.CreateElement("EditSequence");
			XmlElement xeHistoryRecID = xTemp.CreateElement("HistoryRecID");
			XmlElement xeFullAmount = xTemp.CreateElement("FullAmount");
			XmlElement xeC1RecID = xTemp.CreateElement("C1RecID");
			XmlElement xeAccountNo = xTemp.CreateElement("AccountNo");
			XmlElement xePaid = xTemp.CreateElement("Paid");
			nTxnRoot.AppendChild(xeAccountNo);
			nTxnRoot.AppendChild(xeC1RecID);
			nTxnRoot.AppendChild(xeListID);
			nTxnRoot.AppendChild(xeEditSequence);
			nTxnRoot.AppendChild(xeHistoryRecID);
			nTxnRoot.AppendChild(xeFullAmount);
			if (!string.IsNullOrEmpty(sPaid))
			{
				nTxnRoot.AppendChild(xePaid);
				xePaid.InnerText = sPaid;
			}
			xeFullAmount.InnerText = sFullAmount;
			xeHistoryRecID.InnerText = sNewHistoryRecID;
			xeListID.InnerText = sTxnID;
			xeEditSequence.InnerText = sEditSequence;
			xeAccountNo.InnerText = sAccNo;
			xeC1RecID.InnerText = sC1RecID;
			return xTemp;
		}

		/// <summary>
		/// Sets up one compare control with edits allowed and the direction forced to
		/// GoldMine-to-QB. Reset is called only after every property has been assigned.
		/// </summary>
		private void setStandardFieldVal(CompareField.CompareFieldControl cmp, string sLeftVal, string sRightVal, string sC1Recid, string sQBListID, string sQBEditSequence, bool bIsCustomer)
		{
			cmp.AllowEdits = true;
			cmp.ForcedDirection = CompareField.Direction.GMToQB;
			cmp.LeftValue = sLeftVal;
			cmp.RightValue = sRightVal;
			cmp.GMC1RecID = sC1Recid;
			cmp.QBListID = sQBListID;
			cmp.QBEditSequence = sQBEditSequence;
			cmp.IsCustomer = bIsCustomer;
			cmp.Reset();
		}

		/// <summary>
		/// Writes QBVal to the GoldMine field only when every argument is present, the field
		/// already exists in dictGM, and the value differs under an ordinal, case-sensitive
		/// compare. Example: cached "10.00" against QBVal "10.00" writes nothing, while "12.50"
		/// writes. The cache is updated only when WriteContact returns true.
		/// </summary>
		private void setARBalVal(string sC1Recid, HybridDictionary dictGM, string QBVal, string sGMKey)
		{
			if (dictGM != null && !string.IsNullOrEmpty(sC1Recid) && !string.IsNullOrEmpty(sGMKey) && dictGM.Contains(sGMKey))
			{
				if (!dictGM[sGMKey].ToString().Equals(QBVal))
				{
					if (GoldMineCalls.WriteContact(new HybridDictionary() { { "RECID", sC1Recid }, { sGMKey, string.IsNullOrEmpty(QBVal) ? string.Empty : QBVal } }))
					{
						dictGM[sGMKey] = QBVal;
					}
				}
			}
		}

		private void btnGrantAccess_Click(object sender, System.EventArgs e)
		{
			// The chosen file is checked anew. The button stays enabled while the access check
			// fails, so the user can retry.
			ThreadHelper.ThreadHelper.sharedSettings.QBWPath = txtQBWFile.Text;
			// HasQBAccess is cleared before the check, and SetSyncPanelVisible then runs with the
			// outcome.
			ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess = false;
			btnGrantAccess.Enabled = !CheckQBAccess(true);
			SetSyncPanelVisible();
		}

		/// <summary>
		/// The button is enabled only when the text names an existing file. A path that differs
		/// from the saved one (trimmed, case-insensitive) always enables it. The saved path enables
		/// it only while access is not held. File.Exists is false for empty text, so the inner
		/// empty check never sees empty input.
		/// </summary>
		private void txtQBWFile_TextChanged(object sender, EventArgs e)
		{
			if (File.Exists(txtQBWFile.Text))
			{
				if (!string.IsNullOrEmpty(txtQBWFile.Text) && !txtQBWFile.Text.Trim().Equals(ThreadHelper.ThreadHelper.sharedSettings.QBWPath.Trim(), StringComparison.InvariantCultureIgnoreCase))
				{
					btnGrantAccess.Enabled = true;
				}
				else
				{
					btnGrantAccess.Enabled = !ThreadHelper.ThreadHelper.sharedSettings.HasQBAccess;
				}
			}
			else
			{
				btnGrantAccess.Enabled = false;
			}
			SetSyncPanelVisible();
		}

	}
}
