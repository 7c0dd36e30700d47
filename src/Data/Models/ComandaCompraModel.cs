/*
 * Holds the editable header of a document, with each property writing a private backing field
 * through SetField from BaseModel. Seven lookup properties (Proveidor, FormaPago, Magatzem,
 * Creditor, Moneda, ModalitatIva and Ports) each hold a selected projection. Whenever one is set,
 * it copies its code into the matching Codi field, falling back to 0, an empty string or
 * PortsEnum.Indefinit when the selection is null. Assigning a code field directly does not update
 * its lookup object. Linies and ImportTotal are plain stored values, and nothing here computes
 * them from the lines.
 */
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Infrastructure.Models;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Models;

public class ComandaCompraModel : BaseModel
{
	#region Properties

	private Guid _id;
	/// <summary>
	/// CodiEmpresa, CodiCanal, CodiSerie, CodiExercici and KeyDoc are plain values with no lookup
	/// object, and nothing in this class fills them.
	/// </summary>
	private int _codiEmpresa;
	private int _codiCanal;
	private string _codiSerie = string.Empty;
	private int _codiExercici;
	private int _keyDoc;
	private TipusDocumentEnum _tipusDoc;
	private int _codiComanda;
	private int _codiProveidor;
	private string _referencia = string.Empty;
	/// <summary>
	/// Both dates default to DateTime.Now as read when the model is constructed, so they hold local
	/// time including the time of day, not midnight.
	/// </summary>
	private DateTime _data = DateTime.Now;
	private DateTime _dataEntrega = DateTime.Now;
	private string _codiFormaPago = string.Empty;
	private int _bultos;
	private int _codiMagatzem;
	private int _codiCreditor;
	private string _codiMoneda = string.Empty;
	/// <summary>
	/// CanviDivisa starts at 0 and is not derived from the Moneda selection.
	/// </summary>
	private decimal _canviDivisa;
	private PortsEnum _codiPorts;
	private int _codiModalitatIva;
	private decimal _descompteEspecial;
	private decimal _descompteProntoPago;
	private decimal _importPorts;
	private decimal _retencioIrpf;
	private string _notes = string.Empty;
	/// <summary>
	/// New headers start in the Pendent state, while TipusDoc and CodiPorts start at their enums'
	/// default values.
	/// </summary>
	private EstatsDocumentEnum _estat = EstatsDocumentEnum.Pendent;
	private int _linies;
	/// <summary>
	/// ImportTotal, like Linies, is only stored here, so it changes only when a caller assigns it.
	/// </summary>
	private decimal _importTotal;
	private ProveidorComandaCompraMinimalRes? _proveidor;
	private FormaPagoMinimalRes? _formaPago;
	private MagatzemMinimalRes? _magatzem;
	private CreditorMinimalRes? _creditor;
	private MonedaMinimalRes? _moneda;
	private ModalitatIvaMinimalRes? _modalitatIva;
	private PortTypeWrapper? _ports;

	public Guid Id
	{
		get => _id;
		set => SetField(ref _id, value);
	}

	public int CodiEmpresa
	{
		get => _codiEmpresa;
		set => SetField(ref _codiEmpresa, value);
	}

	public int CodiCanal
	{
		get => _codiCanal;
		set => SetField(ref _codiCanal, value);
	}

	public string CodiSerie
	{
		get => _codiSerie;
		set => SetField(ref _codiSerie, value);
	}

	public int CodiExercici
	{
		get => _codiExercici;
		set => SetField(ref _codiExercici, value);
	}

	public int KeyDoc
	{
		get => _keyDoc;
		set => SetField(ref _keyDoc, value);
	}

	public TipusDocumentEnum TipusDoc
	{
		get => _tipusDoc;
		set => SetField(ref _tipusDoc, value);
	}

	public int CodiComanda
	{
		get => _codiComanda;
		set => SetField(ref _codiComanda, value);
	}

	public int CodiProveidor
	{
		get => _codiProveidor;
		set => SetField(ref _codiProveidor, value);
	}

	public string Referencia
	{
		get => _referencia;
		set => SetField(ref _referencia, value);
	}

	public DateTime Data
	{
		get => _data;
		set => SetField(ref _data, value);
	}

