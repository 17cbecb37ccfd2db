/*
 * Groups one exchange's version, identifiers, firms and clients; record equality compares the
 * arrays by reference, not contents.
 */
using System;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.ClientShare
{
  public sealed record ElberaClientExchange
  (
    int Version,
    ClientExchangeIdentifier ClientExchange,
    InstallationMachineIdentifier InstallationMachine,
    Firm[] Firms,
    Client[] Clients
  );
}
