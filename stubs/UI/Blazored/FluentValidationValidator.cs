// Stand-in for Blazored.FluentValidation.FluentValidationValidator: validates the EditForm's model with the IValidator<T> from DI.
using System;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

public class FluentValidationValidator : ComponentBase, IDisposable
{
    /// <summary>
    /// DisableAssemblyScanning is never read here, and validators come only from DI. A field edit
    /// triggers no validation either, unlike the Blazored component, which also validates a field
    /// when it changes.
    /// </summary>
    [Parameter] public bool DisableAssemblyScanning { get; set; }
    [CascadingParameter] private EditContext? EditContext { get; set; }
    [Inject] private IServiceProvider ServiceProvider { get; set; } = default!;

    private EditContext? subscribed;
    private ValidationMessageStore? store;

    protected override void OnParametersSet()
    {
        if (EditContext is null)
        {
            throw new InvalidOperationException($"{nameof(FluentValidationValidator)} must be placed inside an EditForm.");
        }
        if (!ReferenceEquals(EditContext, subscribed))
        {
            Unsubscribe();
            subscribed = EditContext;
            store = new ValidationMessageStore(EditContext);
            EditContext.OnValidationRequested += OnValidationRequested;
        }
    }

    private void OnValidationRequested(object? sender, ValidationRequestedEventArgs e)
    {
        if (subscribed is null || store is null)
        {
            return;
        }
        store.Clear();
        var model = subscribed.Model;
        // No registered validator means nothing to check.
        if (ServiceProvider.GetService(typeof(IValidator<>).MakeGenericType(model.GetType())) is IValidator validator)
        {
            foreach (var failure in validator.Validate(new ValidationContext<object>(model)).Errors)
            {
                store.Add(subscribed.Field(failure.PropertyName), failure.ErrorMessage);
            }
        }
        subscribed.NotifyValidationStateChanged();
    }

    private void Unsubscribe()
    {
        if (subscribed is not null)
        {
            subscribed.OnValidationRequested -= OnValidationRequested;
            store?.Clear();
            subscribed = null;
            store = null;
        }
    }

    public void Dispose() => Unsubscribe();
}
