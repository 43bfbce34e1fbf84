/*
 * Builds the main window's menu bar with three top menus, MENU, TOOL and HELP, and wires each item
 * to a handler. Most handlers create a fresh dialog and run it. The dictionary-selection and
 * customize handlers reload the command keywords through the main form's TalkConsole and refill
 * its listBox. Two check items form an on/off pair for the Bouyomi link. Their state is loaded
 * from and saved to the two settings bBouyomi_true and bBouyomi_false, and MainForm reads item 0
 * when it decides whether to speak a reply.
 */
using System;
using System.Windows.Forms;
using GET.Version;
using USE.MaidPunpun.Mail;
using USE.MaidPunpun.MainForms;
using USE.MaidPunpun.Profiles;
using USE.MaidPunpun.Vocab;
using USE.MaidPunpun.CustomizeForms;
using USE.MaidPunpun.TalkConsoles;
using USE.MaidPunpun.SetupForms;
using Properties = MaidPunpun_β_.Properties;


namespace USE.MaidPunpun.MainForms
{
    class MyMenu : MainMenu
    {
        public MenuItem miMenu = new MenuItem("MENU(&M)");
        public MenuItem miConfig = new MenuItem("辞書選択(&C)");
        public MenuItem miEdit = new MenuItem("辞書編集(&E)");
        public MenuItem miExit = new MenuItem("終了(&X)");

        public MenuItem miTool = new MenuItem("TOOL(&T)");
        public MenuItem miBouyomi = new MenuItem("棒読みちゃん連携(&B)");

        /// <summary>
        /// Index 0 is the "on" item and index 1 is the "off" item. bBouyomi_Click keeps them
        /// opposite, and MainForm reads the Checked state of index 0 directly.
        /// </summary>
        public MenuItem[] bBouyomi =
        {
            new MenuItem("True(&T)"),
            new MenuItem("False(&F)"),
        };

        public MenuItem miMail = new MenuItem("メール設定(&M)");
        public MenuItem miCustom = new MenuItem("カスタマイズ(&C)");
        public MenuItem miReset = new MenuItem("すべての設定を初期化");

        public MenuItem miHelp = new MenuItem("HELP(&H)");
        public MenuItem miTutorial = new MenuItem("チュートリアル(&T)");
        public MenuItem miAbout = new MenuItem("バージョン情報(&A)");

        /// <summary>
        /// Each click handler assigns a new instance to these fields. They only hold the most
        /// recently opened dialog.
        /// </summary>
        VersionInfo versionInfo;
        VocabEdita vocabEdita;
        TalkConsole talkConsole;
        MaidPunpunProfile profile = new MaidPunpunProfile();
        MainForm mainForm;
        MailForm mailForm;
        CustomizeForm customizeForm;
        SetupForm setupForm;

        /// <summary>
        /// The form is kept so the handlers can reach its talkConsole and listBox. MainForm creates
        /// its TalkConsole before it constructs this menu, so that field is already set when a
        /// handler runs.
        /// </summary>
        public MyMenu(MainForm temp)
        {
            mainForm = temp;

            miExit.Click += new EventHandler(miExit_Click);
            miExit.Shortcut = Shortcut.AltF4;
            miConfig.Click += new EventHandler(miConfig_Click);
            miConfig.Shortcut = Shortcut.CtrlShiftC;
            miEdit.Click += new EventHandler(miEdit_Click);
            miEdit.Shortcut = Shortcut.CtrlShiftE;

            miTutorial.Click += new EventHandler(miTutorial_Click);
            miAbout.Click += new EventHandler(miAbout_Click);
            miAbout.Shortcut = Shortcut.F4;

            miBouyomi.MenuItems.Add(bBouyomi[0]);
            miBouyomi.MenuItems.Add(bBouyomi[1]);

            bBouyomi[0].Click += new EventHandler(bBouyomi_Click);
            bBouyomi[1].Click += new EventHandler(bBouyomi_Click);

            // The check states are taken as stored. With the default settings (False and True),
            // the link starts in the off state.
            bBouyomi[0].Checked = Properties.Settings.Default.bBouyomi_true;
            bBouyomi[1].Checked = Properties.Settings.Default.bBouyomi_false;

            miCustom.Click += new EventHandler(miCustom_Click);

            miMail.Click += new EventHandler(miMail_Click);
            miMail.Shortcut = Shortcut.CtrlShiftM;

            miReset.Click += new EventHandler(miReset_Click);


            miMenu.MenuItems.Add(miConfig);
            miMenu.MenuItems.Add(miEdit);
            miMenu.MenuItems.Add(new MenuItem("-"));
            miMenu.MenuItems.Add(miExit);

            miHelp.MenuItems.Add(miTutorial);
            miHelp.MenuItems.Add(new MenuItem("-"));//境界線
            miHelp.MenuItems.Add(miAbout);

            miTool.MenuItems.Add(miBouyomi);
            miTool.MenuItems.Add(new MenuItem("-"));
            miTool.MenuItems.Add(miMail);
            miTool.MenuItems.Add(miCustom);
            miTool.MenuItems.Add(miReset);

            this.MenuItems.Add(miMenu);
            this.MenuItems.Add(miTool);
            this.MenuItems.Add(miHelp);
        }

