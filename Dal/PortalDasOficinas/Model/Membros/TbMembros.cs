/*
 * Data holder for one member: its display colours, logo string and its own connection string.
 * TbMembrosDal lists members ordered by Nome and writes every field but Id on insert and update.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros
{
    public class TbMembros
    {
        public int Id { get; set; }
        public string CodigoSoftware { get; set; }
        public string Nome { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundColorSelected { get; set; }
        public string ForegoundColor { get; set; }
        public string ForegoundColorSelected { get; set; }
        public string Logotipo { get; set; }
        public string ConnectionString { get; set; }
    }
}
