/*
 * Device information contract: device identifier, phone identification, platform type, OS version
 * and device model. It also reads, and sets asynchronously, whether the idle timer is disabled.
 */
using ValvoLin.Utilities.Services;

using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Media;
using Android.Widget;
using Android.Util;
using Android.App;
using Android.OS;
using Android.Provider;
using Android.Telephony;

using Java.IO;
using Java.Net;

using Java.Security;
using Java.Util;

using System.Net.Sockets;

using System;
using System.Security.Cryptography;

using ValvoLin.Utilities.ExceptionManagement;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IDeviceService : IService 
	{
		String DeviceId{get;}

		PhoneIdentification PhoneIdentification{get;}

		PlatformType PlatformType {get;}

		String PlatformVersionNumber { get ; }

		String DeviceModel { get ; }

		System.Threading.Tasks.Task<bool> IsIdleTimerDisabledAsync();

		System.Threading.Tasks.Task SetIdleTimerDisabledState(bool isDisabled);
	}
}
