/*
 * Gives a view model its parent as the specific view model type TParent instead of the base type.
 */
#pragma warning disable 1591

namespace ZALDERIX.UX {
    public abstract class UXViewModel<TParent> : UXViewModel where TParent : UXViewModel {
        public new TParent Parent {
            get {
                return (TParent)base.Parent;
            }
        }

        public UXViewModel(TParent parent) : base(parent) {
        }
    }
}
#pragma warning restore 1591
