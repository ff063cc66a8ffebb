/*
 * An exception that carries a message together with the inner exception that caused it.
 */
using System;

namespace Torritix.MineLia.Mobile.Services
{
	public class FactoryInitializationException : Exception
	{
		public FactoryInitializationException (string message, Exception inner) : 
			base(message, inner)
		{   
		}
	}
}
