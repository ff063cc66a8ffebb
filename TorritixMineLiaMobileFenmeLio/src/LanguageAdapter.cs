/*
 * List adapter for language settings. Each row shows the setting's name and, when the setting is
 * selected, a selected marker. Row ids are the positions, and every row is given a minimum height
 * of 45 converted to pixels.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class LanguageAdapter : BaseAdapter<LanguageSetting>
    {
        private LayoutInflater mInflater;
        private List<LanguageSetting> items = new List<LanguageSetting>();
        LayoutInflater inflater;
        int minHeight;

        public LanguageAdapter(Context ctx, List<LanguageSetting> items)
        {
            inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
            this.items = items;
            // The minimum height is converted once here and used for every row.
            this.minHeight = UIExtensions.ConvertToPixels(ctx, 45);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return items.Count; }
        }
        public override LanguageSetting this[int index]
        {

            get { return items[index]; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            convertView = inflater.Inflate(Resource.Layout.language_item, null);
            convertView.SetMinimumHeight(minHeight);
            var title = convertView.FindViewById(Resource.Id.language_item_title) as TextView;

            title.Text = this[position].Name;

            // The selected marker is only made visible here; the row layout decides how it looks
            // when not shown.
            if (this[position].Selected)
            {
                convertView.FindViewById(Resource.Id.language_item_iv_selected).Visibility = ViewStates.Visible;
            }

            return convertView;

        }
    }
}
