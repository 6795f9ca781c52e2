/*
 * Moves a sprite along a list of path points, blending between consecutive points and spinning
 * every frame. When it reaches the last point it fires the optional callback, plays a sound and
 * destroys itself. Nothing moves until Move supplies a list; until then Update returns early and
 * the jump animation started in Awake keeps playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Panel
{
	public class AlienController : MonoBehaviour
	{
		const float MoveSecond = 1f;
		const float RotateSecond = 15f;

		List<AlienVector> vectorList = null;

		[SerializeField]
		SpriteRenderer sp;

		[SerializeField]
		SpriteRenderer raritySP;

		[SerializeField]
		Animator animator;

		[SerializeField]
		ParticleSystem particle;

		float speed = 0;

		int index = 0;

		float lerp = 0;

		public Action destroyCallBack = null;

		void Awake()
		{
			animator.Play( "Jump" );
		}

		void Update()
		{
			if( vectorList == null ) {
				return;
			}

			// speed is 1/Count, so lerp advances Count per second: with 5 points each segment
			// takes 0.2 s and the four segments take about 0.8 s in all.
			lerp += Time.deltaTime * ( 1 / speed );
			
			if( lerp >= 1 ) {
				index += 1;
				lerp -= 1;
			}
			// Reaching the last index ends the path here, before index + 1 below would read past
			// the list.
			if( index == vectorList.Count - 1 ) {
				if( destroyCallBack != null ) {
					destroyCallBack();
				}

				// 消滅
				SingletonBase<SoundManager>.Instance.PlaySE( "se_uchujin_get", 1f );
				Destroy( gameObject );
				return;
			}

			Vector3 start = vectorList[ index ].pos;
			Vector3 end = vectorList [ index + 1 ].pos;

			var pos = Vector3.Lerp( start, end, lerp );
			transform.position = pos;

			int direction = 1;
			if( vectorList [ index ].rotate == AlienPath.Rotate.Right ) {
				direction = -1;
			}
			transform.Rotate( Vector3.forward * RotateSecond * direction );
		}

		public void Move( List<AlienVector> vList )
		{
			vectorList = vList;

			speed = 1f / vectorList.Count;

			index = 0;
			lerp = 0f;

			animator.Stop();
			Destroy( particle );
			animator.transform.localScale = Vector3.one;
			animator.transform.localPosition = Vector3.zero;
		}

		public void ChangeSprite( Sprite sprite, Sprite raritySprite )
		{
			sp.sprite = sprite;
			if( raritySprite == null ) {
				raritySP.enabled = false;
			} else {
				raritySP.enabled = true;
				raritySP.sprite = raritySprite;
			}
		}
	}
}
