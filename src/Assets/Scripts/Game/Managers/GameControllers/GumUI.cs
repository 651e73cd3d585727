/*
 * Drives the gum balloon on the character. StartBlowing scales it to the mini-game's max range and
 * plays the blow animation stretched over the mini-game duration; success and interruption hide it
 * by scaling to zero, and failure plays the burst at scale one. While enabled, it also recolours
 * its own material instance with the selected gum's colour whenever the selection changes.
 */
using Spine.Unity;
using UnityEngine;

public class GumUI : MonoBehaviour
{
    [SerializeField] Transform gumHolder = null;
    [SerializeField] SkeletonAnimation balloonAnim = null;
    [SerializeField] private ParticleSystem successParticles = default;

    /// <summary>
    /// Kept from StartBlowing so the success particles can check perfectness and gum size; stays
    /// null until the first blow.
    /// </summary>
    MiniGameplayState miniGameplayState = null;
    CoinsUI coinsUI;

    Material gumMaterial;

    public void Restart()
    {
        gumHolder.localScale = Vector3.zero;
    }

    public void StartBlowing(MiniGameplayState miniGameplayState)
    {
        this.miniGameplayState = miniGameplayState;
        float duration = miniGameplayState.GetDuration();

        gumHolder.localScale = Vector3.one * miniGameplayState.GetMaxRange();
        balloonAnim.AnimationState.SetAnimation(0, "blow_baloon", false);
        // Time scale is the inverse of the duration; for example, 2 s gives 0.5, so the animation
        // plays at half speed.
        balloonAnim.timeScale = 1f / duration;
    }

    public void OnBlowingSuccess(CoinsUI coinsUI)
    {
        this.coinsUI = coinsUI;

        gumHolder.localScale = Vector3.zero;
        PlaySuccessParticles();
    }

    public void OnFailed()
    {
        // Scale is reset to one so the burst animation plays at normal size whatever the last max
        // range was.
        gumHolder.localScale = Vector3.one;
        balloonAnim.AnimationState.SetAnimation(0, "boom", false);
    }

    public void OnBalloonInterrupted()
    {
        gumHolder.localScale = Vector3.zero;
    }

    private void RefreshMaterial()
    {
        // Only the first material returned is kept and recoloured.
        gumMaterial = SpineHelper.ChangeMaterialsToNewInstances(balloonAnim.gameObject)[0];
    }

    private void OnEnable()
    {
        OnGumSelected(DeviceData.SelectedGum);
        DeviceData.OnGumSelected += OnGumSelected;
    }

    private void OnDisable()
    {
        DeviceData.OnGumSelected -= OnGumSelected;
    }

    private void OnGumSelected(int gumID)
    {
        // Material instances are made on first use only; later selections reuse the same material.
        if (gumMaterial == null)
        {
            RefreshMaterial();
        }

        Color gumColor = DBs.GumVisualsDB.GetInfoByGumID(gumID).GumColor;

        gumMaterial.SetColor("_R", gumColor);
    }

    private void PlaySuccessParticles()
    {
        if (miniGameplayState == null)
        {
            return;
        }

        // Particles play only for a perfect blow, with the emitter radius set to gum size times
        // pi; for example, size 0.5 gives about 1.57.
        if(miniGameplayState.IsPerfect())
        {
            ParticleSystem.ShapeModule module = successParticles.shape;
            module.radius = miniGameplayState.GumSize * Mathf.PI;
            successParticles.Play();
        }
    }
}
