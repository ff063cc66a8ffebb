/*
 * Maps issue files to disguised names: it keeps the base storage service's directory layout but
 * overrides item and video paths so that stored files get hash numbers or dot-prefixed names
 * instead of readable ones. GetIssueItemPath hashes the issue's ContentFolderName and offsets that
 * number per item type. Documents, thumbnails, previews, audio and FDF files land in the per-user
 * issue directory from GetIssueDirectory, while covers sit directly under IssuesRootDirectory.
 */
using Torritix.MineLia.Mobile.Domain;
using System;
using ValvoLin.Utilities;
using System.IO;
using ValvoLin.Utilities.MVVM;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	public class FSObfuscatedStorageService : FSStorageService
	{
		public FSObfuscatedStorageService (string storageRootPath, string tempDir, IFileSystemAttributesSetter attributeSetter):base(storageRootPath,tempDir,attributeSetter)
		{ 
		}

		public override string IssuesRootDirectory {
			get { 
				return Path.Combine(StorageRootPath,".issuesRoot");
			}
		}

		public override string GetIssueItemPath (Issue issue,IssueFileItemTypes itemType, int index)
		{
			string fileName = null;

			// Every numeric name comes from this hash. Example: a hash of 1000 gives document
			// ".1000", cover "<id>-1001" and page thumb 2 ".1003"; in an unchecked context the int
			// addition wraps past int.MaxValue.
			int issueNameHash = issue.ContentFolderName.GetHashCode ();

			switch(itemType){
				case IssueFileItemTypes.Document: fileName = issueNameHash.ToString (); break;
				// The cover returns early, outside the issue directory and without the dot prefix;
				// the issue.Id prefix keeps covers of different issues apart in that shared
				// folder.
				case IssueFileItemTypes.CoverImage: fileName = (issueNameHash+1).ToString();return Path.Combine (IssuesRootDirectory, issue.Id.ToString()+"-"+fileName);
				case IssueFileItemTypes.PageThumb: 
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					fileName = (issueNameHash+1+index).ToString(); 
					break;
				case IssueFileItemTypes.Video:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					}

					// The video name comes from the indexed annotation and is reshaped by the
					// GetVideoPath override below.
					return GetVideoPath(issue, issue.VideoAnnotations [index].FileName);
				case IssueFileItemTypes.PreviewImage:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					fileName = "preview"+index.ToString()+".jpg"; 
					break;
				case IssueFileItemTypes.Audio:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					fileName ="preview"+index.ToString()+".jpg"; 
					break;
				case IssueFileItemTypes.FDFFile:
					if (index < 0) {
						throw new InvalidOperationException ("Index is not specified");
					} 
					fileName = GetItemTypeFileBaseName(IssueFileItemTypes.FDFFile)+".fdf"; 
					break;
				default: throw new NotSupportedException ("Invalid item type passed");
			}

			// The leading dot marks the file as hidden under the Unix naming convention.
			return Path.Combine (GetIssueDirectory (issue), "."+fileName); 
		}

		public override string GetConfigPath ()
		{
			return base.GetConfigPath ();
		}

		/// <summary>
		/// As in the base class, the directory follows whichever user the factory reports at call
		/// time, or Guest, so paths change after sign-in or sign-out.
		/// </summary>
		public override string GetIssueDirectory (Issue issue)
		{
			User user = Torritix.MineLia.Mobile.Services.Utils.FactoryFacade.Factory.Users.GetUser ();
			if (user != null) {
				return Path.Combine (IssuesRootDirectory, user.Id, "Issues", issue.Id.ToString());
			} else {
				return Path.Combine (IssuesRootDirectory, "Guest", "Issues", issue.Id.ToString());
			}
		}

		public override string GetVideoPath (Issue issue, string fileName)
		{
			string extension = Path.GetExtension (fileName);
			string filenameWithoutExtension = Path.GetFileNameWithoutExtension (fileName);

			// Only the base name is replaced by its hash; the extension is kept so the file type
			// stays recognisable, and the dot is prefixed as for other items.
			string unixLikeFileName = string.Format ("{0}.{1}", filenameWithoutExtension.GetHashCode (), extension);

			return Path.Combine (GetIssueDirectory(issue),"."+unixLikeFileName);
		}
	}
}
