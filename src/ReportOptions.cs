/*
 * Holds report and display settings and gives each one a default when constructed. The getters
 * return the stored objects themselves, so a change made by one caller, such as a margin on the
 * layout, is seen by every other holder of this instance. The alias methods at the end read the
 * same fields under other names. GetDisplayName, and OwnerName, which forwards to it, throw
 * instead of returning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SOLMERENRoster;

/// <summary>
/// Export settings with defaults. The constructor sets every field, so no object-valued getter
/// returns null on a fresh instance. Layout, row styles, column labels, attributes and chart
/// setup have private setters: callers change their contents but never replace them.
/// </summary>
internal sealed class ReportOptions : DataRepository
{
	/// <summary>
	/// Created once in the constructor and handed out by GetLayout and its three aliases, so all
	/// four return one object.
	/// </summary>
	private PageSettings2 layout;

	private Color primaryColor;

	private Color secondaryColor;

	private Color accentColor;

	private int rowHeight;

	private int headerHeight;

	private int gapSize;

	private int pixelsPerHour;

	private int maxItems;

	private ReportRequest pageSetup;

	private int timeout;

	private SmtpOptions smtpOptions;

	/// <summary>
	/// Keyed by an int; the constructor fills keys 0 to 19, once each.
	/// </summary>
	private Dictionary<int, ProgressState> rowStyles;

	/// <summary>
	/// Holds six slots after construction, all null until a caller sets one.
	/// </summary>
	private List<string> columnLabels;

	private TimeWindow workingHours;

	private IAttributes attributes;

	private TimeWindow reportHours;

	private BillingSettings chartSetup;

	private int minuteInterval;

	public ReportOptions()
	{
		SetPrimaryColor(PaletteColors.AntiqueTint);
		SetSecondaryColor(PaletteColors.TurquoiseTint);
		SetAccentColor(PaletteColors.LightGreenTint);
		SetRowHeight(240);
		SetHeaderHeight(300);
		SetPixelsPerHour(25);
		SetMaxItems(20);
		SetGapSize(1);
		// The alias comment below reads this value as minutes, so 480 allows an 8-hour shift.
		SetTimeout(480);
		SetPageSetup(new ReportRequest());
		SetSmtpOptions(new SmtpOptions());
		SetLayout(new PageSettings2());
		SetAttributes(new IAttributes());
		// The dictionary must be set before the Add calls below, which would otherwise hit null.
		// Dictionary.Add throws on a repeated key, so each key may be added only once here.
		SetRowStyles(new Dictionary<int, ProgressState>());
		GetRowStyles().Add(2, new ProgressState(5f));
		GetRowStyles().Add(3, new ProgressState(1f));
		GetRowStyles().Add(4, new ProgressState(1f));
		GetRowStyles().Add(0, new ProgressState(10f));
		GetRowStyles().Add(5, new ProgressState(20f));
		GetRowStyles().Add(11, new ProgressState(20f));
		GetRowStyles().Add(12, new ProgressState(10f, true));
		GetRowStyles().Add(13, new ProgressState(10f, true));
		GetRowStyles().Add(14, new ProgressState(10f, true));
		GetRowStyles().Add(16, new ProgressState(5f, true));
		GetRowStyles().Add(17, new ProgressState(5f));
		GetRowStyles().Add(18, new ProgressState(5f));
		GetRowStyles().Add(19, new ProgressState(10f, true));
		GetRowStyles().Add(6, new ProgressState(5f));
		GetRowStyles().Add(9, new ProgressState(5f));
		GetRowStyles().Add(10, new ProgressState(10f));
		GetRowStyles().Add(7, new ProgressState(10f));
		GetRowStyles().Add(8, new ProgressState(5f));
		GetRowStyles().Add(15, new ProgressState(10f, true));
		SetColumnLabels(new List<string>());
		// i runs from 0 to 5 inclusive, adding six null entries, so indexes 0 to 5 can be assigned
		// without Add.
		for (int i = 0; i <= 5; i++)
		{
			GetColumnLabels().Add(null);
		}
		// These margin calls need the layout set above to exist already.
		GetLayout().SetMarginTop(30);
		GetLayout().SetMarginBottom(30);
		GetLayout().SetMarginLeft(80);
		GetLayout().SetMarginRight(30);
		// Both windows sit on ReleaseDates.ReleaseDate. The report hours run from 8:00 to 23:00,
		// and the working hours from 8:00 to 23:59 through the constructor that takes hours and
		// minutes.
		SetReportHours(new TimeWindow(DateTimeExtensions.WithHourMinute(ReleaseDates.ReleaseDate, 8, 0), DateTimeExtensions.WithHourMinute(ReleaseDates.ReleaseDate, 23, 0)));
		SetWorkingHours(new TimeWindow(ReleaseDates.ReleaseDate, 8, 0, 23, 59));
		SetChartSetup(new BillingSettings());
		SetMinuteInterval(15);
	}

	public PageSettings2 GetLayout()
	{
		return layout;
	}

	private void SetLayout(PageSettings2 value)
	{
		layout = value;
	}

	public Color GetPrimaryColor()
	{
		return primaryColor;
	}

	public void SetPrimaryColor(Color value)
	{
		primaryColor = value;
	}

	public Color GetSecondaryColor()
	{
		return secondaryColor;
	}

	public void SetSecondaryColor(Color value)
	{
		secondaryColor = value;
	}

	public Color GetAccentColor()
	{
		return accentColor;
	}

	public void SetAccentColor(Color value)
	{
		accentColor = value;
	}

	public int GetRowHeight()
	{
		return rowHeight;
	}

	public void SetRowHeight(int value)
	{
		rowHeight = value;
	}

	public int GetHeaderHeight()
	{
		return headerHeight;
	}

	public void SetHeaderHeight(int value)
	{
		headerHeight = value;
	}

	public int GetGapSize()
	{
		return gapSize;
	}

	public void SetGapSize(int value)
	{
		gapSize = value;
	}

	public int GetPixelsPerHour()
	{
		return pixelsPerHour;
	}

	public void SetPixelsPerHour(int value)
	{
		pixelsPerHour = value;
	}

	public int GetMaxItems()
	{
		return maxItems;
	}

	public void SetMaxItems(int value)
	{
		maxItems = value;
	}

	public ReportRequest GetPageSetup()
	{
		return pageSetup;
	}

	public void SetPageSetup(ReportRequest value)
	{
		pageSetup = value;
	}

	public int GetTimeout()
	{
		return timeout;
	}

	public void SetTimeout(int value)
	{
		timeout = value;
	}

	public SmtpOptions GetSmtpOptions()
	{
		return smtpOptions;
	}

	public void SetSmtpOptions(SmtpOptions value)
	{
		smtpOptions = value;
	}

	public Dictionary<int, ProgressState> GetRowStyles()
	{
		return rowStyles;
	}

	private void SetRowStyles(Dictionary<int, ProgressState> value)
	{
		rowStyles = value;
	}

	public List<string> GetColumnLabels()
	{
		return columnLabels;
	}

	private void SetColumnLabels(List<string> value)
	{
		columnLabels = value;
	}

	public TimeWindow GetWorkingHours()
	{
		return workingHours;
	}

	public void SetWorkingHours(TimeWindow value)
	{
		workingHours = value;
	}

	public IAttributes GetAttributes()
	{
		return attributes;
	}

	private void SetAttributes(IAttributes value)
	{
		attributes = value;
	}

	public TimeWindow GetReportHours()
	{
		return reportHours;
	}

	public void SetReportHours(TimeWindow value)
	{
		reportHours = value;
	}

	public BillingSettings GetChartSetup()
	{
		return chartSetup;
	}

	private void SetChartSetup(BillingSettings value)
	{
		chartSetup = value;
	}

	public int GetMinuteInterval()
	{
		return minuteInterval;
	}

	public void SetMinuteInterval(int value)
	{
		minuteInterval = value;
	}

	// The callers' other names for the settings above. The layout's scale and duplex are the gap in
	// minutes and the switch of the back-to-back check; the minute interval is that of the time
	// pickers; the working hours are an employee's default day window and the report hours the
	// board's span.
	public PageSettings2 GetPageSettings() { return GetLayout(); }
	public PageSettings2 GetWarningSettings() { return GetLayout(); }
	public PageSettings2 GetShiftRules() { return GetLayout(); }
	/// <summary>
	/// GetReportRequest and GetReportDefaults return the same ReportRequest as GetPageSetup, so
	/// after SetPageSetup all three give the new object.
	/// </summary>
	public ReportRequest GetReportRequest() { return GetPageSetup(); }
	public ReportRequest GetReportDefaults() { return GetPageSetup(); }
	public int GetMaxShiftMinutes() { return GetTimeout(); }
	public SmtpOptions GetSender() { return GetSmtpOptions(); }
	/// <summary>
	/// The four name getters share one list, so an entry set through one of them is read by the
	/// others at the same index.
	/// </summary>
	public List<string> GetNames() { return GetColumnLabels(); }
	public List<string> GetModeNames() { return GetColumnLabels(); }
	public List<string> GetPageNames() { return GetColumnLabels(); }
	public List<string> GetPositionNames() { return GetColumnLabels(); }
	public TimeWindow GetDefaultWindow() { return GetWorkingHours(); }
	public TimeWindow GetTimeWindow() { return GetReportHours(); }
	public int GetTimeInterval() { return GetMinuteInterval(); }
	public int GetTimeStepMinutes() { return GetMinuteInterval(); }

	/// <summary>
	/// No setting of this version turns the date-only mode on: the shift editor's date picker
	/// always shows the time too.
	/// </summary>
	public bool IsDateOnly() { return false; }

	/// <summary>
	/// Forwards to GetDisplayName, so it throws as well.
	/// </summary>
	public string OwnerName() { return GetDisplayName(); }

	/// <summary>
	/// Always throws InvalidOperationException with a resource message and never returns a name.
	/// </summary>
	public string GetDisplayName()
	{
		throw new InvalidOperationException(ResourceStrings.grv(2000305699));
	}
}
