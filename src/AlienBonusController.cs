/*
 * Shows exactly one level object, picked by the bonus value's integer index, and hides all the
 * others.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class AlienBonusController : MonoBehaviour
	{
		[SerializeField]
		GameObject[] lvs;

		public void Set( AlienBonus bonus )
		{
			foreach( var lv in lvs ) {
				lv.SetActive( false );
			}
			lvs [ (int)bonus ].SetActive( true );
		}
	}
}
