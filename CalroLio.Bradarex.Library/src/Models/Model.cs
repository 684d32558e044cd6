using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Base of all models. Models without a natural order compare as equal, so sorting keeps
    /// their order.
    /// </summary>
    public abstract class Model : IModel
    {
        public virtual int CompareTo(object obj)
        {
            return 0;
        }
    }
}
