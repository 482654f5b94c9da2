/*
 * Converts HorizontalAlign values to and from display names held in resource strings, so a
 * TypeDescriptor user such as a property grid shows and accepts those names.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using SOLMERENRoster;
using SOLMERENRoster.Tools.Exporter.HtmlExporter;

internal sealed class HorizontalAlignConverter : EnumConverter
{
	/// <summary>
	/// ConvertTo indexes this array by numeric value. Its order matches the checks in ConvertFrom:
	/// NotSet, Left, Center, Right, Justify.
	/// </summary>
	private static string[] alignNames = new string[5]
	{
		ResourceStrings.grv(2000300723),
		ResourceStrings.grv(2000300732),
		ResourceStrings.grv(2000300715),
		ResourceStrings.grv(2000300756),
		ResourceStrings.grv(2000300736)
	};

	public HorizontalAlignConverter()
		: base(typeof(HorizontalAlign))
	{
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		if (sourceType == typeof(string))
		{
			return true;
		}
		return base.CanConvertFrom(context, sourceType);
	}

	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// A null value yields null rather than an enum value.
		if (value == null)
		{
			return null;
		}
		if (value is string text)
		{
			text = text.Trim();
			// Input is trimmed first, so an empty or all-space string means NotSet.
			if (text.Length == 0)
			{
				return HorizontalAlign.NotSet;
			}
			if (text == ResourceStrings.grv(2000300723))
			{
				return HorizontalAlign.NotSet;
			}
			if (text == ResourceStrings.grv(2000300732))
			{
				return HorizontalAlign.Left;
			}
			if (text == ResourceStrings.grv(2000300715))
			{
				return HorizontalAlign.Center;
			}
			if (text == ResourceStrings.grv(2000300756))
			{
				return HorizontalAlign.Right;
			}
			if (text == ResourceStrings.grv(2000300736))
			{
				return HorizontalAlign.Justify;
			}
		}
		// Strings that match none of the names, and values that are not strings, go to the base
		// EnumConverter.
		return base.ConvertFrom(context, culture, value);
	}

	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			return true;
		}
		return base.CanConvertTo(context, destinationType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		// Values up to 4 index alignNames. Larger values and other target types go to the base
		// converter.
		if (destinationType == typeof(string) && (int)value <= 4)
		{
			return alignNames[(int)value];
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
