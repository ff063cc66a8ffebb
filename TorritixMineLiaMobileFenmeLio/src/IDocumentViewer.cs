/*
 * Contract for a disposable document viewer control. It raises events for taps, page changes, link
 * actions, text search, document load, layout, scrolling and zoom. It exposes zoom, page,
 * background colour, presentation mode and visibility state, and takes a PdfViewModel plus
 * operations to load, search, annotate, close and purge memory.
 */
using System;
using Torritix.MineLia.Mobile.Controls;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
namespace Torritix.MineLia.Mobile.FenmeLio
{
	public interface IDocumentViewer : IDisposable
	{
        #region Events 
        event EventHandler OnPageTapped;
        /// <summary>
        /// Page changes and link actions carry typed arguments; the other events use plain
        /// EventArgs.
        /// </summary>
        event EventHandler<PageChangeEventArgs> OnPageChanged;
        event EventHandler<LinkActionEventArgs> OnLinkAction;
        event EventHandler OnTextSearchStarted;
        event EventHandler OnTextSearchEnded;
        event EventHandler OnDocLoaded;
        event EventHandler OnLayoutChanged;
        event EventHandler OnScroll;
        event EventHandler OnOuterScroll;
        event EventHandler OnZoomFinished;
        event EventHandler OnZoomStarted;
        #endregion
        float Zoom { get; set;}
        double GetCurrentZoom { get; }
        double GetTopSpacing { get; }
        double GetLeftSpacing { get;} 
        int CurrentPageNumber {get;set;}
        string BackgroundColorHex {get; set;}
        PagePresentationModes PagePresentation {get;set;}
        bool IsShowingDocument {get;}
        bool Hidden{ get;set; }
        string CurrentDocumentPath { get;}



        void Initialize();
        void SetModel(PdfViewModel model);
        void LoadDocument();
        void OpenURL();
        void ClearSelection();
        void LoadAnnotations();
        void SaveAnnotations();
        void FindText(string text);
        void CloseDoc();
        void PurgeMemory();
        
	}


}
