// Stand-in for the host's application features (MyApp.Application.Features.*): the lookup
// projections the plug-in binds to, the specifications it queries with, and the services its
// facades call, each reading the database through the context wrapper.
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaCanviFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Domain.Entities;

namespace MyApp.Application.Features.MagatzemFeatures.Projections
{
    public record MagatzemMinimalRes { public int CodiMagatzem { get; set; } public string NomMagatzem { get; set; } = string.Empty; }
}

namespace MyApp.Application.Features.MonedaFeatures.Projections
{
    public record MonedaMinimalRes
    {
        public string CodiMoneda { get; set; } = string.Empty;
        public string NomMoneda { get; set; } = string.Empty;
        public int DecimalPreu { get; set; }
        public int DecimalImport { get; set; }
    }
}

namespace MyApp.Application.Features.MonedaCanviFeatures.Projections
{
    public record MonedaCanviMinimalRes { public decimal Canvi { get; set; } }
}

namespace MyApp.Application.Features.FormaPagoFeatures.Projections
{
    public record FormaPagoMinimalRes { public string CodiFormaPago { get; set; } = string.Empty; public string NomFormaPago { get; set; } = string.Empty; }
}

namespace MyApp.Application.Features.CreditorFeatures.Projections
{
    public record CreditorMinimalRes { public int CodiCreditor { get; set; } public string NomFiscal { get; set; } = string.Empty; }
}

namespace MyApp.Application.Features.ModalitatIvaFeatures.Projections
{
    public record ModalitatIvaMinimalRes { public int CodiModalitatIva { get; set; } public string Descripcio { get; set; } = string.Empty; }
}

namespace MyApp.Application.Features.ProveidorFeatures.Projections
{
    /// <summary>A supplier with the purchase conditions an order takes from it.</summary>
    public record ProveidorComandaCompraMinimalRes
    {
        public int CodiProveidor { get; set; }
        public string NomFiscal { get; set; } = string.Empty;
        public MonedaMinimalRes Moneda { get; set; } = null!;
        public FormaPagoMinimalRes FormaPago { get; set; } = null!;
        public CreditorMinimalRes Creditor { get; set; } = null!;
        public PortTypeWrapper Ports { get; set; } = null!;
        public ModalitatIvaMinimalRes ModalitatIva { get; set; } = null!;
    }
}

namespace MyApp.Application.Features.ArticleFeatures.Projections
{
    public record ArticleComandaCompraMinimalRes
    {
        public string CodiArticle { get; set; } = string.Empty;
        public string NomArticle { get; set; } = string.Empty;
        public string CodiFamilia { get; set; } = string.Empty;
        public string CodiUnitatArticle { get; set; } = string.Empty;
        public TipusSerialEnum CodiTipusSerial { get; set; }
        public decimal PreuCompra { get; set; }
    }
}

namespace MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections
{
    public record SerieLotMinimalRes { public string CodiArticle { get; set; } = string.Empty; public string CodiSerieLot { get; set; } = string.Empty; }
}

namespace MyApp.Application.Features.TipusIvaFeatures.Projections
{
    public record TipusIvaMinimalRes
    {
        public int CodiTipusIva { get; set; }
        public string NomIva { get; set; } = string.Empty;
        public decimal PercentIva { get; set; }
        public decimal PercentRecarrec { get; set; }
    }
}

namespace MyApp.Application.Features.ComandaCompraFeatures.Specifications
{
    public class GetComandaCompraSpc(int keyDoc) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.KeyDoc == keyDoc;
    }

    public class GetComandaCompraPerIdSpc(Guid id) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.Id == id;
    }

    public class GetArticlesComandaCompraSpc(int keyDoc) : Specification<ComandaCompraArticle>
    {
        public override Expression<Func<ComandaCompraArticle, bool>> ToExpression() => a => a.KeyDoc == keyDoc;
    }

    public class GetComandaCompraArticleSpc(int keyDoc, int linia) : Specification<ComandaCompraArticle>
    {
        public override Expression<Func<ComandaCompraArticle, bool>> ToExpression() => a => a.KeyDoc == keyDoc && a.Linia == linia;
    }

    public class GetArticlesComandaCompraRebudaSpc(bool rebuda) : Specification<ComandaCompraArticle>
    {
        public override Expression<Func<ComandaCompraArticle, bool>> ToExpression() => a => a.Rebuda == rebuda;
    }
}

