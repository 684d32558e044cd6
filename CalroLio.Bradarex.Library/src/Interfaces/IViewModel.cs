/*
 * A view model with a fixed identity and a hook run on resume.
 */
using System;

namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface IViewModel
    {
        Guid ID { get; }

        void OnResume();
    }
}
