/*
 * Generic write contract: save returns an item, and delete works by instance or by untyped id.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public interface IEditEnabled<T>
    {
        T Save(T item);

        void Delete(T item);

        void DeleteById(object id);
    }
}
