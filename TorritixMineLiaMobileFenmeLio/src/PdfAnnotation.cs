/*
 * Wraps a PDFTron annotation and sorts it into a link type the viewer can handle, along with a
 * data string for that type. AnnotationType only looks into link annotations. A URI action becomes
 * video when the address ends in "mp4", mail when it starts with "mailto:" or parses as an e-mail
 * address, and a plain link otherwise. A GoTo action becomes a page jump, and failing both, a true
 * "Video" entry in the annotation dictionary marks a video. AnnotationData classifies again and
 * returns the matching URI, address, file name or page index, or an empty string; only the Link
 * wrapper is cached, and the other helpers query the PDF objects on each access.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
	using System;
	using pdftron.PDF;
	using pdftron.SDF;
    using System.Net.Mail;
    using pdftron.PDF.Annots;

    public class PdfAnnotation : Annot
    {
        #region Private properties

        Link _link;
        /// <summary>
        /// Created on first use and kept for the life of this wrapper.
        /// </summary>
        private Link Link
        {
            get
            {
                if (_link == null)
                {
                    // There is a Link class in Annots namespace... 
                    _link = new pdftron.PDF.Annots.Link(this);
                }
                return _link;
            }
        }

        private pdftron.PDF.Action LinkAction
        {
            get
            {
                return Link.GetAction();
            }
        }

        /// <summary>
        /// Counts the URI as an e-mail address if MailAddress can parse it; an empty URI throws
        /// ArgumentException and counts as invalid.
        /// </summary>
        private bool IsValidEmailAddress
        {
            get
            {
                try
                {
                    var m = new MailAddress(URI);

                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }
        }
            
        private bool IsVideo
        {
            get
            {
                var obj = GetSDFObj();
                var action = LinkAction.GetSDFObj();

                // True only when the annotation dictionary has a "Video" entry whose boolean value
                // is true.
                return obj.FindObj("Video") != null && obj.FindObj("Video").GetBool();
            }
        }
            
        private bool IsUrl
        {
            get
            {
                // https://www.pdftron.com/api/Android/com.pdftron.pdf.Action.Type.html#Action.Type.JavaScript
                // We are only intrested in url type ActionType:Uri. 
                return LinkAction.GetType() == pdftron.PDF.Action.Type.e_URI;
            }
        }

        /// <summary>
        /// Empty when the action dictionary has no "URI" entry.
        /// </summary>
        private String URI
        {
            get
            {
                String uri = string.Empty;
                var actionObj = LinkAction.GetSDFObj();
                if (actionObj.FindObj("URI") != null)
                {
                    uri = actionObj.FindObj("URI").GetAsPDFText();
                }

                return uri;
            }
        }

        /// <summary>
        /// Returns 0 when the destination is invalid; otherwise it returns the page index as
        /// PDFTron reports it.
        /// </summary>
        private Int32 PageTo
        {
            get
            {
                Int32 pg = 0;
                var dest = LinkAction.GetDest();
                if (dest.IsValid()) // bug check:this is java api ;avoid segmentationfault
                {
                    pg = dest.GetPage().GetIndex();
                }

                return pg;
            }
        }

        /// <summary>
        /// Reads "FileName" from the annotation's own dictionary, not from its action.
        /// </summary>
        private String VideoFileName
        {
            get
            {
                String fileName = String.Empty;
                var fileObj = GetSDFObj().FindObj("FileName");
                if (fileObj != null)
                {
                    fileName = fileObj.GetAsPDFText();
                }

                return fileName;
            }
        }
        #endregion 

        //Availble types by the PDFViewer
        public PdfLinkTypes AnnotationType
        {
            get
            {
                PdfLinkTypes type = PdfLinkTypes.Other;
                if (GetType() == Annot.Type.e_Link)
                {
                    if (IsUrl)
                    {
                        // The suffix test ignores case, so "clip.MP4" counts as video; it runs
                        // before the mail test, so it takes priority.
                        if ( URI.ToLower().EndsWith("mp4"))
                        {
                            type = PdfLinkTypes.Video;
                        }
                        else
                        { 
                            // A URI with the "mailto:" prefix, or any string MailAddress accepts,
                            // becomes Mail; a web URL without '@' fails parsing and becomes Link.
                            if (URI.StartsWith("mailto:")
                            || IsValidEmailAddress)
                        {
                                type = PdfLinkTypes.Mail;
                        }
                        else
                        { 
                            type = PdfLinkTypes.Link;
                        }
                        }
                    }
                    else if (Link.GetAction().GetType() == pdftron.PDF.Action.Type.e_GoTo)
                    {
                        type = PdfLinkTypes.GoToPage;
                    }
                    else if (IsVideo)
                    {
                        type = PdfLinkTypes.Video;
                    }
                }

                return type;
            }
        }

        public string AnnotationData
        {
            get
            {
                // Recomputes the type, so each read repeats the whole classification.
                PdfLinkTypes type = AnnotationType;
                string data = string.Empty;
                if (type == PdfLinkTypes.Link)
                {
                    data = URI;
                }
                else if (type == PdfLinkTypes.Mail)
                {
                    data = URI;
                    if (data.StartsWith("mailto:"))
                    {
                        // "mailto:" is 7 characters long, so this keeps everything after its first
                        // occurrence.
                        data = data.Substring(data.IndexOf("mailto:") + 7);
                    }
                }
                else if (type == PdfLinkTypes.Video)
                {
                    data = VideoFileName;
                }
                else if (type == PdfLinkTypes.GoToPage)
                {
                    data = PageTo.ToString();
                }

                return data;
            }
        }

        public PdfAnnotation (Annot b) : base (b)
        {
        }

        public PdfAnnotation (Obj ob) : base (ob)
        {
        }
	}
}
