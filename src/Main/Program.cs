/*
 * Starts the application. On the first launch it runs the setup form to completion, then clears
 * and saves the first-start flag; after that it runs the main form.
 */
using System;
using System.Windows.Forms;

using MaidPunpun_β_.Properties;
using USE.MaidPunpun.MainForms;
using USE.MaidPunpun.SetupForms;

namespace USE.MaidPunpun.Main
{
    class MaidPunpun_Beta_
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();

            if (Settings.Default.bFirstStart)
            {
                // Application.Run blocks until the setup form closes, so the flag is cleared and
                // saved only after setup ends.
                Application.Run(new SetupForm());

                //最初の起動終了を設定
                Settings.Default.bFirstStart=false;
                Settings.Default.Save();
              }
            
            //メインフォーム起動
            Application.Run(new MainForm());
        }

    }
}
