/*
 * Owns the rating and thank-you windows and connects them to StandardRater. Start publishes this
 * object as the static instance, keeps it across scene loads and initialises the rater. Show and
 * Hide toggle the rater window: the InstantVideo object is hidden while the window is open, and
 * Hide restores it. When DebugRater is set, OnGUI draws a panel that resets or bumps the
 * SessionInfo counters and fires or inspects rater triggers.
 */
using MIVEFEN.Rater.Standard;
using UnityEngine;

namespace MIVEFEN.Rater.Implementation
{
    public class RaterObject : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start. RaterWindow and StandardRater's show callbacks reach the windows
        /// through it, so it is null until Start has run.
        /// </summary>
        public static RaterObject instance;
        public GameObject raterWindow;
        public GameObject thanksWindow;

        public bool DebugRater = false;
        
        /// <summary>
        /// Triggers listed in the debug panel. show_apprater_1 is also the trigger AdManager200
        /// shows after each game.
        /// </summary>
        string[] triggers = new string[] {"show_apprater_1"};

        void Start()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            StandardRater.Instance.Init();
        }
        
        public void Show()
        {
            raterWindow.SetActive(true);
            InstantVideo.instance.gameObject.SetActive(false);
        }

        public void Hide()
        {
            raterWindow.SetActive(false);
            InstantVideo.instance.gameObject.SetActive(true);
        }
        
        public void ShowThanksWindow()
        {
            thanksWindow.SetActive(true);
        }

        public void HideThanksWindow()
        {
            thanksWindow.SetActive(false);
        }
        
        private void OnGUI()
        {
            if (DebugRater)
            {
                 if(GUILayout.Button("Reset"))
                 {
                    // Zeroes the in-memory counters as well as PlayerPrefs, because the
                    // SessionInfo fields are plain statics that DeleteAll does not touch.
                    int def = 0;
                    SessionInfo.WonInARow = def;
                    SessionInfo.GameBalance = def;
                    SessionInfo.GameCounter = def;
                    Loader.launchCnt = def;
                    PlayerPrefs.DeleteAll();
                    PlayerPrefs.Save();
                 }
                 
                GUILayout.BeginHorizontal();
                GUILayout.Box("session: " + SessionInfo.Session);
                if(GUILayout.Button("Add"))
                {
                    // Session reads Loader.launchCnt, so this raises the session number shown
                    // beside the button.
                    Loader.launchCnt++;
                }
                GUILayout.EndHorizontal();
                
                GUILayout.BeginHorizontal();
                GUILayout.Box("gameCounter: " + SessionInfo.GameCounter);
                if(GUILayout.Button("Add game win"))
                {
                    SessionInfo.GameCounter++;
                    SessionInfo.GameBalance++;
                    SessionInfo.WonInARow++;
                }
                if(GUILayout.Button("Add game lose"))
                {
                    SessionInfo.GameCounter++;
                    SessionInfo.GameBalance--;
                    // A loss breaks the win streak, so the streak resets to zero instead of
                    // decreasing.
                    SessionInfo.WonInARow = 0;
                }
                GUILayout.EndHorizontal();
                
                GUILayout.Box("gameBalance: " + SessionInfo.GameBalance);
                GUILayout.Box("wonInARow: " + SessionInfo.WonInARow);

                GUILayout.Space(30);

                foreach (var trigger in triggers)
                {
                    if(GUILayout.Button("rater trigger: " + trigger))
                    {
                        StandardRater.Instance.Show(trigger);
                    }
                    // Shows the rater's debug result for each trigger next to its button.
                    GUILayout.Box("trigger " + trigger + ": " + StandardRater.Instance.GetDebugResultForTrigger(trigger));
                }
                GUILayout.Space(30);
                GUILayout.Box(StandardRater.Instance.GetDebugString());
            }
        }
    }
}
