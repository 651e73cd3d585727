/*
 * Plays a character unlock presentation. Show stores a finish callback and a cleanup mode,
 * restarts the object, and loads the character model under a parent. Hide runs the callback, then
 * either destroys the object or deactivates it and removes the loaded model.
 */
using UnityEngine;

public class CharacterUnlockAnim : MonoBehaviour
{
	[SerializeField]
	private ShopSpineCharacter spineCharacterModel;
	[SerializeField]
	private Transform characterParent;

	private System.Action onAnimationFinished;
	private bool destroyItself;
	
	public void Show(int characterID, System.Action onAnimationFinished = null, bool destroyItself = false)
	{
		this.onAnimationFinished = onAnimationFinished;
		this.destroyItself = destroyItself;
		// Toggling the object off and then on re-runs its enable logic even when it is already
		// active.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		LoadCharacter(characterID);
	}

	private void LoadCharacter(int characterID)
	{
		spineCharacterModel.Load(characterID, characterParent);
	}

	public void PlayUnlockAnimationSound()
	{
		Singleton<SoundManager>.Instance.PlayNewCharacterSounds();
	}

	public void Hide()
	{
		if(onAnimationFinished != null)
		{
			onAnimationFinished();
		}
		if (destroyItself)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
			ClearCharacter();
		}
	}

	/// <summary>
	/// Clears character from heirarchy so the visual update time will be faster
	/// </summary>
	public void ClearCharacter()
	{
		if (characterParent.childCount > 0)
		{
			foreach (Transform child in characterParent)
			{
				Destroy(child.gameObject);
			}
		}
	}
}
