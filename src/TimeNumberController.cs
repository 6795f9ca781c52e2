/*
 * Shows a count of seconds as one minute digit and two seconds digits; for example, 125 gives 2,
 * 0, 5. A minute value above 9, or a negative digit, shows sprite 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class TimeNumberController : MonoBehaviour
	{
		[SerializeField]
		Image minute;

		[SerializeField]
		Image second10;

		[SerializeField]
		Image second1;

		[SerializeField]
		Sprite[] sprites;

		public void Set( int second )
		{
			int m = second / 60;
			second -= m * 60;
			int s10 = second / 10;
			int s1 =  second - s10 * 10;

			minute.sprite = Get( m );
			second10.sprite = Get( s10 );
			second1.sprite = Get( s1 );
		}

		Sprite Get( int number )
		{
			if( number < 0 || 9 < number ) {
				return sprites [ 0 ];
			}
			return sprites[ number ];
		}
	}	
}
