/*
 * Adapts an Android animation listener to a single callback that runs when the animation ends;
 * start and repeat are ignored, and a null action makes the end a no-op.
 */
using System;
using Android.Views.Animations;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// Animation finish listener class
	/// </summary>
	public class AnimationFinishListener : Object, Animation.IAnimationListener
	{
		private Action finishAction;

		public AnimationFinishListener(Action finishAction)
		{
			this.finishAction = finishAction;
		}

		public void OnAnimationEnd(Animation animation)
		{
			if (finishAction != null)
			{
				finishAction();	
			}
		}

		public void OnAnimationRepeat(Animation animation)
		{
			
		}

		public void OnAnimationStart(Animation animation)
		{
			
		}
	}
}
