/*
 * A singleton that builds the experiments once when it wakes. Each experiment is created by type
 * with a weight and stored in a dictionary keyed by type; all four go into one excluding group,
 * and an engine is built and set up at once. Economy and quests data come from their own
 * experiment when it runs, otherwise from ComboExperiment when that runs, otherwise from their own
 * experiment as the default. GetUserProperites reports the running experiments for analytics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BradaNo;

namespace FenleZa {
	public class ExperimentsManager : Singleton<ExperimentsManager> {
		private Dictionary<Type, BaseExperiment> experiments;
		private ExperimentsConfiguration configuration;
		private ExperimentsEngine engine;

		protected override void Awakened() {
			experiments = new Dictionary<Type, BaseExperiment>();

			// The InstantiateExperiment calls also fill the experiments dictionary, so they must
			// finish before the engine is built from its values.
			configuration = new ExperimentsConfiguration(new ExcludingExperiments[]{
				new ExcludingExperiments(new BaseExperiment[]{
					InstantiateExperiment<QuestsExperiment>(0),
					InstantiateExperiment<EconomyExperiment>(0),
					InstantiateExperiment<InAppsExperiment>(0),
					InstantiateExperiment<ComboExperiment>(1)
				})
			});
			engine = new ExperimentsEngine(experiments.Values.ToList(), configuration);
			engine.SetExperiments();
		}

		public EconomyExperimentData GetEconomyExperimentData() {
			EconomyExperiment economyExperiment = GetEconomyExperiment();
			ComboExperiment comboExperiment = GetComboExperiment();

			// ComboExperiment can stand in here because it is returned both as
			// EconomyExperimentData and as QuestsExperimentData.
			if(economyExperiment.IsRunning()) {
				return economyExperiment;
			} else if(comboExperiment.IsRunning()) {
				return comboExperiment;
			} else {
				return economyExperiment;
			}
		}

		public InAppsExperiment GetInAppsExperimentData() {
			return GetInAppsExperiment();
		}

		public QuestsExperimentData GetQuestsExperimentData() {
			QuestsExperiment questsExperiment = GetQuestsExperiment();
			ComboExperiment comboExperiment = GetComboExperiment();

			if(questsExperiment.IsRunning()) {
				return questsExperiment;
			} else if(comboExperiment.IsRunning()) {
				return comboExperiment;
			} else {
				return questsExperiment;
			}
		}

		public Dictionary<string, object> GetUserProperites() {
			Dictionary<string, object> properitesForAnalyticsUsers = new Dictionary<string, object>();

			foreach(KeyValuePair<Type, BaseExperiment> pair in experiments) {
				BaseExperiment experimentToCheck = pair.Value;
				
				if(experimentToCheck.IsRunning()) {
					// Each running experiment adds "CRIMEXP_" plus its name, mapped to its
					// selected variation name.
					properitesForAnalyticsUsers.Add("CRIMEXP_" + experimentToCheck.GetExperimentName(), experimentToCheck.GetSelectedVariationName());
				}
			}

			return properitesForAnalyticsUsers;
		}

		private BaseExperiment InstantiateExperiment<T>(int experimentWeight) where T : BaseExperiment {
			// Each experiment type needs a constructor that takes one int; registering the same
			// type twice makes Dictionary.Add throw.
			BaseExperiment experiment = (BaseExperiment) Activator.CreateInstance(typeof(T), new object[]{experimentWeight});
			experiments.Add(typeof(T), experiment);
			return experiment;
		}

		private QuestsExperiment GetQuestsExperiment() {
			// The indexer throws KeyNotFoundException for a type that was not registered in
			// Awakened.
			return (QuestsExperiment) experiments[typeof(QuestsExperiment)];
		}

		private EconomyExperiment GetEconomyExperiment() {
			return (EconomyExperiment) experiments[typeof(EconomyExperiment)];
		}

		private InAppsExperiment GetInAppsExperiment() {
			return (InAppsExperiment) experiments[typeof(InAppsExperiment)];
		}

		private ComboExperiment GetComboExperiment() {
			return (ComboExperiment) experiments[typeof(ComboExperiment)];
		}
	}
}
