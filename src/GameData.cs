using UnityEngine;
using System.Collections.Generic;

namespace Panel
{
	/// <summary>
	/// State for one game; a new game starts in Play with 60 seconds left out of 60.
	/// </summary>
	public class GameData
	{
		/// <summary>
		/// The state.
		/// </summary>
		public GameState state;
		
		/// <summary>
		/// The game time.
		/// </summary>
		public float gameTime;

		/// <summary>
		/// The max game time.
		/// </summary>
		public float maxGameTime;

		/// <summary>
		/// The count down.
		/// </summary>
		public float turnTime;

		/// <summary>
		/// The combo.
		/// </summary>
		public int combo;

		/// <summary>
		/// The max combo.
		/// </summary>
		public int maxCombo;

		/// <summary>
		/// The score.
		/// </summary>
		public int score;

		/// <summary>
		/// The nodes that have joined the castle's chain since the last clear or the end of the combo.
		/// </summary>
		public List<int> nodeList;

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.GameData"/> class.
		/// </summary>
		public GameData()
		{
			state = GameState.Play;
			gameTime = 60f;
			maxGameTime = 60f;
			turnTime = 0f;
			combo = 0;
			maxCombo = 0;
			score = 0;

			// An empty list rather than null, so callers can add to it straight away.
			nodeList = new List<int>();
		}
	}
}
