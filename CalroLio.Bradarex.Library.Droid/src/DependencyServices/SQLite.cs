/*
 * Gives shared code, through the dependency service, the folder where database files are kept on
 * Android.
 */
using System;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(global::CalroLio.Bradarex.Library.Droid.DependencyServices.SQLite))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class SQLite : ISQLite
    {
        /// <summary>
        /// The database folder is the app's personal documents folder.
        /// </summary>
        public string DatabaseDirectory
        {
            get
            {
                // The path is looked up on every read and is not cached.
                return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
        }
    }
}
