using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Domain
{
    public static class StringExtensions
    {

		/// <summary>
		/// Lower-cases both sides with the current culture. No terms gives false. A null str throws
		/// only when there is at least one term.
		/// </summary>
		public static bool ContainsAny(this string str, IEnumerable<string> searchTerms)
		{
			return searchTerms.Any(searchTerm => str.ToLower().Contains(searchTerm.ToLower()));
		}

		/// <summary>
		/// No terms gives true, so a list of only empty terms matches everything. A null str throws
		/// only when there is at least one term.
		/// </summary>
		public static bool ContainsAll(this string str, IEnumerable<string> searchTerms)
		{
			return searchTerms.All(searchTerm => str.ToLower().Contains(searchTerm.ToLower()));
		}

        /// <summary>
        /// Pads a one-digit part to two digits, so "1" becomes "01". Longer parts pass unchanged,
        /// and an empty part adds nothing.
        /// </summary>
        private static string SanitizedVersionPart(string versionPart)
        {
            return (versionPart.Length == 1) ? "0" + versionPart : versionPart;
        }

        /// <summary>
        /// Joins three padded parts into one int. For example, "1.2.3" becomes "010203", which is
        /// 10203, and "2.10.0" becomes 21000. The results order like versions only while each part
        /// has at most two digits.
        /// </summary>
        public static int ToVersionNumber(this string versionString)
        {
            // A null or empty version counts as 0 and does not throw.
            if (string.IsNullOrEmpty(versionString)) 
                return 0;
            
            string versionNumberString = "";
			int versionNumber = 0;
            var versionParts = versionString.Split('.');

			// Anything other than exactly three dot-separated parts throws InvalidCastException.
			if (versionParts.Length != 3)
			{
				throw new InvalidCastException($"Can not Cast this {versionString} to a valid version number");
			}
	        foreach (var part in versionParts) { versionNumberString += SanitizedVersionPart(part); }

			// Non-digit text, or a value above int.MaxValue such as "1234567.0.0" (12345670000),
			// fails to parse and throws.
			if (int.TryParse(versionNumberString, out versionNumber)) { return versionNumber; } 
			else
			{
				throw new InvalidCastException($"Can not Cast this {versionString} to a valid version number");
			}

        }

		/// <summary>
		/// Unlike ToVersionNumber, there is no null or empty check here. A null throws from Split,
		/// and "" has one part, so it throws InvalidCastException. A wrong part count also throws
		/// rather than returning false.
		/// </summary>
		public static bool TryToVersionNumber(this string versionString, out int versionNumber)
		{
			string versionNumberString = "";
			versionNumber = 0;
			var versionParts = versionString.Split('.');

			if (versionParts.Length != 3)
			{
				throw new InvalidCastException($"Can not Cast this {versionString} to a valid version number");
			}
			foreach (var part in versionParts) { versionNumberString += SanitizedVersionPart(part); }

			if (int.TryParse(versionNumberString, out versionNumber)) { return true; }
			else
			{
				// A failed TryParse leaves 0, which is also the value of "0.0.0". Setting -1 keeps
				// a failure distinct from that version.
				versionNumber = -1;
				return false;
			}



		}

		/// <summary>
		/// A null format throws ArgumentNullException from string.Format.
		/// </summary>
		public static string Frmt(this string str, params object[] items)
		{
			return string.Format(str, items);
		}

        public static string FormatWith(this string format, params object[] parameters)
        {
            // A null format is treated as empty, so the result is "".
            return string.Format(format == null ? string.Empty : format, parameters);
        }

		public static string EnsureHttp(this string url)
		{
			string loweredUrl = url.ToLower();
			if (!loweredUrl.StartsWith("http://") && !loweredUrl.StartsWith("https://"))
			{
				return "http://" + url;
			}
			return url;
		}
    }

    /// <summary>
    /// One entry on the router's stack. Two items are equal when their Screen matches, whatever
    /// their view models are. GoTo relies on this to find an earlier entry for the same screen.
    /// </summary>
    public class MWNavItem
    {
        private bool forceViewModelOnPop = false;

        public Screens Screen { get; set; }

        public PresentationStyle PresentationStyle { get; set; }

        public IViewModel ViewModel { get; set; }

        public bool IsNetworkConnectionNecessary { get; set; }

        public bool ForceViewModelOnPop
        {
            get
            {
                return forceViewModelOnPop;
            }

            set
            {
                this.forceViewModelOnPop = value;
            }
        }

        public bool WrapInDefaultContainer { get; set; }

        /// <summary>
        /// PresentationStyle is left at the enum's default value.
        /// </summary>
        public MWNavItem(Screens screen, IViewModel viewModel = null, bool requiresInternetConnection = false)
        {
            Screen = screen;
            ViewModel = viewModel;
            IsNetworkConnectionNecessary = requiresInternetConnection;
        }

        public MWNavItem(Screens screen, PresentationStyle presentationStyle, IViewModel viewModel = null, bool requiresInternetConnection = false)
        {
            Screen = screen;
            ViewModel = viewModel;
            PresentationStyle = presentationStyle;
            IsNetworkConnectionNecessary = requiresInternetConnection;
        }

        public static bool operator ==(MWNavItem first, MWNavItem second)
        {
            // The casts to object make the null checks skip this operator, so it does not call
            // itself. Both null gives true. A null only on the left gives false.
            var firstObject = first as object;
            var secondObject = second as object;

            if (firstObject != null)
            {
                return first.Equals(second);
            }

            if (secondObject == null)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(MWNavItem first, MWNavItem second)
        {
            // The same rules as ==, negated. The casts to object keep the null checks from calling
            // this operator.
            var firstObject = first as object;
            var secondObject = second as object;

            if (firstObject != null)
            {
                return !first.Equals(second);
            }

            if (secondObject == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only Screen is compared. PresentationStyle, ViewModel and the flags are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MWNavItem)
            {
                var p = (obj as MWNavItem);
                return this.Screen == p.Screen;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

	/// <summary>
	/// Screen navigation stack. The top of the stack is the current screen, and enumeration starts
	/// at the top.
	/// </summary>
	public class MWRouter : IRouter
	{
		/// <summary>
		/// The first nav item on the navigation stack
		/// </summary>
		public MWNavItem HomeNav 
		{
			get 
			{
				// Stack enumeration starts at the top, so Last() yields the bottom item, the root.
				// It throws on an empty stack.
				return screenStack.Last();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this router can handle the specified page.
		/// </summary>
		/// <returns><c>true</c>, if the page can be handled, <c>false</c> otherwise.</returns>
		/// <param name="page">Page.</param>
		public bool Handles(object page)
		{
			return page is IMWNavigationPage;
		}

		/// <summary>
		/// Returns the current nav item.
		/// </summary>
		/// <returns>The current NAV item.</returns>
		public virtual MWNavItem Current
		{
			get
			{
				if (screenStack.Count > 0)
					return screenStack.Peek();
				else 
					return null;
			}
		}

		/// <summary>
		/// Gets the current item in the stack that is not in modal presentation style.
		/// </summary>
		/// <value>The current non modal nav item.</value>
		public MWNavItem CurrentNonModal
		{
			get 
			{
				// Enumeration starts at the top, so modal items above the nearest non-modal one
				// are skipped. Returns null when the stack is empty or every item is modal.
				return screenStack
					.SkipWhile(p => p.PresentationStyle == PresentationStyle.Modal)
					.FirstOrDefault();
			}
		}

		/// <summary>
		/// Determines whether the given nav item is contained in the navigation stack.
		/// </summary>
		/// <returns><c>true</c> if the nav item is contained; otherwise, <c>false</c>.</returns>
		/// <param name="navItem">Nav item.</param>
		public bool Contains(MWNavItem navItem)
		{
			return screenStack.Contains(navItem);
		}

		private static IRouter instance;

		public static IRouter Instance
		{
			get
			{
				// Created lazily on first access. ResetInstance makes the next access build a
				// fresh router with an empty stack.
				return instance ?? (instance = new MWRouter());
			}
		}

		protected Stack<MWNavItem> screenStack = new Stack<MWNavItem>();

		public static void ResetInstance()
		{
			instance = null;
		}

		public Action<NavigationType, MWNavItem> HandleRoute { get; private set; }

		public void SetHandle(Action<NavigationType, MWNavItem> handle)
		{
			HandleRoute = handle;
		}



		/// <summary>
		/// Without a handler the stack still changes, but nothing is shown. This implementation
		/// ignores context.
		/// </summary>
		public virtual void SendHandle(NavigationType navType, MWNavItem item, object context = null)
		{
			if (HandleRoute != null)
			{
				HandleRoute(navType, item);
			}
		}

		/// <summary>
		/// The sender must be an IScreenlessEnabled. The handler unsubscribes after one completion,
		/// so repeated starts do not pile up handlers.
		/// </summary>
		private async void OnScreenlessNavItemCompleted(object sender, CompletionEventArgs args)
		{
			var screenlessModel = sender as IScreenlessEnabled;

			// Refresh Viewmodels if request was a success
			if (args.Status == CompletionStatus.Succeed)
			{
				// Runs after the screenless work succeeds, so the visible screens show its result.
				await RefreshCurrentViewModelAsync();
				await RefreshViewModelsInBackstackAsync();

			}
			else
			{
				Console.WriteLine(args.ErrorMessages);
			}

			screenlessModel.OnCompleted -= OnScreenlessNavItemCompleted;
		}

		/// <summary>
		/// Screenless items never enter the stack. Forward starts the work, and any other
		/// navigation type stops it.
		/// </summary>
		public void HandleScreenlessItems(NavigationType navType, MWNavItem item)
		{
			var screenlessModel = item.ViewModel as IScreenlessEnabled;
			// Subscribes before Start so a completion raised during Start is not missed.
			screenlessModel.OnCompleted += OnScreenlessNavItemCompleted;
			if (navType == NavigationType.Forward){ screenlessModel.Start(); } 
			else 							 {  screenlessModel.Stop();  }
		}

		/// <summary>
		/// Going back happens whenever the stack already holds an item for the same screen, unless
		/// the item is screenless: that one never enters the stack, so its work is started instead.
		/// </summary>
		private bool ShouldGoBack(MWNavItem existingNav, MWNavItem navItem)
		{
			if (existingNav == null || navItem.PresentationStyle == PresentationStyle.Screenless)
			{
				return false;
			}
			return true;

		}

		/// <summary>
		/// Navigates to the specified NavItem and returns any removed screens.
		/// </summary>
		/// <returns>An array of all the navItems that had to be removed in order to navigate to this item.</returns>
		/// <param name="navItem">Nav item.</param>
		public virtual MWNavItem[] GoTo(MWNavItem navItem, bool animated = true, object context = null)
		{
			// == compares Screen, so this finds the topmost entry for the same screen, even when
			// it is a different instance.
			var existingNav = screenStack.FirstOrDefault(p => p == navItem);
			List<MWNavItem> temp = new List<MWNavItem>();


			if (ShouldGoBack(existingNav, navItem))
			{
				
				if (navItem.ForceViewModelOnPop)
				{
					existingNav.ViewModel = navItem.ViewModel;
				}
				// The found entry takes the incoming view model, even when that is null.
				existingNav.ViewModel = navItem.ViewModel;
	
				// != compares Screen, so this stops at the found entry. If it is already on top,
				// nothing is popped, but Back is still sent.
				while (screenStack.Peek() != existingNav)
				{
					// Removed items are collected top first, which is the order of the returned
					// array.
					temp.Add(screenStack.Pop());
				}

				SendHandle(NavigationType.Back, this.Current, context);
			}
			else if (navItem.PresentationStyle == PresentationStyle.Screenless && navItem.ViewModel is IScreenlessEnabled)
			{
				HandleScreenlessItems(NavigationType.Forward, navItem);
			}
			else
			{
				// Replace removes the current top before pushing. On an empty stack, Pop throws
				// InvalidOperationException.
				if (navItem.PresentationStyle == PresentationStyle.Replace)
				{
					temp.Add(screenStack.Pop());
				}
				screenStack.Push(navItem);
				SendHandle(NavigationType.Forward, this.Current, context);
			}

			return temp.ToArray();
		}

		public void Push(MWNavItem item, bool animated = true)
		{
			screenStack.Push(item);
			SendHandle(NavigationType.Forward, this.Current, null);
		}

		public virtual MWNavItem Pop (object context = null, bool animated = true)
		{
			// Peek throws on an empty stack. At the root, the item stays on the stack, the handler
			// receives Back with null, and the root item is returned.
			var item = screenStack.Peek();
			if (CanGoBack)
			{
				screenStack.Pop();
				SendHandle(NavigationType.Back, this.Current, context);
				return item;
			}
			else
			{
				SendHandle(NavigationType.Back, null, context);
				return item;
			}
		}

		/// <summary>
		/// Always null in this class.
		/// </summary>
		public virtual List<MWNavItem> PopAllModals (object context = null, bool animated = true)
		{
			return null;
		}

		public MWNavItem[] GoHome(bool animated = true)
		{
			var temp = new List<MWNavItem>();

			// Keeps only the bottom item. Home is sent even when nothing was removed, and Current
			// is null on an empty stack.
			while (screenStack.Count() > 1)
			{
				temp.Add(screenStack.Pop());
			}
			SendHandle(NavigationType.Home, Current, null);
			return temp.ToArray();
		}

		/// <summary>
		/// Gets the previous MWNavItem.
		/// </summary>
		public MWNavItem Previous
		{
			get
			{
				if (screenStack.Count > 1)
				{
					// Index 1 from the top is the screen directly below the current one.
					return screenStack.ElementAt(1);
				}
				else
				{
					return null;
				}
			}
		}


		/// <summary>
		/// Gets the nav item at index.
		/// </summary>
		/// <returns>The nav item at the index.</returns>
		/// <param name="index">Index.</param>
		public MWNavItem RouteAt(int index)
		{

			// Index 0 is the top. A negative index counts back from the bottom, so with four
			// items, -1 gives index 3, the root. An out-of-range index throws
			// ArgumentOutOfRangeException.
			var trueIndex = index;
			if (index < 0)
			{
				trueIndex = screenStack.Count + index;
			}

			return screenStack.ElementAt(trueIndex);
		}

        /// <summary>
		/// Gets the routes in specified range.
		/// </summary>
		/// <returns>The nav items in the range.</returns>
		/// <param name="startIndex">Start Index.</param>
		/// <param name="endIndex">End Index.</param>
		public MWNavItem[] RoutesInRange(int startIndex, int endIndex)
		{
			// Indices are top-based and the end is exclusive; negative values count from the
			// bottom. With five items, (1, -1) gives items 1 to 3. An end before the start gives
			// an empty array.
			var start = startIndex >= 0 ? startIndex : screenStack.Count + startIndex;
			var end = endIndex >= 0 ? endIndex : screenStack.Count + endIndex;
			return screenStack.Skip(start).Take(end - start).ToArray();
		}

		/// <summary>
		/// Refreshes the viewModel in all screens up one, on the backstack.
		/// This is the most common up-front use case in the app.
		/// </summary>
		/// <returns>The viewmodels in backstack.</returns>
		public async Task RefreshViewModelsInBackstackAsync()
		{
			// Skip(1) leaves out the current screen. The rest, as they stand now, are refreshed one
			// after another, from the top down (navigation may change the stack meanwhile).
			foreach (var item in screenStack.Skip(1).ToList())
			{
				if (item.ViewModel is IRefreshableViewModel)
				{
					await (item.ViewModel as IRefreshableViewModel).RefreshItemsAsync();
				}
			}


		}

		/// <summary>
		/// Refreshes the current viewModel. Used for telling a viewmodel to refresh its data.
		/// </summary>
		/// <returns>The current viewmodel.</returns>
		public async Task RefreshCurrentViewModelAsync()
		{
			IRefreshableViewModel refreshableViewModel = null;
			IRefreshableViewModel refreshableNonModalViewModel = null;
			if (Current != null)
				refreshableViewModel = Current.ViewModel as IRefreshableViewModel;

			if (CurrentNonModal != null)
				refreshableNonModalViewModel = CurrentNonModal.ViewModel as IRefreshableViewModel;

			if (refreshableViewModel != null)
				await refreshableViewModel.RefreshItemsAsync();

			// When the current item is also the nearest non-modal one, it is refreshed only once.
			if (refreshableNonModalViewModel != null && refreshableViewModel != refreshableNonModalViewModel)
				await refreshableNonModalViewModel.RefreshItemsAsync();
		}

		/// <summary>
		/// Refreshes the viewmodels in the stack that belong to any of the given screens
		/// </summary>
		public async Task RefreshViewModelForScreens(params Screens[] screens)
		{
			foreach (MWNavItem navItem in screenStack)
			{
				// Every entry for a listed screen is refreshed, not just the first, one at a time.
				if (screens.Contains(navItem.Screen))
				{
					if (navItem.ViewModel is IRefreshableViewModel)
					{
						await (navItem.ViewModel as IRefreshableViewModel).RefreshItemsAsync();
					}
				}
			}
		}

		public bool CanGoBack
		{
			get
			{
				// The root is never popped, so at least two items are needed.
				return screenStack.Count > 1;
			}
		}
	}
}
