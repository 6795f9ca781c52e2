/*
 * Exception subclass that passes an optional message and inner exception to the base constructors.
 */
using System;

namespace Panel{
	public class SingletonException : Exception{
		public SingletonException(){}
		public SingletonException( string message ) : base( message ){}
		public SingletonException( string message, Exception inner ): base( message, inner ){}
	}
}
