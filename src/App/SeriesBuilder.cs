/*
 * Stores the DataSource given at construction in a private field; null is not rejected.
 */
namespace App
{
	public sealed partial class SeriesBuilder : ChartBuilderBase
	{
		private DataSource dataSource;

		public SeriesBuilder(DataSource d)
		{
			dataSource = d;
		}
	}
}
