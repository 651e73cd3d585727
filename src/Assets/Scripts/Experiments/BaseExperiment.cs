/*
 * Defines a persisted experiment read from JSON: a name, a new-player flag and a list of weighted
 * variations whose first entry is the default. The chosen variation's name is kept in PlayerPrefs
 * under the experiment name plus "_KEY", so a selection survives restarts. NOT_SET means the
 * experiment is not running. SetSelectedVariation, DeactivateExperiment and
 * ApplySelectedVariationData all end by passing the chosen variation's merged data to the subclass
 * through ApplyVariationData.
 */
using System.Collections.Generic;
using System.Linq;
using BradaNo.Experiments;
using SimpleJSON;
using UnityEngine;

namespace FenleZa {
    public abstract class BaseExperiment {
        private int experimentWeight;
        private string experimentName;
        private bool isNewPlayerRequired;

        private string selectedVariationPrefsKey;

        private List<ExperimentVariation> variations;

        private const string NOT_SET_VARIATION = "NOT_SET";

        /// <summary>
        /// Reads and writes PlayerPrefs directly on each access, so there is no cached copy to keep
        /// in sync.
        /// </summary>
        private string selectedVariationName { get { return PlayerPrefs.GetString(selectedVariationPrefsKey, NOT_SET_VARIATION); }
                                               set { PlayerPrefs.SetString(selectedVariationPrefsKey, value); } }

        public BaseExperiment(string experimentData, int experimentWeight) {
            this.experimentWeight = experimentWeight;

            var experimentJSON = JSON.Parse(experimentData);

            experimentName = experimentJSON["name"];
            isNewPlayerRequired = experimentJSON["isNewPlayerRequired"].AsBool;
            selectedVariationPrefsKey = experimentName + "_KEY";
            
            var variationsJson = experimentJSON["variations"].AsArray;
            variations = new List<ExperimentVariation>();

            // Every variation, including the default itself, is merged over the default's varData,
            // so a variation only needs to list the values it changes.
            var defaultVariationJSON = variationsJson[0];
            foreach (JSONNode variationJSON in variationsJson) {
                variations.Add(GetVariationFromJSONs(defaultVariationJSON, variationJSON));
            }


        }

        public int GetExperimentWeight() { return experimentWeight; }
        /// <summary>
        /// Also false when no key was ever stored, since the getter then returns NOT_SET.
        /// </summary>
        public bool IsRunning() { return selectedVariationName != NOT_SET_VARIATION; }
        public string GetExperimentName() { return experimentName; }
        public List<ExperimentVariation> GetVariations() { return variations; }

        public void SetSelectedVariation(ExperimentVariation variationToSet) {
            selectedVariationName = variationToSet.Name;
            ApplySelectedVariationData();
        }

        /// <summary>
        /// Deactivates the experiment and applies the default variation data.
        /// </summary>
        public void DeactivateExperiment() {
            selectedVariationName = NOT_SET_VARIATION;
            ApplySelectedVariationData();
        }

        public string GetSelectedVariationName() { return selectedVariationName; }
        public bool IsNewPlayerRequired() { return isNewPlayerRequired; }

        public virtual bool IsCustomAvailableConditionFullfilled() { return true; }

        private ExperimentVariation GetDefaultVariation() { return variations[0]; }
        /// <summary>
        /// A stored name that matches no variation, for example after one is removed from the JSON,
        /// is logged and treated as the default.
        /// </summary>
        private ExperimentVariation GetSelectedVariation() {
            if (IsRunning()) {
                var selectedVariation  = variations.Find(x => x.Name == selectedVariationName);
                if (selectedVariation != null) {
                    return selectedVariation ;
                } else {
                    Debug.LogError(string.Format("Variation not found. ExperimentName: {0} VariationName: {1}", experimentName, selectedVariationName));
                    return GetDefaultVariation();
                }
            } else {
                return GetDefaultVariation();
            }
        }

        /// <summary>
        /// This method sets all necessary variables (like the specific combo, cooldowns, etc) according to the selected variation data.
        /// </summary>
        public void ApplySelectedVariationData() {
            // Subclasses set their state only here, so their getters depend on this having run at
            // least once.
            ApplyVariationData(GetSelectedVariation().JsonData);
        }


        protected abstract void ApplyVariationData(JSONNode variationData);

        private ExperimentVariation GetVariationFromJSONs(JSONNode baseJSON, JSONNode overridingJSON) {
            var variationName = (string)overridingJSON["varName"];
            // The key is spelled varWeigth in the JSON and must stay so to be read.
            var variationWeight = overridingJSON["varWeigth"].AsInt;
            var variationData = GetOverridedJSON(baseJSON["varData"], overridingJSON["varData"]);
            return new ExperimentVariation(variationName, variationWeight, variationData);
        }

        /// <summary>
        /// Only keys present in the default survive. A default of {a:1, b:2} with an override of
        /// {b:5, c:7} gives {a:1, b:5}, and c is dropped.
        /// </summary>
        private JSONNode GetOverridedJSON(JSONNode baseJSON, JSONNode overridingJSON) {
            var overridedJSON = new JSONClass();

            var overridingJSONKeys = overridingJSON.GetKeys();
            foreach (var key in baseJSON.GetKeys()) {
                if (overridingJSONKeys.Contains(key)) {
                    overridedJSON[key] = overridingJSON[key];
                } else {
                    overridedJSON[key] = baseJSON[key];
                }
            }

            return overridedJSON;
        }

    }


    /// <summary>
    /// Read-only pairing of a variation's name, weight and merged data, as built by the experiment
    /// constructor.
    /// </summary>
    public class ExperimentVariation {
        private string name;
        public string Name { get { return name; } }

        private int weight;
        public int Weight { get { return weight; } }

        private JSONNode jsonData;
        public JSONNode JsonData { get { return jsonData; } }

        public ExperimentVariation(string name, int weight, JSONNode jsonData) {
            this.name = name;
            this.weight = weight;
            this.jsonData = jsonData;
        }

    }

}
