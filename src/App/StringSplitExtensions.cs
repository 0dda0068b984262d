/*
 * Provides a string-splitting extension that splits on a single string separator, and a page view
 * model whose name comes from a string resource.
 */
using App;
using System;
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json;

namespace App
{
	public static class StringSplitExtensions
	{
		public static string[] SplitOn(this string value, string separator)
		{
			string source = value;
			// The array length, the separator's slot and the split options all come from AppConfig
			// integers, so the configured values decide where the separator lands.
			string[] separators = StringArrayFactory.CreateStringArray(AppConfig.ReadInt(3080));
			separators[AppConfig.ReadInt(3084)] = separator;
			return InstanceHolder1043.Split(source, separators, (System.StringSplitOptions)AppConfig.ReadInt(3088));
		}
	}
	public sealed class NameProvider : ChartBuilderBase, IPageViewModel
	{
		public NameProvider()
		{
		}
		public string Name
		{
			get
			{
				return ResourceStrings.GetString(12352);
			}
		}
	}
}
