/*
 * Parses loosely typed times such as "930p" or "7 am" into a DateTime on the picker's current
 * date. Whenever the shorthand doesn't fit, it falls back to the toolkit's own parsing. Leading
 * digits give hours and minutes, and letters choose AM or PM. With no letter, hours 7 to 11 count
 * as morning and the rest as afternoon.
 */
using System;
using System.Linq;
using Xceed.Wpf.Toolkit;

namespace ZALDERIX.UX.Controls
{
	public class FreeFormTimePicker : TimePicker
	{
		protected override DateTime? ConvertTextToValue(string text)
		{
			// Separators are dropped, so "9:30 pm" becomes "930pm" before it is split into digits
			// and suffix.
			var numsAndAlphaStr = new string(text.Where(c => char.IsLetterOrDigit(c)).ToArray());

			var nums = new string(numsAndAlphaStr.TakeWhile(c => char.IsNumber(c)).ToArray());

			var alphaStr = new string(numsAndAlphaStr.SkipWhile(c => char.IsNumber(c)).ToArray());

			var minutes = default(int?);

			var timeHours = default(int?);

			int? hours;



			// A digit after the first letter, as in "p930", means the text isn't shorthand.
			if (alphaStr.Any(c => !(char.IsLetter(c))))
			{
				return base.ConvertTextToValue(text);
			}

			if (nums.Count() > 0 && nums.Count() <= 2)
			{

				hours = GetHour(nums);

				if (!hours.HasValue)
				{
					return base.ConvertTextToValue(text);
				}

				timeHours = hours.Value;

				minutes = 0;
			}
			else if (nums.Count() == 3)
			{
				// Three digits split as one hour digit and two minute digits, so "930" is 9:30.
				hours = GetHour(new string(nums.Take(1).ToArray()));

				if (!hours.HasValue)
				{
					return base.ConvertTextToValue(text);
				}

				timeHours = hours.Value;

				var getMinutes = GetMinutes(new string(nums.Skip(1).ToArray()));

				if (!getMinutes.HasValue)
				{
					return base.ConvertTextToValue(text);
				}

				minutes = getMinutes.Value;

			}
			else if (nums.Count() == 4)
			{
				hours = GetHour(new string(nums.Take(2).ToArray()));

				if (!hours.HasValue)
				{
					return base.ConvertTextToValue(text);
				}

				timeHours = hours.Value;

				var getMinutes = GetMinutes(new string(nums.Skip(2).ToArray()));

				if (!getMinutes.HasValue)
				{
					return base.ConvertTextToValue(text);
				}

				minutes = getMinutes.Value;
			}
			else
			{
				return base.ConvertTextToValue(text);
			}

			// Keeps the date already chosen, or today, and builds the time up from midnight.
			var workingDate = Value?.Date ?? DateTime.Now.Date;

			void AnteMeridiem()
			{
				if (timeHours == 12)
				{
					workingDate = workingDate.AddHours(0);
				}
				else
				{
					workingDate = workingDate.AddHours(value: timeHours.Value);
				}
			}

			void PostMeridiem()
			{
				if (timeHours == 12)
				{
					workingDate = workingDate.AddHours(value: timeHours.Value);
				}
				else
				{
					workingDate = workingDate.AddHours(timeHours.Value + 12);
				}
			}

			if (alphaStr.ToUpper().Contains("A"))
			{
				AnteMeridiem();
			}
			else if (alphaStr.ToUpper().Contains("P"))
			{
				PostMeridiem();
			}
			else
			{
				// With no suffix, "3" becomes 15:00 and "12" becomes noon, while "9" stays 09:00.
				if (timeHours >= 7 && timeHours <= 11)
				{
					AnteMeridiem();
				}
				else
				{
					PostMeridiem();
				}
			}

			workingDate = workingDate.AddMinutes(value: minutes.Value);

			return workingDate;
		}

		private int? GetHour(string nums)
		{
			var num = Int32.Parse(nums);

			// Hours must be 1 to 12; "0" or "13" returns null, and the caller falls back to base
			// parsing.
			if (num > 0 && num < 13)
			{
				return num;
			}
			return null;
		}

		private int? GetMinutes(string nums)
		{
			var num = Int32.Parse(nums);

			if (num >= 0 && num < 60)
			{
				return num;
			}
			return null;
		}
	}
}
