/*
 * Shows a localized countdown to an end time and signals when it reaches zero. The view holds the
 * text target, the format key and the optional end time. The mediator builds a CountDown with an
 * interval of 1 and formats the remaining time into the localized pattern on each tick. It
 * rebuilds the countdown when the view dispatches its end-changed signal, so a new EndOfCountDown
 * needs that signal to take effect after registration.
 */
using System;
using strange.extensions.mediation.impl;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Common
{
    public class FormattedCountDownTextUpdaterView : View
    {
        public SettableText SettableText;
        public string FormatPatternKey;
        /// <summary>
        /// Null means no countdown runs and the text is left as it is.
        /// </summary>
        public DateTime? EndOfCountDown;

        public readonly Signal CountDownCompleteSignal = new Signal();
        public readonly Signal EndOfCountDownChangedSignal = new Signal();
    }

    public class FormattedCountDownTextUpdaterViewMediator : Mediator
    {
        [Inject]
        public FormattedCountDownTextUpdaterView View { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        public override void OnRegister()
        {
            // Abbreviations are translated once at registration; later locale changes are not
            // picked up.
            DaysAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_DAYS_ABBR);
            HoursAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_HOURS_ABBR);
            MinutesAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_MINUTES_ABBR);
            SecondsAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_SECONDS_ABBR);

            View.EndOfCountDownChangedSignal.AddListener(HandleEndOfCountDownChange);

            SetupCountDown();
        }

        public override void OnRemove()
        {
            if (CountDown != null)
            {
                CountDown.CountdownIntervalSignal.RemoveListener(HandleCountdownInterval);
            }
            View.EndOfCountDownChangedSignal.RemoveListener(HandleEndOfCountDownChange);
            if (CountDown != null)
            {
                CountDown.Cancel();
            }
        }

        private void SetupCountDown()
        {
            // Without an end time nothing is created, and any earlier CountDown stays in the
            // field.
            if (!View.EndOfCountDown.HasValue)
            {
                return;
            }

            CountDown = new CountDown(View.EndOfCountDown.Value, 1f, RoutineRunner);
            CountDown.CountdownIntervalSignal.AddListener(HandleCountdownInterval);
            UpdateText(CountDown.TimeRemaining());
        }

        private void HandleCountdownInterval(TimeSpan timespan)
        {
            // A tick at zero or below does not update the text, so the last shown value stays
            // while the complete signal is dispatched.
            if (timespan.TotalSeconds > 0)
            {
                UpdateText(timespan);
            }
            else
            {
                View.CountDownCompleteSignal.Dispatch();
            }
        }

        private void HandleEndOfCountDownChange()
        {
            if (CountDown != null)
            {
                CountDown.Cancel();
            }

            SetupCountDown();
        }

        private void UpdateText(TimeSpan timeRemaining)
        {
            // The pattern is translated on first use and cached, so changing FormatPatternKey
            // afterwards has no effect.
            if (string.IsNullOrEmpty(FormatPattern))
            {
                FormatPattern = LocalizationMapper.TranslateString(View.FormatPatternKey);
            }

            // The pattern receives the formatted span as argument {0}.
            string textToDisplay = string.Format(FormatPattern, SimpleTimeSpanFormat(timeRemaining));
            View.SettableText.SetText(textToDisplay);
        }

        /// <summary>
        /// Uses the largest unit with at least one whole count plus the unit below it. With
        /// abbreviations d and h, 26 hours 30 minutes gives "1d 2h" and the minutes are dropped; 45
        /// seconds alone gives "45s".
        /// </summary>
        private string SimpleTimeSpanFormat(TimeSpan timespan)
        {
            if (timespan.TotalDays >= 1)
            {
                return string.Format(TWO_PART_TIMESPAN_FORMAT, timespan.Days, DaysAbbreviation, timespan.Hours, HoursAbbreviation);
            }

            if (timespan.TotalHours >= 1)
            {
                return string.Format(TWO_PART_TIMESPAN_FORMAT, timespan.Hours, HoursAbbreviation, timespan.Minutes, MinutesAbbreviation);
            }

            if (timespan.TotalMinutes >= 1)
            {
                return string.Format(TWO_PART_TIMESPAN_FORMAT, timespan.Minutes, MinutesAbbreviation, timespan.Seconds, SecondsAbbreviation);
            }

            return string.Format(ONE_PART_TIMESPAN_FORMAT, timespan.Seconds, SecondsAbbreviation);
        }

        #region Impl

        public const string LOC_TIMESPAN_DAYS_ABBR = "TIMESPAN_DAYS_ABBR";
        public const string LOC_TIMESPAN_HOURS_ABBR = "TIMESPAN_HOURS_ABBR";
        public const string LOC_TIMESPAN_MINUTES_ABBR = "TIMESPAN_MINUTES_ABBR";
        public const string LOC_TIMESPAN_SECONDS_ABBR = "TIMESPAN_SECONDS_ABBR";

        public const string ONE_PART_TIMESPAN_FORMAT = "{0}{1}";
        public const string TWO_PART_TIMESPAN_FORMAT = "{0}{1} {2}{3}";

        /// <summary>
        /// Current countdown; after the end time is cleared this may still hold a cancelled
        /// instance.
        /// </summary>
        private CountDown CountDown;
        private string FormatPattern;
        private string DaysAbbreviation;
        private string HoursAbbreviation;
        private string MinutesAbbreviation;
        private string SecondsAbbreviation;

        #endregion
    }
}
