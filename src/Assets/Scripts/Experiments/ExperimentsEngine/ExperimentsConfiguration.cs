/*
 * Lists the experiment groups that the engine walks, both to pick an experiment in each group and
 * to find which group a cloud-stored name belongs to.
 */
namespace FenleZa {
	public class ExperimentsConfiguration {
		private ExcludingExperiments[] excludingExperimentsCollection;

		public ExperimentsConfiguration(ExcludingExperiments[] excludingExperimentsCollection) {
			this.excludingExperimentsCollection = excludingExperimentsCollection;
		}

		public ExcludingExperiments[] ExcludingExperimentsCollection {
			get { return excludingExperimentsCollection; }
		}
	}
}
