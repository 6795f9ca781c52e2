using UnityEngine;
using System;

namespace Panel
{
	// AD関連の例外
	public class ADException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.ADException"/> class.
		/// </summary>
		public ADException()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.ADException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		public ADException(
			string message
		) : base(
			message
		)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.ADException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="inner">Inner.</param>
		public ADException(
			string message,
			Exception inner
		) : base(
			message,
			inner
		)
		{}
	}
}
