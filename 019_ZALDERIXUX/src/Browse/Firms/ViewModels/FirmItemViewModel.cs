/*
 * Turns a domain Firm into flat, bindable text fields for one row of the firm list, plus an
 * EmailViewModel for the email column. Assigning Firm, in the constructor or later from outside,
 * re-runs the mapping and raises a change notice for each field.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Browse.Firms.ViewModels;

public class FirmItemViewModel : UXViewModel
{
    #region Properties

    private string _name;
    public string Name { get => this._name; private set => this.RaiseAndSetIfChanged(ref this._name, value); }

    private string _address;
    public string Address { get => this._address; private set => this.RaiseAndSetIfChanged(ref this._address, value); }

    private string _city;
    public string City { get => this._city; private set => this.RaiseAndSetIfChanged(ref this._city , value); }

    private string _state;
    public string State { get => this._state; private set => this.RaiseAndSetIfChanged(ref this._state, value); }

    private string _zip;
    public string Zip { get => this._zip; private set => this.RaiseAndSetIfChanged(ref this._zip , value); }

    private string _phone;
    public string Phone { get => this._phone; private set => this.RaiseAndSetIfChanged(ref this._phone, value); }

    public EmailViewModel Email { get; }

    private Firm _firm;
    /// <summary>
    /// The only public setter; the browser replaces it after a successful edit to refresh the row.
    /// </summary>
    public Firm Firm { get => this._firm; set => this.RaiseAndSetIfChanged(ref this._firm, value); }

    #endregion

    #region Constructor

    public FirmItemViewModel(UXViewModel parent, Firm firm) : base(parent)
    {
        // Created before the subscription below, whose mapping writes into it.
        this.Email = new();
        // Set up before Firm is assigned, so the first assignment already fills the fields; null
        // values are skipped.
        this.WhenAnyValue(vm => vm.Firm)
            .Where(f => f != null)
            .Do(f => 
            {
                this.Name = f.Name;
                this.Address = f.Address.Address1.Value;
                this.City = f.Address.City.Value;
                this.State = f.Address.State.Value.GetStateAttribute().Abbreviation;
                this.Zip = f.Address.Zip.Value;
                this.Phone = f.Address.Phone.Value.ToString();
                this.Email.Email = f.Address.Email.Value;
            })
            .Subscribe();

        this.Firm = firm ?? throw new ArgumentNullException(nameof(firm));
    } 
    #endregion
}
