/*
 * Counts the working minutes between an open and a close timestamp, using service hours, a daily
 * break and a working weekday range read from settings. CalcOpenTime reloads those settings into
 * the instance fields on each call, before it uses the helpers that read them. It moves both
 * timestamps into working time with AdjustTimeBusiness. BusinessDays then counts the whole working
 * days strictly between their dates, and the first-day, last-day or same-day helpers add the
 * partial days. Each method logs through LogAndCheck and, on an exception, hands it to
 * cErrorHandling and returns a neutral value instead of throwing.
 */
using System;
using System.Diagnostics;
using KBaseCommonCodes;
using bs365;
using Microsoft.CSharp;
using Microsoft.VisualBasic;


namespace LORDEVOCommonCodes
{
    public class cCalculateOpenTime
    {
        /// <summary>
        /// Service hours and break, read from settings as dates; most methods use only their time
        /// of day, but BreakHours and the per-day length in CalcOpenTime subtract whole values.
        /// </summary>
        public DateTime dteServiceStart;
        public DateTime dteServiceEnd;
        public DateTime dteBreakStart;
        public DateTime dteBreakEnd;

        /// <summary>
        /// Working weekday range from settings, as the settings' day indexes where Monday is 0 and
        /// Sunday is 6, one less than Weekday.
        /// </summary>
        int intDayService;
        /// <summary>
        /// Inclusive last working weekday, on the same zero-based scale as intDayService; with 0
        /// and 4 a week has five working days.
        /// </summary>
        int intDayServiceEnd;
        /// <summary>
        /// Counts working days strictly between two dates, excluding both ends, and expects both
        /// dates to fall on working days as AdjustTimeBusiness leaves them. It starts from the raw
        /// count of days in between and, when the span may cross non-working days, rebuilds the
        /// count from whole weeks plus the leftover days at each end.
        /// </summary>
        public int BusinessDays(DateTime dteStartDate, DateTime dteEndDate)
        {
            if (!cCommonFunctions.LogAndCheck("BusinessDays", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return 0;
            try
            {
                int intBusinessDay = 0;
                int intFullDays = 0;
                int intEdays = 0;
                int intSdays = 0;

                // Same date: no whole day lies between them, and CalcOpenTime takes its same-day
                // path in that case anyway.
                if (dteStartDate == dteEndDate)
                {
                    return 0;
                }

                // Weekday numbers run from Monday 1 to Sunday 7, one above the settings' indexes,
                // hence the +1 in the comparisons below.
                intSdays = Weekday(dteStartDate, DayOfWeek.Monday);
                intEdays = Weekday(dteEndDate, DayOfWeek.Monday);

                // Working days per week, e.g. Monday 0 to Friday 4 gives 5.
                intFullDays = intDayServiceEnd - intDayService + 1;
                // Days strictly between the two dates: Monday to Wednesday gives 2 - 1 = 1.
                intBusinessDay = dteEndDate.Date.Subtract(dteStartDate).Days - 1;

                // End falls later in the same week and the gap is no longer than a working week,
                // so every day in between is taken as a working day: Monday to Wednesday stays 1.
                if (intEdays > intSdays & intBusinessDay <= intFullDays)
                {
                    // all days are full days but the last day is close to the start
                }
                else
                {
                    // Reached when the end weekday is not after the start weekday, or when the gap
                    // exceeds a working week.
                    if (intBusinessDay < 7)
                    {
                        if (intSdays > intEdays)
                        {
                            // Span wraps over a weekend: working days left after the start in its
                            // week plus working days before the end in the next week. With Monday
                            // to Friday, Thursday (4) to the next Tuesday (2) gives (5 - 4) + (2 -
                            // 1) = 2, Friday and Monday.
                            intBusinessDay = ((intDayServiceEnd + 1 - intSdays) + (intEdays - (intDayService + 1)));
                        }
                        else
                        {
                            // Same weekday a week apart: Wednesday to the next Wednesday gives 5 +
                            // 3 - 3 - 1 = 4, Thursday to Tuesday.
                            intBusinessDay = intFullDays + intSdays - intEdays - 1;
                        }
                    }
                    else
                    {
                        // Whole weeks left after removing the rest of the start week and the days
                        // of the end week; Convert.ToInt32 rounds the quotient to the nearest
                        // integer, halves to even. Monday to Monday two weeks later: 13 days
                        // between, (13 - 6 - 1) / 7 rounds to 1.
                        intBusinessDay = Convert.ToInt32(Math.Abs((intBusinessDay - (7 - intSdays) - intEdays) / 7d));
                        // Turns whole weeks into working days: 1 × 5 = 5 in the Monday example.
                        intBusinessDay *= intFullDays;
                        if (intSdays > intEdays)
                        {
                            // Adds the partial weeks at both ends when the span wraps, as in the
                            // short-span case.
                            intBusinessDay = intBusinessDay + (intDayServiceEnd + 1 - intSdays) + (intEdays - (intDayService + 1));
                        }
                        else
                        {
                            // Zero whole weeks with the end weekday not before the start weekday.
                            if (intBusinessDay == 0)
                            {
                                intBusinessDay = intBusinessDay + intEdays - intSdays + intFullDays - 1;
                            }
                            else
                            {
                                // Adds the start week's remaining working days and the end week's
                                // leading ones: the Monday example gives 5 + (5 - 1) + (1 - 1) =
                                // 9, Tuesday to Friday plus the full week between.
                                intBusinessDay = intBusinessDay + (intDayServiceEnd + 1 - intSdays) + (intEdays - (intDayService + 1));
                            }
                        }
                    }
                }
                return intBusinessDay;
            }
            catch(Exception e)
            {
                // On error 0 working days are returned, so CalcOpenTime then counts only the first
                // and last day.
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return 0;
            }
        }
        /// <summary>
        /// Hours from service start to the given time on the closing day, rounded to two decimals
        /// and boxed as a double, or null on error. The full break is subtracted once the time is
        /// past break start: with service 08:00 and break 12:00 to 13:00, 15:30 gives 7.5 - 1 =
        /// 6.5.
        /// </summary>
        public object LastDayHoursOpen(DateTime dteDateTime)
        {
            if (!cCommonFunctions.LogAndCheck("LastDayHoursOpen", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return null;
            try
            {
                // Seconds are dropped, so only hours and minutes count.
                TimeSpan t = new TimeSpan(dteDateTime.Hour, dteDateTime.Minute, 0);
                if (t > dteBreakStart.TimeOfDay)
                {
                    return Math.Round(((TimeSpan)(t - dteServiceStart.TimeOfDay)).TotalHours - Convert.ToDouble(BreakHours()), 2);
                }
                else return Math.Round(((TimeSpan)(t - dteServiceStart.TimeOfDay)).TotalHours, 2);
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return null;
            }
        }
        public object SameDayHoursOpen(DateTime dteStartTime, DateTime dteEndTime)
        {
            if (!cCommonFunctions.LogAndCheck("SameDayHoursOpen", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return null;
            try
            {
                TimeSpan tStart = new TimeSpan(dteStartTime.Hour, dteStartTime.Minute, 0);
                TimeSpan tEnd = new TimeSpan(dteEndTime.Hour, dteEndTime.Minute, 0);

                if (tEnd >= dteBreakEnd.TimeOfDay && tStart <= dteBreakStart.TimeOfDay)
                {
                    return Math.Round((tEnd - tStart).TotalHours - Convert.ToDouble(BreakHours()),2);
                }
                else return Math.Round((tEnd - tStart).TotalHours, 2);
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return null;
            }
        }
        /// <summary>
        /// Hours from the given time to service end on the opening day, minus the break when the
        /// time is before break start: 10:00 with service end 17:00 gives 7 - 1 = 6. Boxed double
        /// rounded to two decimals, null on error.
        /// </summary>
        public object FirstDayHoursOpen(DateTime dteDateTime)
        {
            if (!cCommonFunctions.LogAndCheck("FirstDayHoursOpen", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return null;
            try
            {
                TimeSpan t = new TimeSpan(dteDateTime.Hour, dteDateTime.Minute, 0);
                if (t < dteBreakStart.TimeOfDay) return Math.Round(((TimeSpan)(dteServiceEnd.TimeOfDay - t)).TotalHours - Convert.ToDouble(BreakHours()), 2);
                else return Math.Round(((TimeSpan)(dteServiceEnd.TimeOfDay - t)).TotalHours, 2);
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return null;
            }
        }

        /// <summary>
        /// Moves a timestamp into working time. Times before service start or after service end are
        /// clamped to that edge of the same day, and a time inside the break moves to break end. A
        /// non-working weekday rolls forward to a working day at service start. Returns the current
        /// time if logging refuses or an error occurs.
        /// </summary>
        public DateTime AdjustTimeBusiness(DateTime dteTime)
        {
            if (!cCommonFunctions.LogAndCheck("AdjustTimeBusiness", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return DateAndTime.Now;
            try
            {
                TimeSpan t = new TimeSpan(dteTime.Hour, dteTime.Minute, 0);
                DateTime dteHour;
                int intDay;
                if (t < dteServiceStart.TimeOfDay)
                {
                    dteHour = new DateTime(dteTime.Year, dteTime.Month, dteTime.Day, dteServiceStart.Hour, dteServiceStart.Minute, 0);
                }
                else if (t > dteServiceEnd.TimeOfDay)
                {
                    // Clamping to service end makes that day contribute zero hours when it is the
                    // opening day.
                    dteHour = new DateTime(dteTime.Year, dteTime.Month, dteTime.Day, dteServiceEnd.Hour, dteServiceEnd.Minute, 0);
                }
                else dteHour = dteTime;
                t = new TimeSpan(dteHour.Hour, dteHour.Minute, 0);
                // Both break edges count as inside, so 12:00 and 13:00 both become 13:00.
                if (t >= dteBreakStart.TimeOfDay && t <= dteBreakEnd.TimeOfDay)
                {
                    dteHour = new DateTime(dteHour.Year, dteHour.Month, dteHour.Day, dteBreakEnd.Hour, dteBreakEnd.Minute, 0);
                }
                intDay = Weekday(dteHour, DayOfWeek.Monday);
                // Past the last working day: adding 8 - intDay days reaches the next Monday, e.g.
                // Saturday (6) moves 2 days.
                if (intDay > intDayServiceEnd + 1)
                {
                    dteTime = dteTime.AddDays(8 - intDay);
                    dteHour = new DateTime(dteTime.Year, dteTime.Month, dteTime.Day, dteServiceStart.Hour, dteServiceStart.Minute, 0);
                }
                else if (intDay < intDayService + 1)
                {
                    // Before the first working day: moves forward to it, e.g. Monday (1) with a
                    // Tuesday start (index 1) moves 2 - 1 = 1 day.
                    dteTime = dteTime.AddDays(intDayService + 1 - intDay);
                    dteHour = new DateTime(dteTime.Year, dteTime.Month, dteTime.Day, dteServiceStart.Hour, dteServiceStart.Minute, 0);
                }
                return dteHour;
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return DateAndTime.Now;
            }
        }
        /// <summary>
        /// Break length in hours as a boxed double, null on error; it subtracts whole DateTime
        /// values, so date parts from the settings count as well as times.
        /// </summary>
        public object BreakHours()
        {
            if (!cCommonFunctions.LogAndCheck("BreakHours", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return null;
            try
            {
                return (dteBreakEnd-dteBreakStart).TotalHours;
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return null;
            }
        }
        /// <summary>
        /// Midnight of the given date, so BusinessDays and CalcOpenTime compare calendar days only.
        /// </summary>
        public DateTime GetDateOnly(DateTime dteDateTime)
        {
            if (!cCommonFunctions.LogAndCheck("GetDateOnly", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return DateAndTime.Now;
            try
            {
                return new DateTime(dteDateTime.Year, dteDateTime.Month, dteDateTime.Day);
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return DateAndTime.Now;
            }
        }
        /// <summary>
        /// Position of a date in a week beginning at startDay, from 1 to 7: with Monday, Sunday
        /// gives -1 + 7 + 1 = 7. Returns 0 on error.
        /// </summary>
        private int Weekday(DateTime date, DayOfWeek startDay)
        {
            if (!cCommonFunctions.LogAndCheck("Weekday", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return 0;
            try
            {
            int diff = date.DayOfWeek - startDay;
            if (diff < 0)
                diff += 7;
            return diff + 1;
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return 0;
            }
        }
        /// <summary>
        /// Working minutes between two timestamps, clamped to 0 through 30000; a year outside 1900
        /// to 2500 on either side gives 0.
        /// </summary>
        public long CalcOpenTime(DateTime dteOpenTime, DateTime dteCloseTime)
        {
            if (!cCommonFunctions.LogAndCheck("CalcOpenTime", "PFHDCommonCodes.cCalculateOpenTime", "", "")) return 0;
            try
            {
                DateTime dteHOpen;
                DateTime dteHClose;
                DateTime dteHCloseDate;
                DateTime dteHOpenDate;

                double dblHoursOpen = 0.0;

                if (dteOpenTime.Year < 1900 || dteCloseTime.Year < 1900 || 
                    dteOpenTime.Year > 2500 || dteCloseTime.Year > 2500)
                {
                    return 0;
                }

                // Settings are re-read on every call and stored in the fields the helpers read, so
                // they must be loaded before AdjustTimeBusiness below.
                dteServiceStart = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ServiceStart", cCommonVariables.PropertyDataType.dtDate);
                dteServiceEnd = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ServiceEnd", cCommonVariables.PropertyDataType.dtDate);
                dteBreakStart = cCommonVariables.objCommonSettings.OtherSettings.GetValue("BreakStart", cCommonVariables.PropertyDataType.dtDate);
                dteBreakEnd = cCommonVariables.objCommonSettings.OtherSettings.GetValue("BreakEnd", cCommonVariables.PropertyDataType.dtDate);
                intDayService = cCommonVariables.objCommonSettings.OtherSettings.GetValue("DayServiceStart", cCommonVariables.PropertyDataType.dtInteger);
                intDayServiceEnd = cCommonVariables.objCommonSettings.OtherSettings.GetValue("DayServiceEnd", cCommonVariables.PropertyDataType.dtInteger);
                // Both ends move into working time first, so a weekend or out-of-hours timestamp
                // counts from the next opening.
                dteHOpen = AdjustTimeBusiness(dteOpenTime);
                dteHClose = AdjustTimeBusiness(dteCloseTime);
                dteHCloseDate = GetDateOnly(dteHClose);
                dteHOpenDate = GetDateOnly(dteHOpen);

                int intBusinessDay = BusinessDays(dteHOpenDate, dteHCloseDate);
                TimeSpan t2 = dteServiceEnd.Subtract(dteServiceStart);
                // Working hours in a full day: service length plus the negative break span, e.g.
                // 08:00 to 17:00 with break 12:00 to 13:00 gives 9 + (-1) = 8.
                dblHoursOpen = Math.Round((dteServiceEnd-dteServiceStart).TotalHours + (dteBreakStart - dteBreakEnd).TotalHours , 2);
                // Across days: whole days between times the full-day hours, plus the opening-day
                // remainder, plus the closing-day part. Monday 10:00 to Wednesday 15:30 with the
                // settings above gives 1 × 8 + 6 + 6.5 = 20.5 hours.
                if (dteHCloseDate != dteHOpenDate)
                {
                    dblHoursOpen = intBusinessDay * dblHoursOpen;
                    dblHoursOpen += Convert.ToDouble(FirstDayHoursOpen(dteHOpen));
                    dblHoursOpen += Convert.ToDouble(LastDayHoursOpen(dteHClose));
                }
                else
                {
                    dblHoursOpen = Convert.ToDouble(SameDayHoursOpen(dteHOpen, dteHClose));
                }
                // Convert.ToInt64 rounds to nearest, halves to even: 20.5 hours becomes 1230
                // minutes.
                long lngMinutes = (Convert.ToInt64((dblHoursOpen * 60.0)));
                // The result is capped at 30000 minutes, and a negative span, such as a close
                // before the open, becomes 0.
                if (lngMinutes > 30000)
                {
                    lngMinutes = 30000;
                }
                else if (lngMinutes < 0)
                {
                    lngMinutes = 0;
                }
                return lngMinutes;
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return 0;
            }
        }
    }
}
