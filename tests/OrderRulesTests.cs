/*
 * Sends header requests straight through MediatR on one host shared by the class, checking the
 * Result wrapper's success flag, its single message and the ResultCode. StoredAsync reads the row
 * without tracking, so a rolled-back change shows as the earlier value.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The rules the order header's jobs rest on, through MediatR as the facades send them.</summary>
public class OrderRulesTests(HostFixture host) : IClassFixture<HostFixture>
{
    private const string Invalid = "Registre invàlid, revisa els camps!", NotFound = "No s'ha trobat cap registre.", DbError = "Error de base de dades.";

    private readonly IMediator _mediator = host.Resolve<IMediator>();

    private async Task<ComandaCompra> StoredAsync(int keyDoc)
    {
        await using var db = await host.Resolve<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync();
        // Throws unless exactly one order has this KeyDoc.
        return await db.Set<ComandaCompra>().AsNoTracking().SingleAsync(c => c.KeyDoc == keyDoc);
    }

    /// <summary>An invalid request fails with the invalid-record message and no database code.</summary>
    [Fact]
    public async Task ValidationFailuresHaveNoDatabaseCode()
    {
        // Empty requests stop at validation, so ResultCode stays 0 because the database is never
        // reached.
        var alta = await _mediator.Send(new AltaComandaCompraReq());
        var modificar = await _mediator.Send(new ModificarComandaCompraReq());
        var eliminar = await _mediator.Send(new EliminarComandaCompraReq());

        Assert.All(new[] { (alta.Succeeded, alta.Messages.Single(), alta.Data!.ResultCode), (modificar.Succeeded, modificar.Messages.Single(), modificar.Data!.ResultCode), (eliminar.Succeeded, eliminar.Messages.Single(), eliminar.Data!.ResultCode) },
            r => Assert.Equal((false, Invalid, 0), r));
    }

    /// <summary>Modifying or deleting an order that does not exist fails with "not found".</summary>
    [Fact]
    public async Task UnknownOrdersAreNotFound()
    {
        // No order has key 999999.
        var modificar = await _mediator.Send(Modificar(999_999, "X", 1));
        var eliminar = await _mediator.Send(new EliminarComandaCompraReq { KeyDoc = 999_999 });

        Assert.Equal((false, NotFound), (modificar.Succeeded, modificar.Messages.Single()));
        Assert.Equal((false, NotFound), (eliminar.Succeeded, eliminar.Messages.Single()));
    }

    /// <summary>A change the database refuses is rolled back and answered with its negative code.</summary>
    [Fact]
    public async Task RefusedChangesRollBack()
    {
        var keyDoc = (await _mediator.Send(TestOrders.Alta("R"))).Data!.PkeysDto.KeyDoc;

        var ok = await _mediator.Send(Modificar(keyDoc, "Primera", 1));
        // The database refuses warehouse 99, and the handler answers with -19 and the
        // database-error message.
        var refused = await _mediator.Send(Modificar(keyDoc, "Segona", codiMagatzem: 99));

        Assert.Equal((true, 1), (ok.Succeeded, ok.Data!.ResultCode));
        Assert.Equal((false, DbError, -19), (refused.Succeeded, refused.Messages.Single(), refused.Data!.ResultCode));
        // The stored reference is still the first change's, so the refused one was rolled back.
        Assert.Equal("Primera", (await StoredAsync(keyDoc)).Referencia);
    }

    /// <summary>
    /// A valid modification with supplier 1 and EUR conditions; only the key, the reference and the
    /// warehouse vary.
    /// </summary>
    private static ModificarComandaCompraReq Modificar(int keyDoc, string referencia, int codiMagatzem) => new()
    {
        KeyDoc = keyDoc, Referencia = referencia, CodiMagatzem = codiMagatzem, CodiProveidor = 1, CodiMoneda = "EUR", CanviDivisa = 1,
        CodiFormaPago = "R30", CodiCreditor = 1, CodiModalitatIva = 1, Data = new DateTime(2026, 1, 1),
    };
}
