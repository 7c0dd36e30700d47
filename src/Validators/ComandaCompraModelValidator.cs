/*
 * Defines the FluentValidation rules a ComandaCompraModel must pass. The numeric codes must be
 * positive, the series must contain visible text, and six related objects must be set. Each failed
 * rule reports its own localized required-field message.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;


namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class ComandaCompraModelValidator : AbstractValidator<ComandaCompraModel>
{
    /// <summary>
    /// Each message lambda runs only when its rule fails, so the localizer is read at validation
    /// time rather than when the validator is constructed.
    /// </summary>
    public ComandaCompraModelValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
    {
        // GreaterThan(0) rejects zero and negative values, so a code left at 0 fails as if it were
        // missing.
        RuleFor(request => request.CodiEmpresa).GreaterThan(0).WithMessage((x) => localizer["Empresa és un camp obligatori!"]);
        RuleFor(request => request.CodiCanal).GreaterThan(0).WithMessage((x) => localizer["Canal és un camp obligatori!"]);
        // IsNullOrWhiteSpace rejects null, empty and blank values alike; for example, "  " fails.
        RuleFor(request => request.CodiSerie).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage((x) => localizer["Serie és un camp obligatori!"]);
        RuleFor(request => request.CodiExercici).GreaterThan(0).WithMessage((x) => localizer["Exercici és un camp obligatori!"]);
        // This and the following reference rules pass whenever any object is set; the object's own
        // contents are not checked here.
        RuleFor(request => request.Proveidor).Must(x => x != null).WithMessage((x) => localizer["Proveidor és un camp obligatori!"]);
        RuleFor(request => request.FormaPago).Must(x => x != null).WithMessage((x) => localizer["Forma pago és un camp obligatori!"]);
        RuleFor(request => request.Magatzem).Must(x => x != null).WithMessage((x) => localizer["Magatzem és un camp obligatori!"]);
        RuleFor(request => request.Creditor).Must(x => x != null).WithMessage((x) => localizer["Agència és un camp obligatori!"]);
        RuleFor(request => request.Moneda).Must(x => x != null).WithMessage((x) => localizer["Moneda és un camp obligatori!"]);
        RuleFor(request => request.ModalitatIva).Must(x => x != null).WithMessage((x) => localizer["Modalitat Iva és un camp obligatori!"]);
    }
}
