/*
 * Holds the current emotion as an integer index and returns its one-character name from a
 * five-entry table.
 */
using USE.MaidPunpun.Profiles;

namespace USE.MaidPunpun.Feelings
{
    class Feeling
    {
        string[] strFeel = { "喜", "怒", "悲", "楽", "愛" };

        public enum eFeel : int
        {
            joy,    //喜
            anger,  //怒
            pathos, //哀
            humor,  //楽
            love    //愛
        };
        public Feeling()
        {
            feeling = 0;
        }
        public int feeling
        {
            get;
            set;
        }
        public string Check_feeling()
        {
            // The index maps straight into strFeel. The constructor sets 0, which gives 喜, and any
            // value outside 0 to 4 throws IndexOutOfRangeException.
            return strFeel[feeling];
        }
    }
}