        private void miReset_Click(object sender, EventArgs e)
        {
            // Button2 is the default button, so pressing Enter on this prompt answers No and
            // nothing is reset.
            if (MessageBox.Show("すべての設定を初期化します、元に戻すことはできません。\nよろしいですか？", "注意", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                 Properties.Settings.Default.Reset();
                 
                 MessageBox.Show("すべての設定を初期化しました！","完了",MessageBoxButtons.OK);
            }
        }

        private void miTutorial_Click(object sender, EventArgs e)
        {
            setupForm = new SetupForm();

            setupForm.Run();
        }

        /// <summary>
        /// Once the customize dialog's Run returns, the default command list is reloaded and the
        /// list box is rebuilt from it. This way any change made in the dialog shows at once.
        /// </summary>
        private void miCustom_Click(object sender, EventArgs e)
        {
            customizeForm = new CustomizeForm();

            customizeForm.Run();

            talkConsole = mainForm.talkConsole;

            talkConsole.DefaultReadCsv();

            // GetCmd returns TalkConsole's keyword array itself. The list box is cleared first so
            // the old entries are not kept alongside the new ones.
            string[] check = talkConsole.GetCmd();
            mainForm.listBox.Items.Clear();
            foreach (var m in check)
            {
                mainForm.listBox.Items.Add(m);
            }
        }

        private void miMail_Click(object sender, EventArgs e)
        {
            mailForm = new MailForm();

            mailForm.LoadConfig();
            mailForm.Run();
        }

        /// <summary>
        /// Both items share this handler. The sender tells which one was clicked, and the other one
        /// is unchecked, so the pair behaves like a radio group.
        /// </summary>
        private void bBouyomi_Click(object sender, EventArgs e)
        {
            if (sender == bBouyomi[0])
            {
                bBouyomi[0].Checked = true;
                bBouyomi[1].Checked = false;
            }
            else if (sender == bBouyomi[1])
            {
                bBouyomi[1].Checked = true;
                bBouyomi[0].Checked = false;
            }


            Properties.Settings.Default.bBouyomi_true = bBouyomi[0].Checked;
            Properties.Settings.Default.bBouyomi_false = bBouyomi[1].Checked;

            // Saving persists both flags, so the choice carries over to the next start.
            Properties.Settings.Default.Save();
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            versionInfo = new VersionInfo();
            versionInfo.Run();
        }

        private void miEdit_Click(object sender, EventArgs e)
        {
            vocabEdita = new VocabEdita();
            vocabEdita.Run();
        }

        /// <summary>
        /// The same refresh as in miCustom_Click, except that ReadCsv is called instead of
        /// DefaultReadCsv.
        /// </summary>
        private void miConfig_Click(object sender, EventArgs e)
        {
            talkConsole = mainForm.talkConsole;
            talkConsole.ReadCsv();
            string[] check = talkConsole.GetCmd();
            mainForm.listBox.Items.Clear();
            foreach(var m in check)
            {
                mainForm.listBox.Items.Add(m);
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            MessageBox.Show(profile.MaidName + "：おやすみなさい(´･ωゞ)");
            Application.Exit();
        }

        /// <summary>
        /// Returns true only when the "on" item is checked.
        /// </summary>
        public bool GetbBouyomi()
        {
            if (bBouyomi[0].Checked)
                return true;
            else
                return false;
        }
    }
}
