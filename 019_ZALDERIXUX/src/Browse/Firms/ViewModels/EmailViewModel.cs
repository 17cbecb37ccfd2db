/*
 * Wraps an email address for display, with a command that opens it through UXViewModel.OpenEmail
 * and an ordering by the address text.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX.Browse.Firms.ViewModels;

public class EmailViewModel : UXViewModel, IComparable<EmailViewModel>, IComparable
{
    private string _email;
    public string Email { get => this._email; internal set => this.RaiseAndSetIfChanged(ref this._email, value); }

    public ReactiveCommand<Unit, Unit> OpenEmailCommand { get; }

    public EmailViewModel() : base(null)
    {
        this.OpenEmailCommand = ReactiveCommand.Create(() => 
        { 
            UXViewModel.OpenEmail(this.Email);
        });
    }

    public int CompareTo(EmailViewModel other)
    {
        // A null other, or through the object overload any object that is not an EmailViewModel,
        // compares as equal; otherwise string.CompareTo on the addresses decides.
        if(other is null) return 0;
        return this.Email.CompareTo(other.Email);
    }
    
    public int CompareTo(object obj) 
    { 
        return this.CompareTo(obj as EmailViewModel); 
    }
}
