/*
 * Wraps any managed value in a Java.Lang.Object so it can go where Android APIs accept only Java
 * objects, and hands it back unchanged through Value.
 */
using System;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Android.Content.Res;
using Android.Content;
using Torritix.MineLia.Mobile.Services;
using Android.OS;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class Holder<T> : Java.Lang.Object
    {
        public T Value { get; private set; }

        public Holder(T value)
        {
            this.Value = value;
        }
    }
}
