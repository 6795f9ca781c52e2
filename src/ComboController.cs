/*
 * Draws a combo count with digit sprites and fades the count as the turn time runs low.
 */
using UnityEngine;

namespace Panel
{
	public class ComboController : MonoBehaviour
	{
		[SerializeField]
		SpriteRenderer[] digit;

		[SerializeField]
		SpriteRenderer word;

		[SerializeField]
		Sprite[] sprites;

		[SerializeField]
		Animator animator;

		public void PlayAnimation()
		{
			animator.Play( "Home_Combo_Animation", 0, 0 );
		}

		public void Set( int combo, float turnTime )
		{
			// Splits the count from the highest place down: with three digits, 123 gives 1, 2, 3,
			// while 1234 leaves 12 in the top place, which Get caps to sprite 9.
			for( int n = digit.Length - 1; n >= 0; n-- ) {
				int pos = (int)Mathf.Pow( 10f, n );
				int number = combo / pos;
				combo -= number * pos;
				digit[ n ].sprite = Get( number );
			}

			// Alpha stays at 1 above 2.2 s and then falls linearly; for example, 1.1 s gives 0.5.
			float a = 1;
			if( turnTime <= 2.2f ) {
				a = turnTime / 2.2f;
			}
			var col = new Color( 1, 1, 1, a );
			digit [ 2 ].color = col;
			digit [ 1 ].color = col;
			digit [ 0 ].color = col;
			word.color = col;
		}

		Sprite Get( int number )
		{
			if( number >= 10 ) {
				return sprites [ 9 ];
			}
			return sprites[ number ];
		}
	}	
}
