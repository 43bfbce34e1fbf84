/*
 * Loads a Shift-JIS vocabulary file into the console's parallel Check and reMsg arrays. Both
 * public methods lead to the private reader: one uses the profile's path, the other a file the
 * user picks. Rows are sorted by priority, so Check[i] and reMsg[i] stay paired.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace USE.MaidPunpun.TalkConsoles
{
    partial class TalkConsole
    {
        public void DefaultReadCsv()//プロフィールに設定された辞書ファイルを読み込む
        {
            // If the file is missing, nothing is read and the current arrays stay as they were.
            if (File.Exists(profile.VocabDir))
            {
                ReadCsv(profile.VocabDir);
            }
        }

        public void ReadCsv()//辞書ファイルを選択して読み込む
        {
            OpenFileDialog opnDlg = new OpenFileDialog();
            opnDlg.Filter = "辞書ファイル|*.vocab";

            // Cancelling the dialog also leaves the current arrays unchanged.
            if (opnDlg.ShowDialog() == DialogResult.OK)
            {
                ReadCsv(opnDlg.FileName);
            }
        }

        void ReadCsv(string fp)
        {
            List<KeyValuePair<int, string[]>> vocab = new List<KeyValuePair<int, string[]>>();

            //1行が "優先順位,入力文字列,出力文字列"、そろっていない行は読み飛ばす
            using (StreamReader sr = new StreamReader(fp, Encoding.GetEncoding("SHIFT-JIS")))
            {
                string sBuffer;
                int priority;
                while ((sBuffer = sr.ReadLine()) != null)
                {
                    string[] sData = sBuffer.Split(',');
                    // For example, "2,hello,hi" is kept, while "x,hello,hi" or "2,hello" is
                    // skipped. Fields after the third are ignored, and a comma cannot appear
                    // inside a field.
                    if (sData.Length >= 3 && int.TryParse(sData[0], out priority))
                    {
                        vocab.Add(new KeyValuePair<int, string[]>(priority, sData));
                    }
                }
            }

            //優先順位の小さい順に並べる
            vocab = vocab.OrderBy(v => v.Key).ToList();
            // OrderBy is a stable sort, so rows with equal priority keep their order from the
            // file.
            Check = vocab.Select(v => v.Value[1]).ToArray();
            reMsg = vocab.Select(v => v.Value[2]).ToArray();
        }
    }
}
