using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using SQLite;
using ValvoLin.Utilities.SQLite;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public class CategoriesServiceLocal : ServiceBase, ICategoriesService
    {
        string dbPath;

        public CategoriesServiceLocal(string dbPath)
        {
            this.dbPath = dbPath;
            //create table if it doesn't exist
            SQLiteFluent db = new SQLiteFluent(dbPath);
            db.OpenConnection(conn =>
            {
                conn.CreateTable<Category>();
                conn.CreateTable<CategoryPublication>();
            });
        }

        public List<Category> GetCategories()
        {
            // Assigned up front so the variable is definitely set before the lambda replaces it;
            // an empty table still yields an empty list.
            List<Category> cats = new List<Category>();
            SQLiteFluent db = new SQLiteFluent(dbPath);

            db.OpenConnection(conn =>
            {

                cats = conn.Table<Category>().ToList();
            });

            // Links are loaded with one connection and query per category, so three categories
            // cost one table read plus three link queries; each Publications is replaced by the
            // PublicationId values found.
            foreach (var item in cats)
            {
                db.OpenConnection(conn =>
                {
                    item.Publications = conn
                  .Query<CategoryPublication>($"select * from CategoryPublication where CategoryId={item.Id}").ConvertAll(p => p.PublicationId).ToList();
                });

            }

            return cats;

        }

        bool CategoryExists(Category category)
        {

            // A category counts as stored when any row has its Id; OpenConnection returns the
            // lambda's bool.
            return new SQLiteFluent(dbPath).OpenConnection(conn =>
            {
                string sql = string.Format("select * from Category where Id={0}", category.Id);
                return conn.Query<Category>(sql).Count > 0;
            });


        }

        public Category SaveCategory(Category category)
        {

            // Checked before the write connection opens, and decides between Update and Insert
            // below.
            bool catInDb = CategoryExists(category);
            SQLiteFluent db = new SQLiteFluent(dbPath);
            return db.OpenConnection(

                conn =>
                {
                    // Link rows copy category.Id now; for a new category they are set again after
                    // Insert, which picks up any Id the insert assigns.
                    List<CategoryPublication> publications = category.Publications.ConvertAll(p => new CategoryPublication { CategoryId = category.Id, PublicationId = p });
                    //delete publications
                    var command = conn.CreateCommand("delete from CategoryPublication where CategoryId=" + category.Id.ToString());
                    // Deleting every existing link first makes the save a full replacement: ids
                    // dropped from Publications disappear and unchanged ones are not duplicated.
                    command.ExecuteNonQuery();
                    if (catInDb)
                    {
                        conn.Update(category);
                    }
                    else
                    {
                        conn.Insert(category);
                        publications.ForEach(publication => publication.CategoryId = category.Id);
                    }

                    // The true argument runs the inserts in one transaction; an empty Publications
                    // list leaves the category with no links.
                    conn.InsertAll(publications, true);
                    return category;
                }
                );

        }

        public Task<Category> SaveCategoryAsync(Category category)
        {
            return Task.Factory.StartNew(() => SaveCategory(category));
        }

        public Task<List<Category>> GetCategoriesAsync()
        {
            return Task.Factory.StartNew(() => GetCategories());
        }


    }
}
