/*
 * Provides an options dialog for mail settings and two ways to send a message through Gmail's SMTP
 * server. The first tab holds an on/off check box plus sender ID, password and recipient fields;
 * the second holds the minimum and maximum reply lag. OK passes the check state, ID, recipient and
 * both lags to SaveConfig, which stores the flag in the application settings and writes everything
 * as one slash-separated string to MaidPunpun.cfg. LoadConfig parses that string back into the
 * controls, and checkMail_Click keeps the input boxes enabled only while the box is ticked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;
using MaidPunpun_β_.Properties;
using System.Drawing;

namespace USE.MaidPunpun.Mail
{
    class MailForm : Form
    {
        FlowLayoutPanel flp;
        CheckBox checkMail;
        TabControl tabCont;
        System.Windows.Forms.Button[] bt = new Button[2];
        System.Windows.Forms.TableLayoutPanel[] tlp = new TableLayoutPanel[2];
        System.Windows.Forms.Label[] MailLb = new Label[3];
        private System.Windows.Forms.Label[] Tab2Lb = new Label[6];
        System.Windows.Forms.TextBox[] MailTb = new TextBox[3];
        System.Windows.Forms.NumericUpDown[] LagBx = new NumericUpDown[2];
        System.Windows.Forms.TabPage[] tabPage = new TabPage[2];

        public MailForm()
        {
            this.Text = "オプション";
            this.Width = 400;
            this.Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            for (int i = 0; i < tabPage.Length; i++)
            {
                tabPage[i] = new TabPage();
                tabPage[i].BackColor = SystemColors.Window;
            }
            tabPage[0].Text = "メール";
            tabPage[1].Text = "詳細設定";

            TabPage1();
            TabPage2();

            tabCont = new TabControl();
            tabCont.Dock = DockStyle.Fill;

            tabCont.Controls.AddRange(new Control[] {
                tabPage[0],tabPage[1]
            });

            this.Controls.Add(tabCont);

            this.Padding = new Padding(5, 5, 5, 30);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            flp = new FlowLayoutPanel();
            flp.Top = this.ClientSize.Height - 30;
            flp.Height = 30;
            flp.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);

            for (int i = 0; i < bt.Length; i++)
            {
                bt[i] = new Button();
            }

            bt[0].Text = "OK";
            bt[1].Text = "キャンセル";

            bt[0].Parent = flp;
            bt[1].Parent = flp;
            flp.Parent = this;

            bt[0].Click += new EventHandler(this.bt_Click);
            bt[1].Click += new EventHandler(this.bt_Click);

            // This runs after both tabs exist because it touches the text and number boxes. It
            // makes their enabled state match the stored bMail flag when the dialog first opens.
            checkMail_Click(checkMail, new EventArgs());
        }

        private void bt_Click(object sender, EventArgs e)
        {
            if (sender == bt[0])
            {
                // The password box (MailTb[1]) is not passed, so only the flag, ID, recipient and
                // lags reach the file.
                SaveConfig(checkMail.Checked, MailTb[0].Text, MailTb[2].Text,Convert.ToInt32(LagBx[0].Value),Convert.ToInt32(LagBx[1].Value));
                this.Close();
            }
            if (sender == bt[1]) { this.Close(); }
        }

        public void TabPage1()
        {
            tlp[0] = new TableLayoutPanel();
            tlp[0].ColumnCount = 2;
            tlp[0].RowCount = 5;
            tlp[0].Dock = DockStyle.Fill;

            // Starts from the saved bMail setting; the click handler re-evaluates which boxes are
            // enabled each time the box is toggled.
            checkMail = new CheckBox() { Dock = DockStyle.Top, Text = "メール送受信を有効にする", Checked = Settings.Default.bMail };
            tlp[0].SetColumnSpan(checkMail, 2);
            checkMail.Click += new EventHandler(this.checkMail_Click);
            for (int i = 0; i < MailLb.Length; i++)
            {
                MailLb[i] = new Label();
                MailLb[i].Dock = DockStyle.Fill; 
                MailLb[i].TextAlign = ContentAlignment.MiddleRight;
            }
            MailLb[0].Text = "Google     ID";
            MailLb[1].Text = "PW";
            MailLb[2].Text = "宛先";
            for (int i = 0; i < MailTb.Length; i++)
            {
                MailTb[i] = new TextBox() { Dock = DockStyle.Fill };
            }
            // Masks the password with asterisks; the value itself stays in Text, where Send reads
            // it.
            MailTb[1].PasswordChar = '*';

            checkMail.Parent = tlp[0];
            MailLb[0].Parent = tlp[0];
            MailTb[0].Parent = tlp[0];
            MailLb[1].Parent = tlp[0];
            MailTb[1].Parent = tlp[0];
            MailLb[2].Parent = tlp[0];
            MailTb[2].Parent = tlp[0];

            tabPage[0].Controls.Add(tlp[0]);   
                
        }

        /// <summary>
        /// Lays out a three-column table in Parent order: a spanning title, then a min row and a
        /// max row, each with a label, a number box and a seconds label.
        /// </summary>
        public void TabPage2()
        {
            tlp[1] = new TableLayoutPanel();
            tlp[1].ColumnCount = 3;
            tlp[1].RowCount = 4;
            tlp[1].Dock = DockStyle.Fill;

            for (int i = 0; i < Tab2Lb.Length; i++)
            {
                Tab2Lb[i] = new Label();
                Tab2Lb[i].Dock = DockStyle.Fill;
                Tab2Lb[i].TextAlign = ContentAlignment.MiddleLeft;
            }
            Tab2Lb[0].Text = "返信までのタイムラグ";
            Tab2Lb[1].Text = "最小値";
            Tab2Lb[2].Text = "(秒)";
            Tab2Lb[3].Text = "最大値";
            Tab2Lb[4].Text = "(秒)";

            tlp[1].SetColumnSpan(Tab2Lb[0], 3);

            for (int i = 0; i < LagBx.Length; i++)
            {
                LagBx[i] = new NumericUpDown();
                LagBx[i].Minimum = 0;
                LagBx[i].Increment = 1;
                LagBx[i].DecimalPlaces = 0;
                // Both boxes start at 20 seconds, which is within the default 0–100 range;
                // LoadConfig overwrites them when it reads a file.
                LagBx[i].Value = 20;
                LagBx[i].Dock = DockStyle.Fill;
            }
            Tab2Lb[0].Parent = tlp[1];
            Tab2Lb[1].Parent = tlp[1];
            LagBx[0].Parent = tlp[1];
            Tab2Lb[2].Parent = tlp[1];
            Tab2Lb[3].Parent = tlp[1];
            LagBx[1].Parent = tlp[1];
            Tab2Lb[4].Parent = tlp[1];
            

            tabPage[1].Controls.Add(tlp[1]);
        }

        /// <summary>
        /// Sends a plain-text message from the ID in the first tab, logging in with that ID and the
        /// masked password. Port 587 with EnableSsl upgrades the connection to TLS. Any SMTP or
        /// network failure reaches the caller as an exception.
        /// </summary>
        public void Send(string ToAd, string Sub, string Bod)
        {
            MailMessage mlmsg = new MailMessage(MailTb[0].Text, ToAd);
            mlmsg.Subject = Sub;
            mlmsg.Body = Bod;

            SmtpClient mlclt = new SmtpClient("smtp.gmail.com", 587);
            mlclt.Credentials = new System.Net.NetworkCredential(MailTb[0].Text, MailTb[1].Text);
            mlclt.EnableSsl = true;
            mlclt.Send(mlmsg);
        }

        /// <summary>
        /// Enables or disables all three text boxes and both lag boxes together, based on the
        /// current check state. It ignores its arguments, so it can be called directly to resync
        /// the controls.
        /// </summary>
        private void checkMail_Click(object sender, EventArgs e)
        {
            if (checkMail.Checked)
            {
                for (int i = 0; i < MailTb.Length; i++)
                {
                    MailTb[i].Enabled = true;
                }
                for (int j = 0; j < LagBx.Length; j++)
                {
                    LagBx[j].Enabled = true;
                }
            }
            if (!checkMail.Checked)
            {
                for (int i = 0; i < MailTb.Length; i++)
                {
                    MailTb[i].Enabled = false;
                }
                for (int j = 0; j < LagBx.Length; j++)
                {
                    LagBx[j].Enabled = false;
                }
            }
        }
        
        /// <summary>
        /// Reads the length-prefixed string written by SaveConfig, splits it on '/', and assigns
        /// field N to the Nth control. For example, "True/id/to/5/20/" ticks the box, sets the ID
        /// to id and the recipient to to, and sets the lags to 5 and 20. Returns the raw string, or
        /// null if anything throws.
        /// </summary>
        public string LoadConfig()
        {
            string read;

            try
            {
                FileStream fsr = new FileStream("MaidPunpun.cfg", FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fsr);

                read = br.ReadString();

                string sTemp;
                int iSetting = 0;
                sTemp = "";
                // Characters before each '/' are accumulated; a final value with no closing '/' is
                // never assigned.
                for (int i = 0; i < read.Length; i++)
                {
                    if (read[i] != '/') { sTemp += read[i]; }
                    else
                    {
                        if (iSetting == 0) { checkMail.Checked = Convert.ToBoolean(sTemp); }
                        if (iSetting == 1) { MailTb[0].Text = sTemp; }
                        if (iSetting == 2) { MailTb[2].Text = sTemp; }
                        // Convert.ToInt32 and the Value setter throw on non-numbers or on values
                        // outside 0 to 100. That sends control to the catch, which returns null
                        // with the earlier fields already applied.
                        if (iSetting == 3) { LagBx[0].Value = Convert.ToInt32(sTemp); }
                        if (iSetting == 4) { LagBx[1].Value = Convert.ToInt32(sTemp); }
                        if (iSetting == 5) { break; }
                        sTemp = "";
                        iSetting++;
                    }
                }
                br.Close();
            }
            catch
            {
                return null;
            }

            // Resyncs the enabled boxes to the check state just read from the file.
            checkMail_Click(checkMail, new EventArgs());
            return read;
        }

        /// <summary>
        /// Sets bMail in the in-memory application settings only; Settings.Default.Save is not
        /// called here. It then writes every value as one BinaryWriter string with a '/' after each
        /// field, which is the shape LoadConfig expects. If opening or writing fails, an error box
        /// is shown.
        /// </summary>
        public void SaveConfig(bool bCheck, string ID, string To, int LagMin, int LagMax)
        {
            Settings.Default.bMail = bCheck;
            try
            {
                FileStream fsw = new FileStream("MaidPunpun.cfg", FileMode.OpenOrCreate, FileAccess.Write);
                BinaryWriter bw = new BinaryWriter(fsw);

                string write = System.Convert.ToString(bCheck) + "/" + ID + "/" + To + "/"
                    + LagMin + "/" + LagMax + "/";

                bw.Write(write);
                bw.Close();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("設定保存時にエラーが発生しました。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the dialog modally; the controls keep whatever the constructor or an earlier
        /// LoadConfig put in them.
        /// </summary>
        public void Run()
        {
            this.ShowDialog();
        }
    }

    /// <summary>
    /// Sends the same way as MailForm.Send but takes the ID, password and recipient as arguments
    /// instead of reading form controls, so it works without a dialog.
    /// </summary>
    class PunMail
    {
        public void Send(string ID, string PW, string To, string Sub, string Bod)
        {
            MailMessage mlmsg = new MailMessage(ID, To);
            mlmsg.Subject = Sub;
            mlmsg.Body = Bod;

            SmtpClient mlclt = new SmtpClient("smtp.gmail.com", 587);
            mlclt.Credentials = new System.Net.NetworkCredential(ID, PW);
            mlclt.EnableSsl = true;
            mlclt.Send(mlmsg);
        }
    }
}
