/*
 * Holds the state objects and label callbacks SeriesBuilder uses to put text on chart points. Each
 * label-context class carries an index, a list of ints, a total, a reference to a one-field Text
 * holder, two DataRow predicates and a ChartPoint formatter. Its methods turn a ChartPoint into a
 * string from a resource format, two values derived from the point, and a value looked up in
 * Points. Each range-owning class pairs an IndexPair with one such context and fills four slots of
 * a config-sized object array. DelegateCache keeps static slots for pair factories and a shared
 * instance whose methods wrap two arguments in an IndexPair.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using LiveCharts;
namespace App
{
	public sealed partial class SeriesBuilder : ChartBuilderBase
	{
		/// <summary>
		/// Of these fields, the two label methods here read only Points; PageSeriesState also
		/// reaches Points through its Context reference.
		/// </summary>
		private sealed class QueryState
		{
			public int Index;

			/// <summary>
			/// Points must be set before any label is built, since both methods below and
			/// PageSeriesState.BuildSliceLabel pass it to InstanceHolder036 for an index lookup.
			/// </summary>
			public List<int> Points;

			public int Total;

			public SeriesBuilder.KeyHolder Builder;

			public Func<DataRow, bool> SliceFilter;

			public Func<DataRow, bool> SelectedFilter;

			public Func<ChartPoint, string> LabelFormatter;

			public QueryState()
			{
			}

			/// <summary>
			/// Formats resource 38906 with the point as passed through InstanceHolder64 and
			/// StaticHolder019, then resource 22107 applied by SelfHolder134 to what
			/// InstanceHolder036 returns for Points at the fixed index from AppConfig key 10840.
			/// </summary>
			internal string FormatSliceValueLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38906), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, AppConfig.GetInt(10840))));
			}

			/// <summary>
			/// Same layout as the value label but with format 38927 and an index counted back from
			/// InstanceHolder1384's result for Points. For example, a result of 5 minus a setting
			/// of 1 from key 10852 passes index 4.
			/// </summary>
			internal string FormatSliceRemainderLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38927), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, InstanceHolder1384.Call(Points) - AppConfig.GetInt(10852))));
			}
		}

		/// <summary>
		/// Binds one IndexPair range to the QueryState whose Points it labels; Context is
		/// dereferenced in BuildSliceLabel, so it must be assigned first.
		/// </summary>
		private sealed class PageSeriesState
		{
			public IndexPair<int, int> Range;

			public SeriesBuilder.QueryState Context;

			public PageSeriesState()
			{
			}

			internal string BuildSliceLabel(ChartPoint d)
			{
				string text = ResourceStrings.GetString(38948);
				// The array size and every slot position come from AppConfig. The size from key
				// 10856 must exceed each index from keys 10860 to 10872, or the assignments below
				// throw, and the slots must line up with the placeholders in format 38948.
				object[] array = ObjectArrayFactory.CreateObjectArray(AppConfig.GetInt(10856));
				array[AppConfig.GetInt(10860)] = InstanceHolder64.Call(d);
				array[AppConfig.GetInt(10864)] = StaticHolder019.Call(d);
				// This slot holds the range as reduced by InstanceHolder080, shaped by resource
				// 22107.
				array[AppConfig.GetInt(10868)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder080.Call(Range));
				// The index here comes from the range rather than from a fixed key. For example,
				// InstanceHolder0832 returning 3 minus a setting of 1 from key 10876 looks up
				// Points at index 2.
				array[AppConfig.GetInt(10872)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Context.Points, InstanceHolder0832.Call(Range) - AppConfig.GetInt(10876)));
				return InstanceHolder1433.Invoke(text, array);
			}
		}

		/// <summary>
		/// Serializable holder of pair factories. The static Func slots match the shapes of the
		/// Make methods, and Instance is created once by InstanceHolder105 when the type
		/// initializes.
		/// </summary>
		[Serializable]
		internal sealed class DelegateCache
		{
			public static Func<int, int, IndexPair<int, int>> CountPairFactory;

			public static Func<int, int, IndexPair<int, int>> ValuePairFactory;

			public static Func<int, int, IndexPair<int, int>> RangePairFactory;

			public static Func<int, int, IndexPair<int, int>> SlicePairFactory;

			public static Func<int, int, IndexPair<int, int>> StackPairFactory;

			public static Func<int, int, IndexPair<int, int>> IndexPairFactory;

			public static Func<string, int, IndexPair<string, int>> NamePairFactory;

			public static readonly SeriesBuilder.DelegateCache Instance = InstanceHolder105.Invoke();

			public DelegateCache()
			{
			}

			/// <summary>
			/// Each Make method passes its two arguments unchanged and in order into a new
			/// IndexPair; the int variants differ only in name.
			/// </summary>
			internal IndexPair<int, int> MakeCountPair(int d, int e)
			{
				return new IndexPair<int, int>(d, e);
			}

			internal IndexPair<int, int> MakeValuePair(int d, int e)
			{
				return new IndexPair<int, int>(d, e);
			}

			internal IndexPair<int, int> MakeRangePair(int d, int e)
			{
				return new IndexPair<int, int>(d, e);
			}

			internal IndexPair<int, int> MakeSlicePair(int d, int e)
			{
				return new IndexPair<int, int>(d, e);
			}

			internal IndexPair<int, int> MakeStackPair(int d, int e)
			{
				return new IndexPair<int, int>(d, e);
			}

			internal IndexPair<int, int> MakeIndexPair(int d, int e)
			{
				return new IndexPair<int, int>(d, e);
			}

			/// <summary>
			/// The one variant whose first element is a string, pairing a name with an int.
			/// </summary>
			internal IndexPair<string, int> MakeNamePair(string d, int e)
			{
				return new IndexPair<string, int>(d, e);
			}
		}

		/// <summary>
		/// One-field holder whose Text a RowLabelContext can reach through Builder.
		/// </summary>
		private sealed class SeriesContext
		{
			public string Text;

			public SeriesContext()
			{
			}
		}

		/// <summary>
		/// Same fields and label layout as QueryState, with Builder typed as SeriesContext and
		/// lookup indexes read from keys 10900 and 10912.
		/// </summary>
		private sealed class RowLabelContext
		{
			public int Index;

			public List<int> Points;

			public int Total;

			public SeriesBuilder.SeriesContext Builder;

			public Func<DataRow, bool> SliceFilter;

			public Func<DataRow, bool> SelectedFilter;

			public Func<ChartPoint, string> LabelFormatter;

			public RowLabelContext()
			{
			}

			internal string FormatRowValueLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38906), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, AppConfig.GetInt(10900))));
			}

			internal string FormatRowRemainderLabel(ChartPoint d)
			{
				// Counts back from InstanceHolder1384's result for Points by the value at key
				// 10912.
				return SharedHolder074.Invoke(ResourceStrings.GetString(38927), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, InstanceHolder1384.Call(Points) - AppConfig.GetInt(10912))));
			}
		}

		/// <summary>
		/// Row counterpart of PageSeriesState; Context must be set before BuildRowLabel
		/// dereferences it.
		/// </summary>
		private sealed class ColumnScope
		{
			public IndexPair<int, int> Range;

			public SeriesBuilder.RowLabelContext Context;

			public ColumnScope()
			{
			}

			internal string BuildRowLabel(ChartPoint d)
			{
				string text = ResourceStrings.GetString(38948);
				// Size and slot keys 10916 to 10932 must agree with each other and with format
				// 38948, just as in BuildSliceLabel.
				object[] array = ObjectArrayFactory.CreateObjectArray(AppConfig.GetInt(10916));
				array[AppConfig.GetInt(10920)] = InstanceHolder64.Call(d);
				array[AppConfig.GetInt(10924)] = StaticHolder019.Call(d);
				array[AppConfig.GetInt(10928)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder080.Call(Range));
				// The lookup index is InstanceHolder0832's result for Range minus the value at key
				// 10936.
				array[AppConfig.GetInt(10932)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Context.Points, InstanceHolder0832.Call(Range) - AppConfig.GetInt(10936)));
				return InstanceHolder1433.Invoke(text, array);
			}
		}

		private sealed class RowNameHolder
		{
			public string Text;

			public RowNameHolder()
			{
			}
		}

		/// <summary>
		/// Stack variant of the label context, with Builder typed as RowNameHolder and lookup
		/// indexes from keys 10960 and 10972.
		/// </summary>
		private sealed class StackLabelContext
		{
			public int Index;

			public List<int> Points;

			public int Total;

			public SeriesBuilder.RowNameHolder Builder;

			public Func<DataRow, bool> SliceFilter;

			public Func<DataRow, bool> SelectedFilter;

			public Func<ChartPoint, string> LabelFormatter;

			public StackLabelContext()
			{
			}

			internal string FormatStackValueLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38906), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, AppConfig.GetInt(10960))));
			}

			/// <summary>
			/// The index passed is InstanceHolder1384's result for Points minus the value at key
			/// 10972.
			/// </summary>
			internal string FormatStackRemainderLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38927), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, InstanceHolder1384.Call(Points) - AppConfig.GetInt(10972))));
			}
		}

		/// <summary>
		/// Builds the four-slot stack label over its StackLabelContext's Points, so Context must be
		/// assigned first.
		/// </summary>
		private sealed class StackLabelBuilder
		{
			public IndexPair<int, int> Range;

			public SeriesBuilder.StackLabelContext Context;

			public StackLabelBuilder()
			{
			}

			internal string BuildStackLabel(ChartPoint d)
			{
				string text = ResourceStrings.GetString(38948);
				// Array size from key 10976 must exceed the slot indexes from keys 10980 to 10992.
				object[] array = ObjectArrayFactory.CreateObjectArray(AppConfig.GetInt(10976));
				array[AppConfig.GetInt(10980)] = InstanceHolder64.Call(d);
				array[AppConfig.GetInt(10984)] = StaticHolder019.Call(d);
				array[AppConfig.GetInt(10988)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder080.Call(Range));
				// The lookup index is InstanceHolder0832's result for Range minus the value at key
				// 10996.
				array[AppConfig.GetInt(10992)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Context.Points, InstanceHolder0832.Call(Range) - AppConfig.GetInt(10996)));
				return InstanceHolder1433.Invoke(text, array);
			}
		}

		private sealed class SeriesContext2
		{
			public string Text;

			public SeriesContext2()
			{
			}
		}

		/// <summary>
		/// Bar variant of the label context, with Builder typed as SeriesContext2 and lookup
		/// indexes from keys 11020 and 11032.
		/// </summary>
		private sealed class BarLabelContext
		{
			public int Index;

			public List<int> Points;

			public int Total;

			public SeriesBuilder.SeriesContext2 Builder;

			public Func<DataRow, bool> SliceFilter;

			public Func<DataRow, bool> SelectedFilter;

			public Func<ChartPoint, string> LabelFormatter;

			public BarLabelContext()
			{
			}

			internal string FormatBarValueLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38906), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, AppConfig.GetInt(11020))));
			}

			internal string FormatBarRemainderLabel(ChartPoint d)
			{
				// The index passed is InstanceHolder1384's result for Points minus the value at
				// key 11032.
				return SharedHolder074.Invoke(ResourceStrings.GetString(38927), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, InstanceHolder1384.Call(Points) - AppConfig.GetInt(11032))));
			}
		}

		/// <summary>
		/// Builds the four-slot bar label from its BarLabelContext's Points, using size and slot
		/// keys 11036 to 11052.
		/// </summary>
		private sealed class BarLabelBuilder
		{
			public IndexPair<int, int> Range;

			public SeriesBuilder.BarLabelContext Context;

			public BarLabelBuilder()
			{
			}

			internal string BuildBarLabel(ChartPoint d)
			{
				string text = ResourceStrings.GetString(38948);
				object[] array = ObjectArrayFactory.CreateObjectArray(AppConfig.GetInt(11036));
				array[AppConfig.GetInt(11040)] = InstanceHolder64.Call(d);
				array[AppConfig.GetInt(11044)] = StaticHolder019.Call(d);
				array[AppConfig.GetInt(11048)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder080.Call(Range));
				// The lookup index is InstanceHolder0832's result for Range minus the value at key
				// 11056.
				array[AppConfig.GetInt(11052)] = SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Context.Points, InstanceHolder0832.Call(Range) - AppConfig.GetInt(11056)));
				return InstanceHolder1433.Invoke(text, array);
			}
		}

		private sealed class BarNameHolder
		{
			public string Text;

			public BarNameHolder()
			{
			}
		}

		private sealed partial class BuildState2
		{
			/// <summary>
			/// Same field set as the other label contexts, with Builder typed as BarNameHolder.
			/// </summary>
			public int Index;

			public List<int> Points;

			public int Total;

			public SeriesBuilder.BarNameHolder Builder;

			public Func<DataRow, bool> SliceFilter;

			public Func<DataRow, bool> SelectedFilter;

			public Func<ChartPoint, string> LabelFormatter;

			public BuildState2()
			{
			}

			/// <summary>
			/// Uses format 38906 and Points at the fixed index from key 11080, the same pattern the
			/// other value labels follow with their own keys.
			/// </summary>
			internal string FormatColumnValueLabel(ChartPoint d)
			{
				return SharedHolder074.Invoke(ResourceStrings.GetString(38906), InstanceHolder64.Call(d), StaticHolder019.Call(d), SelfHolder134.Invoke(ResourceStrings.GetString(22107), InstanceHolder036.Call(Points, AppConfig.GetInt(11080))));
			}
		}
	}
}
