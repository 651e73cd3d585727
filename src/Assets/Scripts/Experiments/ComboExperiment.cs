/*
 * Combines the economy tables with quest cooldown settings in one experiment. Each applied
 * variation picks a CSV file set through filesIndex and supplies the cooldown values. The results
 * are exposed only through the explicit EconomyExperimentData and QuestsExperimentData
 * implementations, which read the current level or a given world order. None of these getters work
 * before a variation has been applied.
 */
using FenleZa;
using SimpleJSON;
using UnityEngine;
using BradaNo.Experiments;

namespace FenleZa {
    public class ComboExperiment : BaseExperimentWithData<ComboExperiment.DataByLevel, ComboExperiment.DataByWorld>, EconomyExperimentData, QuestsExperimentData {
        VariationData variationData;

        /// <summary>
        /// Level table holds the key plus free gift, video gift and quest reward; world table holds
        /// the key plus gum price and three character prices.
        /// </summary>
        public ComboExperiment(int experimentWeight) : 
            base(GTMParameters.ComboExperiment, experimentWeight, "ComboExperiment", 4, 5) { }

        protected override void ApplyVariationData(JSONNode variationDataJSON) {
            // Loads the CSV tables before building the cooldown data, so a variation change
            // replaces both together.
            var filesIndex = variationDataJSON["filesIndex"].AsInt;
            LoadData(filesIndex);

            var hasCooldowns = variationDataJSON["hasCooldowns"].AsBool;
            var maxQuestsWithoutCooldown = variationDataJSON["maxQuestsWithoutCooldown"].AsInt;
            var cooldownInMinutes = variationDataJSON["cooldownInMinutes"].AsInt;
            variationData = new VariationData(hasCooldowns, maxQuestsWithoutCooldown, cooldownInMinutes);
        }

        /// <summary>
        /// Cells arrive without the key column, so data[0] is the second CSV column.
        /// </summary>
        protected override DataByLevel ParseDataByLevel(string[] data) {
            return new DataByLevel() {
                freeGift = int.Parse(data[0]),
                videoGift = int.Parse(data[1]),
                questReward = int.Parse(data[2])
            };
        }

        protected override DataByWorld ParseDataByWorld(string[] data) {
            var dataByWorld = new DataByWorld();
            dataByWorld.gumPrice = int.Parse(data[0]);
            dataByWorld.charPrices[0] = int.Parse(data[1]);
            dataByWorld.charPrices[1] = int.Parse(data[2]);
            dataByWorld.charPrices[2] = int.Parse(data[3]);
            return dataByWorld;
        }

        /// <summary>
        /// Reads the row for the level StoredDataHelper reports at call time, so the reward follows
        /// the player's progress.
        /// </summary>
        int EconomyExperimentData.GetFreeGiftReward() {
            return GetCurrentDataByLevel().freeGift;
        }

        int EconomyExperimentData.GetVideoGiftReward() {
            return GetCurrentDataByLevel().videoGift;
        }

        int EconomyExperimentData.GetQuestReward() {
            return GetCurrentDataByLevel().questReward;
        }

        int EconomyExperimentData.GetGumPriceByOrder(int worldOrder) {
            return GetDataByWorldOrder(worldOrder).gumPrice;
        }
        int EconomyExperimentData.GetCharPriceByOrder(int worldOrder, int charOrder) {
            // charOrder indexes a three-element array, so only 0, 1 and 2 are valid.
            return GetDataByWorldOrder(worldOrder).charPrices[charOrder];
        }

        bool QuestsExperimentData.GetHasCooldowns() { return variationData.HasCooldowns; }
        int QuestsExperimentData.GetMaxQuestsWithoutCooldowns() { return variationData.MaxQuestsWithoutCooldown; }
        int QuestsExperimentData.GetCooldownInMinutess() { return variationData.CooldownInMinutes; }

        /// <summary>
        /// Read-only snapshot of the applied variation's cooldown settings.
        /// </summary>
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

        public class DataByLevel : DataByLevel_Base {
            public int freeGift;
            public int videoGift;
            public int questReward;
        }

        public class DataByWorld : DataByWorld_Base {
            public int gumPrice;
            /// <summary>
            /// Sized for exactly three characters, matching the three price columns parsed above.
            /// </summary>
            public int[] charPrices = new int[3];
        }
    }
}
