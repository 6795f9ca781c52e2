using UnityEngine;
using System;

namespace Panel
{
	// パズル関連の例外
	public class PuzzleException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.PuzzleException"/> class.
		/// </summary>
		public PuzzleException()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.PuzzleException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		public PuzzleException(
			string message
		) : base(
			message
		)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.PuzzleException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="inner">Inner.</param>
		public PuzzleException(
			string message,
			Exception inner
		) : base(
			message,
			inner
		)
		{}
	}
}
