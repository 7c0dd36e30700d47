/*
 * Checks the header of a new purchase order with independent, unconditional rules, so one bad
 * request reports every failing field at once, each message looked up through the localizer. Seven
 * numeric codes must be greater than zero and three text codes (series, payment method and
 * currency) must be non-blank. The constructor registers all rules, so the validator holds no
 * other state.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class AltaComandaCompraReqValidator : AbstractValidator<AltaComandaCompraReq>
{
    public AltaComandaCompraReqValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
    {
        // GreaterThan(0) rejects both zero and negatives, so a code of 0 or -1 fails with the
        // required-field message.
        RuleFor(request => request.CodiEmpresa).GreaterThan(0).WithMessage(x => localizer["Empresa és un camp obligatori!"]);
        RuleFor(request => request.CodiCanal).GreaterThan(0).WithMessage(x => localizer["Canal és un camp obligatori!"]);
        // IsNullOrWhiteSpace treats null, empty and whitespace-only strings alike, so a series of
        // "  " fails just as a missing one does.
        RuleFor(request => request.CodiSerie).Must(x => !String.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Serie és un camp obligatori!"]);
        RuleFor(request => request.CodiExercici).GreaterThan(0).WithMessage(x => localizer["Exercici és un camp obligatori!"]);
        RuleFor(request => request.CodiProveidor).GreaterThan(0).WithMessage(x => localizer["Proveidor és un camp obligatori!"]);
        RuleFor(request => request.CodiFormaPago).Must(x => !String.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Forma pago és un camp obligatori!"]);
        RuleFor(request => request.CodiMagatzem).GreaterThan(0).WithMessage(x => localizer["Magatzem és un camp obligatori!"]);
        RuleFor(request => request.CodiCreditor).GreaterThan(0).WithMessage(x => localizer["Agència és un camp obligatori!"]);
        RuleFor(request => request.CodiMoneda).Must(x => !String.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Moneda és un camp obligatori!"]);
        RuleFor(request => request.CodiModalitatIva).GreaterThan(0).WithMessage(x => localizer["Modalitat Iva és un camp obligatori!"]);
    }


}
