/*
 * A linear converter between integer control steps and a metric value, matched by its Metrics id.
 * The metric value equals the control value times factor, and the reverse direction divides by
 * factor and rounds.
 */
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
	/* Simple linear MetricsConverter without offset */
	internal class SimpleMetricsConverter : MetricsConverter, MatchesId<Metrics>
	{
		protected Metrics id;
		/* metrics value = factor * control value */
		protected double factor;
		
		public bool MatchesId(Metrics id)
		{
			return this.id == id;
		}

		internal SimpleMetricsConverter(Metrics id, double factor)
		{
			this.id = id;
			this.factor = factor;
		}

		public Metrics Id {
			get {
				return id;
			}
		}

		public double ToMetrics(int controlValue) {
			return controlValue * factor;

		}

		public int ToControl(double metricsValue) {
			// Adds 0.445 away from zero, then truncates, so only a fraction of 0.555 or more
			// rounds outward. With factor 0.5, 1.3 gives 3.045 and so 3, while 1.27 gives 2.985
			// and so 2.
			double d = metricsValue / factor + (metricsValue > 0 ? 0.445 : -0.445);
			return (int) d;
		}
	}

}
