/*
 * Wraps a single sqlite-net async connection to a local database file and gives read and save
 * helpers for the Uye, Dil, Kitap and PlayerAyarlari tables. The constructor creates all four
 * tables before returning, so no helper has to check the schema. Every save helper takes a NewRow
 * flag from the caller: true inserts, false updates an existing row, so the caller must already
 * know whether the row is there. Getters return null through FirstOrDefaultAsync when no row
 * matches.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using SQLite;
using Mobil.Model;

namespace Mobil.Data
{
    public class SQLiteDatabase
    {
        readonly SQLiteAsyncConnection database;

        public SQLiteDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath);
            // Wait blocks until each table exists, so the first query after construction never
            // hits a missing table; creating a table that already exists keeps its rows.
            database.CreateTableAsync<Uye>().Wait();
            database.CreateTableAsync<Kitap>().Wait();
            database.CreateTableAsync<PlayerAyarlari>().Wait();
            database.CreateTableAsync<Dil>().Wait();
        }
        #region Uye Tablosu
        public Task<List<Uye>> GetNotesAsync()
        {

            return database.Table<Uye>().ToListAsync();
        }

        public Task<Uye> GetNoteAsync(int id)
        {
            return database.Table<Uye>()
                            .Where(i => i.ID == id)
                            .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Both paths return the affected row count; updating a row that was never inserted affects
        /// 0 rows and does not add it.
        /// </summary>
        public Task<int> SaveNoteAsync(Uye note, bool NewRow)
        {
            if (NewRow)
            {
                return database.InsertAsync(note);
            }
            else
            {
                return database.UpdateAsync(note);
            }
        }

        public Task<int> DeleteNoteAsync(Uye note)
        {
            return database.DeleteAsync(note);
        }
        #endregion  
        #region Dil Tablosu
        public Task<Dil> GetDilAsync(int id)
        {
            return database.Table<Dil>()
                            .Where(i => i.ID == id)
                            .FirstOrDefaultAsync();
        }

        public Task<int> SaveDilAsync(Dil note, bool NewRow)
        {
            if (NewRow)
            {
                return database.InsertAsync(note);
            }
            else
            {
                return database.UpdateAsync(note);
            }
        }
        #endregion
        #region Kitap Tablosu
        /// <summary>
        /// Kitap rows are looked up by the KitapID and BolumID pair, not by a single ID.
        /// </summary>
        public Task<Kitap> KitapGetNoteAsync(int kitapID, int BolumID)
        {
            return database.Table<Kitap>()
                            .Where(i => i.KitapID == kitapID && i.BolumID == BolumID)
                            .FirstOrDefaultAsync();
        }

        public Task<int> KitapSaveNoteAsync(Kitap note, bool NewRow)
        {
            if (NewRow)
            {
                return database.InsertAsync(note);
            }
            else
            {
                // The update path writes only CarouselPosition, matched on the same
                // KitapID/BolumID pair the getter uses, so the other fields of note are ignored.
                return database.ExecuteAsync("update Kitap set CarouselPosition=? where KitapID=? and BolumID=?", note.CarouselPosition, note.KitapID, note.BolumID);
            }
        }
        #endregion

        #region PlayerAyarGetir Tablosu
        public Task<PlayerAyarlari> PlayerAyariGetNoteAsync(int id)
        {
            return database.Table<PlayerAyarlari>()
                            .Where(i => i.ID == id)
                            .FirstOrDefaultAsync();
        }

        public Task<int> PlayerAyariSaveNoteAsync(PlayerAyarlari note, bool NewRow)
        {
            if (NewRow)
            {
                return database.InsertAsync(note);
            }
            else
            {
                return database.UpdateAsync(note);
            }
        }
        #endregion
    }
}
