/*
 * Exception type that carries only the message string passed in.
 */
using System;

namespace HTTP
{
	public class HTTPException : Exception
	{
		public HTTPException( String message) : base(message)
		{
		}
	}
}
