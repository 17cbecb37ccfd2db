/*
 * Holds one client as an immutable record; equality compares every field, and names are declared
 * non-null while contact fields may be null.
 */
namespace ZALDERIX.Data.ClientShare
{
  public sealed record Client
  (
    int Key,
    int? FirmKey,
    string FirstName,
    string MiddleInitial,
    string LastName,
    string? PrivatePhone,
    string? PrivateFax,
    string? PrivateEmail,
    string? AssistantName,
    string? AssistantPhone,
    string? AssistantEmail
  );
}
