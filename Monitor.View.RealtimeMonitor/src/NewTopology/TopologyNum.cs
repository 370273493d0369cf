/*
 * Holds normal, warning and error counts for one monitored property.
 */
namespace Monitor.View.RealtimeMonitor.NewTopology
{
	public class TopologyNum
	{
		public int NomalNum
		{
			get;
			set;
		}
		public int WarningNum
		{
			get;
			set;
		}
		public int ErrorNum
		{
			get;
			set;
		}
	}
}
