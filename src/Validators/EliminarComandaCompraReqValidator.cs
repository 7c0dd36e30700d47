/*
 * Validates a request to remove a whole entry identified only by KeyDoc, which must be above zero.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class EliminarComandaCompraReqValidator : AbstractValidator<EliminarComandaCompraReq>
{
    public EliminarComandaCompraReqValidator(
        IStringLocalizer<ComandesCompraTranslation> localizer)
    {
        // This rule uses the same localizer key text as the KeyDoc rule in the line-removal
        // validator.
        RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage((x) => localizer["KeyDoc és un camp obligatori!"]);
    }
}
