/*
 * Two plain selectable-item types: a department with id, name, selection and a preloaded flag that
 * starts false, and a month period with name and selection.
 */
using Logic.Models.Contraloria;

namespace Logic.Managers.Contraloria
{
    public class CTRA_ItemDep
    {
        public int IdDep { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }

        public bool IsPreloaded { get; set; } = false;
    }

    public class Item_Month 
    {
        public int period { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
