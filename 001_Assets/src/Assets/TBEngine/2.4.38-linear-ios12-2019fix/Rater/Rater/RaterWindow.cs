/*
 * Maps the rating buttons to StandardRater actions. RateHigh, RateLow and RateLater pass 2, 1 and
 * 0 to RateAction, which reports the choice and closes the rater window. Only high and low ratings
 * then open the thank-you window.
 */
using MIVEFEN.Rater.Standard;
using UnityEngine;

namespace MIVEFEN.Rater.Implementation
{
    public class RaterWindow : MonoBehaviour
    {
        public void RateHigh()
        {
            RateAction(2);
        }
        
        public void RateLow()
        {
            RateAction(1);
        }
        
        public void RateLater()
        {
            RateAction(0);
        }

        /// <summary>
        /// Values other than 0, 1 and 2 do nothing, and the window stays open.
        /// </summary>
        public void RateAction(int i)
        {
            switch (i)
            {
                case 0:
                    StandardRater.Instance.NoAction();
                    RaterObject.instance.Hide();
                    break;
                case 1:
                    StandardRater.Instance.LowAction();
                    RaterObject.instance.Hide();
                    RaterObject.instance.ShowThanksWindow();
                    break;
                case 2:
                    StandardRater.Instance.HighAction();
                    RaterObject.instance.Hide();
                    RaterObject.instance.ShowThanksWindow();
                    break;
            }            
        }
    }
}