namespace MyApp.Application.Features.MonedaFeatures.Specifications
{
    public class GetMonedaSpc(string codiMoneda) : Specification<Moneda>
    {
        public override Expression<Func<Moneda, bool>> ToExpression() => m => m.CodiMoneda == codiMoneda;
    }
}

namespace MyApp.Application.Features
{
    /// <summary>Base of the lookup services: runs one query on a context of its own.</summary>
    public abstract class ConsultaSvc(IDbCtxWrapperFactory factory)
    {
        protected async Task<List<T>> QueryAsync<T>(Func<IDbCtxWrapper, IQueryable<T>> query)
        {
            using var ctx = factory.CreateCtx();
            return await query(ctx).ToListAsync();
        }

        internal static PortTypeWrapper Port(PortsEnum port) =>
            new() { Type = port, DisplayText = port.GetAttribute<DisplayAttribute>()?.Name ?? port.ToString() };
    }
}

namespace MyApp.Application.Features.ComandaCompraFeatures.Services
{
    public interface IObtenirComandesCompraSvc { Task<bool> GetRegistreExisteixPerSessioAsync(int codiEmpresa, Guid id); }

    public class ObtenirComandesCompraSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirComandesCompraSvc
    {
        public async Task<bool> GetRegistreExisteixPerSessioAsync(int codiEmpresa, Guid id) =>
            (await QueryAsync(ctx => ctx.SetAsNoTracking<ComandaCompra>().Where(c => c.Id == id && c.CodiEmpresa == codiEmpresa).Select(c => c.KeyDoc))).Count != 0;
    }
}

namespace MyApp.Application.Features.MagatzemFeatures.Services
{
    public interface IObtenirMagatzemsSvc
    {
        Task<MagatzemMinimalRes> GetMagatzemAsync(int codiEmpresa, int codiMagatzem);
        Task<List<MagatzemMinimalRes>> GetMagatzemsPerEmpresaAsync(int codiEmpresa);
    }

    public class ObtenirMagatzemsSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirMagatzemsSvc
    {
        public async Task<MagatzemMinimalRes> GetMagatzemAsync(int codiEmpresa, int codiMagatzem) =>
            (await GetMagatzemsPerEmpresaAsync(codiEmpresa)).FirstOrDefault(m => m.CodiMagatzem == codiMagatzem)!;

        public Task<List<MagatzemMinimalRes>> GetMagatzemsPerEmpresaAsync(int codiEmpresa) =>
            QueryAsync(ctx => ctx.SetAsNoTracking<Magatzem>().Where(m => m.CodiEmpresa == codiEmpresa).OrderBy(m => m.CodiMagatzem)
                .Select(m => new MagatzemMinimalRes { CodiMagatzem = m.CodiMagatzem, NomMagatzem = m.NomMagatzem }));
    }
}

namespace MyApp.Application.Features.ProveidorFeatures.Services
{
    public interface IObtenirProveidorsSvc { Task<IEnumerable<ProveidorComandaCompraMinimalRes>> GetProveidorsComandaCompraMinimalAsync(int codiEmpresa); }

