/*
 * Decides which experiment and variation each player gets and keeps that choice in step with
 * cloud-saved data. The constructor uses a PlayerPrefs flag to mark the first run as a new player,
 * applies each experiment's selected variation, subscribes to cloud loads and pulls the running
 * experiments from the cloud. SetExperiments repeats the pull, makes a weighted random pick for
 * any group with nothing running, and writes the merged running set back as "name-variation;..."
 * text. A cloud load only sets a pending flag; ReloadExperimentsIfNeeded must be called to run
 * SetExperiments again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BradaNo;
using UnityEngine;

namespace FenleZa {
	public class ExperimentsEngine {
		private const string IS_NEW_PLAYER_PREFS_KEY = "IS_NEW_PLAYER_PREFS_KEY";

		private bool isNewPlayer;
		private ExperimentsConfiguration config;

		private List<BaseExperiment> allExperiments;
		private bool cloudLoadedPending;

		public ExperimentsEngine(List<BaseExperiment> allExperiments, ExperimentsConfiguration config) {
			this.allExperiments = allExperiments;
			this.config = config;
			
			// Only the key's presence matters, so the first engine built on a device sees a new
			// player and every later one, in later sessions too, sees a returning player.
			if(!PlayerPrefs.HasKey(IS_NEW_PLAYER_PREFS_KEY)) {
				isNewPlayer = true;
				PlayerPrefs.SetInt(IS_NEW_PLAYER_PREFS_KEY, 1);
			} else {
				isNewPlayer = false;
			}

			// This runs before cloud sync and selection, so each experiment first applies whatever
			// variation it already has selected.
			SetDataFromSelectedVariations();
			
			PlayerDataCloudBridge.OnCloudLoaded += OnCloudLoaded;
			LoadExperimentsFromCloud();
		}

		~ExperimentsEngine() {
			PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
		}

		/// <summary>
		/// The cloud pull comes first so a stored assignment marks its group as running, and
		/// SetOneVariation then leaves that group alone. Writing comes last so both stored and new
		/// choices are saved.
		/// </summary>
		public void SetExperiments() {
			LoadExperimentsFromCloud();
			
			ActivateExperimentsIfAreAvailable();
			
			SetExperimentsRunningToCloud();
		}

		private void SetDataFromSelectedVariations() {
			foreach(BaseExperiment experiment in allExperiments) {
				experiment.ApplySelectedVariationData();
			}
		}

		private void ActivateExperimentsIfAreAvailable() {
			List<string> experimentNames = new List<string>();

			// Names are gathered across all groups, so a duplicate between groups is reported as
			// well.
			foreach(ExcludingExperiments excludingExperiment in config.ExcludingExperimentsCollection) {
				List<BaseExperiment> excludingExperimentsList = excludingExperiment.Experiments.ToList();

				experimentNames.AddRange(excludingExperimentsList.Select(x => x.GetExperimentName()));

				SetOneVariation(excludingExperimentsList);
			}

			CheckIfExperimentNamesAreUnique(experimentNames);
		}

		private void SetOneVariation(List<BaseExperiment> excludingExperiments) {
			if(excludingExperiments.Count > 0) {
				// A group with any running experiment is left as it is, which keeps an existing
				// assignment stable.
				if(excludingExperiments.Exists(x => x.IsRunning())) {
					Debug.Log("ExperimentsEngine. In this bucket is at least one active experiment");
				} else {
					List<BaseExperiment> availableToRunExperiments = GetAvailableToRunExperiments(excludingExperiments);
					if(availableToRunExperiments != null && availableToRunExperiments.Count > 0) {
						List<ObjectWithProbability<BaseExperiment>> experimentProbability = new List<ObjectWithProbability<BaseExperiment>>();

						foreach(BaseExperiment experiment in availableToRunExperiments) {
							experimentProbability.Add(new ObjectWithProbability<BaseExperiment>(experiment, experiment.GetExperimentWeight()));
						}

						// The experiment is picked by its own weight, then one of its variations
						// by each variation's Weight, both through the same weighted helper.
						BaseExperiment experimentToActivate = experimentProbability.RandomWithProbability();

						List<ObjectWithProbability<ExperimentVariation>> variationsProbability = new List<ObjectWithProbability<ExperimentVariation>>();
						List<ExperimentVariation> variations = experimentToActivate.GetVariations();

						foreach(ExperimentVariation variation in variations) {
							variationsProbability.Add(new ObjectWithProbability<ExperimentVariation>(variation, variation.Weight));
						}

						ExperimentVariation variationToSet = variationsProbability.RandomWithProbability();
						
						experimentToActivate.SetSelectedVariation(variationToSet);
					} else {
						Debug.Log("ExperimentsEngine. No available experiments in this bucket");
					}
				}
			} else {
				Debug.LogError("ExperimentsEngine. No experiments found in bucket");
			}
		}

		private List<BaseExperiment> GetAvailableToRunExperiments(List<BaseExperiment> experiments) {
			// An experiment qualifies when it doesn't require a new player, or the player is new,
			// and its own condition holds; a new-player-only experiment is never offered to a
			// returning player.
			return experiments.FindAll(delegate(BaseExperiment x) { return (!x.IsNewPlayerRequired() || isNewPlayer) && x.IsCustomAvailableConditionFullfilled(); });
		}

		private void CheckIfExperimentNamesAreUnique(List<string> experimentNames) {
			if(!experimentNames.HasUniqueElements<string>()) {
				Debug.LogError("ExperimentsEngine. Not unique experiment names!");
			}
		}

		private void OnCloudLoaded() {
			// Only a flag is set here, so the reload happens when the owner calls
			// ReloadExperimentsIfNeeded rather than inside the event.
			cloudLoadedPending = true;
		}

		public void ReloadExperimentsIfNeeded() {
			if(cloudLoadedPending) {
				// The flag is cleared before SetExperiments, so one cloud load causes one reload.
				cloudLoadedPending = false;
				SetExperiments();
			}
		}

		private void LoadExperimentsFromCloud() {
			string currentlyRunnedExperiments = StoredData.CloudData.ExperimentsRunning;
			if(currentlyRunnedExperiments != null && currentlyRunnedExperiments.Length > 0) {
				Dictionary<string, string> cloudExperimentsRunning = GetCloudExperimentsRunningAsDictionary();
				foreach(KeyValuePair<string, string> pair in cloudExperimentsRunning) {
					string cloudExperimentName = pair.Key;
					string cloudExperimentVariation = pair.Value;

					// For each cloud entry, running experiments in its group that the cloud does
					// not list are deactivated before the cloud's choice is activated, so local
					// picks give way to stored ones.
					ExcludingExperiments excludingExperiments = GetExcludingExperiments(cloudExperimentName);
					if(excludingExperiments != null) {
						foreach(BaseExperiment experiment in excludingExperiments.Experiments) {
							if(experiment.IsRunning() && !cloudExperimentsRunning.ContainsKey(experiment.GetExperimentName())) {
								experiment.DeactivateExperiment();
							}
						}
					}

					ActivateExperiment(cloudExperimentName, cloudExperimentVariation);
				}
			}
		}
		

		/// <summary>
		/// An unknown experiment name or variation name is ignored.
		/// </summary>
		private void ActivateExperiment(string experimentName, string experimentVariation) {
			BaseExperiment experiment = allExperiments.Find(x => x.GetExperimentName() == experimentName);
			if(experiment != null) {
				ExperimentVariation variation = experiment.GetVariations().Find(x => x.Name == experimentVariation);
				if(variation != null) {
					experiment.SetSelectedVariation(variation);
				}
			}
		}

		private ExcludingExperiments GetExcludingExperiments(string cloudExperimentName) {
			foreach(ExcludingExperiments excludingExperiments in config.ExcludingExperimentsCollection) {
				if(excludingExperiments.Experiments.ToList().Exists(x => x.GetExperimentName() == cloudExperimentName)) {
					return excludingExperiments;
				}
			}
			return null;
		}

		private Dictionary<string, string> GetLocalExperimentsRunningAsDictionary() {
			Dictionary<string, string> localExperimentsRunning = new Dictionary<string, string>();
			foreach(BaseExperiment experiment in allExperiments) {
				if(experiment.IsRunning()) {
					localExperimentsRunning.Add(experiment.GetExperimentName(), experiment.GetSelectedVariationName());
				}
			}
			return localExperimentsRunning;
		}

		private Dictionary<string, string> GetCloudExperimentsRunningAsDictionary() {
			string experimentsRunningFromCloud = StoredData.CloudData.ExperimentsRunning;
			if(experimentsRunningFromCloud != null && experimentsRunningFromCloud.Length > 0) {
				// Example: "Quests-B;Combo-A" gives {Quests: B, Combo: A}; the name comes before
				// the first '-' and the variation after it.
				string[] experimentNameToVariation = experimentsRunningFromCloud.Split(';');

				Dictionary<string, string> cloudExperimentsRunning = new Dictionary<string, string>();
				foreach(string experimentEntry in experimentNameToVariation) {
					string[] nameAndVariation = experimentEntry.Split('-');
					cloudExperimentsRunning.Add(nameAndVariation[0], nameAndVariation[1]);
				}
				return cloudExperimentsRunning;
			} else {
				return new Dictionary<string, string>();
			}
		}

		private void SetExperimentsRunningToCloud() {
			Dictionary<string, string> experimentsRunning = GetLocalExperimentsRunningAsDictionary();
			Dictionary<string, string> cloudExperimentsRunning = GetCloudExperimentsRunningAsDictionary();

			// Local entries win; a cloud entry is kept only when that name is not running locally.
			// Example: local {Combo: A} and cloud {Combo: B, Old: C} give Combo-A and Old-C.
			foreach(KeyValuePair<string, string> pair in cloudExperimentsRunning) {
				if(!experimentsRunning.ContainsKey(pair.Key)) {
					experimentsRunning.Add(pair.Key, pair.Value);
				}
			}

			string experimentsString = string.Empty;
			foreach(KeyValuePair<string, string> pair in experimentsRunning) {
				experimentsString += string.Format("{0}-{1};", pair.Key, pair.Value);
			}
			// This drops the final separator; an empty set gives an empty string.
			experimentsString = experimentsString.TrimEnd(';');


			StoredData.CloudData.ExperimentsRunning = experimentsString;
		}
	}
}
