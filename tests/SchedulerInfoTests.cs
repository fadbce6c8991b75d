/*
 * Checks that Validate turns the string keys into numeric schedule fields, upper-cases the keys,
 * and falls back to defaults on unknown or out-of-range values.
 */
using Rendavan.Util;
using Xunit;

public class SchedulerInfoTests
{
	[Fact]
	public void ValidateFillsWeeklySchedule()
	{
		SchedulerInfo info = new SchedulerInfo();
		info.EnabledKey = "yes";
		info.TypeOfUpdatesKey = "recommended";
		info.FrequencyKey = "weekly";
		info.RunOnKey = "Tuesday";
		info.RunAtKey = "7";
		// One notify string carries both the mode and the reboot flag; Validate splits them into
		// NotifyOptions and IncludReboot.
		info.NotifyOptionsKey = "download -INCLUDEREBOOT";
		info.Validate();

		Assert.True(info.Enabled);
		Assert.Equal(1, info.TypeOfUpdates);
		Assert.Equal(0, info.Frequency);
		Assert.Equal(2, info.RunOn);
		Assert.Equal("7:00", info.RunAt);
		Assert.Equal(2, info.NotifyOptions);
		Assert.True(info.IncludReboot);
		Assert.Equal("YES", info.EnabledKey);
		Assert.Equal("WEEKLY", info.FrequencyKey);
		Assert.Equal("TUESDAY", info.RunOnKey);
		Assert.Equal("DOWNLOAD -INCLUDEREBOOT", info.NotifyOptionsKey);
	}

	[Fact]
	public void ValidateFallsBackOnBadMonthlyValues()
	{
		SchedulerInfo info = new SchedulerInfo();
		info.EnabledKey = "maybe";
		info.TypeOfUpdatesKey = "all";
		info.FrequencyKey = "MONTHLY";
		// Day 29 and hour 25 are expected to be rejected, resetting RunOn and RunOnKey to 1 and
		// RunAt to midnight.
		info.RunOnKey = "29";
		info.RunAtKey = "25";
		info.NotifyOptionsKey = "SOMETIMES";
		info.Validate();

		Assert.False(info.Enabled);
		Assert.Equal(2, info.TypeOfUpdates);
		Assert.Equal(1, info.Frequency);
		Assert.Equal(1, info.RunOn);
		Assert.Equal("0:00", info.RunAt);
		Assert.Equal(1, info.NotifyOptions);
		Assert.False(info.IncludReboot);
		Assert.Equal("MONTHLY", info.FrequencyKey);
		Assert.Equal("1", info.RunOnKey);
	}
}
