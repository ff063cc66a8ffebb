/*
 * Identifies one downloadable piece of an issue by issue, item type and index, with an optional
 * result path. Equality and hashing use only the issue's Id, the item type and the index, so
 * tokens for the same piece compare equal even when ResultPath differs, which lets them work as
 * dictionary or set keys.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
	public class IssueCDNToken
	{
		public Issue Issue { get; set; }
		public IssueFileItemTypes ItemType { get; set; }
		public Int32 Index { get; set; }
		public string ResultPath { get; set; }

		public IssueCDNToken ()
		{
			// -1 marks a token with no index; the two-argument constructor passes the same value.
			this.Index = -1;
		}

		public IssueCDNToken (Issue issue, IssueFileItemTypes itemType)
			: this (issue, itemType, -1, null)
		{
		}

		public IssueCDNToken(Issue issue, IssueFileItemTypes itemType, Int32 index)
			: this(issue,itemType,index,null){
		}

		public IssueCDNToken (Issue issue, IssueFileItemTypes itemType, Int32 index, string resultPath)
		{
			this.Issue = issue;
			this.ItemType = itemType;
			this.Index = index;
			this.ResultPath = resultPath;
		}

		public override bool Equals (object obj)
		{
			if (obj is IssueCDNToken) {
				var cdnToken = obj as IssueCDNToken;
				// Reads Issue.Id on both tokens, so both need a non-null Issue.
				return cdnToken.Index == Index && cdnToken.ItemType == ItemType && cdnToken.Issue.Id == this.Issue.Id;
			} else {
				return false;	
			}
		}

		public override int GetHashCode ()
		{
			// Concatenates the index, the item type's enum name and the issue Id into one string
			// and hashes it, so it covers the same fields Equals compares.
			return (Index.ToString () + ItemType.ToString () + this.Issue.Id.ToString ()).GetHashCode ();
		}

		public static Boolean operator == (IssueCDNToken a, IssueCDNToken b){
			// The reference check handles both sides being null or the same instance; the object
			// casts below keep the null test from calling this operator again.
			if(System.Object.ReferenceEquals(a, b))
			{
				return true;
			}
			if(((object)a == null) || ((object)b == null))
			{
				return false;
			}
			return a.Equals(b);
		}

		public static Boolean  operator != (IssueCDNToken a, IssueCDNToken b){
			return !(a == b);
		}
	}
}