    public class ObtenirProveidorsSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirProveidorsSvc
    {
        public async Task<IEnumerable<ProveidorComandaCompraMinimalRes>> GetProveidorsComandaCompraMinimalAsync(int codiEmpresa)
        {
            var proveidors = await QueryAsync(ctx => ctx.SetAsNoTracking<Proveidor>().Include(p => p.Moneda).Include(p => p.FormaPago)
                .Include(p => p.Creditor).Include(p => p.ModalitatIva).Where(p => p.CodiEmpresa == codiEmpresa).OrderBy(p => p.CodiProveidor));
            return proveidors.Select(p => new ProveidorComandaCompraMinimalRes
            {
                CodiProveidor = p.CodiProveidor,
                NomFiscal = p.NomFiscal,
                Moneda = new() { CodiMoneda = p.Moneda.CodiMoneda, NomMoneda = p.Moneda.NomMoneda, DecimalPreu = p.Moneda.DecimalPreu, DecimalImport = p.Moneda.DecimalImport },
                FormaPago = new() { CodiFormaPago = p.FormaPago.CodiFormaPago, NomFormaPago = p.FormaPago.NomFormaPago },
                Creditor = new() { CodiCreditor = p.Creditor.CodiCreditor, NomFiscal = p.Creditor.NomFiscal },
                Ports = Port(p.CodiPorts),
                ModalitatIva = new() { CodiModalitatIva = p.ModalitatIva.CodiModalitatIva, Descripcio = p.ModalitatIva.Descripcio },
            }).ToList();
        }
    }
}

namespace MyApp.Application.Features.MonedaFeatures.Services
{
    public interface IObtenirMonedesSvc { Task<List<MonedaMinimalRes>> GetMonedesMinimalAsync(); }

    public class ObtenirMonedesSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirMonedesSvc
    {
        public Task<List<MonedaMinimalRes>> GetMonedesMinimalAsync() =>
            QueryAsync(ctx => ctx.SetAsNoTracking<Moneda>().OrderBy(m => m.CodiMoneda).Select(m =>
                new MonedaMinimalRes { CodiMoneda = m.CodiMoneda, NomMoneda = m.NomMoneda, DecimalPreu = m.DecimalPreu, DecimalImport = m.DecimalImport }));
    }
}

namespace MyApp.Application.Features.MonedaCanviFeatures.Services
{
    public interface IObtenirMonedaCanvisSvc { Task<MonedaCanviMinimalRes> GetMonedaCanviPerEmpresaAsync(int codiEmpresa, string codiMoneda); }

    /// <summary>A currency with no rate for the company gets rate 0.</summary>
    public class ObtenirMonedaCanvisSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirMonedaCanvisSvc
    {
        public async Task<MonedaCanviMinimalRes> GetMonedaCanviPerEmpresaAsync(int codiEmpresa, string codiMoneda) =>
            new() { Canvi = (await QueryAsync(ctx => ctx.SetAsNoTracking<MonedaCanvi>()
                .Where(m => m.CodiEmpresa == codiEmpresa && m.CodiMoneda == codiMoneda).Select(m => m.Canvi))).FirstOrDefault() };
    }
}

namespace MyApp.Application.Features.FormaPagoFeatures.Services
{
    public interface IObtenirFormesPagamentSvc { Task<List<FormaPagoMinimalRes>> GetFormesPagoMinimalAsync(); }

    public class ObtenirFormesPagamentSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirFormesPagamentSvc
    {
        public Task<List<FormaPagoMinimalRes>> GetFormesPagoMinimalAsync() =>
            QueryAsync(ctx => ctx.SetAsNoTracking<FormaPago>().OrderBy(m => m.CodiFormaPago)
                .Select(m => new FormaPagoMinimalRes { CodiFormaPago = m.CodiFormaPago, NomFormaPago = m.NomFormaPago }));
    }
}

namespace MyApp.Application.Features.CreditorFeatures.Services
{
    public interface IObtenirCreditorsSvc { Task<IEnumerable<CreditorMinimalRes>> GetCreditorsMinimalPerEmpresaAsync(int codiEmpresa); }

    public class ObtenirCreditorsSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirCreditorsSvc
    {
        public async Task<IEnumerable<CreditorMinimalRes>> GetCreditorsMinimalPerEmpresaAsync(int codiEmpresa) =>
            await QueryAsync(ctx => ctx.SetAsNoTracking<Creditor>().Where(c => c.CodiEmpresa == codiEmpresa).OrderBy(c => c.CodiCreditor)
                .Select(c => new CreditorMinimalRes { CodiCreditor = c.CodiCreditor, NomFiscal = c.NomFiscal }));
    }
}

