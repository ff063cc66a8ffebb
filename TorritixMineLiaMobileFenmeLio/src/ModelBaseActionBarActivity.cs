using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
using Android.OS;
using Torritix.MineLia.Mobile.FenmeLio.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public abstract class ModelBaseActionBarActivity<T> : BaseActionBarActivity
		where T : IViewModel
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);
			// Every model-backed activity resets the current title to 0 when created.
			Factory.Preferences.CurrentTitle = 0;
		}

		public T Model {
			get;
			set;
		}

		/// <summary>
		/// Issues that need an update go through the confirm dialog first; others open directly
		/// without a history entry.
		/// </summary>
		public void PreviewIssue(IssueViewModel issueVM)
		{
			if (issueVM.IsUpdateNeeded)
			{
				this.ShowUpdateNeededDialog (issueVM);
			}
			else
			{
				var viewIssueNavItem = ViewModelFactory.CreateViewIssueNavItem (issueVM);
				AppRouter.GoTo (viewIssueNavItem, addToHistory: false, context: this);
			}
		}

	}
}
