/*
 * Maps the expense category enum to and from short line codes such as "10a" and to long
 * descriptions. Name and Parse are inverses for the twenty values that have a case. Parse tries an
 * exact match first, then a case-insensitive scan over GetList using Name. Every mapping method
 * falls back to Expense10a, or its code or text, for input it does not recognise, so bad input
 * never throws here.
 */
using System;

namespace ZALDERIX.Data.Tables
{
	public static class ExpenseCategory
	{
		/// <summary>
		/// Any value not matched by a case, such as an integer cast to the enum, yields "10a". Such
		/// a value is therefore indistinguishable from Expense10a once written out.
		/// </summary>
		public static string Name(this ExpenseCategoryEnum category)
		{
			switch (category)
			{
				case ExpenseCategoryEnum.Expense10a:  return "10a";
				case ExpenseCategoryEnum.Expense10b:  return "10b";
				case ExpenseCategoryEnum.Expense10c:  return "10c";
				case ExpenseCategoryEnum.Expense10d:  return "10d";
				case ExpenseCategoryEnum.Expense10e:  return "10e";
				case ExpenseCategoryEnum.Expense10f:  return "10f";
				case ExpenseCategoryEnum.Expense10g:  return "10g";
				case ExpenseCategoryEnum.Expense11:   return "11";
				case ExpenseCategoryEnum.Expense12a:  return "12a";
				case ExpenseCategoryEnum.Expense12b:  return "12b";
				case ExpenseCategoryEnum.Expense13a:  return "13a";
				case ExpenseCategoryEnum.Expense13b:  return "13b";
				case ExpenseCategoryEnum.Expense13c:  return "13c";
				case ExpenseCategoryEnum.Expense13d:  return "13d";
				case ExpenseCategoryEnum.Expense14:   return "14";
				case ExpenseCategoryEnum.Expense15a:  return "15a";
				case ExpenseCategoryEnum.Expense15b:  return "15b";
				case ExpenseCategoryEnum.Expense15c:  return "15c";
				case ExpenseCategoryEnum.Expense16:   return "16";
				case ExpenseCategoryEnum.Expense17:   return "17";
				default:
					return "10a";
			}
		}

		/// <summary>
		/// Unmatched values fall back to the Expense10a description, the same fallback Name uses.
		/// </summary>
		public static string Description(this ExpenseCategoryEnum category)
		{
			switch (category)
			{
				case ExpenseCategoryEnum.Expense10a: return "Compensation paid to Substitute Reporters due to absence";
				case ExpenseCategoryEnum.Expense10b: return "Compensation paid to Substitute Reporters to assist with daily and hourly transcript";
				case ExpenseCategoryEnum.Expense10c: return "Compensation paid to Note Readers";
				case ExpenseCategoryEnum.Expense10d: return "Compensation paid to Transcribers";
				case ExpenseCategoryEnum.Expense10e: return "Compensation paid to Typists";
				case ExpenseCategoryEnum.Expense10f: return "Compensation paid to Scopists";
				case ExpenseCategoryEnum.Expense10g: return "Compensation paid to other clerical personnel";
				case ExpenseCategoryEnum.Expense11:  return "Employer's contributions (FICA, etc.)";
				case ExpenseCategoryEnum.Expense12a: return "Travel incident to private reporting activities";
				case ExpenseCategoryEnum.Expense12b: return "Travel by substitute reporters and other personnel";
				case ExpenseCategoryEnum.Expense13a: return "Rent for office space (including utilities)";
				case ExpenseCategoryEnum.Expense13b: return "Rent for copy equipment";
				case ExpenseCategoryEnum.Expense13c: return "Rent for CAT equipment";
				case ExpenseCategoryEnum.Expense13d: return "Other rent (Specify)";
				case ExpenseCategoryEnum.Expense14:  return "Equipment repairs and maintenance";
				case ExpenseCategoryEnum.Expense15a: return "Postage expense";
				case ExpenseCategoryEnum.Expense15b: return "Telephone expense";
				case ExpenseCategoryEnum.Expense15c: return "Other communications expense (Specify)";
				case ExpenseCategoryEnum.Expense16:  return "Supplies and materials";
				case ExpenseCategoryEnum.Expense17:  return "Other expenses (Itemize on back all other expenses claimed)";
				default:
					return "Compensation paid to Substitute Reporters due to absence";
			}
		}

		/// <summary>
		/// Enum.GetValues returns every defined member, ordered by underlying value, so Parse's
		/// fallback scan checks them in that order.
		/// </summary>
		public static ExpenseCategoryEnum[] GetList()
		{
			return (ExpenseCategoryEnum[])Enum.GetValues(typeof(ExpenseCategoryEnum));
		}

		/// <summary>
		/// The switch is case-sensitive. A null string has no matching case and goes to the default
		/// branch.
		/// </summary>
		public static ExpenseCategoryEnum Parse(string category)
		{
			switch (category)
			{
				case "10a": return ExpenseCategoryEnum.Expense10a;
				case "10b": return ExpenseCategoryEnum.Expense10b;
				case "10c": return ExpenseCategoryEnum.Expense10c;
				case "10d": return ExpenseCategoryEnum.Expense10d;
				case "10e": return ExpenseCategoryEnum.Expense10e;
				case "10f": return ExpenseCategoryEnum.Expense10f;
				case "10g": return ExpenseCategoryEnum.Expense10g;
				case "11":  return ExpenseCategoryEnum.Expense11;
				case "12a": return ExpenseCategoryEnum.Expense12a;
				case "12b": return ExpenseCategoryEnum.Expense12b;
				case "13a": return ExpenseCategoryEnum.Expense13a;
				case "13b": return ExpenseCategoryEnum.Expense13b;
				case "13c": return ExpenseCategoryEnum.Expense13c;
				case "13d": return ExpenseCategoryEnum.Expense13d;
				case "14":  return ExpenseCategoryEnum.Expense14;
				case "15a": return ExpenseCategoryEnum.Expense15a;
				case "15b": return ExpenseCategoryEnum.Expense15b;
				case "15c": return ExpenseCategoryEnum.Expense15c;
				case "16":  return ExpenseCategoryEnum.Expense16;
				case "17":  return ExpenseCategoryEnum.Expense17;
				default:
					// This is the second, case-insensitive pass. For example, "13B" misses every
					// case, and the scan then finds Expense13b because its Name "13b" equals "13B"
					// when case is ignored.
					var values = GetList();
					foreach (var value in values)
					{
						if (value.Name().Equals(category, StringComparison.InvariantCultureIgnoreCase))
							return value;
					}

					// Anything still unmatched, including null, empty or an unknown code, becomes
					// Expense10a instead of raising an error.
					return ExpenseCategoryEnum.Expense10a;
			}
		}
	}
}
