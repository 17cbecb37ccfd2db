/*
 * String-keyed setting row with timestamps. Unlike the other tables here, it does not declare
 * IDbEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZALDERIX.Data.Tables
{
	public class RoamingConfig
		: ITimestamped
	{
		[Key]
		public string Key { get; set; }
		public DateTimeOffset CreationTimestamp { get; set; }
		public DateTimeOffset ModificationTimestamp { get; set; }
		public string Value { get; set; }	
	}
}
