/*
 * Validates a RecepcionarComandaCompraArticleReq with one rule: a KeyDoc of zero or below fails
 * with a localized message. No other field is checked.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class RecepcionarComandaCompraArticleReqValidator: AbstractValidator<RecepcionarComandaCompraArticleReq>
{
  public RecepcionarComandaCompraArticleReqValidator(IStringLocalizer<ComandesCompraTranslation> localizer)
  {
    RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage(x => localizer[$"KeyDoc és un camp obligatori!"]);
  }
}
