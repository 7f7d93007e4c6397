/*
 * Sweeps the shader float _GlintPosition on the child sprite's material from the starting position
 * up to 1 over 1/_glintSpeed seconds, then waits a random cooldown. The coroutine restarts on
 * every enable, optionally after a random delay, and repeats only while _loop is set.
 */
using System.Collections;
using UnityEngine;

public class Glint : MonoBehaviour
{
	[SerializeField]
	private float _startingPosition;
	
	[SerializeField]
	private FloatRange _glintCooldown = new FloatRange( 2.0f, 4.0f );

	[SerializeField]
	private float _glintSpeed = 1.0f;

	[SerializeField]
	private bool _randomStart = true;

	[SerializeField]
	private bool _loop = false;

	private SpriteRenderer _renderer;

	private void OnEnable()
	{
		_renderer = GetComponentInChildren<SpriteRenderer>();

		StartCoroutine( GlintRoutine() );
	}

	IEnumerator GlintRoutine()
	{
		if( _randomStart )
		{
			yield return new WaitForSeconds( _glintCooldown.ChooseRandom() );
		}

		do
		{
			_renderer.material.SetFloat( "_GlintPosition", _startingPosition );

			var duration = new Duration( 1.0f / _glintSpeed, false );
			while( !duration.HasElapsed )
			{
				_renderer.material.SetFloat( "_GlintPosition", Mathf.Lerp( _startingPosition, 1.0f, duration.ProportionElapsed ) );
				yield return null;
			}

			yield return new WaitForSeconds( _glintCooldown.ChooseRandom() );
		} while( _loop);
	}
}
