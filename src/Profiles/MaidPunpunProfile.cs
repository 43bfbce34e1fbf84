/*
 * Keeps the user profile in static fields, so every instance shares one set of values. The default
 * constructor and Load read those values from the application settings, the setters change the
 * shared values, and Save writes them back and persists them.
 */
using System;
using MaidPunpun_β_.Properties;
using System.Windows.Forms;

namespace USE.MaidPunpun.Profiles
{
    class MaidPunpunProfile
    {
        /// <summary>
        /// These fields are static: a change made through any instance is visible through all
        /// instances. Constructing a new default instance reloads them from the settings and
        /// discards unsaved edits.
        /// </summary>
        static string userName;
        static string maidName;
        static string age;
        static string sex;
        static string like;
        static string nlike;
        static string vocabDir;
        static int timeLagMax;
        static int timeLagMin;

        public MaidPunpunProfile()
        {
            maidName = Settings.Default.MaidName;
            userName = Settings.Default.UserName;
            vocabDir = Settings.Default.VocabDir;
            timeLagMax = Settings.Default.TimeLagMax;
            // Uses the property rather than the field, after timeLagMax is loaded, so a stored
            // minimum above the stored maximum makes the constructor throw.
            TimeLagMin = Settings.Default.TimeLagMin;
        }
        /// <summary>
        /// Sets only the maid name; the other shared values keep whatever an earlier instance
        /// loaded or set.
        /// </summary>
        public MaidPunpunProfile(string strName)
        {
            maidName = strName;
        }
        public string MaidName
        {
            get { return maidName; }
            set { maidName = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string VocabDir
        {
            get { return vocabDir; }
            set { vocabDir = value; }
        }
        public int TimeLagMax
        {
            get { return timeLagMax; }
            set { timeLagMax = value; }
        }
        public int TimeLagMin
        {
            get { return timeLagMin; }
            // Accepts a value only if it is at most the current maximum; with max 5, it takes 5
            // but not 6. Otherwise it logs the message and rethrows, leaving the old minimum in
            // place.
            set
            {
                try
                {
                    if (value <= timeLagMax)
                    {
                        timeLagMin = value;
                    }
                    else
                    {
                        throw new Exception("タイムラグの最大値より大きな値を代入しようとしました。");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("結果:{0}", ex.Message);
                    throw;
                }
            }
        }
        public void Save()
        {
            Settings.Default.UserName = userName;
            Settings.Default.MaidName = maidName;
            Settings.Default.VocabDir = vocabDir;
            Settings.Default.TimeLagMax = timeLagMax;
            Settings.Default.TimeLagMin = timeLagMin;
            Settings.Default.Save();
        }

        /// <summary>
        /// Assigns the fields directly, so unlike the constructor it makes no min/max check.
        /// </summary>
        public void Load()
        {
            maidName = Settings.Default.MaidName;
            userName = Settings.Default.UserName;
            vocabDir = Settings.Default.VocabDir;
            timeLagMax = Settings.Default.TimeLagMax;
            timeLagMin = Settings.Default.TimeLagMin;
        }
    }
}
