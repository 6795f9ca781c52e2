/*
 * Renders one board panel from its PanelData on each UpdateView call. It drives the lost and
 * appear fade, picks the material and sorting order for the panel type, writes connection UVs and
 * tinted vertex colors into the route mesh, and plays particles. It also advances the data's
 * state: Lost or LostChain become Appear or AppearChain, those become Normal or Chain once fully
 * shown, and End becomes None. Rotations are queued and run one at a time as 90-degree tweens,
 * while Rotate discards the queue and snaps to the type's angle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Panel
{
	public class PanelController : MonoBehaviour
	{
		const float FadeSecond = 0.41666666f; // 1/24 * 10
		const float FadeSpeed = 1 / FadeSecond; // 2.4f

		/// <summary>
		/// Fade runs from 0 to 1 and scales the panel and its vertex alpha; it starts at 1, so a
		/// new panel shows at full size.
		/// </summary>
		float fade = 1;

		/// <summary>
		/// True while a rotation tween runs; Update waits on it so queued turns never overlap.
		/// </summary>
		bool isRotating = false;

		/// <summary>
		/// One color per vertex of the route mesh; Unity requires this length to match the mesh's
		/// vertex count.
		/// </summary>
		Color[] colors = new Color[ 4 ];

		Queue<RotateType> rotateQueue = new Queue<RotateType>();

		[SerializeField]
		MeshFilter rFilter;

		[SerializeField]
		MeshRenderer pRenderer;

		[SerializeField]
		MeshRenderer rRenderer;

		[SerializeField]
		ParticleSystem lostParticle;

		[SerializeField]
		ParticleSystem baseParticle;

		[SerializeField]
		ParticleSystem flareParticle;
		
		[SerializeField]
		ParticleSystem starParticle;

		void Update()
		{
			// At most one queued turn starts per frame, and only after the previous tween's
			// completion callback has run.
			if( isRotating == true || rotateQueue.Count == 0 ) {
				return;
			}

			var type = rotateQueue.Dequeue();

			RotateTween( type );
		}

		/// <summary>
		/// Called repeatedly: blend sets the RGB tint, and isConnect chooses between the data's
		/// connection UVs and the empty set. State changes made here act on the next call, so a
		/// Lost panel becomes Appear now and only starts fading in on the following call.
		/// </summary>
		public void UpdateView( PanelData panelData, float blend, bool isConnect )
		{
			switch( panelData.state ) {
				case PanelState.Lost:
				case PanelState.LostChain:
					UpdateLostView( panelData );
					break;

				case PanelState.Appear:
				case PanelState.AppearChain:
					UpdateAppearView( panelData );
					break;
				// End plays the vanish particle once and resets the state to None so it does not
				// repeat.
				case PanelState.End:
					lostParticle.Play();
					panelData.state = PanelState.None;
					break;
			}


			if( isConnect == true ) {
				rFilter.mesh.uv2 = GetUV2( panelData.GetConnectType() );
			} else {
				rFilter.mesh.uv2 = ConnectUV.None;
			}
			pRenderer.sharedMaterial = GetMaterial( panelData.type );
			pRenderer.sortingOrder = GetSortingOrder(  panelData.type );
			// The route layer is always drawn at 6, equal to the highest panel order, which
			// belongs to T junctions.
			rRenderer.sortingOrder = 6;

			// Scale and alpha follow fade: at 0.75, just after a loss, the panel is 1.395 wide
			// with alpha 0.75.
			transform.localScale = new Vector3( 1.86f * fade, 1.86f * fade, 1 );
			for( int n = 0; n < colors.Length; n++ ) {
				colors[ n ] = new Color( blend, blend, blend, fade );
			}
			rFilter.mesh.colors = colors;
		}		

		public void PlayConnectParticle()
		{
			StopConnectParticle();

			starParticle.Play();
			flareParticle.Play();
			baseParticle.Play();
		}

		public void StopConnectParticle()
		{
			starParticle.Stop();
			flareParticle.Stop();
			baseParticle.Stop();
		}

		void UpdateLostView( PanelData panelData )
		{
			// Fade drops to 0.75 rather than 0, so the fade-in takes a quarter of FadeSecond,
			// about 0.1 s.
			fade = 1f - 1f /4;

			switch( panelData.state ) {
				case PanelState.Lost:
					panelData.state = PanelState.Appear;
					break;
				case PanelState.LostChain:
					panelData.state = PanelState.AppearChain;
					break;
			}
			// 消滅アニメーション
			lostParticle.Play();
		}

		void UpdateAppearView( PanelData panelData )
		{
			// Advances at 2.4 per second and is clamped to 1.
			fade += FadeSpeed * Time.deltaTime;
			fade = Mathf.Clamp01( fade );

			if( fade >= 1 ) {
				switch( panelData.state ) {
					case PanelState.Appear:
						panelData.state = PanelState.Normal;
						break;
					case PanelState.AppearChain:
						panelData.state = PanelState.Chain;
						break;
				}
                // A waiting alien moves on to Prepare only once the panel has fully appeared.
                if (panelData.alien == AlienState.Wait)
                {
                    panelData.alien = AlienState.Prepare;
                }
			}
		}

		public void RotateQueue( RotateType type )
		{
			rotateQueue.Enqueue( type );
		}

		/// <summary>
		/// Turns relative to the current z angle: Right gives -90, clockwise, and any other value
		/// gives +90.
		/// </summary>
		void RotateTween( RotateType type )
		{
			int angle = 0;
			if( type == RotateType.Right ) {
				angle = -90;
			} else {
				angle = 90;
			}

			isRotating = true;

			iTween.RotateTo(
				gameObject,
				iTween.Hash(
					"z", transform.localEulerAngles.z + angle,
					"time", 0.25f,
					"oncomplete", "OnCompleteRotate",
					"oncompletetarget", gameObject
				)
			);
		}

		/// <summary>
		/// Called by iTween through oncomplete; it lets Update start the next queued turn.
		/// </summary>
		void OnCompleteRotate()
		{
			isRotating = false;
		}

		/// <summary>
		/// Clears pending turns and stops the running tween before snapping, so neither can
		/// override the rotation set here.
		/// </summary>
		public void Rotate( PanelType type )
		{
			rotateQueue.Clear();

			iTween.Stop( gameObject );
			this.isRotating = false;
			transform.rotation = GetQuatanion( type );
		}

		/// <summary>
		/// Castle and the base shapes map to 0 and each suffixed variant to its angle; a type not
		/// listed throws.
		/// </summary>
		Quaternion GetQuatanion( PanelType type )
		{
			switch( type ) {
				case PanelType.Castle:
				case PanelType.Straight:
				case PanelType.Cross:
				case PanelType.TJunction:
				case PanelType.L1Junction:
				case PanelType.L2Junction:
					return Quaternion.Euler( 0, 0, 0 );

				case PanelType.Straight90:
				case PanelType.Cross90:	
				case PanelType.TJunction90:
			    case PanelType.L1Junction90:
			    case PanelType.L2Junction90:
					return Quaternion.Euler( 0, 0, 90 );

				case PanelType.Cross180:
				case PanelType.TJunction180:
			    case PanelType.L1Junction180:
			    case PanelType.L2Junction180:
					return Quaternion.Euler( 0, 0, 180 );

				case PanelType.Cross270:
				case PanelType.TJunction270:
			    case PanelType.L1Junction270:
			    case PanelType.L2Junction270:
					return Quaternion.Euler( 0, 0, 270 );

				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Maps each connection shape to its UV set for the route mesh's second UV channel; unknown
		/// values throw ArgumentException.
		/// </summary>
		Vector2[] GetUV2( ConnectType type )
		{
			switch( type ) {
			case ConnectType.None:
					return ConnectUV.None;
				case ConnectType.Straight:
					return ConnectUV.Straight;
				case ConnectType.Straight_90:
					return ConnectUV.Straight_90;	
				case ConnectType.Cross:
					return ConnectUV.Cross;
				case ConnectType.T1:
					return ConnectUV.T1;
				case ConnectType.T1_90:
					return ConnectUV.T1_90;
				case ConnectType.T1_180:
					return ConnectUV.T1_180;
				case ConnectType.T1_270:
					return ConnectUV.T1_270;
				case ConnectType.T2:
					return ConnectUV.T2;				
				case ConnectType.T2_90:
					return ConnectUV.T2_90;
				case ConnectType.T2_180:
					return ConnectUV.T2_180;
				case ConnectType.T2_270:
					return ConnectUV.T2_270;
				case ConnectType.L1:
					return ConnectUV.L1;
				case ConnectType.L1_180:
					return ConnectUV.L1_180;
				case ConnectType.L2:
					return ConnectUV.L2;
				case ConnectType.Castle1:
					return ConnectUV.Castle1;
				case ConnectType.Castle1_90:
					return ConnectUV.Castle1_90;
				case ConnectType.Castle1_180:
					return ConnectUV.Castle1_180;
				case ConnectType.Castle1_270:
					return ConnectUV.Castle1_270;
				case ConnectType.Castle2_1:
					return ConnectUV.Castle2_1;
				case ConnectType.Castle2_1_90:
					return ConnectUV.Castle2_1_90;
				case ConnectType.Castle2_2:
					return ConnectUV.Castle2_2;
				case ConnectType.Castle2_2_90:
					return ConnectUV.Castle2_2_90;
				case ConnectType.Castle2_2_180:
					return ConnectUV.Castle2_2_180;
				case ConnectType.Castle2_2_270:
					return ConnectUV.Castle2_2_270;
				case ConnectType.Castle3:
					return ConnectUV.Castle3;
				case ConnectType.Castle3_90:
					return ConnectUV.Castle3_90;
				case ConnectType.Castle3_180:
					return ConnectUV.Castle3_180;
				case ConnectType.Castle3_270:
					return ConnectUV.Castle3_270;
				case ConnectType.Castle4:
					return ConnectUV.Castle4;
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Every rotation of a shape shares one material fetched by name; the transform supplies
		/// the rotation.
		/// </summary>
		Material GetMaterial( PanelType panelType )
		{
			switch( panelType ) {
				case PanelType.Castle:
					return SingletonBase<MaterialManager>.Instance.Get( "Castle" );
				case PanelType.Straight:
				case PanelType.Straight90:
					return SingletonBase<MaterialManager>.Instance.Get( "Straight" );
				case PanelType.Cross:
				case PanelType.Cross90:	
				case PanelType.Cross180:
				case PanelType.Cross270:
					return SingletonBase<MaterialManager>.Instance.Get( "Cross" );
				case PanelType.L1Junction:
				case PanelType.L1Junction90:	
				case PanelType.L1Junction180:
				case PanelType.L1Junction270:
					return SingletonBase<MaterialManager>.Instance.Get( "L1Junction" );
				case PanelType.L2Junction:
				case PanelType.L2Junction90:	
				case PanelType.L2Junction180:
				case PanelType.L2Junction270:
					return SingletonBase<MaterialManager>.Instance.Get( "L2Junction" );
				case PanelType.TJunction:
				case PanelType.TJunction90:	
				case PanelType.TJunction180:
				case PanelType.TJunction270:
					return SingletonBase<MaterialManager>.Instance.Get( "TJunction" );
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Draw order is set by shape, from Castle at 1 up to T junctions at 6, and every rotation
		/// of a shape gets the same order.
		/// </summary>
		int GetSortingOrder( PanelType panelType )
		{
			switch( panelType ) {
			case PanelType.Castle:
				return 1;

			case PanelType.Straight:
			case PanelType.Straight90:	
				return 2;	

			case PanelType.TJunction180:
			case PanelType.TJunction:
			case PanelType.TJunction90:
			case PanelType.TJunction270:
				return 6;

			case PanelType.Cross:
			case PanelType.Cross90:	
			case PanelType.Cross180:
			case PanelType.Cross270:
				return 3;

			case PanelType.L1Junction:
			case PanelType.L1Junction90:
			case PanelType.L1Junction180:
			case PanelType.L1Junction270:
				return 4;

			case PanelType.L2Junction:
			case PanelType.L2Junction90:
			case PanelType.L2Junction180:
			case PanelType.L2Junction270:
				return 5;
			
			default:
				throw new ArgumentException();
			}
		}
	}
}
