using System;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public static class UIDialogs
	{
		/// <summary>
		/// Confirm deletes the stored issue contents and opens the issue, which then shows its
		/// detail screen; cancel opens the existing copy. Neither stays in the history once the
		/// user moves on from it.
		/// </summary>
		public static ConfirmDialog CreateUpdateNeededDialog(this IRouterActivity routerActivity, IssueViewModel issueVm)
		{
			var confirm = ConfirmDialog.Create(routerActivity.GetContext());
			confirm.Message = routerActivity.GetString(Resource.String.can_not_open_issue_version_update_needed);
			confirm.OkButtonText = routerActivity.GetString(Resource.String.deleteText) ;
			confirm.CancelButtonText = routerActivity.GetString(Resource.String.cancel) ;
			confirm.ConfirmAction = () =>
				{
				issueVm.DeleteIssueContents ();
				var nav = ViewModelFactory.CreateViewIssueNavItem (issueVm);
				routerActivity.AppRouter.GoTo (nav, addToHistory: false, context: routerActivity);
				};
			confirm.CancelAction =() =>{
				var nav = ViewModelFactory.CreateViewIssueNavItem (issueVm);
				routerActivity.AppRouter.GoTo (nav, addToHistory: false, context: routerActivity);
				};
			return confirm;
		}

		public static void ShowUpdateNeededDialog(this BaseActionBarActivity context, IssueViewModel issueVm)
		{
			// The dialog is built and started at once, so callers never hold a reference to it.
			CreateUpdateNeededDialog (context, issueVm).Start ();
		}
	}
}
