/*
 * Identifies one published announcement by the string it was given when it was posted; two ids
 * with the same string are equal.
 */
namespace ZALDERIX.Domain.Announcers
{
    public readonly record struct AnnouncementId(string Value)
    {
        public override string ToString() => Value;
    }
}
