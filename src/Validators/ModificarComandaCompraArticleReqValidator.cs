/*
 * Validates a ModificarComandaCompraArticleReq with FluentValidation, building every rule once in
 * the constructor. Rules are checked independently, so one request can collect several failures.
 * Each message is looked up through the injected localizer, using the Catalan text as the key.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class ModificarComandaCompraArticleReqValidator: AbstractValidator<ModificarComandaCompraArticleReq>
{
  public ModificarComandaCompraArticleReqValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
  {
    RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage(x => localizer[$"KeyDoc és un camp obligatori!"]);
    RuleFor(request => request.Linia).GreaterThan(0).WithMessage(x => localizer[$"Linia és un camp obligatori!"]);
    RuleFor(request => request.CodiArticle).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer[$"Article és un camp obligatori!"]);
    RuleFor(request => request.Descripcio).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer[$"Camp obligatori!"]);
    // NumSerieLot is required only when CodiArticle is not blank and CodiTipusSerial is anything
    // but TipusSerialEnum.Cap. For example, CodiArticle "A1" with a non-Cap type and an empty
    // NumSerieLot fails.
    RuleFor(request => request.NumSerieLot).Must(x => !string.IsNullOrWhiteSpace(x)).When(x => !string.IsNullOrWhiteSpace(x.CodiArticle) && x.CodiTipusSerial != TipusSerialEnum.Cap).WithMessage(x => localizer[$"S/L és un camp obligatori!"]);
    RuleFor(request => request.Quantitat2).NotEqual(0).WithMessage(x => localizer[$"Quantitat no pot ser 0!"]);
    // With article, serial and type NumSerie present, Quantitat2 must be exactly 1 or -1, so 2
    // fails. A 0 fails both this rule and the previous one.
    RuleFor(request => request.Quantitat2).Must(x => x.Equals(-1) || x.Equals(1)).When(x => !string.IsNullOrWhiteSpace(x.CodiArticle) && !string.IsNullOrWhiteSpace(x.NumSerieLot) && x.CodiTipusSerial == TipusSerialEnum.NumSerie).WithMessage(x => localizer[$"Un article serialitzat per Nº de Serie ha de tenir quantitat ± 1!"]);
    RuleFor(request => request.CodiTipusIva).GreaterThan(0).WithMessage(x => localizer[$"IVA és un camp obligatori!"]);
  }
}
