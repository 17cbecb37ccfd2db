/*
 * Gathers the CJA24 case details into one model. The client, appeal, docket, representation and
 * authorization parts are nested models that must not be null. The district code, case kind and
 * both descriptions are held as observable properties.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

	public sealed class CJA24Info : ReactiveDomainModel {
		public IValueObservable<string> DutyDistrictCode { get; }
		public CJA24ClientInfo ClientInfo { get; }
		public IValueObservable<CaseKind> CaseKind { get; }
		public AppealInfo AppealInfo { get; }
		public CJA24DocketReference DocketReference { get; }
		public CJA24Representation Representation { get; }
		public CJA24InfoAuthorization Authorization { get; }
		public IValueObservable<string> ProceedingDescription { get; }
		public IValueObservable<string> TranscriptDescription { get; }
		/// <summary>
		/// CaseKind is fully qualified here because the property named CaseKind hides the enum type
		/// inside this class. The defaults are no district code, a criminal case, new empty
		/// sub-models and empty descriptions.
		/// </summary>
		public CJA24Info() : this(null, new CJA24ClientInfo(), ZALDERIX.Domain.Models.Invoice.CaseKind.Criminal, new AppealInfo(), new CJA24DocketReference(), new CJA24Representation(), new CJA24InfoAuthorization(), string.Empty, string.Empty) { }
		public CJA24Info(string dutyDistrictCode, CJA24ClientInfo clientInfo, CaseKind caseKind, AppealInfo appealInfo, CJA24DocketReference docketReference, CJA24Representation representation, CJA24InfoAuthorization authorization, string proceedingDescription, string transcriptDescription) {
			// Each nested model is required and throws if it is null. The string values below can
			// be null and are wrapped as they are.
			ClientInfo = clientInfo ?? throw new ArgumentNullException(nameof(clientInfo));
			AppealInfo = appealInfo ?? throw new ArgumentNullException(nameof(appealInfo));
			DocketReference = docketReference ?? throw new ArgumentNullException(nameof(docketReference));
			Representation = representation ?? throw new ArgumentNullException(nameof(representation));
			Authorization = authorization ?? throw new ArgumentNullException(nameof(authorization));
			DutyDistrictCode = ObservableProperty(dutyDistrictCode);
			CaseKind = ObservableProperty(caseKind);
			ProceedingDescription = ObservableProperty(proceedingDescription);
			TranscriptDescription = ObservableProperty(transcriptDescription);
		}
	}

}
