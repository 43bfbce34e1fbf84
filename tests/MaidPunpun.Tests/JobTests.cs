/*
 * Drives the program's WinForms screens as a user would, checking the results in Settings.Default,
 * in a fresh profile, in the chat log and in the captured console. All finds controls recursively
 * by type, and tests press buttons with PerformClick. A dialog that a click opens is handled by
 * OnDialog, which must be armed before that click, and delayed chat replies are waited for with
 * Pump. Settings, the working-directory config file and the console are shared by all tests, so
 * parallel runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GET.Version;
using MaidPunpun_β_.Properties;
using USE.MaidPunpun.CustomizeForms;
using USE.MaidPunpun.Mail;
using USE.MaidPunpun.MainForms;
using USE.MaidPunpun.Profiles;
using USE.MaidPunpun.SetupForms;
using USE.MaidPunpun.TalkConsoles;
using USE.MaidPunpun.Vocab;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaidPunpun.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor resets the settings before
    /// every test and Dispose cleans up after it.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own temp folder, named with 32 hex digits, so dictionary files
        /// from different tests never collide.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "MaidPunpun.Tests." + Guid.NewGuid().ToString("N"));

        public JobTests()
        {
            // 各テストが読む設定は、ここで既定の値にそろえる
            Settings.Default.UserName = "USER";
            Settings.Default.MaidName = "めいど";
            // The error test expects exactly 5 and 8 to survive a rejected edit.
            Settings.Default.TimeLagMax = 8;
            Settings.Default.TimeLagMin = 5;
            // With this empty value, the chat test expects the three built-in commands.
            Settings.Default.VocabDir = "";
            Settings.Default.bBouyomi_true = false;
            Settings.Default.bBouyomi_false = true;
            Settings.Default.bMail = false;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            // Removes the config file from the working directory so mail settings saved by one
            // test are not loaded by the next; File.Delete ignores a missing file.
            File.Delete("MaidPunpun.cfg");
        }

        [Fact]
        public void Tutorial_NextTwiceThenFinish_SavesTheNamesOfPage2()
        {
            SetupForm setup = new SetupForm();
            setup.Show();
            Page2 page2 = All<Page2>(setup).Single();
            Button next = All<Button>(setup).Single(b => b.Text.StartsWith("次へ"));

            // The first click leaves the first page, and names are typed on Page2 after it. The
            // second click reaches the last page, whose button reads 完了, and the third click
            // finishes.
            next.PerformClick();
            page2.rtb[0].Text = "ご主人";
            page2.rtb[1].Text = "メイ";
            next.PerformClick();
            Assert.Equal("完了", next.Text);
            next.PerformClick();

            Assert.False(setup.Visible);
            Assert.Equal("ご主人", Settings.Default.UserName);
            Assert.Equal("メイ", Settings.Default.MaidName);
        }

        [Fact]
        public void Chat_RepliesAfterTheLag_AndBouyomiReadsOnlyWhenTrue()
        {
            // A lag of 1 to 1 makes the reply come well within Pump's wait.
            Settings.Default.TimeLagMin = 1;
            Settings.Default.TimeLagMax = 1;
            Settings.Default.bBouyomi_true = true;
            Settings.Default.bBouyomi_false = false;
            TextWriter stdout = Console.Out;
            StringWriter spoken = new StringWriter();
            // Captures what the BouyomiChanClient stub writes, so the test can tell which replies
            // were read aloud.
            Console.SetOut(spoken);
            try
            {
                MainForm main = new MainForm();
                main.Show();
                // The command box is the only RichTextBox other than the log.
                RichTextBox cmd = All<RichTextBox>(main).Single(r => r != main.LogRtb);
                Button send = All<Button>(main).Single(b => b.Text == "送信");
                Assert.Equal(new[] { "デフォルト", "こんにちは", "さようなら" }, main.listBox.Items.Cast<string>());

                // Whitespace-only input must add nothing to the log beyond the greeting.
                cmd.Text = "  ";
                send.PerformClick();
                Assert.Equal("おかえりなさいませ、ご主人様。\n", main.LogRtb.Text);

                cmd.Text = "こんにちは";
                send.PerformClick();
                // While the reply is pending, the box is disabled and shows 応答待ち; only then does
                // the test wait for it to be enabled again.
                Pump(() => !cmd.Enabled);
                Assert.Equal("応答待ち", cmd.Text);
                Assert.False(send.Enabled);
                Pump(() => cmd.Enabled);
                Assert.Equal("おかえりなさいませ、ご主人様。\nUSER：こんにちは\nめいど：はい、こんにちは。\n", main.LogRtb.Text);

                ((MyMenu)main.Menu).bBouyomi[1].PerformClick();
                Assert.False(Settings.Default.bBouyomi_true);
                cmd.Text = "おなかすいた";
                send.PerformClick();
                Pump(() => !cmd.Enabled);
                Pump(() => cmd.Enabled);
                Assert.EndsWith("USER：おなかすいた\nめいど：ごめんなさい、わからないの・・・。\n", main.LogRtb.Text);
                // Only the first reply is spoken, because reading was turned off before the second
                // command.
                Assert.Equal("はい、こんにちは。" + Environment.NewLine, spoken.ToString());
                main.Dispose();
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the console redirected
                // for other tests.
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void Dictionary_LoadsInPriorityOrder_SkipsShortLines_KeepsWordsWithoutAFile()
        {
            string vocab = Path.Combine(dir, "test.vocab");
            // Priorities come in the order 3, 2, 4, 1. The ばいばい line has only two fields and must
            // be skipped, so the result is おはよう(1), にちは(2), こんにちは(3).
            File.WriteAllText(vocab, "3,こんにちは,やあ。\n2,にちは,どうも。\n4,ばいばい\n1,おはよう,おはようございます。\n", Encoding.GetEncoding("SHIFT-JIS"));
            Settings.Default.VocabDir = vocab;

            TalkConsole talk = new TalkConsole();
            Assert.Equal(new[] { "おはよう", "にちは", "こんにちは" }, talk.GetCmd());
            // The input こんにちは gets the にちは entry's reply, so the entry that comes earlier in
            // priority order wins here.
            Assert.Equal("めいど：どうも。", talk.CheckCmd("こんにちは"));

            Settings.Default.VocabDir = Path.Combine(dir, "none.vocab");
            new MaidPunpunProfile();//プロフィールを設定から読み直す
            // Reloading from a missing file keeps this console's current words, but a new console
            // falls back to the built-in list.
            talk.DefaultReadCsv();
            Assert.Equal(new[] { "おはよう", "にちは", "こんにちは" }, talk.GetCmd());
            Assert.Equal(new[] { "デフォルト", "こんにちは", "さようなら" }, new TalkConsole().GetCmd());
        }

        [Fact]
        public void Dictionary_SavedByTheEditor_LoadsTheSameWay()
        {
            string source = Path.Combine(dir, "source.vocab");
            string saved = Path.Combine(dir, "saved.vocab");
            // The row with an empty word must be absent after the save and reload round trip.
            File.WriteAllText(source, "2,さようなら,またね。\n3,,空欄のある行\n1,おはよう,おはようございます。\n", Encoding.GetEncoding("SHIFT-JIS"));
            VocabEdita edita = new VocabEdita();
            edita.ReadCsv(source);
            edita.SaveCsv(saved);
            Settings.Default.VocabDir = saved;

            TalkConsole talk = new TalkConsole();
            Assert.Equal(new[] { "おはよう", "さようなら" }, talk.GetCmd());
            Assert.Equal("めいど：またね。", talk.CheckCmd("さようなら"));
        }

        [Fact]
        public void Customize_OkAppliesNamesLagsAndDictionaryAtOnce()
        {
            string vocab = Path.Combine(dir, "custom.vocab");
            File.WriteAllText(vocab, "1,おはよう,おはようございます。\n", Encoding.GetEncoding("SHIFT-JIS"));
            MainForm main = new MainForm();
            MyMenu menu = (MyMenu)main.Menu;

            // Armed before the click, because the dialog is handled on timer ticks while the
            // dialog is open.
            OnDialog<CustomizeForm>(f =>
            {
                // Only direct children of the table count. This leaves out the text box inside
                // each NumericUpDown, which is used at 231.
                List<TextBox> tb = All<TextBox>(f).Where(t => t.Parent is TableLayoutPanel).ToList();
                List<NumericUpDown> lag = All<NumericUpDown>(f).ToList();
                Assert.Equal(new[] { "USER", "めいど", "" }, tb.Select(t => t.Text));
                tb[0].Text = "ご主人";
                tb[1].Text = "メイ";
                tb[2].Text = vocab;
                lag[0].Value = 1;
                lag[1].Value = 2;
                // A single OK must apply the names, the lags and the dictionary with no restart.
                Ok(f);
            });
            menu.miCustom.PerformClick();

            Assert.Equal(new[] { "おはよう" }, main.listBox.Items.Cast<string>());
            Assert.Equal("メイ：おはようございます。", main.talkConsole.CheckCmd("おはよう"));
            MaidPunpunProfile profile = new MaidPunpunProfile();
            Assert.Equal(new object[] { "ご主人", 1, 2 }, new object[] { profile.UserName, profile.TimeLagMin, profile.TimeLagMax });
            main.Dispose();
        }

        [Fact]
        public void Customize_MinimumAboveMaximum_ShowsAnErrorAndKeepsTheOldLags()
        {
            string error = null;
            OnDialog<CustomizeForm>(f =>
            {
                List<NumericUpDown> lag = All<NumericUpDown>(f).ToList();
                lag[0].Value = 5;
                lag[1].Value = 3;
                // The error box opens during Ok, so a second handler, matched by its caption, is
                // armed first.
                OnDialog<Form>(box => { error = box.Text; box.Close(); }, box => box.Text == "エラー");
                Ok(f);
            });
            new CustomizeForm().Run();

            Assert.Equal("エラー", error);
            MaidPunpunProfile profile = new MaidPunpunProfile();
            Assert.Equal(new[] { 5, 8 }, new[] { profile.TimeLagMin, profile.TimeLagMax });
            Assert.Equal(new[] { 5, 8 }, new[] { Settings.Default.TimeLagMin, Settings.Default.TimeLagMax });
        }

        [Fact]
        public void Mail_OpensFromTheToolMenu_AndBringsBackWhatWasSaved()
        {
            // Only the menu is needed; the form is never shown.
            MyMenu menu = (MyMenu)new MainForm().Menu;
            Assert.Contains(menu.miMail, menu.miTool.MenuItems.Cast<MenuItem>());
            Assert.Equal(Shortcut.CtrlShiftM, menu.miMail.Shortcut);

            OnDialog<MailForm>(f =>
            {
                List<TextBox> tb = All<TextBox>(f).Where(t => t.Parent is TableLayoutPanel).ToList();
                All<CheckBox>(f).Single().Checked = true;
                tb[0].Text = "me@example.org";
                tb[2].Text = "you@example.org";
                List<NumericUpDown> lag = All<NumericUpDown>(f).ToList();
                // Types into the spin box's inner edit box, so the value arrives as typed text
                // rather than through Value.
                lag[0].Controls.OfType<TextBox>().Single().Text = "3";//入力欄に打ち込む
                lag[1].Controls.OfType<TextBox>().Single().Text = "7";
                Ok(f);
            });
            menu.miMail.PerformClick();

            MailForm again = new MailForm();
            // LoadConfig returns slash-separated fields: check state, first and third box, then
            // the two numbers.
            Assert.StartsWith("True/me@example.org/you@example.org/3/7/", again.LoadConfig());
            Assert.Equal(new decimal[] { 3, 7 }, All<NumericUpDown>(again).Select(n => n.Value));
            again.Show();
            // Pressing OK with nothing changed must keep the saved values.
            Ok(again);
            Assert.StartsWith("True/me@example.org/you@example.org/3/7/", new MailForm().LoadConfig());

            new MailForm().SaveConfig(false, "", "", 3, 7);
            again = new MailForm();
            again.LoadConfig();
            // Loading a saved false state must disable every address box.
            Assert.All(All<TextBox>(again).Where(t => t.Parent is TableLayoutPanel), t => Assert.False(t.Enabled));
        }

        [Fact]
        public void Version_ShowsTheProjectVersion()
        {
            Label lb = All<Label>(new VersionInfo()).Single();
            Assert.StartsWith("Project 9.0" + Environment.NewLine, lb.Text);
        }

        // 画面の部品を上から順にすべて集める
        static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            // Depth-first: a control comes before its children, in Controls order, so indexes such
            // as tb[0] depend on layout order.
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T child in All<T>(c))
                    yield return child;
            }
        }

        static void Ok(Form f)
        {
            // Single throws unless exactly one button reads OK.
            All<Button>(f).Single(b => b.Text == "OK").PerformClick();
        }

        // 次に開いたダイアログを操作する
        static void OnDialog<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread only while messages are pumped, for example
            // inside a modal dialog's loop or DoEvents.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Picks the first visible open form of type T that passes match; hidden forms are
                // ignored.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(o => o.Visible && (match == null || match(o)));
                if (f != null)
                {
                    // Stopped before act, because act may start a modal loop in which this timer
                    // would tick again on the same form.
                    timer.Stop();
                    act(f);
                }
            };
            timer.Start();
        }

        static void Pump(Func<bool> done)
        {
            // Gives up after about 1000 × 10 ms (about 10 seconds) without failing; the assertions
            // that follow report the timeout.
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
