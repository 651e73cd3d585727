using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleTagEditorMode : MonoBehaviour {
	
	/// <summary>
	/// Holding JSON file from Assets/Plugins/Resources
	/// </summary>
	public TextAsset jsonFile;

	/// <summary>
	/// List of key-values loaded in editor
	/// </summary>
	public List<Value> editorValues;

	//=============================================     EDITOR FUNCTIONS      ==============================================
	public int GetAchievementFrequency()
	{
		// The long is narrowed to int, and values outside the int range wrap.
		return (int)Singleton<GoogleTagManagerPlugin>.Instance.GetLong("AchievementFrequency", false);
	}

	public string GetVariation()
	{
		return Singleton<GoogleTagManagerPlugin>.Instance.GetString("siema", false);
	}

	/// <summary>
	/// Serializable so Unity can show and save editorValues in the inspector.
	/// </summary>
	[Serializable]
	public class Value {
		public string key;
		public string value;
	}
}
