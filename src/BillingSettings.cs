/*
 * Holds one set of billing and layout values as plain private fields behind get/set pairs, and
 * nothing is checked or derived when a value is set. All defaults come from the constructor, so a
 * new instance starts with a night-time date window, an empty line-item list, fixed layout sizes
 * and three amounts of 100, while the four flags stay false.
 */
using System;
using System.Collections.Generic;

internal sealed class BillingSettings
{
	public BillingSettings()
	{
		DateTime date = ReleaseDates.ReleaseDate;
		// The window starts at 21:00 on the release date and ends at 06:00 the next day, using the
		// hour and minute passed to WithHourMinute. For a release date of day D, it covers the
		// night of D into D+1.
		SetDateRange(new TimeWindow(DateTimeExtensions.WithHourMinute(date, 21, 0), DateTimeExtensions.WithHourMinute(date.AddDays(1.0), 6, 0)));
		// Starts as an empty list rather than null, so code that calls GetLineItems on a new
		// instance can enumerate the result straight away.
		SetLineItems(new List<SavedFileInfo>());
		SetHeaderHeight(40f);
		SetRowHeight(20f);
		SetPadding(8f);
		SetThreshold(100M);
		SetLimitAmount(100M);
		SetRateAmount(100M);
	}
	
	public float GetHeaderHeight()
	{
		return headerHeight;
	}
	
	public void SetHeaderHeight(float value)
	{
		headerHeight = value;
	}
	
	public float GetRowHeight()
	{
		return rowHeight;
	}
	
	public void SetRowHeight(float value)
	{
		rowHeight = value;
	}
	
	public float GetPadding()
	{
		return padding;
	}
	
	public void SetPadding(float value)
	{
		padding = value;
	}
	
	public bool IsActive()
	{
		return active;
	}
	
	public void SetActive(bool value)
	{
		active = value;
	}
	
	public decimal GetLimitAmount()
	{
		return limitAmount;
	}
	
	public void SetLimitAmount(decimal value)
	{
		limitAmount = value;
	}
	
	public TimeWindow GetDateRange()
	{
		return dateRange;
	}
	
	public void SetDateRange(TimeWindow value)
	{
		dateRange = value;
	}
	
	public bool IsEnabled()
	{
		return enabled;
	}
	
	public void SetEnabled(bool value)
	{
		enabled = value;
	}
	
	public bool IsDefault()
	{
		return isDefault;
	}
	
	public void SetDefault(bool value)
	{
		isDefault = value;
	}
	
	public decimal GetRateAmount()
	{
		return rateAmount;
	}
	
	public void SetRateAmount(decimal value)
	{
		rateAmount = value;
	}
	
	public bool IsApplied()
	{
		return applied;
	}
	
	public void SetApplied(bool value)
	{
		applied = value;
	}
	
	public decimal GetThreshold()
	{
		return threshold;
	}
	
	public void SetThreshold(decimal value)
	{
		threshold = value;
	}
	
	public List<SavedFileInfo> GetLineItems()
	{
		return lineItems;
	}
	
	public void SetLineItems(List<SavedFileInfo> value)
	{
		lineItems = value;
	}
	
	private float headerHeight;
	
	private float rowHeight;
	
	private float padding;
	
	private bool active;
	
	private decimal limitAmount;
	
	private TimeWindow dateRange;
	
	private bool enabled;
	
	private bool isDefault;
	
	private decimal rateAmount;
	
	private bool applied;
	
	private decimal threshold;
	
	private List<SavedFileInfo> lineItems;
}
