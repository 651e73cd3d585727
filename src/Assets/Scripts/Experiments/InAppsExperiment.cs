/*
 * Supplies the number of coins each in-app product grants, taken from a per-world CSV table chosen
 * by the variation's filesIndex. With zero level columns no level file is loaded, so the level
 * parser is never reached.
 */
using System.Collections.Generic;
using FenleZa;
using SimpleJSON;
using UnityEngine;


namespace FenleZa {
    public class InAppsExperiment : BaseExperimentWithData<DataByLevel_Base, InAppsExperiment.DataByWorld> {
        VariationData variationData;

        public InAppsExperiment(int experimentWeight) : 
            base(GTMParameters.ExperimentInApps, experimentWeight, "InAppsExperiment", 0, 5) { }

        public VariationData GetVariationData() { return variationData; }

        protected override void ApplyVariationData(JSONNode variationDataJSON) {
            var filesIndex = variationDataJSON["filesIndex"].AsInt;
            LoadData(filesIndex);

            variationData = new VariationData();
        }

        protected override DataByLevel_Base ParseDataByLevel(string[] data) {
            return new DataByLevel_Base();
        }

        protected override DataByWorld ParseDataByWorld(string[] data) {
            var dataByWorld = new DataByWorld();
            // The columns after the key map, in order, to the small, medium and big coin packs and
            // the Vip product.
            dataByWorld.inAppCoins.Add(InAppProduct.SmallCoinsPack, int.Parse(data[0]));
            dataByWorld.inAppCoins.Add(InAppProduct.MediumCoinsPack, int.Parse(data[1]));
            dataByWorld.inAppCoins.Add(InAppProduct.BigCoinsPack, int.Parse(data[2]));
            dataByWorld.inAppCoins.Add(InAppProduct.Vip, int.Parse(data[3]));

            return dataByWorld;
        }

        /// <summary>
        /// Uses the highest unlocked world, so world order 2 reads the row keyed 3. A product not
        /// listed in the table grants 0.
        /// </summary>
        public int GetInappCoins(InAppProduct product) {
            var currentWorldOrder = StoredDataHelper.GetHighestUnlockedWorldOrder();
            var dataByWorld = GetDataByWorldOrder(currentWorldOrder);
            if (dataByWorld.inAppCoins.ContainsKey(product)) {
                return dataByWorld.inAppCoins[product];
            } else {
                return 0;
            }

        }

        public class VariationData {

        }

        public class DataByWorld : DataByWorld_Base {
            /// <summary>
            /// Filled by ParseDataByWorld with four entries, one per product it maps.
            /// </summary>
            public Dictionary<InAppProduct, int> inAppCoins = new Dictionary<InAppProduct, int>();
        }
    }
}
