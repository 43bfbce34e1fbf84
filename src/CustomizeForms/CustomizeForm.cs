/*
 * Shows a fixed-size modal dialog with two tabs for editing the user name, maid name, minimum and
 * maximum response lag, and dictionary file path held in a MaidPunpunProfile. The constructor
 * builds both tab pages and a bottom strip of OK and Cancel buttons, which share one click
 * handler. Run copies the profile's current values into the controls and then blocks in
 * ShowDialog. OK copies the controls back into the profile, saves it to the application settings
 * and closes; Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace USE.MaidPunpun.CustomizeForms
{
    class CustomizeForm : Form
    {
        System.Windows.Forms.FlowLayoutPanel flp;
        System.Windows.Forms.TableLayoutPanel[] tlp = new TableLayoutPanel[2];
        System.Windows.Forms.Label[] lb = new Label[2];
        private System.Windows.Forms.Label[] Tab2Lb = new Label[7];
        System.Windows.Forms.TextBox[] tb = new TextBox[2];
        System.Windows.Forms.TextBox vocabDir;
        System.Windows.Forms.NumericUpDown[] LagBx = new NumericUpDown[2];
        System.Windows.Forms.Button refer;
        System.Windows.Forms.TabControl tabCont;
        System.Windows.Forms.TabPage[] tabPage = new TabPage[2];
        System.Windows.Forms.Button[] bt = new Button[2];
        private string strUserName;
        private string strMaidName;
        /// <summary>
        /// Created along with the form, so the profile is loaded from the application settings
        /// before any control exists. Its backing fields are static, so every profile instance sees
        /// the values this one writes.
        /// </summary>
        private Profiles.MaidPunpunProfile maidProfile = new Profiles.MaidPunpunProfile();

        public CustomizeForm()
        {
            this.Text = "カスタマイズ";
            this.Width = 400;
            this.Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            for (int i = 0; i < tabPage.Length; i++)
            {
                tabPage[i] = new TabPage();
                tabPage[i].BackColor = SystemColors.Window;
            }
            tabPage[0].Text = "一般";
            tabPage[1].Text = "詳細設定";

            TabPage1();
            TabPage2();

            tabCont = new TabControl();
            tabCont.Dock = DockStyle.Fill;

            tabCont.Controls.AddRange(new Control[] {
                tabPage[0],
                tabPage[1]
            });
            this.Controls.Add(tabCont);
            // The 30-pixel bottom padding keeps the docked tab control clear of the strip where
            // the OK and Cancel buttons are placed below.
            this.Padding = new Padding(5, 5, 5, 30);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            flp = new FlowLayoutPanel();
            // The position comes from the client height at construction time. The dialog has a
            // fixed border and no maximize box, so the strip stays inside the bottom padding.
            flp.Top = this.ClientSize.Height - 30;
            flp.Height = 30;
            flp.Padding = new System.Windows.Forms.Padding(10,0,0,0);
            for (int i = 0; i < bt.Length; i++)
            {
                bt[i] = new Button();
            }
            bt[0].Text = "OK";
            bt[1].Text = "キャンセル";

            bt[0].Parent = flp;
            bt[1].Parent = flp;
            flp.Parent = this;

            // Both buttons share one handler, which tells them apart by comparing sender with the
            // array entries.
            bt[0].Click += new EventHandler(CustomizeForm_Click);
            bt[1].Click += new EventHandler(CustomizeForm_Click);
        }

        /// <summary>
        /// Builds the general tab as a two-column table. Each Parent assignment fills the next cell
        /// left to right, giving one row per label and its text box: user name first, then maid
        /// name.
        /// </summary>
        private void TabPage1()
        {
            tlp[0] = new TableLayoutPanel();
            tlp[0].ColumnCount = 2;
            tlp[0].RowCount = 3;
            tlp[0].Dock = DockStyle.Fill;
            for (int i = 0; i < lb.Length; i++)
            {
                lb[i] = new Label();
                lb[i].Dock = DockStyle.Fill;
                lb[i].TextAlign = ContentAlignment.MiddleRight;
            }
            lb[0].Text = "ユーザ名";
            lb[1].Text = "めいど名";
            for (int i = 0; i < tb.Length; i++)
            {
                tb[i] = new TextBox();
                tb[i].Dock = DockStyle.Fill;
            }

            lb[0].Parent = tlp[0];
            tb[0].Parent = tlp[0];
            lb[1].Parent = tlp[0];
            tb[1].Parent = tlp[0];

            tabPage[0].Controls.Add(tlp[0]);

        }

        /// <summary>
        /// Builds the advanced tab as a three-column table filled in Parent order. It holds a
        /// spanning title, a min row and a max row (each a label, a number box and a seconds
        /// label), a divider, a spanning caption, and the path box across two columns with the
        /// browse button in the third.
        /// </summary>
        private void TabPage2()
        {
            tlp[1] = new TableLayoutPanel();
            tlp[1].ColumnCount = 3;
            tlp[1].RowCount = 8;
            tlp[1].Dock = DockStyle.Fill;

            for (int i = 0; i < Tab2Lb.Length; i++){
                Tab2Lb[i] = new Label();
                Tab2Lb[i].Dock = DockStyle.Fill;
                Tab2Lb[i].TextAlign = ContentAlignment.MiddleLeft;
            }
            Tab2Lb[0].Text = "応答までのタイムラグ";
            Tab2Lb[1].Text = "最小値";
            Tab2Lb[2].Text = "(秒)";
            Tab2Lb[3].Text = "最大値";
            Tab2Lb[4].Text = "(秒)";
            // A height of 1 with a 3D border makes this label draw as a horizontal rule instead of
            // text.
            Tab2Lb[5].BorderStyle = BorderStyle.Fixed3D;
            Tab2Lb[5].Height = 1;
            Tab2Lb[6].Text = "辞書ファイル保存フォルダの場所";

            tlp[1].SetColumnSpan(Tab2Lb[0], 3);

            // Only the minimum is set, so each box keeps the NumericUpDown default maximum of 100.
            // Run assigns the saved lag values into these boxes, which throws if a saved value
            // lies outside 0 to 100.
            for (int i = 0; i < LagBx.Length; i++)
            {
                LagBx[i] = new NumericUpDown();
                LagBx[i].Minimum = 0;
                LagBx[i].Increment = 1;
                LagBx[i].DecimalPlaces = 0;
                LagBx[i].Dock = DockStyle.Fill;
            }

            vocabDir = new TextBox();
            vocabDir.Margin = new Padding(5);
            vocabDir.Dock = DockStyle.Fill;

            refer = new Button();
            refer.BackColor = SystemColors.Control;
            refer.Dock = DockStyle.Right;
            refer.Text = "参照...";
            refer.Click += new EventHandler(refer_Click);

            Tab2Lb[0].Parent = tlp[1];
            Tab2Lb[1].Parent = tlp[1];
            LagBx[0].Parent = tlp[1];
            Tab2Lb[2].Parent = tlp[1];
            Tab2Lb[3].Parent = tlp[1];
            LagBx[1].Parent = tlp[1];
            Tab2Lb[4].Parent = tlp[1];
            // The span is set before the control is parented; the table keeps it and applies it
            // when the label takes its cell.
            tlp[1].SetColumnSpan(Tab2Lb[5], 3);
            Tab2Lb[5].Parent = tlp[1];
            tlp[1].SetColumnSpan(Tab2Lb[6], 3);
            Tab2Lb[6].Parent = tlp[1];
            tlp[1].SetColumnSpan(vocabDir, 2);
            vocabDir.Parent = tlp[1];
            refer.Parent = tlp[1];

            tabPage[1].Controls.Add(tlp[1]);
        }

        /// <summary>
        /// Lets the user pick a .vocab file and writes its full path into the path box. Cancelling
        /// the file dialog leaves the box unchanged.
        /// </summary>
        private void refer_Click(object sender, EventArgs e)
        {
            OpenFileDialog opnDlg = new OpenFileDialog();
            opnDlg.Filter = "辞書ファイル|*.vocab";

            if (opnDlg.ShowDialog() == DialogResult.OK)
            {
                vocabDir.Text = opnDlg.FileName;
            }
        }

        /// <summary>
        /// On OK, copies the controls into the shared profile values, then saves and closes, even
        /// after an error.
        /// </summary>
        private void CustomizeForm_Click(object sender, EventArgs e)
        {
            if (sender == bt[0])
            {
                try
                {
                    strUserName = tb[0].Text;
                    strMaidName = tb[1].Text;

                    maidProfile.MaidName = strMaidName;
                    maidProfile.UserName = strUserName;
                    maidProfile.VocabDir = vocabDir.Text;
                    // Max is written before min because the TimeLagMin setter rejects any value
                    // above the current maximum. For example, changing 2–5 to 8–10 works only in
                    // this order, since 8 would be refused against the old max of 5.
                    maidProfile.TimeLagMax = (int)this.LagBx[1].Value;
                    maidProfile.TimeLagMin = (int)this.LagBx[0].Value;
                }
                catch (Exception ex)
                {
                    // Reached when the new minimum exceeds the new maximum, for example min 7 and
                    // max 3. Load then restores the last saved values, so the Save that follows
                    // rewrites those instead of the partly applied edits.
                    Console.WriteLine(ex.Message);
                    MessageBox.Show("エラーが発生しました。\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    maidProfile.Load();//保存済みの設定に戻す
                }
                maidProfile.Save();
                Close();
            }
            // Cancel leaves the profile untouched, so any edits are discarded; the next Run
            // refills the controls from the profile.
            if (sender == bt[1]) { Close(); }

        }

        /// <summary>
        /// Fills every control from the profile before showing the form modally. The call returns
        /// only after OK or Cancel closes the form.
        /// </summary>
        public void Run()
        {
            tb[0].Text = maidProfile.UserName;
            tb[1].Text = maidProfile.MaidName;
            vocabDir.Text = maidProfile.VocabDir;
            LagBx[0].Value = maidProfile.TimeLagMin;
            LagBx[1].Value = maidProfile.TimeLagMax;
            this.ShowDialog();
        }
    }
}
