/*
 * Checks a request to add an article line to a purchase order, registering every rule in the
 * constructor and looking up each failure message through the localizer. Fixed rules demand a
 * positive key and VAT type, a filled article and description, and a nonzero quantity. Two
 * conditional rules, keyed on the article and its serial type, demand a serial or lot and a
 * quantity of one unit.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class AltaComandaCompraArticleReqValidator : AbstractValidator<AltaComandaCompraArticleReq>
{
    public AltaComandaCompraArticleReqValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
    {
        // A key of 0 or below fails, so a request whose key was never set is rejected here.
        RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage(x => localizer["KeyDoc és un camp obligatori!"]);
        RuleFor(request => request.CodiArticle).Must(x => !String.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Article és un camp obligatori!"]);
        RuleFor(request => request.Descripcio).Must(x => !String.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Camp obligatori!"]);
        // Serial or lot is demanded only once an article is chosen and its serial type is not
        // Cap, so a blank article reports just the article message.
        RuleFor(request => request.NumSerieLot).Must(x => !String.IsNullOrWhiteSpace(x)).When(x => !String.IsNullOrWhiteSpace(x.CodiArticle) && x.CodiTipusSerial != TipusSerialEnum.Cap).WithMessage(x => localizer["S/L és un camp obligatori!"]);
        RuleFor(request => request.Quantitat2).NotEqual(0).WithMessage(x => localizer["Quantitat no pot ser 0!"]);
        
        // Runs only when the article and serial or lot are both filled and the type is NumSerie,
        // so a quantity of 3 passes for a lot-tracked article but fails for one tracked by serial
        // number.
        RuleFor(request => request.Quantitat2).Must(x => x.Equals(-1) || x.Equals(+1))
                                              .When(x => !String.IsNullOrWhiteSpace(x.CodiArticle) && !String.IsNullOrWhiteSpace(x.NumSerieLot) && x.CodiTipusSerial == TipusSerialEnum.NumSerie)
                                              .WithMessage(x => localizer["Un article serialitzat per Nº de Serie ha de tenir quantitat ± 1!"]);

        RuleFor(request => request.CodiTipusIva).GreaterThan(0).WithMessage(x => localizer["IVA és un camp obligatori!"]);
    }
}
