using System;using System.Collections.Generic;using System.Threading.Tasks;using Torritix.MineLia.Mobile.Domain;using Torritix.MineLia.Mobile.Services.Utils;
namespace Torritix.MineLia.Mobile.Services{
/// <summary>
/// Implementation of publications service that gets data from remote source via REST services
/// </summary>
public partial class PublicationsServiceRemote:ValvoLin.Utilities.Services.ServiceBase,IPublicationsService{
/// <summary>
/// Root of every REST call and of the cover URLs; it is prefixed to the resource paths and to
/// "/resources/titles/{id}/cover".
/// </summary>
private readonly string baseUrl;
/// <summary>
/// This service is itself the remote source, so Remote returns this instance and Local is always
/// null; callers must not use Local here.
/// </summary>
public IPublicationsService Remote{get{return this;}}
public IPublicationsServiceEditEnabled Local{get{return null;}}
/// <summary>
/// Only baseUrl is kept; the storage, users and content delivery arguments are accepted for a
/// common constructor shape and are not stored.
/// </summary>
public PublicationsServiceRemote(string baseUrl,IStorageService storageRepo,IUsersService usersRepo,IContentDeliveryService cdn){this.baseUrl=baseUrl;}
/// <summary>
/// The search string goes into the path unencoded. Null entries in the result are skipped, and each
/// other item gets its cover URL built from its Id, because the response does not carry it.
/// </summary>
public List<Publication> SearchPublications(SearchCriteria criteria){var pubs=MineLiaReponse<List<Publication>>.ExecuteRest(new RestRequest(Method.GET){Service=this,Resource=String.Format("svc/publications/search/{0}",criteria.SearchString),RequestFormat=DataFormat.Json},baseUrl);foreach(var item in pubs){if(item!=null){item.CoverImageUrl=this.GetPublicationCoverUrl(item.Id);}}return pubs;}
/// <summary>
/// Gets a publication by id from remote source
/// </summary>
/// <param name="id">Id of the publication to get</param>
/// <returns>Found publication object, null if not found</returns>
public Publication ById(object id){var publ=MineLiaReponse<Publication>.ExecuteRest(new RestRequest(Method.GET){Service=this,Resource=String.Format("svc/2/titles/{0}",id),RequestFormat=DataFormat.Json},baseUrl);if(publ!=null){publ.CoverImageUrl=this.GetPublicationCoverUrl(publ.Id);}return publ;}
/// <summary>
/// Get publications for specified app (by app identifier)
/// </summary>
/// <param name="applicationIdentifier">Identifier of the application</param>
/// <param name="forceRemote">This is ignored in this instance of service</param>
/// <param name="skipSync">This is ignored in this instance of service</param>
/// <returns>List of found publications</returns>
public List<Publication> ForApp(string applicationIdentifier, bool forceRemote=false, bool skipSync = false){var result=MineLiaReponse<List<Publication>>.ExecuteRest(new RestRequest(Method.GET){Service=this,Resource=String.Format("svc/3/titles/forApp/{0}?addLastIssue=true",applicationIdentifier),RequestFormat=DataFormat.Json},baseUrl);return result;}
/// <summary>
/// Get publications for specified app (by app identifier) as Task
/// </summary>
/// <param name="applicationIdentifier">Identifier of the application</param>
/// <param name="forceRemote">This is ignored in this instance of service</param>
/// <returns>List of found publications</returns>
public Task<List<Publication>> ForAppAsync(string applicationIdentifier, bool forceRemote=false){return Task<List<Publication>>.Factory.StartNew(()=>{return this.ForApp(applicationIdentifier);});}
/// <summary>
/// Gets the list of publications from the remote source.
/// </summary>
/// <param name="ids">List of publications ids, that need to be fethed from the service</param>
/// <returns>List of publications</returns>
public List<Publication> ByIdMulti(params object[] ids){var req=new RestRequest(Method.GET);req.Service=this;var idList=new List<string>();foreach(var id in ids){idList.Add("id="+id);}req.Resource=string.Format("svc/publications/multi?{0}",string.Join("&",idList.ToArray()));req.RequestFormat=DataFormat.Json;var pubs=MineLiaReponse<List<Publication>>.ExecuteRest(req,baseUrl);foreach(var item in pubs){if(item!=null){item.CoverImageUrl=this.GetPublicationCoverUrl(item.Id);}}return pubs;}
/// <summary>
/// Gets the publication cover URL.
/// </summary>
/// <returns>The publication cover URL.</returns>
/// <param name="publicationId">Publication identifier.</param>
public string GetPublicationCoverUrl(int publicationId){return string.Format(this.baseUrl+"/resources/titles/{0}/cover",publicationId);}
/// <summary>
/// Gets the publications by category from the server deployed.
/// </summary>
/// <returns>The publications by category.</returns>
/// <param name="categoryId">Category identifier.</param>
/// <param name="filter">Filter.</param>
public List<Publication> GetPublicationsByCategory(int categoryId,PublicationFilterTypes filter=PublicationFilterTypes.All){var result=MineLiaReponse<List<Publication>>.ExecuteRest(new RestRequest(Method.GET){Service=this,Resource=string.Format("svc/categories/{0}/publications",categoryId),Parameters={new Parameter(){Name="paymentFilter",Value=filter.ToString(),Type=ParameterType.GetOrPost}},RequestFormat=DataFormat.Json},baseUrl);foreach(var item in result){if(item!=null){item.CoverImageUrl=this.GetPublicationCoverUrl(item.Id);}}return result;}
/// <summary>
/// Searches publications asynchronously.
/// </summary>
/// <returns>The found publications.</returns>
/// <param name="criteria">Search criteria.</param>
public Task<List<Publication>> SearchPublicationsAsync(SearchCriteria criteria){return Task<List<Publication>>.Factory.StartNew(()=>SearchPublications(criteria));}
/// <summary>
/// Gets publications by category asynchronously.
/// </summary>
/// <returns>The publications by category async.</returns>
/// <param name="categoryId">Category identifier.</param>
/// <param name="filter">Filter.</param>
public Task<List<Publication>> GetPublicationsByCategoryAsync(int categoryId,PublicationFilterTypes filter){return Task<List<Publication>>.Factory.StartNew(()=>this.GetPublicationsByCategory(categoryId,filter));}
/// <summary>
/// Gets the user publications from Server.
/// </summary>
/// <returns>The user publications.</returns>
/// <param name="user">User.</param>
public Task<List<Publication>> GetUserPublicationsAsync(User user){return Task<List<Publication>>.Factory.StartNew(()=>this.GetUserPublications(user));}
/// <summary>
/// Runs ById on a thread-pool task; the result is null when the publication is not found, as in
/// ById.
/// </summary>
public Task<Publication> GetByIdAsync(int id){return Task<Publication>.Factory.StartNew(()=>this.ById(id));}
}}
