/*
 * Wraps the server's purchase REST endpoints for the signed-in user. Each call builds a
 * RestRequest against baseUrl and sends the current authorisation token as the "mwr.sid" cookie.
 * It then runs the request through MineLiaReponse.ExecuteRest, which receives this service's error
 * events. Purchases that come back have the ids from their nested Product and PaymentModel copied
 * onto their flat fields. The async variants run the matching synchronous method on a pool thread.
 * GetIssuePaymentModels calls no endpoint and works from the issue's publication and the app
 * configuration.
 */
using System;using System.Collections.Generic;using System.Threading.Tasks;using Torritix.MineLia.Mobile.Domain;using Torritix.MineLia.Mobile.Services.Utils;
namespace Torritix.MineLia.Mobile.Services{
public partial class MWPurchaseService:ValvoLin.Utilities.Services.ServiceBase,IPurchaseService{
/// <summary>
/// baseUrl is the server root that ExecuteRest combines with each relative resource. The factory
/// supplies the token, the current user and the configuration.
/// </summary>
readonly string baseUrl;IServiceFactory factory;
IUsersService users{get;set;}
public IPurchaseServiceLocal Local{get{return null;}}
/// <summary>
/// Gets the authorisation token, which has to be passed to all requests as COOKIE
/// </summary>
/// <value>The authorisation token.</value>
public string AuthorisationToken{get{return factory.Users.AuthorisationToken;}}
/// <summary>
/// OnPurchaseError and OnInvalidPurchase are handed to ExecuteRest by the purchase calls.
/// GetByTransactionId and RestorePastPurchases pass OnRestoreError in place of OnPurchaseError.
/// </summary>
public event MineLiaEventHandler OnInvalidPurchase;public event MineLiaEventHandler OnPurchaseError;public event MineLiaEventHandler OnRestoreError;public event EventHandler<PurchaseCompletedEventArgs> OnPurchaseComplete;public event MineLiaEventHandler OnRestoreComplete;
public MWPurchaseService(Torritix.MineLia.Mobile.Services.IServiceFactory factory,string baseUrl){this.baseUrl=baseUrl;this.factory=factory;this.IsOnline=true;}
/// <summary>
/// Finds the purchases by the specified product id and current user identifier.
/// </summary>
/// <returns>The purchases.</returns>
/// <param name="productId">Product identifier.</param>
public List<UserProductPurchase> FindPurchases(string productId){var req=new RestRequest(Method.GET){Service=this,Resource=string.Format("svc/purchases?productid={0}",productId)};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;var pp=MineLiaReponse<List<UserProductPurchase>>.ExecuteRest(req,baseUrl,this.OnPurchaseError,this.OnInvalidPurchase);pp.ForEach(p=>{p.ItemId=p.Product.ItemId;p.ItemType=p.Product.ItemType;});return pp;}
/// <summary>
/// Records the purchase.
/// </summary>
/// <returns>The purchase.</returns>
/// <param name="purchase">Purchase.</param>
public UserProductPurchase RecordPurchase(UserProductPurchase purchase){var req=new RestRequest(Method.POST){Service=this,Resource="svc/purchase/save"};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;req.AddBody(purchase);var pur=MineLiaReponse<UserProductPurchase>.ExecuteRest(req,baseUrl,this.OnPurchaseError,this.OnInvalidPurchase);if(pur!=null){if(pur!=null){pur.ProductId=pur.Product.Value;pur.ItemType=pur.Product.ItemType;pur.ItemId=pur.Product.ItemId;if(pur.PaymentModel!=null){pur.PaymentModelId=pur.PaymentModel.Id;}}}return pur;}
/// <summary>
/// Checks if user purchase exists for given issue.
/// </summary>
/// <returns><c>true</c>, if issue purchased was issueed, <c>false</c> otherwise.</returns>
/// <param name="issue">Issue to check.</param>
public bool IsIssuePurchased(Issue issue){var req=new RestRequest(Method.GET){Resource=string.Format("svc/purchase/{0}/exists",issue.Id)};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;var pur=MineLiaReponse<bool>.ExecuteRest(req,baseUrl,this.OnPurchaseError,this.OnInvalidPurchase);return pur;}
/// <summary>
/// Records the purchase async.
/// </summary>
/// <returns>The purchase async.</returns>
/// <param name="purchase">Purchase.</param>
public Task<UserProductPurchase> RecordPurchaseAsync(UserProductPurchase purchase){return Task.Factory.StartNew(()=>RecordPurchase(purchase));}
/// <summary>
/// Checks if user purchase exists for given issue asynchronously.
/// </summary>
/// <returns>Task with bool result</returns>
/// <param name="issue">Issue to check.</param>
public Task<bool> IsIssuePurchasedAsync(Issue issue){return Task.Factory.StartNew(()=>IsIssuePurchased(issue));}
/// <summary>
/// Reads the response as a UserPurchase and only tests it against null, so any non-null object
/// means true and a null result means false.
/// </summary>
public bool PurchaseExists(string productId){var req=new RestRequest(Method.GET){Resource=string.Format("svc/purchases/{0}",productId)};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;var pp=MineLiaReponse<UserPurchase>.ExecuteRest(req,baseUrl,this.OnPurchaseError,this.OnInvalidPurchase);return pp!=null;}
/// <summary>
/// The anonymous body serialises as {"Items":[...]} with the given transaction ids. The current
/// user's id is read before the request runs and is stamped on every returned purchase, along with
/// the product and payment model ids.
/// </summary>
public List<UserProductPurchase> GetByTransactionId(List<string>list){var req=new RestRequest(Method.POST){Resource=string.Format("svc/purchases/bytransactions")};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;req.Body=new{Items=list};var userid=factory.Users.GetUser().Id;var items=MineLiaReponse<List<UserProductPurchase>>.ExecuteRest(req,baseUrl,this.OnRestoreError,this.OnInvalidPurchase);items.ForEach(p=>{p.ProductId=p.Product.Value;p.PaymentModelId=p.PaymentModel.Id;p.UserId=userid;p.ItemId=p.Product.ItemId;p.ItemType=p.Product.ItemType;});return items;}
/// <summary>
/// A null response becomes an empty list, so callers restoring purchases can iterate the result
/// without checking it.
/// </summary>
public virtual List<UserProductPurchase> RestorePastPurchases(){var req=new RestRequest(Method.GET){Resource=string.Format("svc/purchases/")};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;var res=MineLiaReponse<List<UserProductPurchase>>.ExecuteRest(req,baseUrl,this.OnRestoreError,this.OnInvalidPurchase);if(res!=null){res.ForEach(p=>{p.ProductId=p.Product.Value;p.ItemId=p.Product.ItemId;p.ItemType=p.Product.ItemType;});return res;}else{return new List<UserProductPurchase>();}}
/// <summary>
/// Sets item.PurchaseId before the body is serialised, so the body and the "{purchase.Id}" path
/// segment carry the same purchase. The server's ConsumedItem is returned.
/// </summary>
public ConsumedItem SaveConsumedItem(UserProductPurchase purchase,ConsumedItem item){item.PurchaseId=purchase.Id;var req=new RestRequest(Method.POST){Service=this,Resource=string.Format("svc/purchases/{0}/consumeditems",purchase.Id)};req.AddParameter("mwr.sid",AuthorisationToken,ParameterType.Cookie);req.RequestFormat=DataFormat.Json;req.AddBody(item);var response=MineLiaReponse<ConsumedItem>.ExecuteRest(req,baseUrl,this.OnPurchaseError,this.OnInvalidPurchase);return response;}
/// <summary>
/// Walks the active payment models of the issue's publication and skips inactive ones. A SingleItem
/// or PackOfItems model is replaced by a copy holding one Product, whose AppId comes from the
/// model's product for the configured app and platform and whose Value is issue.ProductId, so the
/// offer points at this issue's store product. With applicableOnly false, every other active model
/// is added unchanged. With applicableOnly true, only a TimeBasedSubscription model is added, and
/// only when issue.IsNewest. Example: an active SingleItem and an active subscription, with
/// applicableOnly true and an issue that isn't newest, give one result, the per-issue copy.
/// </summary>
public List<ItemPaymentModel> GetIssuePaymentModels(Issue issue,bool applicableOnly=false){var result=new List<ItemPaymentModel>();var conf=factory.Configuration.GetConfig();foreach(var m in issue.Publication.PaymentModels){if(m.IsActive){if(m.PaymentStrategy==PaymentStrategies.SingleItem||m.PaymentStrategy==PaymentStrategies.PackOfItems){var prod=m.ProductForApp(conf.ApplicationIdentifier,conf.Platform,true);var instance=new Product(){AppId=prod.AppId,IsPublished=true,PlatformType=conf.Platform,Value=issue.ProductId};result.Add(new ItemPaymentModel(){CurrencyCode=m.CurrencyCode,Code=m.Code,Id=m.Id,IsActive=m.IsActive,Name=m.Name,PaymentStrategy=m.PaymentStrategy,Products=new List<Product>(){instance}});}else{if(applicableOnly){if(m.PaymentStrategy==PaymentStrategies.TimeBasedSubscription&&issue.IsNewest){result.Add(m);}}else{result.Add(m);}}}}return result;}
}}
