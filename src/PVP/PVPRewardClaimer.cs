/*
 * Asks the PVP service to claim the final reward. When its callback reports the result, it invokes
 * the success or failure UnityEvent set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PVP
{
    public class PVPRewardClaimer : MonoBehaviour
    {
        [SerializeField] private UnityEvent onFinalSuccess;
        [SerializeField] private UnityEvent onFinalFail;
        
        public void ClaimFinalReward()
        {
            // The outcome is known only inside this callback, not when ClaimFinalReward returns.
            GlobalState.PVPService.ClaimFinalReward(claimed => 
            {
                if (claimed)
                {
                    onFinalSuccess.Invoke();
                }
                else
                {
                    onFinalFail.Invoke();
                }
            });
        }
    }
}
