/*
 * Runs the world tab of the shop. It keeps one ShopWorld per world and passes Load and Unload on
 * to each. On Show it refreshes every world, sets the random toggle from the stored flag and
 * scrolls to the selected world. RefreshStates updates each world's state and then its selection
 * mark, and it runs again whenever the world selection event fires while the tab is enabled.
 * Switching the random toggle on stores the flag, picks a random world and raises the selection
 * event so this tab and other listeners update.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SelbeDor.Onboarding;

public class ShopContentWorlds : ShopContent
{
    [SerializeField] private List<ShopWorld> worlds = null;
    [SerializeField] private Toggle randomToggle = null;

    private void OnEnable()
    {
        DeviceData.OnWorldSelected += RefreshStates;
    }

    private void OnDisable()
    {
        DeviceData.OnWorldSelected -= RefreshStates;
    }

    public override void Load()
    {
        foreach (var world in worlds)
        {
            world.Load();
        }
    }

    public override void Unload()
    {
        foreach (var world in worlds)
        {
            world.Unload();
        }
    }

    public override void Show()
    {
        base.Show();

        RefreshStates(DeviceData.SelectedWorld);
        RefreshRandomToggleStatus();
        ScrollToSelected();

        Milestones.WorldShopOpened.LogEvent();
    }

    public override void ScrollToSelected()
    {
        base.ScrollToSelected();

        // Dividing by Count - 1f makes this a float division. With 4 worlds and order index 3 the
        // position is 1 - 3/3 = 0, which is the bottom.
        scroll.verticalNormalizedPosition = 1f - StoredDataHelper.GetWorldOrderIndex(DeviceData.SelectedWorld) / (worlds.Count - 1f);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void RefreshStates(int selectedWorld = 0)
    {
        base.RefreshStates();

        for (int i = 0; i < worlds.Count; i++)
        {
            worlds[i].RefreshState();
        }

        // Selection is applied after the per-world states, so the selection marks sit on top of
        // each world's fresh state.
        RefreshSelection();
    }

    public void RefreshSelection()
    {
        RefreshRandomToggleStatus();

        for (int i = 0; i < worlds.Count; i++)
        {
            worlds[i].SetSelection();
        }
    }

    public void FillWorldsList(Transform parent)
    {
        worlds = parent.GetComponentsInChildren<ShopWorld>().ToList();
    }

    public void OnRandomButtonClicked(bool value)
    {
        // The click plays only when the toggle no longer matches the stored flag, so syncs from
        // RefreshRandomToggleStatus stay silent.
        if (randomToggle.isOn != DeviceData.IsRandomWorld)
        {
            Singleton<SoundManager>.Instance.PlaySound(SoundType.ButtonClick);
        }
        DeviceData.IsRandomWorld = value;
        if (DeviceData.IsRandomWorld)
        {
            StoredDataHelper.RandomizeWorld();
        }

        // Invoking the event directly also triggers this tab's RefreshStates while the tab is
        // enabled.
        DeviceData.OnWorldSelected(DeviceData.SelectedWorld);
        RefreshSelection();

        // Only switching random mode on is logged, not switching it off.
        if (DeviceData.IsRandomWorld)
        {
            Milestones.RandomWorldEnabled.LogEvent();
        }
    }

    private void RefreshRandomToggleStatus()
    {
        randomToggle.isOn = DeviceData.IsRandomWorld;
    }
}
