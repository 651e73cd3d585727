/*
 * Runs an experiment that only sets quest cooldown values and uses no CSV data. Each applied
 * variation supplies hasCooldowns, maxQuestsWithoutCooldown and cooldownInMinutes. These values
 * are exposed through the QuestsExperimentData interface.
 */
using FenleZa;
using SimpleJSON;
using UnityEngine;
using BradaNo.Experiments;

namespace FenleZa {
    public class QuestsExperiment : BaseExperiment, QuestsExperimentData {
        VariationData variationData;

        public QuestsExperiment(int experimentWeight) :
            base(GTMParameters.ExperimentQuests, experimentWeight) { }

        /// <summary>
        /// These getters dereference variationData, which is null until ApplyVariationData has run.
        /// </summary>
        bool QuestsExperimentData.GetHasCooldowns() { return variationData.HasCooldowns; }
        int QuestsExperimentData.GetMaxQuestsWithoutCooldowns() { return variationData.MaxQuestsWithoutCooldown; }
        int QuestsExperimentData.GetCooldownInMinutess() { return variationData.CooldownInMinutes; }

        protected override void ApplyVariationData(JSONNode variationDataJSON) {
            // Each value comes from the merged variation data, so a variation that omits a key
            // inherits the default variation's value.
            var hasCooldowns = variationDataJSON["hasCooldowns"].AsBool;
            var maxQuestsWithoutCooldown = variationDataJSON["maxQuestsWithoutCooldown"].AsInt;
            var cooldownInMinutes = variationDataJSON["cooldownInMinutes"].AsInt;
            variationData = new VariationData(hasCooldowns, maxQuestsWithoutCooldown, cooldownInMinutes);
        }

        public class VariationData {
            private bool hasCooldowns;
            private int maxQuestsWithoutCooldown;
            private int cooldownInMinutes;

            public VariationData(bool hasCooldowns, int maxQuestsWithoutCooldown, int cooldownInMinutes) {
                this.hasCooldowns = hasCooldowns;
                this.maxQuestsWithoutCooldown = maxQuestsWithoutCooldown;
                this.cooldownInMinutes = cooldownInMinutes;
            }

            public bool HasCooldowns { get { return hasCooldowns; } }
            public int MaxQuestsWithoutCooldown { get { return maxQuestsWithoutCooldown; } }
            public int CooldownInMinutes { get { return cooldownInMinutes; } }
        }
    }
}
