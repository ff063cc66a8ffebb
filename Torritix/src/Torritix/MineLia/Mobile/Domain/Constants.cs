using System.Globalization;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    public static class Constants
    {
		/// <summary>
		/// The zoom value is placed into the script with decimal.ToString under the invariant
		/// culture, so the JavaScript always gets a dot decimal separator. Each p, ul, ol and span
		/// font size is scaled by this factor, e.g. 16px times 1.5 gives 24px. List indents are set
		/// to the new font size.
		/// </summary>
		public static string GetWebViewZoomInScript(decimal zoomValue)
		{
			return @"javascript:
						var supportedTags = ['p', 'ul', 'ol', 'span'];
						var elements = [];
						for(var i=0;i<supportedTags.length;i++){						
							var tagElems=document.getElementsByTagName(supportedTags[i]);						
							for(var j=0;j<tagElems.length;j++){
								elements.push(tagElems[j]);
							}
						}						
						for(var i=0;i<elements.length;i++){
							var elem=elements[i];
							var current=window.getComputedStyle(elem)['font-size'];
							elem.style.fontSize=(parseInt(current.replace('px',''))*" + zoomValue.ToString(CultureInfo.InvariantCulture) + @").toString()+'px';
							elem.style['margin-top'] = '0px';
							elem.style['margin-bottom'] = '0px';
							var tag = elem.tagName.toLowerCase();	        
							if(tag == 'ol' || tag == 'ul'){
								elem.style['margin-left'] = elem.style.fontSize;
							}
						};
						delete elements;";
		}

		public static string GetTopDivJS(int menuHeight)
		{
			// Braces are doubled because of string.Format. Puts an empty spacer div of menuHeight
			// pixels at the top of the body so the menu does not hide content.
			return string.Format(@"javascript:
					var topDiv=document.createElement('div');
					topDiv.style.height = '{0}px';            
					if(document.body.childNodes.length > 0){{						
						document.body.insertBefore(topDiv, document.body.childNodes[0]);
					}}else{{			
						document.getElementsByTagName('body')[0].appendChild(topDiv);						
					}}", menuHeight);
		}

		public static int MaxZoomLevel = 16;

		/// <summary>
		/// This list contains the database tables names
		/// </summary>
        public static string[] TableNames =
        { 
            "Issue",
            "IssueSettings",
			"IssueStats",
            "Publication",
            "ItemPaymentModel",
            "PaymentModelSettings",
            "Product",
            "User",
            "UserPurchase",
            "UserProductPurchase",
            "ConsumedItem",
			"DataSyncLog",
			"RestoredProductPurchase",
			"Bookmark",
			"LoginLogItem",
			"LocalizedItem",
			"DbVersion",
			"Publisher",
			"UserCredential",
			"MyLibraryItem",
			"UserItemRating",
			"UserIssueBookmark"
        };
    }
}
