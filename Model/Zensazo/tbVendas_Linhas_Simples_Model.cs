/*
 * Holds a slim document line with the article identity, quantity and a registration text, but no
 * prices; every property starts at its default.
 */
using System;

namespace Model.Zensazo
{
    public class tbVendas_Linhas_Simples_Model
    {
        public int inCodigo { get; set; }

        public int inNumero_Linha { get; set; }

        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDescricao { get; set; }

        public double nuQuantidade { get; set; }

        public string teMatricula { get; set; }
    }
}
