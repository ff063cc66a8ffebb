/*
 * Lays out downloaded issue content on the local file system and answers whether items are
 * present. Paths are built top-down: IssuesRootDirectory under StorageRootPath, then a per-user or
 * Guest issue directory from GetIssueDirectory, then a file name chosen per IssueFileItemTypes in
 * GetIssueItemPath. The download checks and DeleteIssueDirectory resolve locations through these
 * virtual methods, so a subclass that overrides them changes where those callers look.
 * GetIssueItemPath does not create folders; the constructor and the Ensure methods do.
 */
using System;
using System.IO;
using ValvoLin.Utilities;
using ValvoLin.Utilities.MVVM;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.SQLite;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	public class FSStorageService : IStorageService
	{
		string tempDir = null;

		IFileSystemAttributesSetter fsAttributeSetter;

		#region IStorageService implementation

		/// <summary>
		/// Set once in the constructor, which also creates the directory if it is absent.
		/// </summary>
		public string StorageRootPath { get; private set;}

		/// <summary>
		/// Always true for this file-system implementation.
		/// </summary>
		public bool IsOnline {
			get { 
				return true;
			}
		}

		public string TempDir { get {
				return tempDir;
			} 
		}

		/// <summary>
		/// Virtual so subclasses can move the root; every issue, cover and title path hangs below
		/// it.
		/// </summary>
		public virtual string IssuesRootDirectory {
			get { 
				return Path.Combine(StorageRootPath,".issuesRoot");
			}
		}

		public IFileSystemAttributesSetter FSAttributeSetter {
			get {
				return fsAttributeSetter;
			}
		}

		#endregion

		#region Constructor

		public FSStorageService (string storageRootPath, string tempDir, IFileSystemAttributesSetter attributeSetter) 
		{
			StorageRootPath = storageRootPath;
			this.tempDir = tempDir;
			this.fsAttributeSetter = attributeSetter;

			// Both directories are created eagerly; Directory.CreateDirectory also creates missing
			// parent folders, and a null or empty path makes it throw, so construction fails on
			// such input.
			EnsureRootDirectoryIsSet (StorageRootPath);
			EnsureRootDirectoryIsSet (tempDir);
		}
		#endregion


		private void EnsureRootDirectoryIsSet(string rootDirectory)
		{
			if (!Directory.Exists (rootDirectory)) {
				Directory.CreateDirectory (rootDirectory);
			}
		}
			
		/// <summary>
		/// Creates the issue directory for a valid issue; an invalid one throws
		/// InvalidOperationException with the issue's text in the message and creates nothing.
		/// </summary>
		public void EnsureIssueStorageIsSet (Issue issue)
		{
			if (Issue.IsValidIssue (issue)) {
				
				string path = GetIssueDirectory (issue);

				if (!Directory.Exists (path)) {
					Directory.CreateDirectory (path);
				}
			} else {
				throw new InvalidOperationException ("Issue is not valid \n" + issue.ToString ());
			}
		}

		/// <summary>
		/// pub does not affect the location: every publication shares the TitleCovers folder.
		/// </summary>
		public void EnsureTitlesStorageIsSet(Publication pub){
			string titleDirectory = GetTitleDirectory (pub);
			if (!Directory.Exists (titleDirectory)) {
				Directory.CreateDirectory (titleDirectory);
			}
		}

		#region Methods

		/// <summary>
		/// Base names reused by the path builders and by DeleteIssueDirectory's skip list; for
		/// Document and CoverImage they are full file names, for the indexed types only prefixes,
		/// and Video has none.
		/// </summary>
		public string GetItemTypeFileBaseName (IssueFileItemTypes itemType)
		{
			switch(itemType){
				case IssueFileItemTypes.Document: return "doc.pdf";
				case IssueFileItemTypes.CoverImage: return "cover.jpg";
				case IssueFileItemTypes.PageThumb: return "thumb";
				case IssueFileItemTypes.Video: return string.Empty;
				case IssueFileItemTypes.Audio: return "audio";
				case IssueFileItemTypes.FDFFile: return "fdf";
				case IssueFileItemTypes.PreviewImage: return "preview";
				case IssueFileItemTypes.TextViewPage: return "textView";
				default: throw new NotSupportedException ("Invalid item type passed");
			}
		}

		/// <summary>
		/// The default index of -1 means no index; types that need one throw
		/// InvalidOperationException when it is negative.
		/// </summary>
		public virtual string  GetIssueItemPath(Issue issue,IssueFileItemTypes itemType, int index = -1)
		{ 
			// An invalid issue is only reported to ServiceErrorListener; path building still
			// continues afterwards.
			if (!Issue.IsValidIssue (issue)) {
				ServiceErrorListener.Instance.NotifyServiceError (new InvalidOperationException ("Invalid Issue was passed as argument"), this);
			}

			string fileName = null;

			switch(itemType){
				case IssueFileItemTypes.Document: fileName = "doc.pdf"; break;
				// Covers are kept directly in IssuesRootDirectory, named by issue id, so all users
				// share them and DeleteIssueDirectory, which works on the issue directory, leaves
				// them in place.
				case IssueFileItemTypes.CoverImage: return Path.Combine (IssuesRootDirectory, issue.Id.ToString()+"-cover.jpg");
				case IssueFileItemTypes.PageThumb: 
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					// Example: index 3 gives thumb3.jpg.
					fileName = "thumb" + index.ToString () +".jpg"; 
					break;
				case IssueFileItemTypes.Video:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					}

					// Delegates to the virtual GetVideoPath so subclasses can rename video files.
					return GetVideoPath(issue, issue.VideoAnnotations [index].FileName);
				case IssueFileItemTypes.PreviewImage:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					fileName = "preview" + index.ToString()+".jpg"; 
					break;
				case IssueFileItemTypes.Audio:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					// Example: index 2 gives audio2.wma.
					fileName = GetItemTypeFileBaseName(IssueFileItemTypes.Audio) + index.ToString() + ".wma"; 
					break;
				case IssueFileItemTypes.FDFFile:
					fileName = GetItemTypeFileBaseName(IssueFileItemTypes.FDFFile)+".fdf"; 
					break;
				case IssueFileItemTypes.TextViewPage:
					fileName = GetItemTypeFileBaseName(IssueFileItemTypes.TextViewPage) + index.ToString() + ".html";
					break;

				default: throw new NotSupportedException ("Invalid item type passed");
			}

			string issueDirectory = GetIssueDirectory (issue);

			return Path.Combine (issueDirectory, fileName); 
		}

		public bool IsIssueThumbnailDownloaded(Issue issue, int page)
		{
			return IsIssueItemDownloaded (issue, IssueFileItemTypes.PageThumb, page);
		}

		public bool IsIssueDocumentDownloaded(Issue issue)
		{
			return IsIssueItemDownloaded (issue, IssueFileItemTypes.Document, -1);
		}

		public bool IsIssueCoverDownloaded(Issue issue)
		{
			return IsIssueItemDownloaded (issue, IssueFileItemTypes.CoverImage, -1);
		}



		/// <summary>
		/// An empty file counts as not downloaded, just like a missing one.
		/// </summary>
		public bool IsIssueItemDownloaded (Issue issue, IssueFileItemTypes type, int index)
		{
			string path = GetIssueItemPath (issue, type,index);

			if (File.Exists (path) && new FileInfo (path).Length > 0) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// A relative path, so it resolves against the process's current directory, not
		/// StorageRootPath.
		/// </summary>
		public virtual string GetConfigPath()
		{
			return "config.json";
		}


		/// <summary>
		/// Reads the current user on every call, so the result switches between user.Id and Guest
		/// as sign-in state changes.
		/// </summary>
		public virtual string GetIssueDirectory (Issue issue)
		{
			User user = Torritix.MineLia.Mobile.Services.Utils.FactoryFacade.Factory.Users.GetUser ();
			if (user != null) {
				return Path.Combine (IssuesRootDirectory, user.Id, "Issues", issue.Id.ToString());
			} else {
				return Path.Combine (IssuesRootDirectory, "Guest", "Issues", issue.Id.ToString());
			}
		}

		public string GetTitleDirectory(Publication pub)
		{
			return Path.Combine (IssuesRootDirectory,"TitleCovers");
		}

		/// <summary>
		/// Creates the shared folder first, so the returned path can be written at once. Example:
		/// pub.Id 42 gives .../TitleCovers/cover-42.jpg.
		/// </summary>
		public string GetTitleCoverImagePath(Publication pub)
		{
			EnsureTitlesStorageIsSet (pub);
			string titlesDirectory = GetTitleDirectory (pub);

			return Path.Combine (titlesDirectory, "cover-"+pub.Id.ToString()+".jpg");
		}

		/// <summary>
		/// Unlike the cover path, this folder is per publication (titles/&lt;id&gt;) and is not
		/// created here.
		/// </summary>
		public string GetTitleBanerImagePath(Publication pub)
		{
			string titleDirectory = Path.Combine (IssuesRootDirectory,"titles",pub.Id.ToString());

			return Path.Combine (titleDirectory, "cover.jpg");
		}

		/// <summary>
		/// The base version keeps the annotation's file name unchanged inside the issue directory.
		/// </summary>
		public virtual string GetVideoPath (Issue issue, string fileName)
		{
			return Path.Combine (GetIssueDirectory (issue), fileName);
		}

		public void DeleteIssueDirectory (Issue iss, bool skipThumbnails = false, bool skipPreviewImages = false)
		{
			DirectoryInfo dirinfo = new DirectoryInfo (GetIssueDirectory (iss));

			// Only page thumbnails and preview images can be kept: their base names thumb and
			// preview go to the Empty extension as skipFiles, and Empty decides what counts as a
			// match.
			System.Collections.Generic.List<string> flags = new System.Collections.Generic.List<string> ();

			if(skipThumbnails){
				flags.Add(GetItemTypeFileBaseName (IssueFileItemTypes.PageThumb));
			}

			if(skipPreviewImages){
				flags.Add(GetItemTypeFileBaseName (IssueFileItemTypes.PreviewImage));
			}

			dirinfo.Empty (skipExtensions: null, skipFiles: flags.ToArray());

		}

		#endregion

		public void ClearAllData ()
		{
			throw new NotSupportedException ();
		}
	}
}
