/*
 * Snaps the minutes of attached DateTimePicker controls to a fixed step. Attach stores per-picker
 * state in a static dictionary and hooks ValueChanged. Each change is rounded by GetSteppedTime
 * and written back to the picker. The caller's handler is called only when the stepped value
 * differs from the last one. The step is a single static field, so the latest Attach call sets it
 * for every picker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// Utility class that keeps the minutes of a DateTimePicker on a fixed step.
internal sealed class DateTimeStepper
{
    private static Dictionary<DateTimePicker, PickerState> store;
    private static int interval;

    static DateTimeStepper()
    {
        store = new Dictionary<DateTimePicker, PickerState>();
    }

    /// Makes the DateTimePicker step its minutes by the given interval.
    public static void Attach(DateTimePicker dateTimePicker, bool allowRoundUp, EventHandler triggered, int min)
    {
        PickerState target = new PickerState();
        target.SetAllowRoundUp(allowRoundUp);
        target.SetLastValue(dateTimePicker.Value.Date);
        target.SetChangedHandler(triggered);

        store[dateTimePicker] = target;
        dateTimePicker.ValueChanged += new EventHandler(OnPickerValueChanged);
        // min must be above zero, because GetSteppedTime takes the minute modulo this value.
        interval = min;
    }

    private static void OnPickerValueChanged(object sender, EventArgs e)
    {
        DateTimePicker picker = (DateTimePicker)sender;
        PickerState target = store[picker];
        DateTime newTime = GetSteppedTime(picker);
        // Writing the stepped value raises ValueChanged again. The nested call finds an aligned
        // minute, stores it as the last value and calls the handler. The outer call then sees no
        // difference, so the handler runs once.
        picker.Value = newTime;

        bool changed = false;
        if (target.GetLastValue() != newTime)
        {
            target.SetLastValue(newTime);
            changed = true;
        }

        if (changed && target.GetChangedHandler() != null)
        {
            target.GetChangedHandler().Invoke(picker, EventArgs.Empty);
        }
    }

    private static DateTime GetSteppedTime(DateTimePicker dateTimePicker)
    {
        int round_down = 0, hour = dateTimePicker.Value.Hour;
        PickerState target = store[dateTimePicker];

        // Aligned minutes pass through unchanged. So does 23:59 when rounding up is off, because
        // that is the value the step clamps to at the end of the day.
        if (dateTimePicker.Value.Minute % interval == 0 ||
            (!target.GetAllowRoundUp() && dateTimePicker.Value.Hour == 23 && dateTimePicker.Value.Minute == 59))
        {
            return dateTimePicker.Value;
        }

        var fixedDate = target.GetLastValue();

        // A one-minute rise means a spin-up click. With step 15 and last value 10:15, 10:16
        // becomes 10:30. From 10:45 the minute wraps to 0 in the same hour, or becomes 59 at hour
        // 23 when rounding up is off.
        if (dateTimePicker.Value.Minute - fixedDate.Minute == 1)
        {
            round_down = fixedDate.Minute + interval;
            if (round_down == 60)
                round_down = hour == 23 && !target.GetAllowRoundUp() ? 59 : 0;
        }
        else if (dateTimePicker.Value.Minute - fixedDate.Minute == -1 || (fixedDate.Minute == 0 && dateTimePicker.Value.Minute == 59))
        {
            // A spin-down click. From 10:15, 10:14 becomes 10:00. A change from minute 0 to 59
            // gives 45 with step 15, or 59 at hour 23.
            round_down = dateTimePicker.Value.Minute == 59 ? (hour == 23 ? 59 : 60 - interval) : fixedDate.Minute == 59 ? 60 - interval : fixedDate.Minute - interval;
        }
        else
        {
            // Other changes, such as a typed minute, round to the nearest step. With step 15, 37
            // gives 2.47, rounded to 2, so 30. 53 gives 60, which becomes 0 in the same hour.
            // Math.Round rounds halves to even.
            round_down = (int)(Math.Round((float)dateTimePicker.Value.Minute / interval)) * interval;
            if (round_down == 60)
                round_down = 0;
        }

        if (hour == 24)
        {
            if (target.GetAllowRoundUp())
                hour = round_down = 0;
            else
            {
                hour = 23;
                round_down = 59;
            }
        }
        else if (hour == -1)
        {
            hour = round_down = 0;
        }

        return new DateTime(dateTimePicker.Value.Year, dateTimePicker.Value.Month, dateTimePicker.Value.Day, hour, round_down, 0);
    }

    private sealed class PickerState
    {
        private DateTime lastValue;
        private bool allowRoundUp;
        private EventHandler changedHandler;

        /// Previous value of DateTimePicker.
        public DateTime GetLastValue()
        {
            return lastValue;
        }

        public void SetLastValue(DateTime value)
        {
            lastValue = value;
        }

        /// Round-up option.
        public bool GetAllowRoundUp()
        {
            return allowRoundUp;
        }

        public void SetAllowRoundUp(bool value)
        {
            allowRoundUp = value;
        }

        /// Handler passed to Attach.
        public EventHandler GetChangedHandler()
        {
            return changedHandler;
        }

        public void SetChangedHandler(EventHandler value)
        {
            changedHandler = value;
        }
    }
}
