/*
 * Wraps a form option model and exposes its Text for binding; beyond that read-only pass-through
 * it declares no constructor or behaviour of its own.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Net;
using ViewModels = CalroLio.Bradarex.Library.ViewModels;
using CalroLio.Bradarex.Library.Net.Responses;
using Models = CalroLio.Bradarex.Library.Models;
using Xamarin.Forms;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    public class FormOption : ViewModel<Models.FormOption>
    {
        public string Text
        {
            get
            {
                return this.Model.Text;
            }
        }
    }
}
