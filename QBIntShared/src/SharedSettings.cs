/*
 * Exposes persisted application settings as typed properties. Each getter reads
 * Properties.Settings.Default, and each setter assigns the value and saves at once, so every
 * change is written immediately and every instance sees the same store. Two dates, the trial end
 * and the last check, are stored encrypted with Licensing.Encrypt and restored through
 * Licensing.Decrypt and Convert.ToDateTime. Several properties map to settings with different
 * names. The two integer mode settings are clamped to 0 or 1 before saving, and two boolean
 * getters return a fixed fallback when reading throws.
 */
using System;
using QBIntShared.Properties;

namespace QBIntShared
{
    /// <summary>
    /// Keeps no state of its own, so any number of instances behave as one.
    /// </summary>
    public class SharedSettings
    {
        public DateTime TrialEndDate
        {
            get
            {
                Licensing crypto = new Licensing();
                // An empty stored value means no date was ever saved, and the getter falls through
                // to the fixed 1/1/1900 value.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.Data))
                {
                    string decrypted = crypto.Decrypt(Properties.Settings.Default.Data);
                    // If the stored text cannot be decrypted, Decrypt returns it unchanged and
                    // Convert.ToDateTime throws FormatException. Parsing uses the current culture,
                    // so text saved under a different date format may be misread or rejected.
                    return Convert.ToDateTime(decrypted);
                }

                // 1/1/1900 reads the same whether the culture puts the day or the month first.
                return Convert.ToDateTime("1/1/1900");
            }
            set
            {
                Licensing crypto = new Licensing();
                // The full ToString form keeps the time of day, unlike LastChecked, which stores
                // only the date.
                string ver  = value.ToString();
                Properties.Settings.Default.Data = crypto.Encrypt(ver);
                // Save writes every pending setting change, not only this one.
                Properties.Settings.Default.Save();
            }
        }
        public DateTime LastChecked
        {
            get
            {
                Licensing crypto = new Licensing();
                // Follows the same empty-value and decryption rules as TrialEndDate, but uses the
                // Ver setting.
                if (!string.IsNullOrEmpty(QBIntShared.Properties.Settings.Default.Ver))
                {
                    string decrypted = crypto.Decrypt(QBIntShared.Properties.Settings.Default.Ver);
                    // Unreadable stored text throws FormatException here, just as it does for
                    // TrialEndDate.
                    return Convert.ToDateTime(decrypted);
                }

                return Convert.ToDateTime("1/1/1900");
            }
            set
            {
                Licensing crypto = new Licensing();
                // ToShortDateString drops the time, so a value set at 14:30 reads back as midnight
                // of the same day.
                string datetime = value.ToShortDateString();
                QBIntShared.Properties.Settings.Default.Ver = crypto.Encrypt(datetime);
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// The aging, balance and mapping properties below pass strings straight through with no
        /// checks; null or empty values are stored as given.
        /// </summary>
        public string AgingCurrentField
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.AgingCurrentField;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.AgingCurrentField = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// The property ranges differ from the setting names: Aging1To30Field uses Aging30Field,
        /// Aging31To60Field uses Aging60Field, and Aging61To90Field uses Aging90Field.
        /// </summary>
        public string Aging1To30Field
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.Aging30Field;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.Aging30Field = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public string Aging31To60Field
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.Aging60Field;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.Aging60Field = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public string Aging61To90Field
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.Aging90Field;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.Aging90Field = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public string AgingOver90Field
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.AgingOver90Field;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.AgingOver90Field = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public string BalanceField
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.BalanceField;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.BalanceField = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Stored under the AutoContactMappingField setting, not a setting named after this
        /// property.
        /// </summary>
        public string AutoSyncField
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.AutoContactMappingField;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.AutoContactMappingField = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// The customer and vendor map strings are stored as whole values; any structure inside
        /// them is left to callers.
        /// </summary>
        public string CustomerMapValues
        {
            get
            {
                return Properties.Settings.Default.CustomerMapValues;
            }
            set
            {
                Properties.Settings.Default.CustomerMapValues = value;
                Properties.Settings.Default.Save();
            }
        }
        public string VendorMapValues
        {
            get
            {
                return Properties.Settings.Default.VendorMapValues;
            }
            set
            {
                Properties.Settings.Default.VendorMapValues = value;
                Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Settings here is the same Properties.Settings type, reached through the using directive.
        /// </summary>
        public string QBWPath
        {
            get
            {
                return Settings.Default.QBWPath;
            }
            set
            {
                Settings.Default.QBWPath = value;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Backed by the SyncEstimatesAsHistory setting; SyncEstimatesAs holds the separate mode
        /// value.
        /// </summary>
        public bool SyncEstimates
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.SyncEstimatesAsHistory;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.SyncEstimatesAsHistory = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public int SyncEstimatesAs
        {
            get
            {
                return Properties.Settings.Default.EstsAs;
            }
            set
            {
                // Values outside 0 to 1 become 0, so setting 2 or -1 stores 0. The sales order
                // counterpart falls back to 1 instead.
                Properties.Settings.Default.EstsAs = value <= 1 && value >= 0 ? value : 0;
                Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Backed by the SyncInvoicesToHistory setting.
        /// </summary>
        public bool SyncInvoicesAsHistory
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.SyncInvoicesToHistory;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.SyncInvoicesToHistory = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Backed by SyncSalesOrdersToHistory; SyncSalesOrdersAs holds the mode value.
        /// </summary>
        public bool SyncSalesOrders
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.SyncSalesOrdersToHistory;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.SyncSalesOrdersToHistory = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public int SyncSalesOrdersAs
        {
            get
            {
                return Properties.Settings.Default.SOsAs;
            }
            set
            {
                // Out-of-range values become 1 here, not 0 as for estimates: setting 5 stores 1,
                // while setting 0 stores 0.
                Properties.Settings.Default.SOsAs = value <= 1 && value >= 0 ? value : 1;
                Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Reads and writes the SyncSalesReceipts setting.
        /// </summary>
        public bool SyncSalesReceiptsAsHistory
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.SyncSalesReceipts;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.SyncSalesReceipts = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public bool SyncPOsAsHistory
        {
            get
            {
                return QBIntShared.Properties.Settings.Default.SyncPOsAsHistory;
            }
            set
            {
                QBIntShared.Properties.Settings.Default.SyncPOsAsHistory = value;
                QBIntShared.Properties.Settings.Default.Save();
            }
        }
        public bool LaunchQBUI
        {
            get
            {
                return Properties.Settings.Default.LaunchQBUI;
            }
            set
            {
                Properties.Settings.Default.LaunchQBUI = value;
                Properties.Settings.Default.Save();
            }
        }
        public bool IsOnlineMode
        {
            get
            {
                return Properties.Settings.Default.IsOnlineMode;
            }
            set
            {
                Properties.Settings.Default.IsOnlineMode = value;
                Properties.Settings.Default.Save();
            }
        }
        public bool AskForAddToQB
        {
            get
            {
                return Properties.Settings.Default.AskForAddToQB;
            }
            set
            {
                Properties.Settings.Default.AskForAddToQB = value;
                Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Backed by the HasBeenGrantedAccess setting.
        /// </summary>
        public bool HasQBAccess
        {
            get
            {
                return Properties.Settings.Default.HasBeenGrantedAccess;
            }
            set
            {
                Properties.Settings.Default.HasBeenGrantedAccess = value;
                Properties.Settings.Default.Save();
            }
        }
        public bool ShowToolTips
        {
            get
            {
                // If reading the setting throws, tool tips default to shown. The setter has no
                // such guard, so its failures propagate.
                try
                {
                   return Properties.Settings.Default.ShowToolTips;   
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                Properties.Settings.Default.ShowToolTips = value;
                Properties.Settings.Default.Save();
            }
        }
        public bool ClearAllonTxnSync
        {
            get
            {
                // Backed by the ClearAllOnMassSync setting. Any exception while reading yields
                // false, while the setter lets exceptions propagate.
                try
                {
                    return Properties.Settings.Default.ClearAllOnMassSync;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                Properties.Settings.Default.ClearAllOnMassSync = value;
                Properties.Settings.Default.Save();
            }
        }
    }
}
