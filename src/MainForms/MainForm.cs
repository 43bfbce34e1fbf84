/*
 * Builds the main chat window: a command list, a read-only log, an input box with a Send button,
 * and the maid picture on the right. On Enter or Send, the user's line is logged and the reply is
 * computed at once. A background task then disables input on the UI thread, sleeps for the random
 * delay and marshals the reply back. That reply is appended to the log, input is re-enabled, and
 * the text is sent to Bouyomi if the menu's "on" item is checked.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using USE.MaidPunpun.Profiles;
using USE.MaidPunpun.TalkConsoles;
using Properties = MaidPunpun_β_.Properties;

namespace USE.MaidPunpun.MainForms
{
    class MainForm : System.Windows.Forms.Form
    {
        Label lb;
        Button SendBt;
        RichTextBox CmdRtb;
        PictureBox PunpunMaid;
        Image imPunpunMaid;
        Icon icon;
        MyMenu myMenu;
        MaidPunpunProfile profile;

        public TalkConsole talkConsole;

        public RichTextBox LogRtb;
        public ListBox listBox;

        public MainForm()
        {
            this.Text = "ぷんぷん・めいど";
            this.Width = 800;
            this.Height = 500;
            FormBorderStyle = FormBorderStyle.FixedSingle;

            profile = new MaidPunpunProfile();
            
            icon = Properties.Resources.MaidPunpun;
            this.Icon = icon;


            // TalkConsole must be created before MyMenu, whose handlers read this field.
            talkConsole = new TalkConsole();
            myMenu = new MyMenu(this);
            this.Menu = myMenu;

            lb = new Label()
            {
                BackColor = Color.SkyBlue,
                Font = new Font("メイリオ", 10),
                TextAlign = ContentAlignment.MiddleLeft,
                Text = "コマンド一覧",
                Width = this.ClientSize.Width - 300,
                Height = 20,
            };

            // Multi-column mode lays the keywords out in 125 px columns. The height is 100 − 20 =
            // 80 so the label and list together take 100 px.
            listBox = new ListBox()
            {
                BackColor = SystemColors.Window,
                Top = lb.Bottom,
                Width = this.ClientSize.Width - 300,
                Height = 100 - lb.Height,

                MultiColumn = true,
                ColumnWidth = 125,
            };

            string[] check = talkConsole.GetCmd();
            listBox.Items.Clear();
            foreach (var m in check)
            {
                listBox.Items.Add(m);
            }

            // The log fills the space between the list and the 80 px input row.
            LogRtb = new RichTextBox()
            {
                BackColor = SystemColors.Window,
                Font = new Font("MSゴジック", 10, FontStyle.Regular),
                Top = listBox.Bottom,
                Width = this.ClientSize.Width - 300,
                Height = this.ClientSize.Height - SystemInformation.MenuHeight - listBox.Height - lb.Height - 80,
                BorderStyle = BorderStyle.FixedSingle,
                ReadOnly = true,
                Text = "おかえりなさいませ、ご主人様。" + "\n",
            };

            CmdRtb = new RichTextBox();
            CmdRtb.BackColor = Color.White;
            CmdRtb.Width = this.ClientSize.Width - 80;
            CmdRtb.Height = 80;
            // The input box and the Send button below it share the bottom row; the button takes
            // the remaining 80 px at the right.
            CmdRtb.Top = this.ClientSize.Height - SystemInformation.MenuHeight - CmdRtb.Size.Height;

            SendBt = new Button()
            {
                Text = "送信",
                Font = new Font("", 16, FontStyle.Bold),
                Width = 80,
                Height = 80,
                Top = this.ClientSize.Height - SystemInformation.MenuHeight - CmdRtb.Size.Height,
                Left = CmdRtb.Right,
            };

            PunpunMaid = new PictureBox();
            imPunpunMaid = Properties.Resources.MaidPunpun_300x360;
            PunpunMaid.Image = imPunpunMaid;
            PunpunMaid.Width = imPunpunMaid.Width;
            PunpunMaid.Height = imPunpunMaid.Height;

            // Centers the picture in the column to the right of the log. Left = log width +
            // (client width − log width − image width) / 2, and the top is centered in the height
            // above the input row.
            PunpunMaid.Left = LogRtb.Width + (this.ClientSize.Width - LogRtb.Width - imPunpunMaid.Width) / 2;
            PunpunMaid.Top = (this.ClientSize.Height - CmdRtb.Height - imPunpunMaid.Height - SystemInformation.MenuHeight) / 2;

            lb.Parent = this;
            listBox.Parent = this;
            LogRtb.Parent = this;
            CmdRtb.Parent = this;
            PunpunMaid.Parent = this;
            SendBt.Parent = this;

            SendBt.Click += new EventHandler(SendBt_Click);
            CmdRtb.KeyDown += new KeyEventHandler(CmdRtb_KeyDown);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);

            this.MaximizeBox = false;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MessageBox.Show(profile.MaidName + "：おやすみなさい(´･ωゞ)");
        }

        /// <summary>
        /// Send reuses the Enter path by passing a synthesized Enter key event.
        /// </summary>
        private void SendBt_Click(object sender, EventArgs e)
        {
            this.CmdRtb_KeyDown(sender, new KeyEventArgs(Keys.Enter));
        }

        private delegate void MyDelegate(string txt);
        private void CmdRtb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Suppressing the key press keeps Enter from inserting a newline into the input
                // box.
                e.SuppressKeyPress = true;

                // Empty or whitespace-only input is ignored and not logged.
                if(!string.IsNullOrWhiteSpace(CmdRtb.Text))
                {
                    LogRtb.Text += (profile.UserName + "：" + CmdRtb.Text + "\n");
                    LogRtb.Update();

                    string tmp;

                    // The reply is computed from the input before the box is cleared, because the
                    // text is gone after Clear.
                    tmp = talkConsole.CheckCmd(CmdRtb.Text);
                    tmp += "\n";

                    CmdRtb.Clear();
                    CmdRtb.Update();

                    LogRtb.SelectionStart = LogRtb.Text.Length;
                    LogRtb.ScrollToCaret();

                    // Both UI updates go through Invoke because this code runs on a worker thread.
                    // The sleep happens between them, so the window keeps repainting while input
                    // stays disabled.
                    Task.Factory.StartNew(() =>
                    {
                        this.Invoke(new MyDelegate(TimeLag), "応答待ち");

                        talkConsole.TimeLag(profile.TimeLagMin, profile.TimeLagMax);

                        this.Invoke(new MyDelegate(AddText), tmp);

                        tmp = null;

                    });

                }
            }
        }
        /// <summary>
        /// Locks input during the wait and shows the waiting text in the input box.
        /// </summary>
        private void TimeLag(string txt)
        {
            CmdRtb.Enabled = false;
            SendBt.Enabled = false;

            CmdRtb.Text = txt;
            CmdRtb.Update();
        }

        private void AddText(string txt)
        {
            CmdRtb.Clear();
            CmdRtb.Update();

            CmdRtb.Enabled = true;
            SendBt.Enabled = true;
            CmdRtb.Focus();

            LogRtb.Text += txt;

            // Drops the maid-name prefix and the one-character separator that CheckCmd adds, so
            // only the reply body is spoken. For example, with the name "めいど" (length 3),
            // Substring(4) starts right after "：".
            talkConsole.TalkBouyomi(txt.Substring(profile.MaidName.Length + 1), myMenu.bBouyomi[0].Checked);
        }

    }
}
