/*
 * Plays a video in an overlay layout of the activity, streamed from a URL when the device is
 * online or read from a local file path. The constructor wires a media controller, and both its
 * Back key and the video's completion lead to CloseVideo. A tap on the overlay toggles the status
 * bar visibility. CloseVideo hides the overlay, stops playback and shows the action bar again only
 * when actionBarLastState is true.
 */
using System;
using System.IO;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class VideoPlayer
	{
		private Activity context;
		private IServiceFactory factory;
		private RelativeLayout videoViewLayout;
		private VideoView videoView;
		private TorriTixMediaController mediaController;
		private bool actionBarLastState = false;

		/// <summary>
		/// True only when the video view and all its ancestors are visible.
		/// </summary>
		public bool IsShown => videoView.IsShown;

		public VideoPlayer(Activity context, IServiceFactory factory)
		{
			this.factory = factory;
			this.context = context;

			mediaController = new TorriTixMediaController(context);
			mediaController.CloseAction = () =>
			{
				CloseVideo();
			};

			videoView = context.FindViewById<VideoView>(Resource.Id.video_view);
			videoView.SetMediaController(mediaController);

			videoViewLayout = context.FindViewById<RelativeLayout>(Resource.Id.videoLayout);
			videoViewLayout.Click += delegate 
			{
				if (videoView.SystemUiVisibility == StatusBarVisibility.Hidden)
				{
					videoView.SystemUiVisibility = StatusBarVisibility.Visible;
				}
				else
				{
					videoView.SystemUiVisibility = StatusBarVisibility.Hidden;
				}
			};

			videoView.RequestFocus(FocusSearchDirection.Down);

			videoView.Completion += (sender, ev) =>
			{
				CloseVideo();
			};
		}

		public void ShowVideo(string videoLocation)
		{
			// A valid URL with no connection shows a message instead; a string that is neither a
			// valid URL nor an existing file does nothing.
			if (URLUtil.IsValidUrl(videoLocation)) //web video streaming
			{
                if (factory.Device.IsOnline)
				{
					videoView.SetVideoURI(Android.Net.Uri.Parse(videoLocation));
					PlayVideo();
				}
				else
				{
					ShowNetworkConnectionIsNeeded();
				}
			}
			else if (File.Exists(videoLocation))
			{
				//Start Playing the video
				videoView.SetVideoPath(videoLocation);
				PlayVideo();
			}
		}

		public void ShowNetworkConnectionIsNeeded()
		{
			if (context is Android.Support.V4.App.FragmentActivity)
			{
				// The message appears only when the activity is a support FragmentActivity;
				// otherwise nothing is shown.
				AlertMessage.Create(context as Android.Support.V4.App.FragmentActivity, string.Empty, factory.Strings.NO_INTERNET_CONNECTION).Start();
			}
		}

		private void PlayVideo()
		{
			// The overlay is made visible before Start so the video is on screen when playback
			// begins.
			videoViewLayout.Visibility = ViewStates.Visible;
			videoView.Start();
		}

		public void CloseVideo()
		{
			videoViewLayout.Visibility = ViewStates.Gone;
			videoView.StopPlayback();

			if (actionBarLastState)
			{
				context.ActionBar.Show();
			}
		}
	}

	public class TorriTixMediaController : MediaController
	{
		public Action CloseAction { get; set; }

		public TorriTixMediaController(Context context) : base(context)
		{
		}

		/// <summary>
		/// Back closes the video and returns true so the key is consumed; every other key goes to
		/// the base controller.
		/// </summary>
		public override bool DispatchKeyEvent(KeyEvent e)
		{
			if (e.KeyCode == Keycode.Back)
			{
				CloseAction?.Invoke();
				return true;
			}
			return base.DispatchKeyEvent(e);
		}
    }
}
