using System;

namespace CalroLio.Bradarex.Library.Interfaces
{
    /// <summary>
    /// Models compare with each other so that view model lists can be sorted by their models.
    /// </summary>
    public interface IModel : IComparable
    {
    }
}
