// Stand-in for the host's MyApp.Common.Data.Projections.DocumentImportsReq: a document's totals,
// each in the document's currency and in the company's, with each currency's decimals.
namespace MyApp.Common.Data.Projections;

public record DocumentImportsReq(
    string CodiMonedaDocument, string CodiMonedaEmpresa, int DecimalsDocument, int DecimalsEmpresa,
    decimal ImportBrutAmbDivisa, decimal ImportBrut,
    decimal PortsAmbDivisa, decimal ImportPorts,
    decimal DescompteEspecialAmbDivisa, decimal TotalDescompteEspecial,
    decimal DescompteProntoPagoAmbDivisa, decimal TotalDescompteProntoPago,
    decimal SumaBasesAmbDivisa, decimal SumaBases,
    decimal SumaIvaAmbDivisa, decimal SumaIva,
    decimal SumaRecarrecAmbDivisa, decimal SumaRecarrec,
    decimal IrpfAmbDivisa, decimal ImportIrpf,
    decimal TotalAmbDivisa, decimal ImportTotal)
{
    /// <summary>Number format of the document's amounts, e.g. "N2".</summary>
    public string DocumentDecimals => $"N{DecimalsDocument}";

    public string EmpresaDecimals => $"N{DecimalsEmpresa}";
}
