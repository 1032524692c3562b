using System.Collections.Generic;

namespace Logic.Managers {
    /// <summary>
    /// Insert, Update, Disable and Delete return nothing, so callers read the outcome from Success,
    /// Message and InsertedId afterwards.
    /// </summary>
    public interface IBaseManager<T> {
        /// <summary>
        /// Indica si el evento del manager fue exitoso
        /// </summary>
        bool Success { get; set; }
        /// <summary>
        /// Mensaje / resultado final del evento del manager
        /// </summary>
        string Message { get; set; }
        /// <summary>
        /// Id insertado segun operacion, si aplica
        /// </summary>
        int InsertedId { get; set; }
        /// <summary>
        /// Lista de valores para el manager en especifico
        /// </summary>
        List<T> DataList { get; set; }
        /// <summary>
        /// Datos de un row/entidad especifica
        /// </summary>
        T Entity { get; set; }
        T Get(int id);
        List<T> GetAllBy(int? id= null);
        void Insert(T row);
        void Update(T row);
        void Disable(int id, int? idUsuario= null);
        void Delete(int id);
    }
}
