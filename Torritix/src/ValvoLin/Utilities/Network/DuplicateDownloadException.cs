/*
 * Exception type for a duplicate download; the constructor's string is not passed to the base
 * Exception.
 */
using System;

namespace ValvoLin.Utilities.Network
{
	public class DuplicateDownloadException : Exception
	{
		public DuplicateDownloadException(string downloadAlreadyExists) {

		}
	}
}
