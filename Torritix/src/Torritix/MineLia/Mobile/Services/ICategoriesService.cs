/*
 * Category service that lists categories and saves one, each in synchronous and Task-returning
 * forms; a save returns a Category.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
namespace Torritix.MineLia.Mobile.Services
{
	public interface ICategoriesService : IService
	{
		List<Category> GetCategories();
		Task<List<Category>> GetCategoriesAsync();
		Category SaveCategory(Category category);
		Task<Category> SaveCategoryAsync(Category category);
	}
}
