/*
 * Holds the editable values of one document line, keyed by KeyDoc and Linia, with each value kept
 * in a private backing field and written through SetField from BaseModel. Three lookup properties,
 * Article, SerieLot and TipusIva, hold a selected minimal projection. Each time one is set, it
 * copies its code into CodiArticle, NumSerieLot or CodiTipusIva, so the code fields follow the
 * selection. The copy runs one way only: assigning a code field directly leaves the matching
 * lookup object unchanged.
 */
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Infrastructure.Models;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Models;

public class ComandaCompraArticleModel : BaseModel
{
	#region Properties
	
	private Guid _id;
	private int _keyDoc;
	private int _linia;
	private string _codiArticle = string.Empty;
	private string _descripcio = string.Empty;
	private string _codiFamilia = string.Empty;
	private string _codiUnitatArticle = string.Empty;
	private string _numSerieLot = string.Empty;
	/// <summary>
	/// A new line starts with TipusSerialEnum.Cap, and every string field starts as an empty string
	/// rather than null.
	/// </summary>
	private TipusSerialEnum _codiTipusSerial = TipusSerialEnum.Cap;
	private decimal _quantitat1;
	private decimal _quantitat2;
	private decimal _preuAmbDivisa;
	private decimal _descompteUnit;
	private decimal _percentDescompte1;
	private decimal _percentDescompte2;
	private int _codiTipusIva;
	private decimal _percentIva;
	private decimal _percentRecarrec;
	private string _observacio = string.Empty;
	private bool _rebuda;
	/// <summary>
	/// These three lookups are nullable, and the setters below turn a null selection into an empty
	/// code or 0.
	/// </summary>
	private ArticleComandaCompraMinimalRes? _article;
	private SerieLotMinimalRes? _serieLot;
	private TipusIvaMinimalRes? _tipusIva;

	public Guid Id
	{
		get => _id;
		set => SetField(ref _id, value);
	}

	public int KeyDoc
	{
		get => _keyDoc;
		set => SetField(ref _keyDoc, value);
	}

	public int Linia
	{
		get => _linia;
		set => SetField(ref _linia, value);
	}

	public string CodiArticle
	{
		get => _codiArticle;
		set => SetField(ref _codiArticle, value);
	}

	public string Descripcio
	{
		get => _descripcio;
		set => SetField(ref _descripcio, value);
	}

	public string CodiFamilia
	{
		get => _codiFamilia;
		set => SetField(ref _codiFamilia, value);
	}

	public string CodiUnitatArticle
	{
		get => _codiUnitatArticle;
		set => SetField(ref _codiUnitatArticle, value);
	}

	public string NumSerieLot
	{
		get => _numSerieLot;
		set => SetField(ref _numSerieLot, value);
	}

	public TipusSerialEnum CodiTipusSerial
	{
		get => _codiTipusSerial;
		set => SetField(ref _codiTipusSerial, value);
	}

	public decimal Quantitat1
	{
		get => _quantitat1;
		set => SetField(ref _quantitat1, value);
	}

	public decimal Quantitat2
	{
		get => _quantitat2;
		set => SetField(ref _quantitat2, value);
	}

	public decimal PreuAmbDivisa
	{
		get => _preuAmbDivisa;
		set => SetField(ref _preuAmbDivisa, value);
	}

	public decimal DescompteUnit
	{
		get => _descompteUnit;
		set => SetField(ref _descompteUnit, value);
	}

	public decimal PercentDescompte1
	{
		get => _percentDescompte1;
		set => SetField(ref _percentDescompte1, value);
	}

	public decimal PercentDescompte2
	{
		get => _percentDescompte2;
		set => SetField(ref _percentDescompte2, value);
	}

	public int CodiTipusIva
	{
		get => _codiTipusIva;
		set => SetField(ref _codiTipusIva, value);
	}

	public decimal PercentIva
	{
		get => _percentIva;
		set => SetField(ref _percentIva, value);
	}

	public decimal PercentRecarrec
	{
		get => _percentRecarrec;
		set => SetField(ref _percentRecarrec, value);
	}

	public string Observacio
	{
		get => _observacio;
		set => SetField(ref _observacio, value);
	}

	public bool Rebuda
	{
		get => _rebuda;
		set => SetField(ref _rebuda, value);
	}

	public ArticleComandaCompraMinimalRes? Article
	{
		get => _article;
		set
		{
			// SetField runs first and its result is ignored, so CodiArticle is reassigned even
			// when the same Article is set again; a null Article clears CodiArticle to an empty
			// string.
			SetField(ref _article, value);
			CodiArticle = value?.CodiArticle ?? string.Empty;
		}
	}

	public SerieLotMinimalRes? SerieLot
	{
		get => _serieLot;
		set
		{
			SetField(ref _serieLot, value);
			// Clearing SerieLot empties NumSerieLot, but CodiTipusSerial is not touched here and
			// keeps its own value.
			NumSerieLot = value?.CodiSerieLot ?? string.Empty;
		}
	}

	public TipusIvaMinimalRes? TipusIva
	{
		get => _tipusIva;
		set
		{
			SetField(ref _tipusIva, value);
			// A null TipusIva sets CodiTipusIva to 0. PercentIva and PercentRecarrec are not taken
			// from the selection and stay as they were.
			CodiTipusIva = value?.CodiTipusIva ?? 0;
		}
	}

	#endregion //Properties
}
