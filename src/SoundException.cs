/*
 * Exception subclass that passes an optional message and inner exception to the base constructors.
 */
using System;

namespace Panel{
	public class SoundException : Exception{
		public SoundException(){}
		public SoundException( string message ) : base( message ){}
		public SoundException( string message, Exception inner ): base( message, inner ){}
	}
}
