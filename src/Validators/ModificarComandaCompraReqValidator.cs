/*
 * Validates a ModificarComandaCompraReq with FluentValidation, applying one required-field rule to
 * each of seven fields. Failure messages come from the injected localizer, keyed by Catalan text.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class ModificarComandaCompraReqValidator: AbstractValidator<ModificarComandaCompraReq>
{
  public ModificarComandaCompraReqValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
  {
    RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage(x => localizer[$"KeyDoc és un camp obligatori!"]);
    // Numeric codes use GreaterThan(0), so zero or negative values fail.
    RuleFor(request => request.CodiProveidor).GreaterThan(0).WithMessage(x => localizer[$"Proveidor és un camp obligatori!"]);
    // String codes use a blank check instead, so null, empty or whitespace-only values fail.
    RuleFor(request => request.CodiFormaPago).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer[$"Forma pago és un camp obligatori!"]);
    RuleFor(request => request.CodiMagatzem).GreaterThan(0).WithMessage(x => localizer[$"Magatzem és un camp obligatori!"]);
    RuleFor(request => request.CodiCreditor).GreaterThan(0).WithMessage(x => localizer[$"Agència és un camp obligatori!"]);
    RuleFor(request => request.CodiMoneda).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer[$"Moneda és un camp obligatori!"]);
    RuleFor(request => request.CodiModalitatIva).GreaterThan(0).WithMessage(x => localizer[$"Modalitat Iva és un camp obligatori!"]);
  }
}
