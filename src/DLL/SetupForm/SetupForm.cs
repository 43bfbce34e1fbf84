/*
 * Shows a modal first-run tutorial with three stacked pages in one panel and a strip holding Back
 * and Next buttons. A counter selects the page: Next raises it and Back lowers it. On each click
 * only the pages that could have been showing are hidden or shown. When the counter reaches 3, the
 * user and maid names typed on the second page are written to the profile and the dialog closes.
 * The first page shows the app icon and assembly name, and the third shows fixed usage text.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using USE.MaidPunpun.Profiles;
using Properties = MaidPunpun_β_.Properties;


namespace USE.MaidPunpun.SetupForms
{
    class SetupForm : System.Windows.Forms.Form
    {
        Button Next;
        Button Back;
        FlowLayoutPanel flp;
        Panel panel;
        Page1 page1;
        Page2 page2;
        Page3 page3;
        MaidPunpunProfile profile;

        /// <summary>
        /// Current page index. It starts at 0 (page 1); 1 and 2 are the later pages, and 3 means
        /// finish.
        /// </summary>
        int count;

        public SetupForm()
        {
            this.Text = "チュートリアル";
            this.Width = 400;
            this.Height = 400;

            // The panel is 30 px shorter than the client area to leave room for the button strip
            // placed below it.
            panel = new Panel()
            {
                Width = this.ClientSize.Width,
                Height = this.ClientSize.Height - 30,
            };


            Next = new Button()
            {
                Text = "次へ(&N)",
                Dock = DockStyle.Bottom,
                Enabled = true,
            };
            Next.Click += new EventHandler(bt_Click);

            Back = new Button()
            {
                Text = "戻る(&B)",
                Dock = DockStyle.Bottom,
                Enabled = false,
            };
            Back.Click += new EventHandler(bt_Click);

            // With RightToLeft flow, Next (parented first) sits at the right edge and Back appears
            // to its left.
            flp = new FlowLayoutPanel()
            {
                Width = this.ClientSize.Width,
                Height = 30,
                Top = this.ClientSize.Height - 30,
                FlowDirection = FlowDirection.RightToLeft,
            };


            Next.Parent = flp;
            Back.Parent = flp;

            flp.Parent = this;
            panel.Parent = this;
            

            // All three pages start visible and the same size. The one added to the panel first is
            // at the front of the z-order, so page 1 is what shows at first.
            page1 = new Page1(panel);
            page2 = new Page2(panel);
            page3 = new Page3(panel);
            page1.Parent = panel;
            page2.Parent = panel;
            page3.Parent = panel;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;

        }

        private void bt_Click(object sender, EventArgs e)
        {
            if (sender == Next)
            {
                count++;
            }

            if(sender == Back)
            {
                count--;
            }

            // Each case touches only the neighbours it can come from. Case 1 hides page 3 for a
            // Back from page 3, and case 0 needs no page 3 change because page 3 is already hidden
            // at index 1. Disabling Back at 0 keeps the counter from going below 0.
            switch (count)
            {
                case 0://page1
                    page1.Visible = true;
                    page2.Visible = false;

                    Back.Enabled = false;
                    break;

                case 1://page2
                    page1.Visible = false;
                    page2.Visible = true;
                    page3.Visible = false;

                    Back.Enabled = true;
                    // This resets the caption to "next" when returning from page 3, where it reads
                    // "finish".
                    Next.Text = "次へ";
                    break;
                    
                case 2://page3
                    page2.Visible = false;
                    page3.Visible = true;
                    Next.Text = "完了";
                    break;

                // Fourth Next press: the names are saved first and then the form closes.
                case 3:
                    Save();
                    finish();
                    break;
            }
        }

        /// <summary>
        /// rtb[0] holds the user name and rtb[1] the maid name. Both boxes were pre-filled from the
        /// profile, so untouched fields save their current values.
        /// </summary>
        public void Save()
        {
            profile = new MaidPunpunProfile();
            profile.UserName = page2.rtb[0].Text;
            profile.MaidName = page2.rtb[1].Text;
            profile.Save();
        }

        /// <summary>
        /// ShowDialog blocks the caller until the tutorial is closed.
        /// </summary>
        public void Run()
        {
            this.ShowDialog();
        }

        private void finish()
        {
            this.Close();
        }
    }

    class Page1 : Panel
    {
        Label lb;
        Label title;
        Icon ico;


        public Page1(Panel parentPanel)
        {
            this.Width = parentPanel.Width;
            this.Height = parentPanel.Height;

            // A 48×48 icon is built from the resource so that OnPaint can center it by subtracting
            // 24 on each axis.
            ico = Properties.Resources.MaidPunpun;
            ico = new Icon(ico, 48, 48);

            AssemblyName assembly = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            // The heading shows the executing assembly's name on a 50 px white strip.
            title = new Label()
            {
                BackColor = Color.White,
                Width = this.ClientSize.Width,
                Height = 50,
                Font = new Font("メイリオ", 12, FontStyle.Regular),
                Text = assembly.Name,
                TextAlign = ContentAlignment.MiddleCenter,
            };

            // The description label starts at y=120, leaving a gap below the 50 px title where the
            // icon is drawn.
            lb = new Label()
            {
                BackColor = Color.White,
                Top = 120,
                Width = this.ClientSize.Width,
                Height = this.ClientSize.Height - 120,
                Font = new Font("メイリオ", 12, FontStyle.Regular),
                Text = "初回起動時の設定を行います\n手順に従って設定を進めてください",
                TextAlign = ContentAlignment.MiddleCenter,
            };


            title.Parent = this;
            lb.Parent = this;
        }

        /// <summary>
        /// The icon is drawn centered horizontally and vertically in the gap between title.Bottom
        /// (50) and lb.Top (120): for example, y = (120 + 50) / 2 − 24 = 61.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.DrawIcon(ico,
                this.ClientSize.Width / 2 - 24,
                (lb.Top + title.Bottom) / 2 - 24);
        }
    }

    class Page2 : Panel
    {
        Label title = new Label();
        Label[] lb = new Label[2];
        Panel[] pn = new Panel[2];
        MaidPunpunProfile profile = new MaidPunpunProfile();

        /// <summary>
        /// Public so that SetupForm.Save can read the entered names.
        /// </summary>
        public RichTextBox[] rtb = new RichTextBox[2];

        public Page2(Panel parentPanel)
        {
            this.Width = parentPanel.Width;
            this.Height = parentPanel.Height;
            this.BackColor = SystemColors.Window;

            title = new Label()
            {
                Text = "一般",
                Width = this.ClientSize.Width,
                Height = 50,
                Font = new Font("メイリオ", 16, FontStyle.Regular),
                TextAlign = ContentAlignment.MiddleCenter,
            };

            // Label 0 sits at y=50. Label 1 gets 50·2 + 50 = 150, leaving room for the first input
            // panel between them.
            for (int j = 0; j < lb.Length; j++)
            {
                lb[j] = new Label()
                {
                    BackColor = SystemColors.Control,
                    Width = this.ClientSize.Width,
                    Height = 50,
                    Font = new Font("メイリオ", 16, FontStyle.Regular),
                    TextAlign = ContentAlignment.MiddleLeft,
                };
                if (j == 0)
                {
                    lb[j].Top = 50;
                }
                else
                {
                    lb[j].Top = 50 * (j + 1) + lb[0].Top;
                }
            }
            lb[0].Text = "ユーザ名";
            lb[1].Text = "めいど名";

            // Panel 0 goes to 50·2 = 100 and panel 1 to 100·1 + 100 = 200. The resulting order is
            // label (50), box (100), label (150), box (200), each 50 px tall.
            for (int j = 0; j < pn.Length; j++)
            {
                pn[j] = new Panel()
                {
                    Width = this.ClientSize.Width,
                    Height = 50,
                    Top = 50,
                };
                if (j == 0)
                {
                    pn[j].Top = 50 * (j + 2);
                }
                else
                {
                    pn[j].Top = 100 * j + pn[0].Top;
                }

                // The rich text box fills its 50 px panel and is single-line, so the field holds
                // one line of text.
                rtb[j] = new RichTextBox()
                {
                    Dock = DockStyle.Fill,
                    Multiline = false,
                    Font = new Font("メイリオ", 16, FontStyle.Regular),

                    Parent = pn[j],
                };
            }

            rtb[0].Text = profile.UserName;
            rtb[1].Text = profile.MaidName;

            title.Parent = this;
            lb[0].Parent = this;
            pn[0].Parent = this;
            lb[1].Parent = this;
            pn[1].Parent = this;
        }
    }

    class Page3 : Panel
    {
        Label title;
        RichTextBox tb;

        public Page3(Panel parentPanel)
        {
            this.Width = parentPanel.Width;
            this.Height = parentPanel.Height;
            this.BackColor = SystemColors.Window;

            title = new Label()
            {
                Text = "使い方(ReadMe.txt)",
                Width = this.ClientSize.Width,
                Height = 50,
                Font = new Font("メイリオ", 16, FontStyle.Regular),
                TextAlign = ContentAlignment.MiddleCenter,
            };

            // The read-only text fills the page below the title: Top is 50 and the height is the
            // client height minus 50, with a vertical scrollbar for overflow.
            tb = new RichTextBox()
            {
                BackColor = SystemColors.Window,
                Top = title.Bottom,
                Width = this.ClientSize.Width,
                Height = this.ClientSize.Height - title.Bottom,
                Multiline = true,
                ScrollBars = RichTextBoxScrollBars.Vertical,
                ReadOnly = true,
                Text = "" +
"１、基本操作\n" +
"　本ソフトウェアを起動し下のコマンド入力欄へコマンドを" +
"入力し送信ボタンを押してください。送信されたコマンドが" +
"正しく認識されればソフトウェアが返信を致します。\n" +
"\n" +
"２、辞書ファイルについて\n" +
"　MENUから辞書ファイルの設定を行うことができます。" +
"Sample.vocabがサンプルの辞書ファイルになります。" +
"辞書ファイルを読み込む事にり、ソフトウェアが登録された" +
"コマンドを認識できるようになります。\n" +
"\n" +
"３、棒読みちゃんとの連携について\n" +
"　本ソフトウェアは棒読みちゃんとの連携が可能です。" +
"連携させる際には棒読みちゃんを手動で起動させてください。\n",
            };

            title.Parent = this;
            tb.Parent = this;
        }
    }
}
