/*
 * Keeps an Animator's GoldenHearts and UnlimitedLives bools in step with the user's heart state.
 * It polls every frame but writes only on a change, and hides btnLayout while unlimited lives are
 * active. The button layout refreshes only on enable and on HeartsChangedEvent. Awake must run
 * first so animator is set before CheckLiveState uses it.
 */
using UnityEngine;

namespace GoldenHeart.UI
{
    public class HeartDisplayUIEnabler : MonoBehaviour
    {
        private Animator animator;

        private bool wasGolden;
        private bool wasUnlimited;

        public GameObject btnLayout;

        public void Update()
        {
            CheckLiveState();
        }

        public void OnEnable()
        {
            // Resetting to false forces a write on enable only if either flag is currently true,
            // so with both false the animator keeps its earlier values.
            wasGolden = false;
            wasUnlimited = false;

            CheckLiveState();
            ToggleBtnLayout();
            GlobalState.EventService.AddEventHandler<HeartsChangedEvent>(OnHeartChanges);
        }

        //We only want to toggle btn layout when the hearts change
        public void OnHeartChanges()
        {
            ToggleBtnLayout();
        }

        private void ToggleBtnLayout()
        {
            if (btnLayout != null)
            {
                bool unlimitedLives = GlobalState.User.purchasables.hearts.UnlimitedLives;

                btnLayout.SetActive(!unlimitedLives);
            }
        }

        private void CheckLiveState()
        {
            bool goldenHeart = GlobalState.User.purchasables.hearts.GoldenHeartIsActive;
            bool unlimitedLives = GlobalState.User.purchasables.hearts.UnlimitedLives;

            // If golden turns true while unlimited stays false, both bools are rewritten once and
            // later frames skip the write.
            if (wasGolden != goldenHeart || wasUnlimited != unlimitedLives)
            {
                wasGolden = goldenHeart;
                wasUnlimited = unlimitedLives;

                animator.SetBool("GoldenHearts", goldenHeart);
                animator.SetBool("UnlimitedLives", unlimitedLives);
            }
        }

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<HeartsChangedEvent>(OnHeartChanges);
        }

        private void OnDisable()
        {
            GlobalState.EventService.RemoveEventHandler<HeartsChangedEvent>(OnHeartChanges);
        }
    }
}
