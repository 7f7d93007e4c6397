/*
 * Moves the object up and down along a sine wave around where it stood at Start. Its x and z never
 * change.
 */
using UnityEngine;

public class BobVertically : MonoBehaviour
{
	[SerializeField]
	private float		_bobDistance;

	[SerializeField]
	private float		_bobSpeed;

	private Vector3		_initialPosition;
	private float 		_randomOffset;

	private void Start()
	{
		_initialPosition = transform.position;
		// A random phase from 0 to pi keeps several bobbing objects out of sync.
		_randomOffset = Mathf.PI * Random.value;
	}

	private void Update()
	{
		transform.position = _initialPosition.WithY( _initialPosition.y + Mathf.Sin( ( Time.time * _bobSpeed ) + _randomOffset ) * _bobDistance );
	}
}
