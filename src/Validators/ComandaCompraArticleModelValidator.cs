/*
 * Checks a ComandaCompraArticleModel with FluentValidation rules that the constructor sets up
 * once. Each failure message is looked up through the injected localizer, using the Catalan text
 * as the key, and this lookup happens only when that rule fails.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class ComandaCompraArticleModelValidator : AbstractValidator<ComandaCompraArticleModel>
{
    public ComandaCompraArticleModelValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
    {
        // GreaterThan(0) is a strict check, so a KeyDoc of 0 or any negative value fails.
        RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage(x => localizer["KeyDoc és un camp obligatori!"]);

        RuleFor(request => request.Article).NotNull().WithMessage(x => localizer["Article és un camp obligatori!"]);

        // Null, empty and whitespace-only descriptions all fail.
        RuleFor(request => request.Descripcio).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Camp obligatori!"]);

        // A serial or lot number is required only when CodiArticle is not blank and
        // CodiTipusSerial is not Cap. If the article code is blank, this rule is skipped.
        RuleFor(request => request.NumSerieLot).Must(x => !string.IsNullOrWhiteSpace(x)).When(
                x => !string.IsNullOrWhiteSpace(x.CodiArticle) && x.CodiTipusSerial != TipusSerialEnum.Cap)
            .WithMessage(x => localizer["S/L és un camp obligatori!"]);

        //NOTA: Tant si és positiu com si és negatiu, no pot ser zero.
        RuleFor(request => request.Quantitat2).NotEqual(decimal.Zero).WithMessage(x => localizer["Quantitat no pot ser 0!"]);

        //NOTA: Article serialitzat per Nº de Serie de fabricant, la quantitat ha de ser 1 o -1.
        RuleFor(request => request.Quantitat2).Must(x => x.Equals(decimal.MinusOne) || x.Equals(decimal.One))
            .When(x => !string.IsNullOrWhiteSpace(x.CodiArticle) && !string.IsNullOrWhiteSpace(x.NumSerieLot) && x.CodiTipusSerial == TipusSerialEnum.NumSerie)
            .WithMessage(x => localizer["Un article serialitzat per Nº de Serie ha de tenir quantitat ± 1!"]);

        // Only presence is checked here; any non-null TipusIva passes.
        RuleFor(request => request.TipusIva).NotNull().WithMessage(x => localizer["IVA és un camp obligatori!"]);
    }
}
