/*
 * Serves publications from the local store first and refreshes them from the remote service behind
 * the caller's back. Each read returns local data at once while a background task fetches
 * remotely, saves into local and raises NotifyRepositoryDataChanged, so callers see fresh data
 * only by querying again after that notification. Sync keys, marked with Activate/Deactivate and
 * stamped with SaveSyncLog, let IsRefreshNeeded throttle the ById and ForApp refreshes.
 * Continuations run through ContinueOnCurrentThread.
 */
using System;using System.Collections.Generic;using System.Threading.Tasks;using Torritix.MineLia.Mobile.Domain;using Torritix.MineLia.Mobile.Services.Utils;using ValvoLin.Utilities.Services;
namespace Torritix.MineLia.Mobile.Services{
public partial class PublicationsServiceWithLocalCache:ServiceBaseWithSyncCheck,IPublicationsService{
/// <summary>
/// Category names for logging the exceptions of the background fetches in SearchPublications,
/// GetPublicationRemote and GetPublicationsByCategory.
/// </summary>
private const string ByIdTag="PublicationByIdRemoteTag";private const string ByIdCategoryTag="PublicationByIdRemoteCategory";private const string ForAppTag="ForAppRemoteTag";private const string SearchPubTag="SearchForPublicationTagRemote";
/// <summary>
/// config is read once in the constructor, and its ContentSyncIntervals sets how often ById
/// refreshes a publication.
/// </summary>
IPublicationsService remote;IPublicationsServiceEditEnabled local;IServiceFactory factory;TorritixConfiguration config;
public ValvoLin.Utilities.Logers.ILoger Loger{get;set;}
public IPublicationsServiceEditEnabled Local{get{return this.local;}}
public IPublicationsService Remote{get{return this.remote;}}
public PublicationsServiceWithLocalCache(IServiceFactory factory,IPublicationsService remote,IPublicationsServiceEditEnabled local,ValvoLin.Utilities.Logers.ILoger loger):base(factory.DatabasePath){this.factory=factory;this.Loger=loger;this.remote=remote;this.local=local;this.config=factory.Configuration.GetConfig();}
public string GetPublicationCoverUrl(int publicationId){return remote.GetPublicationCoverUrl(publicationId);}
/// <summary>
/// No sync check guards this path, so each search starts a remote fetch. The results are saved
/// without deleting existing rows, and the local matches are returned. A failure is logged under
/// SearchPubTag and then rethrown inside the continuation.
/// </summary>
public List<Publication> SearchPublications(SearchCriteria criteria){List<Publication>result=local.SearchPublications(criteria);Task.Factory.StartNew(()=>{var list=remote.SearchPublications(criteria);SaveToLocal(list,false);return list;}).ContinueOnCurrentThread(r=>{if(r.IsFaulted){factory.Loger.LogException(SearchPubTag,r.Exception,true);throw r.Exception;}NotifyRepositoryDataChanged(this,new ValvoLin.Utilities.Services.RepositoryChangedEventArgs());});return result;}
/// <summary>
/// Get the publication by id
/// </summary>
/// <returns>The publication with specified id</returns>
/// <param name="id">Identifier.</param>
public Publication ById(object id){const string syncKey="PublicationById-";string syncToken=syncKey+id.ToString();Publication pub=null;try{pub=Local.ById(id);if(IsRefreshNeeded(syncToken,config.ContentSyncIntervals.GetPublicationById)){GetPublicationRemote(id,syncToken);}}catch(IdentifierDoesNotExistsException){this.GetPublicationRemote(id,syncToken);}return pub;}
/// <summary>
/// The token is activated before the task starts and deactivated in the continuation whether or not
/// the fetch faulted. The sync log is written after the remote read but before Local.Save, so a
/// failed save still delays the next refresh by the full interval. On a fault, no change
/// notification is raised.
/// </summary>
private void GetPublicationRemote(object id,string syncToken){Activate(syncToken);Task.Factory.StartNew(()=>{var pub=remote.ById(id);SaveSyncLog(syncToken,DateTime.Now);Local.Save(pub);}).ContinueOnCurrentThread(res=>{Deactivate(syncToken);if(res.IsFaulted){factory.Loger.LogExceptionAsync(ByIdTag,res.Exception);return;}NotifyRepositoryDataChanged(this,new ValvoLin.Utilities.Services.RepositoryChangedEventArgs());});}
/// <summary>
/// Gets the publications by category
/// </summary>
/// <returns>The publications by category.</returns>
/// <param name="categoryId">Category identifier.</param>
/// <param name="filter">Filter.</param>
public List<Publication> GetPublicationsByCategory(int categoryId,PublicationFilterTypes filter){var localResullt=((IPublicationsService)local).GetPublicationsByCategory(categoryId,filter);var t=Task.Factory.StartNew(()=>{var remRes=remote.GetPublicationsByCategory(categoryId,filter);this.SaveToLocal(remRes);}).ContinueOnCurrentThread(remRes=>{if(remRes.IsFaulted){factory.Loger.LogException(ByIdCategoryTag,remRes.Exception,true);return;}NotifyRepositoryDataChanged(this,new ValvoLin.Utilities.Services.RepositoryChangedEventArgs());});return localResullt;}
/// <summary>
/// The id travels as task state and is unboxed back to int. The result is whatever ById returns,
/// which is the local copy.
/// </summary>
public Task<Publication> GetByIdAsync(int id){return Task<Publication>.Factory.StartNew(objid=>{int intId=(int)objid;return ById(intId);},id);}
/// <summary>
/// Still returns the local list, while the remote refresh started inside continues separately.
/// </summary>
public Task<List<Publication>> GetPublicationsByCategoryAsync(int categoryId,PublicationFilterTypes filter){return Task<List<Publication>>.Factory.StartNew(()=>{return GetPublicationsByCategory(categoryId,filter);});}
public Task<List<Publication>> SearchPublicationsAsync(SearchCriteria criteria){return Task<List<Publication>>.Factory.StartNew(()=>SearchPublications(criteria));}
/// <summary>
/// The local result is read before any refresh and is what gets returned. With forceRemote, the
/// remote fetch runs synchronously and SaveToLocal clears the app's rows first. The finally block
/// deactivates the key even if the fetch throws, in which case the sync log and the notification
/// are skipped. Otherwise, unless skipSync is set, a throttled background SyncTask saves the
/// fetched list and notifies without checking whether the task faulted.
/// </summary>
public List<Publication> ForApp(string applicationIdentifier,bool forceRemote=false,bool skipSync = false){var key="ForApp-"+applicationIdentifier;var localResult=((IPublicationsService)local).ForApp(applicationIdentifier);if(forceRemote){Activate(key);try{var list=remote.ForApp(applicationIdentifier);SaveToLocal(list,forceRemote);}finally{Deactivate(key);}SaveSyncLog(key,DateTime.Now);NotifyRepositoryDataChanged(this,new ValvoLin.Utilities.Services.RepositoryChangedEventArgs());return localResult;}else if(!skipSync && IsRefreshNeeded(key,100)){SyncTask(key,()=>{var rem=remote.ForApp(applicationIdentifier);SaveToLocal(rem);return rem;}).ContinueOnCurrentThread(resw=>{NotifyRepositoryDataChanged(this,new ValvoLin.Utilities.Services.RepositoryChangedEventArgs());});}return localResult;}
/// <summary>
/// skipSync keeps its default of false. Reading res.Result rethrows if ForApp faulted.
/// </summary>
public Task<List<Publication>> ForAppAsync(string applicationIdentifier,bool forceRemote=false){return Task.Factory.StartNew(()=>ForApp(applicationIdentifier,forceRemote)).ContinueOnCurrentThread(res=>res.Result);}
/// <summary>
/// The deletion uses the configured application identifier, not the one given to ForApp. Each
/// title's LastIssue, when present, is saved to the issues store so the newest issue is cached
/// alongside it.
/// </summary>
void SaveToLocal(List<Publication>titles,bool forceRemove=false){if(forceRemove){var appId=factory.Configuration.GetConfig().ApplicationIdentifier;factory.Publications.Local.DeleteForApp(appId);}foreach(var item in titles){Local.Save(item);if(item.LastIssue!=null)factory.Issues.Local.Save(item.LastIssue);}}
}}
