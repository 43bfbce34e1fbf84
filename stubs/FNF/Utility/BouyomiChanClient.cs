// 棒読みちゃんのクライアントライブラリ(FNF.Utility.BouyomiChanClient)の代用品です。
// 棒読みちゃん本体はWindows専用の読み上げソフトのため、ここでは読み上げる代わりに
// 渡された文章を1行ずつ標準出力へ書き出します。
using System;

namespace FNF.Utility
{
    public class BouyomiChanClient : IDisposable
    {
        public void AddTalkTask(string sTalkText)
        {
            // TrimEnd removes trailing CR and LF, so each call prints exactly one line, which the
            // chat test compares with the text plus Environment.NewLine.
            Console.WriteLine(sTalkText.TrimEnd('\r', '\n'));
        }

        public void Dispose()
        {
        }
    }
}
