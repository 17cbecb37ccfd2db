/*
 * Converts a stored value into its displayed form in one direction only.
 */
namespace ZALDERIX.UX.FacadeConverters
{
    public abstract class OneWayFacadeConverter<TSource, TFacade>
    {
        public abstract TFacade SourceToFacade(TSource sourceValue);
    }
}