	public DateTime DataEntrega
	{
		get => _dataEntrega;
		set => SetField(ref _dataEntrega, value);
	}

	public string CodiFormaPago
	{
		get => _codiFormaPago;
		set => SetField(ref _codiFormaPago, value);
	}

	public int Bultos
	{
		get => _bultos;
		set => SetField(ref _bultos, value);
	}

	public int CodiMagatzem
	{
		get => _codiMagatzem;
		set => SetField(ref _codiMagatzem, value);
	}

	public int CodiCreditor
	{
		get => _codiCreditor;
		set => SetField(ref _codiCreditor, value);
	}

	public string CodiMoneda
	{
		get => _codiMoneda;
		set => SetField(ref _codiMoneda, value);
	}

	public decimal CanviDivisa
	{
		get => _canviDivisa;
		set => SetField(ref _canviDivisa, value);
	}

	public PortsEnum CodiPorts
	{
		get => _codiPorts;
		set => SetField(ref _codiPorts, value);
	}

	public int CodiModalitatIva
	{
		get => _codiModalitatIva;
		set => SetField(ref _codiModalitatIva, value);
	}

	public decimal DescompteEspecial
	{
		get => _descompteEspecial;
		set => SetField(ref _descompteEspecial, value);
	}

	public decimal DescompteProntoPago
	{
		get => _descompteProntoPago;
		set => SetField(ref _descompteProntoPago, value);
	}

	public decimal ImportPorts
	{
		get => _importPorts;
		set => SetField(ref _importPorts, value);
	}

	public decimal RetencioIrpf
	{
		get => _retencioIrpf;
		set => SetField(ref _retencioIrpf, value);
	}

	public string Notes
	{
		get => _notes;
		set => SetField(ref _notes, value);
	}

	public EstatsDocumentEnum Estat
	{
		get => _estat;
		set => SetField(ref _estat, value);
	}

	public int Linies
	{
		get => _linies;
		set => SetField(ref _linies, value);
	}

	public decimal ImportTotal
	{
		get => _importTotal;
		set => SetField(ref _importTotal, value);
	}

	public ProveidorComandaCompraMinimalRes? Proveidor
	{
		get => _proveidor;
		set
		{
			// SetField's result is ignored, so CodiProveidor is reassigned even when the same
			// supplier is set again; a null supplier resets it to 0.
			SetField(ref _proveidor, value);
			CodiProveidor = value?.CodiProveidor ?? 0;
		}
	}

	public FormaPagoMinimalRes? FormaPago
	{
		get => _formaPago;
		set
		{
			SetField(ref _formaPago, value);
			// A null payment method sets CodiFormaPago to an empty string, not to null.
			CodiFormaPago = value?.CodiFormaPago ?? string.Empty;
		}
	}

	public MagatzemMinimalRes? Magatzem
	{
		get => _magatzem;
		set
		{
			SetField(ref _magatzem, value);
			// A null warehouse sets CodiMagatzem to 0, the same fallback used for Creditor and
			// ModalitatIva below.
			CodiMagatzem = value?.CodiMagatzem ?? 0;
		}
	}

	public CreditorMinimalRes? Creditor
	{
		get => _creditor;
		set
		{
			SetField(ref _creditor, value);
			CodiCreditor = value?.CodiCreditor ?? 0;
		}
	}

	public MonedaMinimalRes? Moneda
	{
		get => _moneda;
		set
		{
			SetField(ref _moneda, value);
			// Selecting a Moneda copies only CodiMoneda and leaves CanviDivisa as it was.
			CodiMoneda = value?.CodiMoneda ?? string.Empty;
		}
	}

	public ModalitatIvaMinimalRes? ModalitatIva
	{
		get => _modalitatIva;
		set
		{
			SetField(ref _modalitatIva, value);
			CodiModalitatIva = value?.CodiModalitatIva ?? 0;
		}
	}

	public PortTypeWrapper? Ports
	{
		get => _ports;
		set
		{
			SetField(ref _ports, value);
			// Ports wraps a PortsEnum in its Type property. Clearing it sets PortsEnum.Indefinit
			// explicitly, which need not equal the default value that _codiPorts starts with.
			CodiPorts = value?.Type ?? PortsEnum.Indefinit;
		}
	}

	#endregion //Properties
}
