// Stand-in for the host's MyApp.Domain.Entities: the tables the plug-in reads and writes, with the
// fields it uses. Navigations are virtual for EF Core's lazy-loading proxies.
using MyApp.Common.Enums;

namespace MyApp.Domain.Entities;

public class Empresa
{
    public int CodiEmpresa { get; set; }
    public string NomEmpresa { get; set; } = string.Empty;
    public string CodiMoneda { get; set; } = string.Empty;
}

public class Moneda
{
    public string CodiMoneda { get; set; } = string.Empty;
    public string NomMoneda { get; set; } = string.Empty;
    public int DecimalPreu { get; set; }
    public int DecimalImport { get; set; }
}

/// <summary>Exchange rate of a currency for a company: one unit of the currency in the company's currency.</summary>
public class MonedaCanvi
{
    public int CodiEmpresa { get; set; }
    public string CodiMoneda { get; set; } = string.Empty;
    public decimal Canvi { get; set; }
}

public class Magatzem
{
    public int CodiEmpresa { get; set; }
    public int CodiMagatzem { get; set; }
    public string NomMagatzem { get; set; } = string.Empty;
}

public class FormaPago
{
    public string CodiFormaPago { get; set; } = string.Empty;
    public string NomFormaPago { get; set; } = string.Empty;
}

/// <summary>A transport agency.</summary>
public class Creditor
{
    public int CodiCreditor { get; set; }
    public int CodiEmpresa { get; set; }
    public string NomFiscal { get; set; } = string.Empty;
}

public class ModalitatIva
{
    public int CodiModalitatIva { get; set; }
    public string Descripcio { get; set; } = string.Empty;
}

public class TipusIva
{
    public int CodiTipusIva { get; set; }
    public string NomIva { get; set; } = string.Empty;
    public decimal PercentIva { get; set; }
    public decimal PercentRecarrec { get; set; }
}

public class Proveidor
{
    public int CodiProveidor { get; set; }
    public int CodiEmpresa { get; set; }
    public string NomFiscal { get; set; } = string.Empty;
    public string CodiMoneda { get; set; } = string.Empty;
    public string CodiFormaPago { get; set; } = string.Empty;
    public int CodiCreditor { get; set; }
    public PortsEnum CodiPorts { get; set; }
    public int CodiModalitatIva { get; set; }
    public virtual Moneda Moneda { get; set; } = null!;
    public virtual FormaPago FormaPago { get; set; } = null!;
    public virtual Creditor Creditor { get; set; } = null!;
    public virtual ModalitatIva ModalitatIva { get; set; } = null!;
}

public class Article
{
    public string CodiArticle { get; set; } = string.Empty;
    public string NomArticle { get; set; } = string.Empty;
    public string CodiFamilia { get; set; } = string.Empty;
    public string CodiUnitatArticle { get; set; } = string.Empty;
    public TipusSerialEnum CodiTipusSerial { get; set; }
    public decimal PreuCompra { get; set; }
}

/// <summary>Stock of one serial number or lot of an article in a warehouse.</summary>
public class ExistenciaSerieLot
{
    public string CodiArticle { get; set; } = string.Empty;
    public int CodiMagatzem { get; set; }
    public string CodiSerieLot { get; set; } = string.Empty;
    public decimal Quantitat { get; set; }
}

public class ComandaCompra
{
    protected ComandaCompra() { }

    public ComandaCompra(Guid id, int codiEmpresa, int codiCanal, string codiSerie, int codiExercici, DateTime data,
        int codiMagatzem, int codiProveidor, string referencia, string codiMoneda, decimal canviDivisa, DateTime dataEntrega,
        decimal descompteEspecial, decimal descompteProntoPago, decimal retencioIrpf, string codiFormaPago, int codiCreditor,
        int bultos, PortsEnum codiPorts, decimal importPorts, int codiModalitatIva, string notes)
    {
        Id = id; CodiEmpresa = codiEmpresa; CodiCanal = codiCanal; CodiSerie = codiSerie; CodiExercici = codiExercici;
        Data = data; CodiMagatzem = codiMagatzem; CodiProveidor = codiProveidor; Referencia = referencia;
        CodiMoneda = codiMoneda; CanviDivisa = canviDivisa; DataEntrega = dataEntrega; DescompteEspecial = descompteEspecial;
        DescompteProntoPago = descompteProntoPago; RetencioIrpf = retencioIrpf; CodiFormaPago = codiFormaPago;
        CodiCreditor = codiCreditor; Bultos = bultos; CodiPorts = codiPorts; ImportPorts = importPorts;
        CodiModalitatIva = codiModalitatIva; Notes = notes;
    }

