/*
 * Validates a request to remove a single line: both KeyDoc and Linia must be positive, and each
 * failure reports its own localized message.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdFormPlugin.Validators;

public class EliminarComandaCompraArticleReqValidator : AbstractValidator<EliminarComandaCompraArticleReq>
{
    public EliminarComandaCompraArticleReqValidator(
        IStringLocalizer<ComandesCompraTranslation> localizer)
    {
        RuleFor(request => request.KeyDoc).GreaterThan(0).WithMessage((x) => localizer["KeyDoc és un camp obligatori!"]);
        // A Linia of 0 fails, so only line numbers from 1 upward pass.
        RuleFor(request => request.Linia).GreaterThan(0).WithMessage((x) => localizer["Linia és un camp obligatori!"]);
    }
}
