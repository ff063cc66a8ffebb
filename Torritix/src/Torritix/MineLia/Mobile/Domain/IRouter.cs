/*
 * Navigation contracts. IRefreshableViewModel adds synchronous and async item refresh paged by
 * limit and offset, with -1 as the default limit. IRouter manages MWNavItem entries through push,
 * pop, go-to and go-home, takes a handler callback receiving a NavigationType and an item, and
 * refreshes view models on the back stack, the current one or chosen screens.
 */
using System;
using System.Collections.Generic;
using ValvoLin.Utilities.Collections;

namespace Torritix.MineLia.Mobile.Domain
{
	public interface IRefreshableViewModel : IViewModelWithInitializer
	{
		System.Threading.Tasks.Task RefreshItemsAsync (int limit = -1, int offset = 0);
		void RefreshItems(int limit = -1, int offset = 0);
	}

	public interface IRouter
	{
		bool Handles(object page);

		MWNavItem Current {get;}

		MWNavItem CurrentNonModal {get;}

		bool Contains (MWNavItem navItem);

		void SetHandle(Action<NavigationType,MWNavItem> handle);

		MWNavItem[] GoTo(MWNavItem screen, bool animated = true, object context = null);

		void Push(MWNavItem item, bool animated = true);

		MWNavItem Pop(object context = null, bool animated = true);

		/// <summary>
		/// Returns the popped modal items as a list.
		/// </summary>
		List<MWNavItem> PopAllModals(object context = null,bool animated = true);

		MWNavItem[] GoHome(bool animated = true);

		MWNavItem Previous {get;}

		bool CanGoBack { get ; }

		System.Threading.Tasks.Task RefreshViewModelsInBackstackAsync ();

		System.Threading.Tasks.Task RefreshCurrentViewModelAsync();

		System.Threading.Tasks.Task RefreshViewModelForScreens (params Screens[] screens);

		MWNavItem HomeNav {get;}
	}
}
