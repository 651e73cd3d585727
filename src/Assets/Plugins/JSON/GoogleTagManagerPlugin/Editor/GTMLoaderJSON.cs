/*
 * Rebuilds the key/value list of the sibling GoogleTagEditorMode from an exported container JSON,
 * so editor mode has values to read. Reload fetches the component, then LoadJSON clears the list
 * and walks containerVersion.variable, choosing a loader by each entry's type. A "c" entry becomes
 * one pair from its first parameter, while "vc" and "gae" entries hold object-literal text that is
 * split into many pairs. AddBultInVariables then appends two fixed entries, so Reload must run
 * first because it is what sets GTM.
 */
using UnityEngine;
using SimpleJSON;

[RequireComponent(typeof(GoogleTagEditorMode))]
public class GTMLoaderJSON : MonoBehaviour {

	GoogleTagEditorMode GTM;

	/// <summary>
	/// Call from editor
	/// </summary>
	public void Reload() {
		// GTM is assigned only here; every other method reads it, so they work only after Reload.
		this.GTM = GetComponent<GoogleTagEditorMode>();
		LoadJSON();
		AddBultInVariables();
	}

	//=====================================================   LOADING ENV   =======================================================
	void LoadJSON() {
		//Check json file
		if(GTM.jsonFile == null || GTM.jsonFile.text.Length < 1) {
			Debug.LogError("JSON file doesn't exist or it's empty");
			return;
		}

		// Clearing comes after the file check, so a missing or empty file leaves the earlier list
		// in place.
		GTM.editorValues.Clear();

		JSONNode containerJSON = JSON.Parse(GTM.jsonFile.text);
		JSONNode variables = containerJSON["containerVersion"]["variable"];
		
		// Entries whose type is not "c", "gae" or "vc" are skipped.
		for(int i = 0; i < variables.Count; i++) {
			if(variables[i]["type"].Value == "c") {
				LoadVariable(variables[i]);
			}

			if(variables[i]["type"].Value == "gae") {
				LoadExperiment(variables[i]);
			}

			if(variables[i]["type"].Value == "vc") {
				LoadValueCollection(variables[i]);
			}
		}
	}

	void LoadVariable(JSONNode node) {
		GoogleTagEditorMode.Value val = new GoogleTagEditorMode.Value();
		val.key = node["name"].Value;
		// Only the first parameter's value is read for a plain variable.
		val.value = node["parameter"][0]["value"].Value;
		
		GTM.editorValues.Add(val);
	}

	void LoadValueCollection(JSONNode node) {
		// Example: "{'a': 1,\n'b':'x:y'}" loses the newline and splits on commas into "{'a': 1"
		// and "'b':'x:y'}". Trimming spaces and braces, splitting at the first colon and trimming
		// quotes then gives a=1 and b=x:y.
		string s = node["parameter"][0]["value"].Value;
		s = s.Replace("\n", string.Empty);

		string[] splitValues = s.Split(',');
		
		for(int i =0;i < splitValues.Length; i ++) {
			splitValues[i] = splitValues[i].Trim(' ', '{', '}');
			// The limit of 2 keeps any later colons inside the value; pieces with no colon, such
			// as an empty one after a trailing comma, are skipped.
			string[] keyValues = splitValues[i].Split(new char[] { ':' }, 2);
			if(keyValues.Length < 2) {
				continue;
			}
			
			for(int c = 0; c < keyValues.Length; c++) {
				keyValues[c] = keyValues[c].Trim('\'', ' ');
			}

			GoogleTagEditorMode.Value val = new GoogleTagEditorMode.Value();
			val.key = keyValues[0];
			val.value = keyValues[1];
			
			GTM.editorValues.Add(val);
		}
	}

	void LoadExperiment(JSONNode node) {
		// Takes the parameter whose key is "variations", then the second map entry of its first
		// list item; that text is parsed the same way as a value collection.
		string s = GetNodeWhere(node["parameter"], "key", "variations")["list"][0]["map"][1]["value"].Value;
		s = s.Replace("\n", string.Empty);

		string[] splitValues = s.Split(',');
		
		for(int i =0;i < splitValues.Length; i ++)
		{
			splitValues[i] = splitValues[i].Trim(' ', '{', '}');
			string[] keyValues = splitValues[i].Split(new char[] { ':' }, 2);
			if(keyValues.Length < 2) {
				continue;
			}
			
			for(int c = 0; c < keyValues.Length; c++) {
				keyValues[c] = keyValues[c].Trim('\'', ' ');
			}

			GoogleTagEditorMode.Value val = new GoogleTagEditorMode.Value();
			val.key = keyValues[0];
			val.value = keyValues[1];
			
			GTM.editorValues.Add(val);
		}
	}

	JSONNode GetNodeWhere(JSONNode parentNode, string key, string value) {
		// Returns the first child whose field named key equals value, or null when none does.
		foreach(JSONNode child in parentNode.AsArray) {
			if(child[key].Value == value)
				return child;
		}
		return null;
	}

	/// <summary>
	/// These keys match the ones GTMParameters reads for ContainerVersion and ExperimentKey, with
	/// "-1" and an empty string as the editor values.
	/// </summary>
	void AddBultInVariables() {
		//Container Version
		GoogleTagEditorMode.Value val = new GoogleTagEditorMode.Value();
		val.key = "Container Version";
		val.value = "-1";
		GTM.editorValues.Add(val);

		val = new GoogleTagEditorMode.Value();
		val.key = "expKey";
		val.value = string.Empty;
		GTM.editorValues.Add(val);
	}
}
