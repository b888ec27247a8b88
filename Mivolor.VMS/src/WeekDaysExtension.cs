/*
 * Turns a WeekDays flag set into localized text. ToUserString lists every selected day by its full
 * name, while ToShortUserString joins runs of consecutive days into ranges using short names. Both
 * walk the days from Monday to Sunday and fall back to the None text when no day is matched.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	//*********************************************************************
	/// <summary>
	/// Методы-расширения для типа WeekDays
	/// </summary>
	public static class WeekDaysExtension
	{
		//*********************************************************************
		/// <summary>
		/// Преобразовывает параметр WeekDays в строку на языке локализации
		/// </summary>
		public static string ToUserString(this WeekDays weekDays)
		{
			if(Equals(weekDays, WeekDays.None))
				return Resources.WeekDays_None;

            WeekDays[] weekDaysArray =
            {
			    WeekDays.Monday, 
			    WeekDays.Tuesday, 
			    WeekDays.Wednesday, 
			    WeekDays.Thursday, 
			    WeekDays.Friday, 
			    WeekDays.Saturday, 
			    WeekDays.Sunday
            };
			string[] namesArray = 
			{
			    Resources.WeekDays_Monday, 
			    Resources.WeekDays_Tuesday,
			    Resources.WeekDays_Wednesday, 
			    Resources.WeekDays_Thursday, 
			    Resources.WeekDays_Friday, 
			    Resources.WeekDays_Saturday, 
			    Resources.WeekDays_Sunday
			};
			
			string result = string.Empty;
			for (int i = 0; i < weekDaysArray.Length; i++)
			{
				// A day counts only when all of its bits are set. Names are joined with ", " in
				// Monday-to-Sunday order.
				if ((weekDays & weekDaysArray[i]) == weekDaysArray[i])
				{
				  if (result == string.Empty)
                      result = namesArray[i];
				  else
                      result += ", " + namesArray[i];
				}
			}
			return string.IsNullOrEmpty(result) ? Resources.WeekDays_None : result;
		}

        //*********************************************************************
        public static string ToShortUserString(this WeekDays weekDays)
        {
            string result = string.Empty;
            // Only exactly All gets the every-day text; every other set is built day by day.
            if (weekDays == WeekDays.All)
            {
                result = Resources.WeekDays_EveryDay;
            }
            else
            {
                var weekDaysArray = new[]
			    {
                    WeekDays.Monday, 
                    WeekDays.Tuesday, 
                    WeekDays.Wednesday, 
                    WeekDays.Thursday, 
                    WeekDays.Friday, 
                    WeekDays.Saturday, 
                    WeekDays.Sunday
                };                

                // The resource must hold seven short names separated by single spaces, Monday
                // first, so they match weekDaysArray by index.
                var namesArray = Resources.WeekDays_AllDaysShortDevidedBySpace.Split(' ');
                int intervalStartIndex = -1;
                for (int i = 0; i < weekDaysArray.Length; i++)
                {
                    // A run starts at the first set day whose next day is also set, and it closes
                    // at the first set day whose next day is not. For example, Monday to Wednesday
                    // plus Friday give "M - W, F", where M, W and F are the short names. Sunday
                    // never links to Monday because the check stops at the end of the array.
                    if (weekDays.IsSet(weekDaysArray[i]))
                    {
                        // если следующий день также из интервала
                        if (i + 1 < weekDaysArray.Length && 
                            weekDays.IsSet(weekDaysArray[i + 1]))
                        {
                            if (intervalStartIndex == -1)
                                intervalStartIndex = i;
                        }
                        else // если последний интервал
                        {
                            // A comma separates finished runs or single days.
                            if (result != string.Empty) result += ", ";

                            if (intervalStartIndex != -1)
                            {
                                result += namesArray[intervalStartIndex] + " - " + namesArray[i];
                                intervalStartIndex = -1;
                            }
                            else
                            {
                                result += namesArray[i];
                            }
                        }
                    }
                }
            }
            return string.IsNullOrEmpty(result) ? Resources.WeekDays_None : result;
        }
		//*********************************************************************
	}
}
