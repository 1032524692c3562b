/*
 * Returns stock movements between two dates. The document codes come from app settings and the
 * connection string from the "bdZensazo" entry, and the query is run by StocksDal.
 */
using Model.WsStocks;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Logic.WsStocks
{
    public class StocksLogic
    {
        public List<StocksModel> DevolveMovimentosStock(DateTime dataIni, DateTime dataFim)
        {
            string documentosCompra = ConfigurationManager.AppSettings["DocumentosCompra"];
            string documentosVenda = ConfigurationManager.AppSettings["DocumentosVenda"];
            string connectionString = ConfigurationManager.ConnectionStrings["bdZensazo"].ConnectionString; ;
            Dal.WsStocks.StocksDal dal = new Dal.WsStocks.StocksDal(connectionString);
            // Each setting is a semicolon-separated list, so "A;B" becomes ["A","B"]. A missing
            // setting makes Split throw. Sales codes are passed before purchase codes.
            return dal.DevolveRegistos(dataIni, dataFim, documentosVenda.Split(';').ToList(), documentosCompra.Split(';').ToList()); 
        }
    }
}
