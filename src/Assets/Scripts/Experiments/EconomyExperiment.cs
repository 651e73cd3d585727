/*
 * Provides the economy values of the EconomyExperimentData interface from per-level and per-world
 * CSV tables. Applying a variation only selects the file set through filesIndex and loads it. The
 * variation carries no other settings, so VariationData is an empty class. The interface getters
 * read the row for the current level or for the given world order.
 */
using FenleZa;
using SimpleJSON;
using UnityEngine;
using BradaNo.Experiments;

namespace FenleZa {
    public class EconomyExperiment : BaseExperimentWithData<EconomyExperiment.DataByLevel, EconomyExperiment.DataByWorld>, EconomyExperimentData {
        VariationData variationData;

        /// <summary>
        /// Four level columns hold the key and three rewards; five world columns hold the key, the
        /// gum price and three character prices.
        /// </summary>
        public EconomyExperiment(int experimentWeight) : 
            base(GTMParameters.ExperimentEconomy, experimentWeight, "EconomyExperiment", 4, 5) { }

        /// <summary>
        /// Null until a variation has been applied.
        /// </summary>
        public VariationData GetVariationData() { return variationData; }

        protected override void ApplyVariationData(JSONNode variationDataJSON) {
            var filesIndex = variationDataJSON["filesIndex"].AsInt;
            LoadData(filesIndex);

            variationData = new VariationData();
        }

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

        int EconomyExperimentData.GetFreeGiftReward() {
            return GetCurrentDataByLevel().freeGift;
        }

        int EconomyExperimentData.GetVideoGiftReward() {
            return GetCurrentDataByLevel().videoGift;
        }

        int EconomyExperimentData.GetQuestReward() {
            return GetCurrentDataByLevel().questReward;
        }

        /// <summary>
        /// worldOrder is zero-based and reads the CSV row whose key is worldOrder + 1.
        /// </summary>
        int EconomyExperimentData.GetGumPriceByOrder(int worldOrder) {
            return GetDataByWorldOrder(worldOrder).gumPrice;
        }

        int EconomyExperimentData.GetCharPriceByOrder(int worldOrder, int charOrder) {
            // charOrder must be 0, 1 or 2 to fit the three-element price array.
            return GetDataByWorldOrder(worldOrder).charPrices[charOrder];
        }

        public class VariationData {

        }

        public class DataByLevel : DataByLevel_Base {
            public int freeGift;
            public int videoGift;
            public int questReward;
        }

        public class DataByWorld : DataByWorld_Base {
            public int gumPrice;
            public int[] charPrices = new int[3];
        }
    }
}
