using UnityEngine;
using System.Collections.Generic;

namespace Panel
{
	/// <summary>
	/// An alien placed on a mass, together with the ordered path steps it follows.
	/// </summary>
	public class AlienStack
	{
		/// <summary>
		/// The mass.
		/// </summary>
		public MassData mass;

		/// <summary>
		/// The alien.
		/// </summary>
		public AlienType alien;

		/// <summary>
		/// The path.
		/// </summary>
		public List<AlienPath> path;
	}
}
