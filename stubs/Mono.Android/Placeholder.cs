namespace Android.Runtime { }
