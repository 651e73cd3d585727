/*
 * Builds animated text from one letter object per character. Redraw, also reachable from the
 * context menu, clears the children and the lists. It then spawns one horizontal row per word, or
 * a single row when spaceIsBreak is off, and fills each row with letter copies. On every enable,
 * scales and rotations are reset, running tweens are stopped, and the effect chosen by effectType
 * plays. The letter and row lists are serialized, so a layout built in the editor is kept for play
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using TMPro;

[RequireComponent(typeof(VerticalLayoutGroup))]
public class BouncyText : MonoBehaviour
{
	[SerializeField]
	private BouncyEffectType effectType;
	[SerializeField]
	private string text;
	[SerializeField]
	private float size;
	[SerializeField]
	private Color color;
	[SerializeField]
	private TextMeshProUGUI letterPrefab;
	[SerializeField]
	private HorizontalLayoutGroup rowPrefab;
	/// <summary>
	/// This is assigned only in SetGrid during Redraw.
	/// </summary>
	private VerticalLayoutGroup verticalGrid;
	[SerializeField]
	private List<TextMeshProUGUI> letters;
	[SerializeField]
	private List<GameObject> rows;
	[SerializeField]
	private bool spaceIsBreak = true;

	[ContextMenu("Redraw")]
	public void Redraw()
	{
		Debug.Log("bouncy text changed to: " + text);
		ClearRows();
		ClearLetters();
		CreateText();
		SetGrid();
	}

	private void OnEnable()
	{
		// Resetting first means an effect cut short by a disable restarts from full size rather
		// than from a partial tween.
		ResetScales();
		PlayEffect();
	}

	private void ResetScales()
	{
		transform.localScale = Vector3.one;
		for (int i = 0; i < letters.Count; i++)
		{
			SA.Common.Animation.SA_iTween.Stop(letters[i].gameObject);
			letters[i].transform.localScale = Vector3.one;
		}
		for (int i = 0; i < rows.Count; i++)
		{
			SA.Common.Animation.SA_iTween.Stop(rows[i].gameObject);
			rows[i].transform.localScale = Vector3.one;
			rows[i].transform.localRotation = Quaternion.identity;
		}
	}

	private void PlayEffect()
	{
		switch (effectType)
		{
			case BouncyEffectType.Good:
				PlayEffectGood();
				break;
			case BouncyEffectType.Perfect:
				PlayEffectPerfect();
				break;
			case BouncyEffectType.Highscore:
				PlayEffectHighscore();
				break;
			case BouncyEffectType.Title:
				PlayEffectTitle();
				break;
			// Any other effect type leaves the text static.
			default:
				break;
		}
	}

	private void SetGrid()
	{
		verticalGrid = GetComponent<VerticalLayoutGroup>();
		verticalGrid.spacing = 0;
	}

	private void ClearRows()
	{
		// Only the list is cleared here; the row objects are children of this transform and are
		// destroyed in ClearLetters.
		if (rows != null)
		{
			rows.Clear();
		}
		else
		{
			rows = new List<GameObject>();
		}
	}

	private void ClearLetters()
	{
		if (letters != null)
		{
			letters.Clear();
		}
		else
		{
			letters = new List<TextMeshProUGUI>();
		}

		// Children are copied to a list first because destroying them while enumerating the
		// transform would change what is being enumerated. DestroyImmediate is used so this also
		// works from the context menu outside play mode.
		var list = transform.Cast<Transform>().ToList();
		foreach (var b in list)
		{
			DestroyImmediate(b.gameObject);
		}
	}

	private void CreateText()
	{
		if (spaceIsBreak)
		{
			// Consecutive spaces produce empty words, and each one becomes an empty row.
			var strList = text.Split(' ');
			for (int i = 0; i < strList.Length; i++)
			{
				Debug.Log("Spawning word: " + strList[i]);
				SpawnWord(strList[i], i);
			}
		}
		else
		{
			SpawnWord(text, 0);
		}
	}

	private void SpawnWord(string word, int wordIndex)
	{
		var row = Instantiate(rowPrefab, transform, false);
		// Negative spacing makes letters overlap slightly, scaled with size; for example, size 50
		// gives a spacing of -1.
		row.spacing = size / -50;

		for (int i = 0; i < word.Length; i++)
		{
			SpawnLetter(word[i], row.transform, wordIndex);
		}

		rows.Add(row.gameObject);
	}

	private void SpawnLetter(char character, Transform parent, int wordIndex)
	{
		var letter = Instantiate(letterPrefab, parent, false);
		letter.text = character.ToString();
		// The first word is drawn at 85% size, so size 60 becomes 51, while later words use the
		// full size.
		letter.fontSize = wordIndex == 0 ? size * 0.85f : size;
		letter.color = color;
		letters.Add(letter);
	}

	private void PlayEffectGood()
	{
		// The text grows from zero over 0.66 s, then after a 1 s delay shrinks back to zero over
		// 0.3 s.
		SA.Common.Animation.SA_iTween.ScaleFrom(gameObject, Vector3.zero, 0.66f);
		SA.Common.Animation.SA_iTween.ScaleTo(gameObject, SA.Common.Animation.SA_iTween.Hash("delay", 1f, "time", 0.3f, "x", 0, "y", 0, "z", 0));
		for (int i = 0; i < letters.Count; i++)
		{
			// Each letter's delay is its index times a random factor up to 0.075, so letters start
			// staggered; for example, letter 4 waits up to 0.3 s.
			SA.Common.Animation.SA_iTween.PunchScale(letters[i].gameObject, SA.Common.Animation.SA_iTween.Hash("time", Random.Range(0.5f, 2.5f), "delay", i * Random.Range(0f, 0.075f), "x", Random.Range(0.85f, 1.15f), "y", Random.Range(0.85f, 1.15f)));
		}
	}

	private void PlayEffectPerfect()
	{
		SA.Common.Animation.SA_iTween.ScaleFrom(gameObject, Vector3.zero, 0.66f);
		SA.Common.Animation.SA_iTween.ScaleTo(gameObject, SA.Common.Animation.SA_iTween.Hash("delay", 1f, "time", 0.3f, "x", 0, "y", 0, "z", 0));
		for (int i = 0; i < letters.Count; i++)
		{
			// These punches use wider scale and time ranges than Good.
			SA.Common.Animation.SA_iTween.PunchScale(letters[i].gameObject, SA.Common.Animation.SA_iTween.Hash("time", Random.Range(0.8f, 3.5f), "delay", i * Random.Range(0f, 0.075f), "x", Random.Range(0.5f, 1.5f), "y", Random.Range(0.5f, 1.5f)));
		}
		for (int i = 0; i < rows.Count; i++)
		{
			// Rows punch-rotate on z with a positive angle, whereas Highscore and Title use a
			// negative angle.
			SA.Common.Animation.SA_iTween.PunchRotation(rows[i], SA.Common.Animation.SA_iTween.Hash("time", 2f, "delay", i * 0.05f, "z", Random.Range(45f, 65f)));
		}
	}

	private void PlayEffectHighscore()
	{
		SA.Common.Animation.SA_iTween.ScaleFrom(gameObject, Vector3.zero, 0.66f);
		// The text stays visible longer here, because the shrink starts after 2 s.
		SA.Common.Animation.SA_iTween.ScaleTo(gameObject, SA.Common.Animation.SA_iTween.Hash("delay", 2f, "time", 0.35f, "x", 0, "y", 0, "z", 0));
		for (int i = 0; i < letters.Count; i++)
		{
			SA.Common.Animation.SA_iTween.PunchScale(letters[i].gameObject, SA.Common.Animation.SA_iTween.Hash("time", Random.Range(1.25f, 1.75f), "delay", i * 0.1f, "x", Random.Range(1.25f, 1.5f), "y", Random.Range(1.25f, 1.5f)));
		}
		for (int i = 0; i < rows.Count; i++)
		{
			SA.Common.Animation.SA_iTween.PunchRotation(rows[i], SA.Common.Animation.SA_iTween.Hash("time", 2f, "delay", i * 0.05f, "z", Random.Range(-65f, -45f)));
		}
	}

	private void PlayEffectTitle()
	{
		// Every tween is offset by this delay. Title has no shrink, so the text stays on screen.
		float delay = 0.5f;
		SA.Common.Animation.SA_iTween.ScaleFrom(gameObject, SA.Common.Animation.SA_iTween.Hash("x", 0, "y", 0, "time", 0.66f, "delay", delay));
		for (int i = 0; i < letters.Count; i++)
		{
			SA.Common.Animation.SA_iTween.PunchScale(letters[i].gameObject, SA.Common.Animation.SA_iTween.Hash("time", Random.Range(1.25f, 1.75f), "delay", delay + i * 0.1f, "x", Random.Range(1.25f, 1.5f), "y", Random.Range(1.25f, 1.5f)));
		}
		for (int i = 0; i < rows.Count; i++)
		{
			SA.Common.Animation.SA_iTween.PunchRotation(rows[i], SA.Common.Animation.SA_iTween.Hash("time", 2f, "delay", delay + i * 0.05f, "z", Random.Range(-65f, -45f)));
		}
	}
}