namespace MyApp.Application.Features.EnumFeatures.Services
{
    public interface IObtenirEnumsSvc { Task<List<PortTypeWrapper>> GetPortMinimalAsync(); }

    public class ObtenirEnumsSvc : IObtenirEnumsSvc
    {
        public Task<List<PortTypeWrapper>> GetPortMinimalAsync() =>
            Task.FromResult(Enum.GetValues<PortsEnum>().Select(ConsultaSvc.Port).ToList());
    }
}

namespace MyApp.Application.Features.ModalitatIvaFeatures.Services
{
    public interface IObtenirModalitatsIvaSvc { Task<List<ModalitatIvaMinimalRes>> GetModalitatsIvaMinimalAsync(); }

    public class ObtenirModalitatsIvaSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirModalitatsIvaSvc
    {
        public Task<List<ModalitatIvaMinimalRes>> GetModalitatsIvaMinimalAsync() =>
            QueryAsync(ctx => ctx.SetAsNoTracking<ModalitatIva>().OrderBy(m => m.CodiModalitatIva)
                .Select(m => new ModalitatIvaMinimalRes { CodiModalitatIva = m.CodiModalitatIva, Descripcio = m.Descripcio }));
    }
}

namespace MyApp.Application.Features.ArticleFeatures.Services
{
    public interface IObtenirArticlesSvc { Task<IEnumerable<ArticleComandaCompraMinimalRes>> GetArticlesComandaCompraMinimalAsync(); }

    public class ObtenirArticlesSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirArticlesSvc
    {
        public async Task<IEnumerable<ArticleComandaCompraMinimalRes>> GetArticlesComandaCompraMinimalAsync() =>
            await QueryAsync(ctx => ctx.SetAsNoTracking<Article>().OrderBy(a => a.CodiArticle).Select(a => new ArticleComandaCompraMinimalRes
            {
                CodiArticle = a.CodiArticle, NomArticle = a.NomArticle, CodiFamilia = a.CodiFamilia,
                CodiUnitatArticle = a.CodiUnitatArticle, CodiTipusSerial = a.CodiTipusSerial, PreuCompra = a.PreuCompra,
            }));
    }
}

namespace MyApp.Application.Features.ExistenciaSerieLotFeatures.Services
{
    public interface IObtenirExistenciesSerieLotSvc { Task<IEnumerable<SerieLotMinimalRes>> GetSerieLotsMinimalAsync(string codiArticle, int codiMagatzem); }

    /// <summary>The serial numbers or lots of an article with stock in a warehouse.</summary>
    public class ObtenirExistenciesSerieLotSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirExistenciesSerieLotSvc
    {
        public async Task<IEnumerable<SerieLotMinimalRes>> GetSerieLotsMinimalAsync(string codiArticle, int codiMagatzem) =>
            await QueryAsync(ctx => ctx.SetAsNoTracking<ExistenciaSerieLot>()
                .Where(e => e.CodiArticle == codiArticle && e.CodiMagatzem == codiMagatzem).OrderBy(e => e.CodiSerieLot)
                .Select(e => new SerieLotMinimalRes { CodiArticle = e.CodiArticle, CodiSerieLot = e.CodiSerieLot }));
    }
}

namespace MyApp.Application.Features.TipusIvaFeatures.Services
{
    public interface IObtenirTipusIvaSvc { Task<List<TipusIvaMinimalRes>> GetTipusIvaMinimalAsync(); }

    public class ObtenirTipusIvaSvc(IDbCtxWrapperFactory f) : ConsultaSvc(f), IObtenirTipusIvaSvc
    {
        public Task<List<TipusIvaMinimalRes>> GetTipusIvaMinimalAsync() =>
            QueryAsync(ctx => ctx.SetAsNoTracking<TipusIva>().OrderBy(t => t.CodiTipusIva).Select(t => new TipusIvaMinimalRes
            {
                CodiTipusIva = t.CodiTipusIva, NomIva = t.NomIva, PercentIva = t.PercentIva, PercentRecarrec = t.PercentRecarrec,
            }));
    }
}
