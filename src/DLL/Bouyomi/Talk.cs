/*
 * Queues text to be read aloud through a BouyomiChanClient. If AddTalkTask throws, the exception
 * is caught and a message box is shown instead.
 */
using System;
using System.Windows.Forms;

namespace USE.BouyomiChan
{
    class TalkBouyomi
    {
        FNF.Utility.BouyomiChanClient BouyomiChan;

        public TalkBouyomi()
        {
            BouyomiChan = new FNF.Utility.BouyomiChanClient();
        }
        /// <summary>
        /// The finalizer disposes the client when this object is collected.
        /// </summary>
        ~TalkBouyomi()
        {
            BouyomiChan.Dispose();
        }

        public void StartBouyomi()
        {
        }

        public void AddText(string message)
        {
            try
            {
                //BouyomiChanの呼び出し
                BouyomiChan.AddTalkTask(message);
            }
            catch (Exception)
            {
                MessageBox.Show("棒読みちゃんに接続出来ませんでした");
            }
        }
    }
}