    public int KeyDoc { get; set; }
    public Guid Id { get; set; }
    public int CodiEmpresa { get; set; }
    public int CodiCanal { get; set; }
    public string CodiSerie { get; set; } = string.Empty;
    public int CodiExercici { get; set; }
    public int CodiComanda { get; set; }
    public DateTime Data { get; set; }
    public int CodiMagatzem { get; set; }
    public int CodiProveidor { get; set; }
    public string Referencia { get; set; } = string.Empty;
    public string CodiMoneda { get; set; } = string.Empty;
    /// <summary>One unit of the order's currency in the company's currency.</summary>
    public decimal CanviDivisa { get; set; }
    public DateTime DataEntrega { get; set; }
    /// <summary>Discount and withholding rates are fractions: 0.05 is 5 %.</summary>
    public decimal DescompteEspecial { get; set; }
    public decimal DescompteProntoPago { get; set; }
    public decimal RetencioIrpf { get; set; }
    public string CodiFormaPago { get; set; } = string.Empty;
    public int CodiCreditor { get; set; }
    public int Bultos { get; set; }
    public PortsEnum CodiPorts { get; set; }
    /// <summary>Ports amount in the company's currency, as entered.</summary>
    public decimal ImportPorts { get; set; }
    public int CodiModalitatIva { get; set; }
    public string Notes { get; set; } = string.Empty;
    public EstatsDocumentEnum Estat { get; set; } = EstatsDocumentEnum.Pendent;

    // Totals the database keeps: "AmbDivisa" in the order's currency, the others in the company's.
    public decimal ImportBrutAmbDivisa { get; set; }
    public decimal ImportBrut { get; set; }
    public decimal PortsAmbDivisa { get; set; }
    public decimal DescompteEspecialAmbDivisa { get; set; }
    public decimal TotalDescompteEspecial { get; set; }
    public decimal DescompteProntoPagoAmbDivisa { get; set; }
    public decimal TotalDescompteProntoPago { get; set; }
    public decimal SumaBasesAmbDivisa { get; set; }
    public decimal SumaBases { get; set; }
    public decimal SumaIvaAmbDivisa { get; set; }
    public decimal SumaIva { get; set; }
    public decimal SumaRecarrecAmbDivisa { get; set; }
    public decimal SumaRecarrec { get; set; }
    public decimal IrpfAmbDivisa { get; set; }
    public decimal ImportIrpf { get; set; }
    public decimal TotalAmbDivisa { get; set; }
    public decimal ImportTotal { get; set; }

    public virtual Empresa Empresa { get; set; } = null!;
    public virtual Proveidor Proveidor { get; set; } = null!;
    public virtual FormaPago FormaPago { get; set; } = null!;
    public virtual Magatzem Magatzem { get; set; } = null!;
    public virtual Creditor Creditor { get; set; } = null!;
    public virtual Moneda Moneda { get; set; } = null!;
    public virtual ModalitatIva ModalitatIva { get; set; } = null!;
    public virtual ICollection<ComandaCompraArticle> Articles { get; set; } = new List<ComandaCompraArticle>();
}

public class ComandaCompraArticle
{
    public int KeyDoc { get; set; }
    public int Linia { get; set; }
    public Guid Id { get; set; }
    public string CodiArticle { get; set; } = string.Empty;
    public string Descripcio { get; set; } = string.Empty;
    public string CodiFamilia { get; set; } = string.Empty;
    public string CodiUnitatArticle { get; set; } = string.Empty;
    public string NumSerieLot { get; set; } = string.Empty;
    public TipusSerialEnum CodiTipusSerial { get; set; }
    /// <summary>Boxes and units ordered.</summary>
    public decimal Quantitat1 { get; set; }
    public decimal Quantitat2 { get; set; }
    public decimal PreuAmbDivisa { get; set; }
    public decimal DescompteUnit { get; set; }
    public decimal PercentDescompte1 { get; set; }
    public decimal PercentDescompte2 { get; set; }
    public int CodiTipusIva { get; set; }
    public decimal PercentIva { get; set; }
    public decimal PercentRecarrec { get; set; }
    public string Observacio { get; set; } = string.Empty;
    /// <summary>Received in full (or given up as received).</summary>
    public bool Rebuda { get; set; }
    public decimal Quantitat1Servida { get; set; }
    public decimal Quantitat2Servida { get; set; }
    public decimal Quantitat1Pendent { get; set; }
    public decimal Quantitat2Pendent { get; set; }
    public decimal ImportLiniaAmbDivisa { get; set; }

    public virtual ComandaCompra ComandaCompra { get; set; } = null!;
    public virtual Article Article { get; set; } = null!;
    public virtual TipusIva TipusIva { get; set; } = null!;
}

/// <summary>A goods-received note.</summary>
public class AlbaraCompra
{
    public int KeyDoc { get; set; }
    public int CodiEmpresa { get; set; }
    public int CodiAlbara { get; set; }
    public int CodiProveidor { get; set; }
    public DateTime Data { get; set; }
    public int CodiUsuari { get; set; }
    public virtual ICollection<AlbaraCompraArticle> Articles { get; set; } = new List<AlbaraCompraArticle>();
}

public class AlbaraCompraArticle
{
    public int KeyDoc { get; set; }
    public int Linia { get; set; }
    public int KeyDocComanda { get; set; }
    public int LiniaComanda { get; set; }
    public string CodiArticle { get; set; } = string.Empty;
    public string NumSerieLot { get; set; } = string.Empty;
    public decimal Quantitat1 { get; set; }
    public decimal Quantitat2 { get; set; }
}
