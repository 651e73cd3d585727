/*
 * Forwards start-scene setup to the start manager and runs its Activate or Deactivate after the
 * given delay, measured in scaled game time by WaitForSeconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class StartSceneInitializer : GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager>
{
    public void Init(IStartSceneDirector director)
    {
        manager.Init(director);
    }

    public void Activate(float delay)
    {
        StartCoroutine(DelayCor(delay, manager.Activate));
    }

    public void Deactivate(float delay)
    {
        StartCoroutine(DelayCor(delay, manager.Deactivate));
    }

    private IEnumerator DelayCor(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
