/*
 * A search a user made for a client: the term, the date, and whether the item was bought and
 * exists. NumeroRegistos and TotalRegistos carry counts on each row.
 */
using System;

namespace Dal.GestocOnline.Model.Artigos
{
    public class tbPesquisasClientes_Model
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public string UtilizadorPesquisa { get; set; }

        public string NomeCliente { get; set; }

        public string TermoPesquisa { get; set; }

        public DateTime Data { get; set; }

        public bool Comprado { get; set; }

        public bool Existe { get; set; }

        public int NumeroRegistos { get; set; }

        public int TotalRegistos { get; set; }
    }
}
