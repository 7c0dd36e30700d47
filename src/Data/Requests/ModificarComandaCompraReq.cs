/*
 * Sends an immutable, init-only set of header values through MediatR, whose handler replies with a
 * Result wrapping ModificarComandaCompraRes; the record also implements IFeatureReq.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;


namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record ModificarComandaCompraReq : IFeatureReq, IRequest<Result<ModificarComandaCompraRes>>
{
    public int KeyDoc { get; init; }
    /// <summary>
    /// Unset dates keep the DateTime default, DateTime.MinValue; the record does nothing to reject
    /// or check them.
    /// </summary>
    public System.DateTime Data { get; init; }
    public int CodiMagatzem { get; init; }
    public int CodiProveidor { get; init; }
    /// <summary>
    /// String properties start as empty text, so an initializer that omits them still gives
    /// non-null values.
    /// </summary>
    public string Referencia { get; init; } = string.Empty;
    public string CodiMoneda { get; init; } = string.Empty;
    public decimal CanviDivisa { get; init; }
    public System.DateTime DataEntrega { get; init; }
    public decimal DescompteEspecial { get; init; }
    public decimal DescompteProntoPago { get; init; }
    public decimal RetencioIrpf { get; init; }
    public string CodiFormaPago { get; init; } = string.Empty;
    public int CodiCreditor { get; init; }
    public int Bultos { get; init; }
    public PortsEnum CodiPorts { get; init; }
    public decimal ImportPorts { get; init; }
    public int CodiModalitatIva { get; init; }
    public string Notes { get; init; } = string.Empty;
}
