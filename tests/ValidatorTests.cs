/*
 * Checks the validators registered in the container, pairing each request or model with the exact
 * set of messages it should produce. Errors resolves IValidator for the object's runtime type,
 * validates it and sorts the messages; the expected lists are sorted as well, so the order in
 * which rules run does not matter but duplicates do. One HostFixture is shared by the class.
 */
using Autofac;
using FluentValidation;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.Tests;

/// <summary>
/// The rules of the validators that PluginModule registers, each validator resolved from the
/// container for the request's type.
/// </summary>
public class ValidatorTests(HostFixture host) : IClassFixture<HostFixture>
{
    private const string KeyDoc = "KeyDoc és un camp obligatori!", Linia = "Linia és un camp obligatori!",
        Article = "Article és un camp obligatori!", Descripcio = "Camp obligatori!", SerieLot = "S/L és un camp obligatori!",
        Quantitat = "Quantitat no pot ser 0!", UnaUnitat = "Un article serialitzat per Nº de Serie ha de tenir quantitat ± 1!",
        Iva = "IVA és un camp obligatori!", Proveidor = "Proveidor és un camp obligatori!", FormaPago = "Forma pago és un camp obligatori!",
        Magatzem = "Magatzem és un camp obligatori!", Agencia = "Agència és un camp obligatori!", Moneda = "Moneda és un camp obligatori!",
        ModalitatIva = "Modalitat Iva és un camp obligatori!";

    /// <summary>
    /// These four fields are required when creating an order and on the model, but not on modify,
    /// which asks for KeyDoc instead.
    /// </summary>
    private static readonly string[] Treball = ["Empresa és un camp obligatori!", "Canal és un camp obligatori!", "Serie és un camp obligatori!", "Exercici és un camp obligatori!"];

    /// <summary>
    /// The third case shows that a single space counts as missing, giving the same messages as an
    /// empty request.
    /// </summary>
    public static TheoryData<object, string[]> Capcaleres => new()
    {
        { new AltaComandaCompraReq(), [.. Treball, Proveidor, FormaPago, Magatzem, Agencia, Moneda, ModalitatIva] },
        { new AltaComandaCompraReq { CodiEmpresa = 1, CodiCanal = 1, CodiSerie = "A", CodiExercici = 2026, CodiProveidor = 1, CodiFormaPago = "CTD", CodiMagatzem = 1, CodiCreditor = 1, CodiMoneda = "EUR", CodiModalitatIva = 1 }, [] },
        { new AltaComandaCompraReq { CodiSerie = " ", CodiFormaPago = " ", CodiMoneda = " " }, [.. Treball, Proveidor, FormaPago, Magatzem, Agencia, Moneda, ModalitatIva] },
        { new ModificarComandaCompraReq(), [KeyDoc, Proveidor, FormaPago, Magatzem, Agencia, Moneda, ModalitatIva] },
        { new EliminarComandaCompraReq(), [KeyDoc] },
        { new ComandaCompraModel(), [.. Treball, Proveidor, FormaPago, Magatzem, Agencia, Moneda, ModalitatIva] },
    };

    public static TheoryData<object, string[]> Linies => new()
    {
        // With no article the serial rules do not run.
        { new AltaComandaCompraArticleReq(), [KeyDoc, Article, Descripcio, Quantitat, Iva] },
        { Linea(TipusSerialEnum.Cap, "", 5), [] },
        { Linea(TipusSerialEnum.NumSerie, "", 1), [SerieLot] },
        { Linea(TipusSerialEnum.NumSerie, "SN-1", 2), [UnaUnitat] },
        { Linea(TipusSerialEnum.NumSerie, "SN-1", -1), [] },
        { Linea(TipusSerialEnum.Lot, "LOT-1", 2), [] },
        { new ModificarComandaCompraArticleReq { CodiArticle = "PINTURA", CodiTipusSerial = TipusSerialEnum.Lot }, [KeyDoc, Linia, Descripcio, SerieLot, Quantitat, Iva] },
        { new ComandaCompraArticleModel { CodiArticle = "TREPANT", NumSerieLot = "SN-1", CodiTipusSerial = TipusSerialEnum.NumSerie, Quantitat2 = 3 }, [KeyDoc, Article, Descripcio, UnaUnitat, Iva] },
        { new EliminarComandaCompraArticleReq(), [KeyDoc, Linia] },
        { new RecepcionarComandaCompraArticleReq(), [KeyDoc] },
        { new RecepcionarComandaCompraArticleReq { KeyDoc = 1 }, [] },
    };

    /// <summary>
    /// Valid apart from the serial fields and the quantity, which each case sets.
    /// </summary>
    private static AltaComandaCompraArticleReq Linea(TipusSerialEnum tipusSerial, string numSerieLot, decimal quantitat) => new()
    {
        KeyDoc = 1, CodiArticle = "ART", Descripcio = "Article", CodiTipusSerial = tipusSerial, NumSerieLot = numSerieLot, Quantitat2 = quantitat, CodiTipusIva = 1,
    };

    [Theory]
    [MemberData(nameof(Capcaleres))]
    public void OrderRules(object request, string[] expected) => Assert.Equal(expected.Order(), Errors(request));

    [Theory]
    [MemberData(nameof(Linies))]
    public void LineAndReceiptRules(object request, string[] expected) => Assert.Equal(expected.Order(), Errors(request));

    private IEnumerable<string> Errors(object request)
    {
        // MakeGenericType builds IValidator for the runtime type; Autofac throws if none is
        // registered, and the non-generic interface lets an object context be validated.
        var validator = (IValidator)host.Container.Resolve(typeof(IValidator<>).MakeGenericType(request.GetType()));
        return validator.Validate(new ValidationContext<object>(request)).Errors.Select(e => e.ErrorMessage).Order();
    }
}
