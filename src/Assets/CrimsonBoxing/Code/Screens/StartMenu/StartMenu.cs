/*
 * Controls the start menu: Init prepares it frozen, with the high score shown. DisplayAnimation,
 * only after the tutorial, shows it after a delay by resuming the animator and playing the
 * tap-to-play animation. Hide cancels any pending show before playing hide animations. While
 * enabled, it keeps the gum icon in sync with DeviceData's gum selection event.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Animator tapToPlayAnim;

    [SerializeField]
    private GameObject innerCircle;

    [SerializeField]
    private TextMeshProUGUI highscore;

    [SerializeField]
    Image gumImage;

    [SerializeField]
    QuitPopUp quitPopUp;

    public void Init()
    {
        highscore.text = StoredData.CloudData.HighScore.ToString();

        gameObject.SetActive(true);
        tapToPlayAnim.gameObject.SetActive(false);
        // Speed 0 freezes the menu animator until DelayedShow sets it back to 1.
        anim.speed = 0;
    }

    public void DisplayAnimation()
    {
        if (DeviceData.CompletedTutorial)
        {
            ShowMenu(0.3f);
        }
    }

    public void ShowMenu(float delay)
    {
        // Invoke looks the method up by its name string, so renaming DelayedShow breaks this and
        // the CancelInvoke in Hide.
        Invoke("DelayedShow", delay);
    }

    IEnumerator ShowTutorialCor(float delay, string animationVariant)
    {
        tapToPlayAnim.gameObject.SetActive(false);
        yield return new WaitForSeconds(delay);
        tapToPlayAnim.gameObject.SetActive(true);


        tapToPlayAnim.Play(animationVariant);
        innerCircle.SetActive(false);

    }

    void DelayedShow()
    {
        gameObject.SetActive(true);

        StartCoroutine(ShowTutorialCor(0.0f, "Show"));
        anim.speed = 1;
    }

    public void Hide()
    {
        StopAllCoroutines();
        // Stopping coroutines and cancelling the pending invoke keeps a delayed show from
        // reappearing after Hide.
        CancelInvoke("DelayedShow");

        if (DeviceData.CompletedTutorial)
        {
            anim.speed = 1;
            anim.Play("Hide");
        }

        tapToPlayAnim.Play("Hide");
    }

    private void OnEnable()
    {
        SetGumIcon(DeviceData.SelectedGum);
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps exactly one handler while
        // the menu is active.
        DeviceData.OnGumSelected += SetGumIcon;
    }

    private void OnDisable()
    {
        DeviceData.OnGumSelected -= SetGumIcon;
    }

    void SetGumIcon(int gumID)
    {
        gumImage.sprite = DBs.GumVisualsDB.GetInfoByGumID(gumID).Icon;
    }

    public void OnBackButtonQuit()
    {
        quitPopUp.Show();
    }
}
