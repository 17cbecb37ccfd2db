/*
 * Edits the information section of an SF1034 voucher: header, client, case header, case kind,
 * appeal info, description, accounting classification and the office the service was provided to.
 * The constructor registers the sub-view models and the two local facades for change tracking, and
 * Load then binds them to the domain objects. A subscription fills in the accounting
 * classification from the stored SF1034 options when the office kind becomes public defender and
 * no classification has been entered.
 */
namespace ZALDERIX.UX.Edit.Invoices.SF1034.ViewModels {
   using System;
   using System.Reactive.Subjects;
   using System.Reactive.Linq;
   using ReactiveUI;
   using ZALDERIX.Domain.Models.Invoice;
   using ZALDERIX.UX.FacadeConverters;
   using ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;
   using ZALDERIX.Domain.Models.OrderPayee;
   using ZALDERIX.Domain.Models.Settings.Invoices;

   public sealed class InformationViewModel : UXViewModel, ITracksChanges {
      #region fields
      private readonly PropertyFacade<string> _accountingClassification;
      private readonly PropertyFacade<Common.ViewModels.ProvidedToOfficeKind> _providedToOffice;
      #endregion

      #region properties
      public Edit.Invoices.Common.ViewModels.HeaderViewModel Header { get; }
      public Edit.Invoices.Common.ViewModels.ClientViewModel Client { get; }
      public Edit.Invoices.Common.ViewModels.PlaintiffDefendantCaseHeaderViewModel CaseHeader { get; }
      public Edit.Invoices.Common.ViewModels.AppealInfoViewModel AppealInfo { get; }
      public Edit.Invoices.Common.ViewModels.DescriptionViewModel Description { get; }
      public string AccountingClassification {
         get { return _accountingClassification.Value; }
         set { _accountingClassification.Value = value; }
      }
      public Edit.Invoices.Common.ViewModels.CaseKindViewModel CaseKind { get; }
      public Edit.Invoices.Common.ViewModels.ProvidedToOfficeKind ProvidedToOffice {
         get { return _providedToOffice.Value; }
         set { _providedToOffice.Value = value; }
      }
      public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
      #endregion

      #region constructor
      public InformationViewModel(ZALDERIX.Data.DataContextBuilder dataContextBuilder) : base(null) {
         if(dataContextBuilder is null)
            throw new ArgumentNullException(nameof(dataContextBuilder));

         Header = new Edit.Invoices.Common.ViewModels.HeaderViewModel().TrackViewModelChanges(this);
         Client = new Edit.Invoices.Common.ViewModels.ClientViewModel(dataContextBuilder).TrackViewModelChanges(this);
         CaseHeader = new Edit.Invoices.Common.ViewModels.PlaintiffDefendantCaseHeaderViewModel().TrackViewModelChanges(this);
         CaseKind = new Edit.Invoices.Common.ViewModels.CaseKindViewModel().TrackViewModelChanges(this);
         AppealInfo = new Edit.Invoices.Common.ViewModels.AppealInfoViewModel().TrackViewModelChanges(this);
         // The description editor gets a factory rather than a value. Each call opens a data
         // context, reads the default description from the roaming options and disposes the
         // context.
         Description = new UX.Edit.Invoices.Common.ViewModels.DescriptionViewModel(() => {
            using(var context = dataContextBuilder.GetInstance()) {
               return context.RoamingContext.SF1034VoucherOptions.Read().Description.Value;
            }
         }).TrackViewModelChanges(this);

         _accountingClassification = PropFacade<string, InformationViewModel>(vm => vm.AccountingClassification).TrackChanges(this);
         _providedToOffice = PropFacade<Edit.Invoices.Common.ViewModels.ProvidedToOfficeKind, InformationViewModel>(vm => vm.ProvidedToOffice).TrackChanges(this);

         // WhenAnyValue also emits the current value when the subscription starts. The Where
         // checks AccountingClassification at the moment of each change, so a code that is already
         // filled in is never overwritten. For example, switching to PublicDefender while the code
         // is blank copies the defender payee code, and switching while a code is present leaves
         // that code in place.
         this.WhenAnyValue(vm => vm.ProvidedToOffice)
            .Where(provided => String.IsNullOrWhiteSpace(AccountingClassification))
            .Subscribe(provided => {
               // Other office kinds do nothing here, and a code filled in earlier stays when the
               // kind later changes away from public defender.
               if(provided == UX.Edit.Invoices.Common.ViewModels.ProvidedToOfficeKind.PublicDefender) {
                  using(var context = dataContextBuilder.GetInstance()) {
                     AccountingClassification = context.RoamingContext.SF1034VoucherOptions.Read().DefenderPayeeInfo.AccountingClassificationCode.Value;
                  }
               }
            });
      } 
      #endregion

      public void Load(ZALDERIX.Domain.Models.Invoice.Header header, Domain.Models.Invoice.SF1034Info info) {
         if(header is null)
            throw new ArgumentNullException(nameof(header));
         if(info is null)
            throw new ArgumentNullException(nameof(info));
         // The header also receives the duty district code, which is kept on the info object
         // rather than on the header.
         Header.Load(header, info.DutyDistrictCode);
         Client.Load(info.Client);
         CaseHeader.Load(info.CaseHeader);
         CaseKind.Load(info.CaseKind);
         AppealInfo.Load(info.AppealInfo);
         Description.Load(info.Description);
         // The classification is bound before the office kind, so when the loaded office kind
         // arrives, the blank check above sees the loaded code instead of the previous one.
         info.AccountingClassification.ToProperty(this, _accountingClassification);
         info.ProvidedToOfficeKind.ConvertTwoWay(ProvidedToOfficeKindFacadeConverter.Default).ToProperty(this, _providedToOffice);
      }
   }
}
