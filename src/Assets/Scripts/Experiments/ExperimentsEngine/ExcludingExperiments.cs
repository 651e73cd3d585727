/*
 * Holds one group of experiments that the engine treats as excluding each other when it picks one
 * to activate.
 */
namespace FenleZa {
	public class ExcludingExperiments {
		private BaseExperiment[] experiments;

		public ExcludingExperiments(BaseExperiment[] experiments) {
			this.experiments = experiments;
		}

		public BaseExperiment[] Experiments {
			get { return experiments; } 
		}
	}
}
