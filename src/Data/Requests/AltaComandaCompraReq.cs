/*
 * Holds the input of a MediatR request that is answered with a Result wrapping
 * AltaComandaCompraRes; the type carries data only and runs no logic.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using System;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

/// <summary>
/// As a record it compares by value across all properties, and the empty parentheses declare no
/// constructor parameters, so values are set through init accessors in an object initializer.
/// </summary>
public record AltaComandaCompraReq(): IFeatureReq, IRequest<Result<AltaComandaCompraRes>>
{
    public int CodiEmpresa { get; init; }
    public int CodiCanal { get; init; }
    /// <summary>
    /// String properties start as empty strings rather than null, while DateTime fields left unset
    /// stay at DateTime.MinValue.
    /// </summary>
    public string CodiSerie { get; init; } = string.Empty;
    public int CodiExercici { get; init; }
    public DateTime Data { get; init; }
    public int CodiMagatzem { get; init; }
    public int CodiProveidor { get; init; }
    public string Referencia { get; init; } = string.Empty;
    public string CodiMoneda { get; init; } = string.Empty;
    public decimal CanviDivisa { get; init; }
    public DateTime DataEntrega { get; init; }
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
