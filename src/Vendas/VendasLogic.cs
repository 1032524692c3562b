using Dal.Vendas;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Vendas;
using System.Collections.Generic;

namespace Logic.Vendas {
    /// <summary>
    /// Thin wrapper over VendasDal that holds the connection string it was built with.
    /// </summary>
    public class VendasLogic {
        private VendasDal vendasDal;
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        private string con = "";

        public VendasLogic()
        {
            // With no argument, the connection string is read from the Global_ConnectionGestoc
            // setting.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            vendasDal = new VendasDal(con);
        }

        public VendasLogic(string con)
        {
            this.con = con;
            vendasDal = new VendasDal(con);
        }

        /// <summary>
        /// Método que devolve as vendas de uma matrícula consoante o número de página
        /// </summary>
        /// <param name="matricula">Matrícula da qual se querem as vendas</param>
        /// <param name="pagina">Página da qual se quer filtrar os registos; 0 traz todos</param>
        /// <param name="nRegistos">número de registos que se quer na página</param>
        /// <param name="totalRegistos">número total de registos</param>
        /// <returns></returns>
        public List<VendasModel> DevolveRegistosMatricula(string matricula, int pagina, int nRegistos, out int totalRegistos) {
            return vendasDal.DevolveRegistosMatricula(matricula, pagina, nRegistos, out totalRegistos);
        }
    }
}
