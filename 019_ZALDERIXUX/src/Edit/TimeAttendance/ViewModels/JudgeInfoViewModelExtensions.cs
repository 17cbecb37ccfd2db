/*
 * Maps judge kinds between the domain enum `JudgeKind` and the view enum `JudgeTypeEnumImpl`.
 * `District`, `Magistrate` and `Other` map to the member of the same name, and any other value
 * falls back to `District` in both directions. `JudgeInfoViewModel` uses the pair as the
 * converters in its two-way kind binding.
 */
using System.Reactive.Linq;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels {
    public static class JudgeInfoViewModelExtensions {
        public static JudgeTypeEnumImpl ToImpl(this JudgeKind t) {
            switch (t) {
                case JudgeKind.District:
                    return JudgeTypeEnumImpl.District;
                case JudgeKind.Magistrate:
                    return JudgeTypeEnumImpl.Magistrate;
                case JudgeKind.Other:
                    return JudgeTypeEnumImpl.Other;
                default:
                    // An undefined value, for example `(JudgeKind)99`, becomes `District`.
                    return JudgeTypeEnumImpl.District;
            }
        }

        public static JudgeKind ToDomain(this JudgeTypeEnumImpl ti) {
            switch (ti) {
                case JudgeTypeEnumImpl.District:
                    return JudgeKind.District;
                case JudgeTypeEnumImpl.Magistrate:
                    return JudgeKind.Magistrate;
                case JudgeTypeEnumImpl.Other:
                    return JudgeKind.Other;
                default:
                    // The same fallback applies here, so an unknown view value becomes the
                    // domain's `District`.
                    return JudgeKind.District;
            }
        }
    }
}
