/*
 * Declares delegate types: a public one taking a page number, and two private ones nested in the
 * AlteRo control, one taking a dictionary, three strings and a flag.
 */
#region namespaces
using System.Collections.Specialized;
using System.Windows.Forms;
using CompareField;
using QBIntShared;
using System.Windows.Forms.VisualStyles;
using Microsoft.Win32;
#endregion

namespace SyveVel
{
	#region Delegates
	public delegate void ChangedTab(int iPage);
	#endregion

	public partial class AlteRo : System.Windows.Forms.UserControl
	{
		#region Delegates
		private delegate void AddTxnsAndAR(HybridDictionary dictGM, string sBalance, string sQBID, string sAccNo, bool bIsCustomer);
		/// <summary>
		/// Any parameterless void method matches this signature.
		/// </summary>
		private delegate void MassSync();
		#endregion
	}
}
