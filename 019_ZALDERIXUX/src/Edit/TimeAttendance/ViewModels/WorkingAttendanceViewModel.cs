/*
 * Edits one working-attendance entry: admin A and B, non-salary and salary amounts, travel hours
 * and miles, leave hours, leave type and leave comment. The constructor creates each field as a
 * property facade registered for change tracking, and Load binds each one to the matching domain
 * observable. Leave type passes through a two-way enum mapping, and the comment passes through a
 * whitespace-preserving converter. IsEmpty reports whether every field of the loaded entry holds
 * its empty value.
 */
namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels {
   using System;
   using System.Reactive;
   using System.Reactive.Linq;
   using ZALDERIX.Domain.Models.Attendance;
   using ZALDERIX.UX.FacadeConverters;

   public class WorkingAttendanceViewModel : UXViewModel, ITracksChanges {
      #region fields
      private readonly PropertyFacade<decimal> _adminA;
      private readonly PropertyFacade<decimal> _adminB;
      private readonly PropertyFacade<decimal> _nonSalary;
      private readonly PropertyFacade<decimal> _salary;
      private readonly PropertyFacade<decimal> _travelHours;
      private readonly PropertyFacade<decimal> _travelMiles;
      private readonly PropertyFacade<decimal> _leaveHours;
      private readonly PropertyFacade<LeaveTypeEnumImpl> _leaveType;
      private readonly PropertyFacade<string> _leaveComment;

      /// <summary>
      /// Lets IsEmpty be handed out before Load runs; each Load pushes a new combined source into
      /// it.
      /// </summary>
      private readonly SwitchSubject<bool> _isEmpty = new SwitchSubject<bool>();
      #endregion

      public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

      /// <summary>
      /// The facades get no source here; Load supplies one for each, so the properties are meant to
      /// be read after Load.
      /// </summary>
      public WorkingAttendanceViewModel() {
         _adminA = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.AdminA).TrackChanges(this);
         _adminB = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.AdminB).TrackChanges(this);
         _nonSalary = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.NonSalary).TrackChanges(this);
         _salary = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.Salary).TrackChanges(this);
         _travelHours = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.TravelHours).TrackChanges(this);
         _travelMiles = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.TravelMiles).TrackChanges(this);
         _leaveHours = PropFacade<decimal, WorkingAttendanceViewModel>(vm => vm.LeaveHours).TrackChanges(this);
         _leaveType = PropFacade<LeaveTypeEnumImpl, WorkingAttendanceViewModel>(vm => vm.LeaveType).TrackChanges(this);
         _leaveComment = PropFacade<string, WorkingAttendanceViewModel>(vm => vm.LeaveComment).TrackChanges(this);
      }

      #region properties
      /// <summary>
      /// Each property only forwards to its facade, so the value shown is whatever the facade holds
      /// once Load has bound it.
      /// </summary>
      public decimal AdminA {
         get => _adminA.Value;
         set => _adminA.Value = value;
      }

      public decimal AdminB {
         get => _adminB.Value;
         set => _adminB.Value = value;
      }

      public decimal NonSalary {
         get => _nonSalary.Value;
         set => _nonSalary.Value = value;
      }

      public decimal Salary {
         get => _salary.Value;
         set => _salary.Value = value;
      }

      public decimal TravelHours {
         get => _travelHours.Value;
         set => _travelHours.Value = value;
      }

      public decimal TravelMiles {
         get => _travelMiles.Value;
         set => _travelMiles.Value = value;
      }

      public decimal LeaveHours {
         get => _leaveHours.Value;
         set => _leaveHours.Value = value;
      }

      public LeaveTypeEnumImpl LeaveType {
         get => _leaveType.Value;
         set => _leaveType.Value = value;
      }

      public string LeaveComment {
         get => _leaveComment.Value;
         set => _leaveComment.Value = value;
      }

      public IReadOnlyValueObservable<bool> IsEmpty => _isEmpty; 
      #endregion

      public void Load(WorkingAttendance original) {
         if(original is null)
            throw new ArgumentNullException(nameof(original));

         original.AdminA.ToProperty(this, _adminA);
         original.AdminB.ToProperty(this, _adminB);
         original.NonSalary.ToProperty(this, _nonSalary);
         original.Salary.ToProperty(this, _salary);
         original.TravelAttendance.Hours.ToProperty(this, _travelHours);
         original.TravelAttendance.Miles.ToProperty(this, _travelMiles);
         original.LeaveAttendance.Hours.ToProperty(this, _leaveHours);
         // Leave kinds are translated in both directions by the two private mappers below: domain
         // to view when reading, and view to domain when writing.
         original.LeaveAttendance.LeaveType
            .ConvertTwoWay(domain => LeaveTypeDomainToImpl(domain), impl => LeaveTypeImplToDomain(impl))
            .ToProperty(this, _leaveType);
         // Whitespace in the comment is kept as entered, while the IsEmpty test below still treats
         // a comment made only of whitespace as empty.
         original.LeaveAttendance.OtherDescription.ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault()).ToProperty(this, _leaveComment);

         // Built from the domain observables, not the facades. It yields true only when all nine
         // sources are empty together. For example, salary 8.00 with everything else zero or None
         // gives false. A stored 0 counts as empty, because decimal 0.00 compares equal to 0.
         // CombineLatest emits nothing until every source has produced a value.
         _isEmpty.OnNext(Observable.CombineLatest(
            original.AdminA.Select(x => x == 0.00M),
            original.AdminB.Select(x => x == 0.00M),
            original.NonSalary.Select(x => x == 0.00M),
            original.Salary.Select(x => x == 0.00M),
            original.TravelAttendance.Hours.Select(x => x == 0.00M),
            original.TravelAttendance.Miles.Select(x => x == 0.00M),
            original.LeaveAttendance.Hours.Select(x => x == 0.00M),
            original.LeaveAttendance.LeaveType.Select(x => x == LeaveKind.None),
            original.LeaveAttendance.OtherDescription.Select(x => String.IsNullOrWhiteSpace(x)),
            (a, b, c, d, e, f, g, h, i) => a && b && c && d && e && f && g && h && i
         ));
      }

      /// <summary>
      /// Maps each listed LeaveKind to the view member of the same name. Any other value falls back
      /// to None, so an unrecognised kind shows as no leave.
      /// </summary>
      private static LeaveTypeEnumImpl LeaveTypeDomainToImpl(LeaveKind domain) {
         switch(domain) {
            case LeaveKind.Administrative: return LeaveTypeEnumImpl.Administrative;
            case LeaveKind.Annual: return LeaveTypeEnumImpl.Annual;
            case LeaveKind.Compensatory: return LeaveTypeEnumImpl.Compensatory;
            case LeaveKind.None: return LeaveTypeEnumImpl.None;
            case LeaveKind.Other: return LeaveTypeEnumImpl.Other;
            case LeaveKind.Sick: return LeaveTypeEnumImpl.Sick;
            case LeaveKind.WithoutPay: return LeaveTypeEnumImpl.WithoutPay;
            default: return LeaveTypeEnumImpl.None;
         }
      }

      /// <summary>
      /// Reverse of LeaveTypeDomainToImpl, used when writing the edited type back. Any unlisted
      /// view value is stored as None.
      /// </summary>
      private static LeaveKind LeaveTypeImplToDomain(LeaveTypeEnumImpl impl) {
         switch(impl) {
            case LeaveTypeEnumImpl.Administrative: return LeaveKind.Administrative;
            case LeaveTypeEnumImpl.Annual: return LeaveKind.Annual;
            case LeaveTypeEnumImpl.Compensatory: return LeaveKind.Compensatory;
            case LeaveTypeEnumImpl.None: return LeaveKind.None;
            case LeaveTypeEnumImpl.Other: return LeaveKind.Other;
            case LeaveTypeEnumImpl.Sick: return LeaveKind.Sick;
            case LeaveTypeEnumImpl.WithoutPay: return LeaveKind.WithoutPay;
            default: return LeaveKind.None;
         }
      }
   }
}
