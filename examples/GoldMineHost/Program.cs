// The short host program that does GoldMine's part for the plug-in: a window showing the AlteRo
// control, a choice of GoldMine's current record, and the plug-in's shutdown when it closes.
using System;
using System.Linq;
using System.Windows.Forms;
using GoldMine;
using SyveVel;

namespace GoldMineHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "GoldMine", Width = 840, Height = 760 };
            ComboBox records = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            Label status = new Label { Dock = DockStyle.Bottom, Height = 20 };
            AlteRo plugin = new AlteRo { Dock = DockStyle.Fill };
            string[] accounts = Data.Select("CONTACT1").Select(c => c["ACCOUNTNO"]).ToArray();
            records.Items.AddRange(Data.Select("CONTACT1").Select(c => c["ACCOUNTNO"] + " - " + c["COMPANY"]).ToArray());
            records.SelectedIndexChanged += (s, e) => Data.SetCurrentRecord(accounts[records.SelectedIndex]);
            plugin.TabChanged += page => status.Text = "The plug-in reports tab " + page;
            form.Controls.Add(plugin);
            form.Controls.Add(records);
            form.Controls.Add(status);
            form.FormClosing += (s, e) =>
            {
                plugin.GMOnDestruct();
                Data.ShutDown();
            };
            Application.Run(form);
        }
    }
}
