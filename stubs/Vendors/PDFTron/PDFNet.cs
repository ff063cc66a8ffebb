// Stand-in for the PDFTron PDFNet SDK's global set-up, pdftron.PDF.PDFNet. It accepts the calls: Initialize takes the
// app's resource and licence key and does nothing with the key (the stand-in makes no key valid or invalid); the cache
// settings are kept. The stand-in needs no native library, so nothing else is set up.
using Android.Content;

namespace pdftron.PDF
{
    public static class PDFNet
    {
        internal static bool DiskCaching { get; private set; }
        internal static uint ViewerCacheMaxBytes { get; private set; }

        public static void Initialize(Context context, int pdfnetResourceId, string licenseKey)
        {
        }

        public static void SetDefaultDiskCachingEnabled(bool useDisk)
        {
            DiskCaching = useDisk;
        }

        public static void SetViewerCache(uint maxCacheSize, bool onDisk)
        {
            ViewerCacheMaxBytes = maxCacheSize;
        }
    }
}
