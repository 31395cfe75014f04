using MIVEFEN.Rater.Standard;
using UnityEngine;

namespace MIVEFEN.Rater.Implementation
{
    public class StandardRater : StandardRaterBase<StandardRater>
    {
        public override void Init()
        {
            // Getters are passed rather than values, so the base reads the current counters every
            // time it evaluates a trigger.
            Init(
                //2. create session getter function
                () => SessionInfo.Session,
                //3. create game counter getter function
                () => SessionInfo.GameCounter,
                //4. create game balance getter function
                () => SessionInfo.GameBalance,
                //5. create won in a row counter getter function
                () => SessionInfo.WonInARow,
                //6. can rater be shown technical function
                CanShowRaterWindow,
                //7. custom rating windows showing function
                () => ShowRaterWindow()
            );
            
            //8. analytics events reporting
            SetAnalyticsAction(ReportToAnalytics);
        }

        private bool CanShowRaterWindow()
        {
            // Unity's object-to-bool conversion also treats a destroyed window as missing.
            return RaterObject.instance != null && RaterObject.instance.raterWindow;
        }

        private void ShowRaterWindow()
        {
            RaterObject.instance.Show();
        }
        
        private void ReportToAnalytics(string category, string action)
        {
            // Every rater event is sent with the fixed label "none" and value 0.
            GoogleAnalyticsV4.instance.LogEvent(category, action, "none", 0);
            Debug.Log("Reporting event to analytics: " + category + " | " + action);
        }
    }
}
