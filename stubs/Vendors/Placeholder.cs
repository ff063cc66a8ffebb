namespace Com.Mixpanel.Android.Mpmetrics { }
