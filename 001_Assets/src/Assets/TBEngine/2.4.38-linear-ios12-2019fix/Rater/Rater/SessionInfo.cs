/*
 * Counters the rater reads through its getters. Session mirrors Loader.launchCnt, and the others
 * are plain statics.
 */
using MIVEFEN.Rater.Standard;
using UnityEngine;

namespace MIVEFEN.Rater.Implementation
{
    public static class SessionInfo
    {
        public static int Session
        {
            get { return Loader.launchCnt; }
        }

        public static int GameCounter;
        public static int GameBalance;
        public static int WonInARow;
    }
}
