/*
 * Matches user input against keywords and returns the reply whose index matches, prefixed with the
 * maid name. It also forwards text to Bouyomi when asked and sleeps for a random delay before a
 * reply is shown. The constructor sets three built-in pairs and then calls DefaultReadCsv.
 */
using System;
using USE.BouyomiChan;
using USE.MaidPunpun.Profiles;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace USE.MaidPunpun.TalkConsoles
{
    partial class TalkConsole
    {
        string[] Check ;
        string[] reMsg ;
        MaidPunpunProfile profile = new MaidPunpunProfile();

        BinaryReader br;

        TalkBouyomi BouyomiChan;

        Random random;

        public TalkConsole()
        {
            Check = new string[] { "デフォルト", "こんにちは", "さようなら" };
            reMsg = new string[] { "デフォルトで登録されている単語です。", "はい、こんにちは。", "それではまた、さようなら。"};

            BouyomiChan = new TalkBouyomi();
            DefaultReadCsv();
        }

        /// <summary>
        /// Returns the first keyword found anywhere in str, in array order; matching is by
        /// substring. If none matches, a fixed apology is returned.
        /// </summary>
        public string CheckCmd(string str)
        {
            for(int i = 0; i < Check.Length; i++)
            {
                if (0 <= str.IndexOf(Check[i]))
                {
                    return profile.MaidName + "：" + reMsg[i];
                }
            }
            return profile.MaidName + "：ごめんなさい、わからないの・・・。";
        }

        public void TalkBouyomi(string str, bool bBouyomi)
        {
            if (bBouyomi)
                BouyomiChan.AddText(str);
        }


        /// <summary>
        /// Sleeps for a random time from min·1000 up to, but not including, max·1000 ms. For
        /// example, 5 and 8 give 5000–7999 ms. Because the sleep blocks the calling thread,
        /// MainForm calls this from a background task.
        /// </summary>
        public int TimeLag(int min, int max)//返答までの時間をランダムで設定する
        {
            random = new Random(System.Environment.TickCount);

            int vl = random.Next(min * 1000, max * 1000);

            Thread.Sleep(vl);

            return vl;
        }

        public string[] GetCmd()
        {
            return Check;
        }
    }
}
