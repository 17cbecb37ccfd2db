/*
 * One row of the client browser: the client's name, firm, city and state, phone and e-mail (the
 * client's own, or else the firm's), shown from the domain client it holds.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Models;
using ZALDERIX.UX.Browse.Firms.ViewModels;

namespace ZALDERIX.UX.Browse.Clients.ViewModels;

public class ClientItemViewModel : UXViewModel
{
    private string _name;
    public string Name { get => this._name; private set => this.RaiseAndSetIfChanged(ref this._name, value); }

    private string _firmName;
    public string FirmName { get => this._firmName; private set => this.RaiseAndSetIfChanged(ref this._firmName, value); }

    private string _cityState;
    public string CityState { get => this._cityState; private set => this.RaiseAndSetIfChanged(ref this._cityState, value); }

    private string _phone;
    public string Phone { get => this._phone; private set => this.RaiseAndSetIfChanged(ref this._phone, value); }

    public EmailViewModel Email { get; }

    private Client _client;
    public Client Client { get => this._client; set => this.RaiseAndSetIfChanged(ref this._client, value); }

    public ClientItemViewModel(UXViewModel parent, Client client) : base(parent)
    {
        // Email must exist before the subscription below, because setting Client at the end of the
        // constructor runs that subscription at once and writes into Email.
        this.Email = new();
        this.WhenAnyValue(vm => vm.Client)
            .Where(c => c != null)
            .Subscribe(c =>
            {
                // For example, last "Doe", first "Jane" and initial Q give "Doe, Jane Q". With no
                // first name or initial the join gives "Doe,  ", and trimming commas and spaces
                // leaves "Doe".
                this.Name = string.Join(", ", new[] { c.Name.Last, string.Join(" ", new[] { c.Name.First, c.Name.MiddleInitial?.ToString() }) }).Trim(',', ' ');
                this.FirmName = c.FirmName;
                // When the state has no abbreviation attribute, the null part leaves a trailing ",
                // ", and the trim removes it.
                this.CityState = string.Join(", ", new[] { c.Address.City.Value, c.Address.State.Value.GetStateAttribute()?.Abbreviation }).Trim(',', ' ');
                var phone = c.PrivateContactInformation.Phone.ToString();
                // When the client's own phone is blank, the address phone is shown, and the e-mail
                // below falls back to the address e-mail the same way.
                this.Phone = string.IsNullOrWhiteSpace(phone) ? c.Address.Phone.Value.ToString() : phone;
                this.Email.Email = string.IsNullOrWhiteSpace(c.PrivateContactInformation.Email) ? c.Address.Email.Value : c.PrivateContactInformation.Email;
            });

        this.Client = client ?? throw new ArgumentNullException(nameof(client));
    }
}
