using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	/// <summary>
	/// Shows one heart for each life, out of three.
	/// </summary>
	public class HeartController : MonoBehaviour
	{
		[SerializeField]
		Image[] hearts;

		[SerializeField]
		Sprite on;

		[SerializeField]
		Sprite off;

		public void Set( int life )
		{
			for( int i = 0; i < hearts.Length; i++ ) {
				hearts[ i ].sprite = i < life ? on : off;
			}
		}
	}
}
