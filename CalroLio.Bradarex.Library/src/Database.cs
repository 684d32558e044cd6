using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Requests;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library
{
    internal sealed class Database
    {
        const string CredentialKey = "Credentials";
        SQLiteAsyncConnection database;


        public async Task Connect()
        {
            // The connection opens on first use and creates the tables once. Later calls reuse it
            // until Disconnect clears it.
            if (database is null)
            {
                var databaseDirectory = DependencyService.Get<ISQLite>().DatabaseDirectory;
                var databasePath = Path.Combine(databaseDirectory, "bradarex.db");
                database = new SQLiteAsyncConnection(databasePath, true);
                await database.CreateTablesAsync(CreateFlags.None, new[]
                {
                    typeof(User),
                    typeof(ServerSettings),
                    typeof(LevelDescription)
                });
            }
        }


        public void Disconnect()
        {
            if (database != null)
                database = null;
        }


        /// <summary>
        /// Saves the specified object to the database. 
        /// </summary>
        /// <param name="item">The object to save to the database.</param>
        public async Task Save(object item)
         {
            await Connect();
            await database.InsertOrReplaceAsync(item);
        }


        /// <summary>
        /// Loads data from the database
        /// </summary>
        /// <typeparam name="TModel">The name of the model being loaded.</typeparam>
        /// <param name="primaryKey">The primary key of the object requested.</param>
        /// <returns>The record with the specified primaryKey.</returns>
        public async Task<TModel> Load<TModel>(object primaryKey) where TModel : new()
        {
            await Connect();
            // If no row has this key, the default of TModel is returned.
            return await database.FindAsync<TModel>(primaryKey);
        }


        /// <summary>
        /// Gets the current user from secure storage.
        /// </summary>
        /// <returns>The currently logged in user.</returns>
        public async Task<User> GetUser()
        {
            var xmlString = await SecureStorage.GetAsync(CredentialKey);
            // A missing or blank stored value means no user is signed in.
            if (string.IsNullOrWhiteSpace(xmlString))
                return null;

            return Serialization.Deserialize<User>(xmlString);
        }


        /// <summary>
        /// Sets the current user in secure storage.
        /// </summary>
        /// <param name="user">The current user.</param>
        public async Task SetUser(User user)
        {
            // Passing null signs the user out, and listeners receive event args with a null user.
            if (user == null)
            {
                await DeleteUser();
                return;
            }

            var xmlString = Serialization.SerializeToString(user);
            await SecureStorage.SetAsync(CredentialKey, xmlString);
            // Requests take their user id from here, so it changes only after the credentials are
            // stored.
            RequestWithUserID.UserID = user.UserID;

            await CalroLio.Bradarex.Library.Events.UserChangedEvent.Fire(this, new UserChangedEventArgs(user));
        }


        public async Task DeleteUser()
        {
            SecureStorage.Remove(CredentialKey);
            // -1 is the user id sent when no user is signed in.
            RequestWithUserID.UserID = -1;
            await UserChangedEvent.Fire(this, new UserChangedEventArgs(null));
        }


        public async Task UpdateUser(Action<User> action)
        {
            var user = await GetUser();
            if (user != null)
            {
                // The action edits the stored copy, which is then saved back and raises the
                // changed event. Nothing happens when no user is stored.
                action(user);
                await SetUser(user);
            }
        }


        public async Task SetServerSettings(ServerSettings model)
        {
            // The settings row and each level are saved as separate rows, and a row with the same
            // primary key is replaced. Levels of an earlier save are removed first.
            await Save(model);
            await database.DeleteAllAsync<LevelDescription>();
            foreach (var x in model.Levels)
            {
                await Save(x);
            }
        }


        public async Task<ServerSettings> GetServerSettings()
        {
            await Connect();
            // Only the first ServerSettings row is read, and null is returned when the table is
            // empty.
            var model = await database.Table<ServerSettings>().FirstOrDefaultAsync();
            if (model == null) return null;

            // Levels is rebuilt from every LevelDescription row in the table, not only ones tied
            // to this settings record, and any list the caller held is replaced.
            model.Levels = new List<LevelDescription>();
            var levels = await database.Table<LevelDescription>().ToListAsync();
            foreach (var x in levels)
            {
                model.Levels.Add(x);
            }
            return model;
        }
    }
}
