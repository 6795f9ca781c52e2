/*
 * Exception subclass that passes an optional message and inner exception to the base constructors.
 */
using System;

namespace Panel{
	public class ResourceException : Exception{
		public ResourceException(){}
		public ResourceException( string message ) : base( message ){}
		public ResourceException( string message, Exception inner ): base( message, inner ){}
	}
}
