/*
 * Shows the result pop-up for a finished game and moves on to the offer scene when it is closed.
 * The pop-up is hidden first, then shown after 1.5 seconds when coming from the game scene, or at
 * once otherwise. The displayed event is logged during Init, before a delayed pop-up appears.
 */
using System.Collections;
using static SelbeDor.Onboarding.Milestones;
using UnityEngine;

public class ResultSceneManager : MonoBehaviour, IResultScenemanagerButtonsListener
    {
        [SerializeField] private ResultPopUp resultPopUp;

        private IResultSceneDirector director;

        public void Init(IResultSceneDirector director, GameplayState gameplayState, bool fromGameScene)
        {
            this.director = director;

            Debug.Log("ResultSceneLoaded, Score: " + gameplayState.Score);

            resultPopUp.gameObject.SetActive(false);

            if (fromGameScene)
            {
                StartCoroutine(ShowDelayed(gameplayState));
            }
            else
            {
                resultPopUp.Show(gameplayState);
            }
            
            ResultScreenDisplayed.LogEvent(gameplayState.Score);
        }

        private IEnumerator ShowDelayed(GameplayState gameplayState)
        {
            yield return new WaitForSeconds(1.5f);
            resultPopUp.Show(gameplayState);
        }

        void IResultScenemanagerButtonsListener.OnCloseResultSceneButtonClicked()
        {
            director.OpenOfferScene();
            ResultScreenNextClicked.LogEvent();
        }
    }
