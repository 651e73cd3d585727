/*
 * Static hub raised when gameplay ends; the empty default delegate lets it be invoked with no
 * subscribers.
 */
using System;
using UnityEngine;

public class QuestGameObserver : MonoBehaviour
{
    public static Action<GameplayState> OnGameplayEnded = delegate { };
}
