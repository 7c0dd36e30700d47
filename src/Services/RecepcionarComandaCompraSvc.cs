/*
 * Records the receipt of purchase order lines by running the stored procedure
 * TRS_LIN_PEDCOM_ALBCOM once per line, inside a single ReadCommitted transaction. DoAsync first
 * copies every incoming line, together with the user code and work date, into a
 * RecepcioAlbaraCompra. It then walks those entries, passes each line's values plus the receipt's
 * KeyDoc9 and NouAlb to the procedure, and feeds the KD9 and RIG9 outputs back through
 * UpdateDadesRecepcio. The transaction is committed after the last line. A DbUpdateException or
 * FbException rolls it back and becomes an integer result.
 */
using System.Collections;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.EntityFrameworkCore;
using MyApp.Common.Exceptions;
using MyApp.Common.ProcEntities;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using System.Data;
using System.Data.Common;


namespace MyApp.ComandesCompra.StdFormPlugin.Services;


public class RecepcionarComandaCompraSvc : IRecepcionarComandaCompraSvc
{
    protected virtual IDbCtxWrapperFactory DbCtxWrapperFactory { get; }

    public RecepcionarComandaCompraSvc(
        IDbCtxWrapperFactory dbCtxWrapperFactory
        )
    {
        DbCtxWrapperFactory = dbCtxWrapperFactory;
    }


    /// <summary>
    /// The returned value comes from the last procedure call only. With an empty list no procedure
    /// runs, and the method commits and returns 1.
    /// </summary>
    public async Task<int> DoAsync(IList<ObtenirComandaCompraArticleRecepcionarRes> articles, int codiUsuari, DateTime dataTreball, CancellationToken cancellationToken)
    {
        using IDbCtxWrapper ctx = DbCtxWrapperFactory.CreateCtx();
        using var tx = await ctx.BeginTransaccioAsync(IsolationLevel.ReadCommitted);
        int result = 1;

        var recepcio = new RecepcioAlbaraCompra();
        recepcio.Init();
        // The entries are built before the try, so an exception thrown here bypasses the rollback
        // handlers and leaves the transaction to the using disposal.
        foreach (var article in articles)
        {
            RecepcioExpedicioArticle recepcioArtic = new RecepcioExpedicioArticle();
            recepcioArtic.SetNewValues(article.KeyDoc, article.Linia, article.Quantitat1Recepcionat, article.Quantitat2Recepcionat, article.NumSerieLot, article.Recepcionat, codiUsuari, dataTreball);
            recepcio.Articles.Add(recepcioArtic);
        }

        try
        {
            foreach (RecepcioExpedicioArticle article in recepcio.Articles)
            {
                var keyDocParam = new FbParameter { ParameterName = "KEY_DOC", FbDbType = FbDbType.Char, Direction = ParameterDirection.Input, Value = article.KeyDoc };
                var linOriParam = new FbParameter { ParameterName = "LIN_ORI", FbDbType = FbDbType.VarChar, Direction = ParameterDirection.Input, Value = article.LinOri };
                var q1ServParam = new FbParameter { ParameterName = "Q1_SERV", FbDbType = FbDbType.Double, Direction = ParameterDirection.Input, Value = article.Q1Serv };
                var q2ServParam = new FbParameter { ParameterName = "Q2_SERV", FbDbType = FbDbType.Double, Direction = ParameterDirection.Input, Value = article.Q2Serv };
                var nSerieLotParam = new FbParameter { ParameterName = "NSERIE_LOT", FbDbType = FbDbType.BigInt, Direction = ParameterDirection.Input, Value = article.NSerieLot };

                // KD_ALB and NOU_ALB are read from recepcio on every pass, after
                // UpdateDadesRecepcio has run for the previous line, so each call sees recepcio as
                // that update left it.
                var kdAlbParam = new FbParameter { ParameterName = "KD_ALB", FbDbType = FbDbType.Char, Direction = ParameterDirection.Input, Value = recepcio.KeyDoc9 };
                var nouAlbParam = new FbParameter { ParameterName = "NOU_ALB", FbDbType = FbDbType.VarChar, Direction = ParameterDirection.Input, Value = recepcio.NouAlb };
                var servParam = new FbParameter { ParameterName = "DAR_SERV", FbDbType = FbDbType.VarChar, Direction = ParameterDirection.Input, Value = article.DarServ };
                var codiUsuariParam = new FbParameter { ParameterName = "CODI_USUARI", FbDbType = FbDbType.VarChar, Direction = ParameterDirection.Input, Value = article.CodiUsuari };
                var dataTreballParam = new FbParameter { ParameterName = "DATA_TREBALL", FbDbType = FbDbType.Date, Direction = ParameterDirection.Input, Value = article.DataTreball };

                // KD9, RIG9 and LIN9 are output parameters whose values are only available after
                // the call returns.
                var kd9Param = new FbParameter { ParameterName = "KD9", FbDbType = FbDbType.Char, Direction = ParameterDirection.Output };
                var rig9Param = new FbParameter { ParameterName = "RIG9", FbDbType = FbDbType.Char, Direction = ParameterDirection.Output };
                var lin9Param = new FbParameter { ParameterName = "LIN9", FbDbType = FbDbType.VarChar, Direction = ParameterDirection.Output };

                result = await ctx.ExecuteSqlRawAsync(
                    "EXECUTE PROCEDURE TRS_LIN_PEDCOM_ALBCOM(@KEY_DOC, @LIN_ORI, @Q1_SERV, @Q2_SERV, @NSERIE_LOT, @KD_ALB, @NOU_ALB, @DAR_SERV, @CODI_USUARI, @DATA_TREBALL)",
                    keyDocParam, linOriParam, q1ServParam, q2ServParam, nSerieLotParam, kdAlbParam, nouAlbParam, servParam, codiUsuariParam, dataTreballParam, kd9Param, rig9Param, lin9Param);
                // The KD9 and RIG9 outputs are unboxed as Int32 and stored on recepcio before the
                // next line is processed.
                recepcio.UpdateDadesRecepcio((Int32)kd9Param.Value, (Int32)rig9Param.Value);

                // ExecuteSqlRawAsync can report -1 for a procedure call. Squaring turns that -1
                // into 1, so the case counts as success, and any other value passes through
                // unchanged.
                if (result == -1) result = result * result;
            }
            await tx.CommitAsync();
        }


        catch (DbUpdateException ex)
        {
            await tx.RollbackAsync();
            // The rollback runs first, so the transaction is closed before the code from
            // HandleDbUpdateException is returned or an exception is thrown.
            result = HandleDbExceptions.HandleDbUpdateException(ex);
            // This one mapped code is rethrown as FBDeadlockException instead of being returned.
            if (result == -335544336)
            {
                throw new FBDeadlockException(ex.Message);
            }
            return await Task.FromResult(result);

        }
        catch (FbException ex)
        {
            await tx.RollbackAsync();
            // The Firebird error code is negated, so an ErrorCode of 5 comes back as -5.
            result = -1 * ex.ErrorCode;
            return await Task.FromResult(result);
        }

        return await Task.FromResult(result);

    }
}
