/*
 * Holds a fixed, non-reactive copy of appearance time in three JudgeAttendance parts (district,
 * magistrate and other), with their sum worked out once in the constructor. Equality and hashing
 * both cover exactly the three parts, so snapshots that compare equal also hash alike.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Domain.Models.Attendance
{
    public sealed class AppearanceAttendanceSnapshot : IEquatable<AppearanceAttendanceSnapshot>
    {
        /// <summary>
        /// Shared instance built from three default JudgeAttendance values.
        /// </summary>
        public static AppearanceAttendanceSnapshot Empty { get; }
            = new AppearanceAttendanceSnapshot(new JudgeAttendance(), new JudgeAttendance(), new JudgeAttendance());

        public JudgeAttendance District { get; }
        public JudgeAttendance Magistrate { get; }
        public JudgeAttendance Other { get; }
        public decimal Total { get; }

        public AppearanceAttendanceSnapshot(JudgeAttendance district,
            JudgeAttendance magistrate, JudgeAttendance other)
        {
            this.District = district;
            this.Magistrate = magistrate;
            this.Other = other;
            // Total is computed once here and never recalculated; a null part throws at this line
            // when its Total is read.
            this.Total = this.District.Total + this.Magistrate.Total + this.Other.Total;
        }

        public bool Equals(AppearanceAttendanceSnapshot other)
        {
            return other != null &&
                this.District == other.District &&
                this.Magistrate == other.Magistrate &&
                this.Other == other.Other;
        }

        public override bool Equals(object obj)
        {
            var a = obj as AppearanceAttendanceSnapshot;
            return a != null && Equals(a);
        }

        public override int GetHashCode()
        {
            // Folds the part hashes in District, Magistrate, Other order, covering the same fields
            // that Equals compares.
            var hashCode = -1928417045;
            hashCode = hashCode * -1521134295 + District.GetHashCode();
            hashCode = hashCode * -1521134295 + Magistrate.GetHashCode();
            hashCode = hashCode * -1521134295 + Other.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(AppearanceAttendanceSnapshot left, AppearanceAttendanceSnapshot right)
        {
            return EqualityComparer<AppearanceAttendanceSnapshot>.Default.Equals(left, right);
        }

        public static bool operator !=(AppearanceAttendanceSnapshot left, AppearanceAttendanceSnapshot right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // Puts each part and the total on its own line.
            return $"District [{District}]\n" +
                $"Magistrate [{Magistrate}]\n" +
                $"Other [{Other}]\n" +
                $"Total = {Total}";
        }
    }
}
