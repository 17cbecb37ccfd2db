/*
 * Adds conversion from the displayed form back to the stored value.
 */
namespace ZALDERIX.UX.FacadeConverters
{
    public abstract class TwoWayFacadeConverter<TSource, TFacade>
        : OneWayFacadeConverter<TSource, TFacade>
    {

        public abstract TSource FacadeToSource(TFacade facadeValue);

    }
}
