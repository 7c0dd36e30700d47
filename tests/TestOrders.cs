using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

namespace MyApp.ComandesCompra.Tests;

internal static class TestOrders
{
    /// <summary>A valid new order of the session's company, with supplier 1 and its conditions (EUR).</summary>
    public static AltaComandaCompraReq Alta(string serie = "A") => new()
    {
        CodiEmpresa = 1, CodiCanal = 1, CodiSerie = serie, CodiExercici = 2026, Data = new DateTime(2026, 1, 1), CodiMagatzem = 1,
        CodiProveidor = 1, CodiMoneda = "EUR", CanviDivisa = 1, CodiFormaPago = "R30", CodiCreditor = 1, CodiModalitatIva = 1,
    };
}
